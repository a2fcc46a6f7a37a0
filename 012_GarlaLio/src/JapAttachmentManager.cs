using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Path = System.IO.Path;

namespace GarlaLio
{
    public class JapAttachmentManager
    {
        public enum JapAttachmentType
        {
            undefined,
            managementletter,
            hinweisefolgepruefung,
            MusterBericht
        }

        private readonly Jahresabschluss _currentJAP;

        public JapAttachmentManager(Jahresabschluss currentJAP)
        {
            _currentJAP = currentJAP;
        }

        public Jahresabschluss CurrentJAP
        {
            get
            {
                return _currentJAP;
            }
        }

        /// <summary>
        /// The enum member name is stored as the Context string, so renaming a member stops
        /// existing rows of that type from being found.
        /// </summary>
        public bool SaveFileToDb(string filename, JapAttachmentType japAttachmentType)
        {
            var type = japAttachmentType.ToString();
            return SaveFileToDb(filename, type);
        }

        private bool SaveFileToDb(string filename, string type)
        {
            try
            { 
                using (WpSoftDatabase db = new WpSoftDatabase(VAVMContext.SqlDbSettings))
                {
                    // The audit id and context select one row, so saving again for the same type
                    // updates that row instead of adding another.
                    var japAttachment = db.JapAttachment.FirstOrDefault(x =>
                        x.JahresabschlussId == CurrentJAP.Id &&
                        x.Context == type);

                    if (japAttachment == null)
                    {
                        var entity = new JapAttachment(filename, type);
                        entity.JahresabschlussId = CurrentJAP.Id;
                        japAttachment = entity;
                    }
                    else
                    {
                        japAttachment.AttachmentName = filename;
                    }

                    // LastChange comes from the local file's write time, so it matches the file on
                    // disk.
                    japAttachment.LastChange = File.GetLastWriteTime(filename);
                    db.Save(japAttachment);
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and reported as false; no exception reaches the
                // caller.
                SynMessageBox.ShowInternalError("Beim hochladen der Datei '" + filename + "' ist folgernder Fehler entstanden: " + ex, "Upload fehlgeschlagen!" );
                return false;
            }

           
            return true;
        }

        /// <summary>
        /// the method loads the japAttachment from the database and saves the file to the local pc
        /// </summary>
        public JapAttachment LoadFileFromDb(JapAttachmentType japAttachmentType)
        {
            using (WpSoftDatabase db = new WpSoftDatabase(VAVMContext.SqlDbSettings))
            {
                db.INLOCKTABLE<JapAttachment>(JapAttachment._tablename);

                var japAttachment = db.JapAttachment.FirstOrDefault(x =>
                    x.JahresabschlussId == CurrentJAP.Id &&
                    x.Context == japAttachmentType.ToString()
                    );

                if (japAttachment != null)
                {
                    string filename = Path.Combine(GetTempDir(), japAttachment.AttachmentName);

                    var processes = System.Diagnostics.Process.GetProcessesByName("winword");
                    if (processes.Any())
                    {
                        if (!PrintingUtils.IsFileOpen(japAttachment.AttachmentName))
                        {
                            SynMessageBox.ShowCustomYesNoMessageBox(
                                $"Datei '{japAttachment.AttachmentName}' öffnen?",
                                "Datei öffnen", SynMessageBoxIcons.Question);
                        }
                    }

                    // Any local copy left from an earlier download is replaced by the database
                    // contents.
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                    File.WriteAllBytes(filename, japAttachment.Document);
                    // From here on AttachmentName holds the full local path of the written copy,
                    // not the stored name.
                    japAttachment.AttachmentName = filename;
                    japAttachment.LastChange = File.GetLastWriteTime(japAttachment.AttachmentName);
                    return japAttachment;
                }
            }

            // Returns null when this audit has no attachment of the requested type.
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
                Log.WriteLogEntry(LogLevel.ERROR, "Fehler beim löschen der Attachment Datei: " + e);
            }

        }

        public string GetTempDir()
        {
            // Each audit gets its own folder under the install directory, named by its id, so
            // files of different audits do not collide.
            string directory = Path.Combine(Global.VavmInstallDir.FullName, CurrentJAP.Id.ToString());
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            return directory;
        }
    }
}
