/*
 * Stores one file per attachment kind for a Jahresabschluss record in the database and keeps local
 * copies in a folder under the application base directory, named after the record's Id. Saving
 * reads a local file into the row matched by record Id and enum name, creating the row if none
 * exists. Loading writes that row's bytes back into the folder and returns the entity with its
 * local path and timestamp filled in. Each database call opens its own connection from the
 * singleton's connection string.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using log4net;
using MinoTia;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Path = System.IO.Path;

namespace GarlaLio
{
    public class JapAttachmentManager
    {
        /// <summary>
        /// Each member's name, obtained through ToString, is stored as the row's Context, so
        /// renaming a member leaves earlier rows unmatched.
        /// </summary>
        public enum JapAttachmentType
        {
            undefined,
            ManagementLetter,
            NotesTheFollowingInspections,
            MusterBericht
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(JapAttachmentManager));

        private readonly Jahresabschluss _currentJAP;

        public JapAttachmentManager(Jahresabschluss currentJAP)
        {
            _currentJAP = currentJAP;
        }

        /// <summary>
        /// Only the Id of CurrentJAP is read in this class, so a record holding just the Id is
        /// enough here.
        /// </summary>
        public JapAttachmentManager(Guid jahresabschlussId) : this(new Jahresabschluss { Id = jahresabschlussId })
        {
        }

        /// <summary>
        /// The audit's local folder, ending with a separator so a file name can be appended.
        /// </summary>
        public string AttachmentFolder => GetTempDir() + Path.DirectorySeparatorChar;

        public Jahresabschluss CurrentJAP
        {
            get
            {
                return _currentJAP;
            }
        }

        public bool SaveAttachment(string filename, JapAttachmentType japAttachmentType)
        {
            var type = japAttachmentType.ToString();
            return SaveFileToDb(filename, type);
        }

        private bool SaveFileToDb(string filename, string type)
        {
            try
            { 
                using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    // Matching on record Id and Context means a later save for the same kind
                    // updates the first matching row instead of adding another.
                    var japAttachment = db.JapAttachments.FirstOrDefault(x =>
                        x.JahresabschlussId == CurrentJAP.Id &&
                        x.Context == type);

                    if (japAttachment == null)
                    {
                        var entity = new JapAttachment(filename, type);
                        entity.JahresabschlussId = CurrentJAP.Id;
                        // A new row is inserted by the save only when marked New.
                        entity.EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.New;
                        japAttachment = entity;
                    }
                    else
                    {
                        // The existing row is reused, so its key and Context stay unchanged and
                        // only the content changes.
                        japAttachment.UpdateFileContent(filename);
                    }

                    // FileTimeStamp comes from the local file's write time, so it matches the file on
                    // disk.
                    japAttachment.FileTimeStamp = File.GetLastWriteTime(filename);
                    db.Save(japAttachment);
                }
            }
            catch (Exception ex)
            {
                SynMessageBox.ShowInternalError("Beim hochladen der Datei '" + filename + "' ist folgernder Fehler entstanden: " + ex, "Upload fehlgeschlagen!" );
                return false;
            }

           
            return true;
        }

        /// <summary>
        /// the method loads the japAttachment from the database and saves the file to the local pc
        /// </summary>
        public JapAttachment GetAttachmentByType(JapAttachmentType japAttachmentType)
        {
            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                var japAttachment = db.JapAttachments.FirstOrDefault(x =>
                    x.JahresabschlussId == CurrentJAP.Id &&
                    x.Context == japAttachmentType.ToString()
                    );

                if (japAttachment != null)
                {
                    // The copy always goes into the record's own folder under the stored file
                    // name, replacing any earlier file with that name.
                    string filename = Path.Combine(GetTempDir(), japAttachment.FileName);

                    var processes = System.Diagnostics.Process.GetProcessesByName("winword");
                    if (processes.Any())
                    {
                        if (!IsFileOpen(filename))
                        {
                            SynMessageBox.Show(
                                $"Datei '{japAttachment.FileName}' öffnen?",
                                "Datei öffnen", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                        }
                    }

                    // Deleting and rewriting discards local changes not yet saved through
                    // SaveAttachment; exceptions from the delete or the write reach the caller.
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                    File.WriteAllBytes(filename, japAttachment.FileContent);
                    // TempFilename holds the full local path of the written copy.
                    japAttachment.TempFilename = filename;
                    // The timestamp is read after the write, so it reflects this local copy and
                    // not the value loaded from the row.
                    japAttachment.FileTimeStamp = File.GetLastWriteTime(japAttachment.TempFilename);
                    return japAttachment;
                }
            }

            // Null means no row exists for this record and attachment kind.
            return null;
        }

        public void RemoveLocalFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                
            }
            catch (Exception e)
            {
                // The error is only logged, so the caller cannot tell whether the file was
                // removed.
                Logger.Error("Fehler beim löschen der Attachment Datei: " + e);
            }

        }

        /// <summary>
        /// A file another program holds open cannot be opened for writing.
        /// </summary>
        private static bool IsFileOpen(string filePath)
        {
            try
            {
                // OpenWrite creates the file when it is missing, leaving an empty file behind;
                // only IOException counts as open, so other exceptions propagate.
                File.OpenWrite(filePath).Close();
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        public string GetTempDir()
        {
            // For example, with Id X the folder is BaseDirectory/X; it is created on first call,
            // so even reading AttachmentFolder creates it.
            string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CurrentJAP.Id.ToString());
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            return directory;
        }
    }
}
