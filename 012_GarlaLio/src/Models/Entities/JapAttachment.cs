/*
 * Maps one row of the dbo.JapAttachments table to an entity that holds a file's name and raw
 * bytes, tagged with a context string and the Guid of a Jahresabschluss. The constructors chain:
 * the parameterless one empties FileName and Context, the filename one then loads the file from
 * disk if it exists, and the two-argument one sets Context last. Every property setter routes
 * through SetProperty with its backing field.
 */
using System;
using System.IO;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "JapAttachments")]
    public class JapAttachment : Entity
                                 
    {
        private string _fileName;
        private byte[] _fileContent;
        private bool _isOpened;
        private string _tempFilename;
        private DateTime? _fileTimeStamp;
        private string _context;
        private Guid _jahresabschlussId;

        public JapAttachment()
        {
         FileName = string.Empty;
         Context = string.Empty;
        }

        public JapAttachment(string filename) : this()
        {
         // A null or missing path leaves FileName empty and FileContent unset, and no exception is
         // raised.
         if (filename != null)
         {
          if (File.Exists(filename))
          {
           // Only the name part is stored, so a path such as C:\docs\report.pdf gives report.pdf.
           FileName = Path.GetFileName(filename);
           FileContent = File.ReadAllBytes(filename);
          }
         }
        }

        
       public JapAttachment(string filename, string context):this(filename)
        {
         Context = context;
        }
        
        [NotNull]
        [PrimaryKey]
        public override Guid Id { get => _id;
            set => SetProperty(ref _id, value);
        }

        [NotNull]
        [Column]
        public string FileName { get=> _fileName; set => SetProperty(ref _fileName, value);
        }

        [NotNull]
        [Column]
        public byte[] FileContent { get => _fileContent; set => SetProperty(ref _fileContent, value);
        }

        [NotNull]
        [Column]
        public bool IsOpened { get=> _isOpened; set => SetProperty(ref _isOpened, value);}

        [NotNull]
        [Column]
        public string TempFilename { get=>_tempFilename; set => SetProperty(ref _tempFilename, value);
        }

        [Nullable]
        [Column]
        public DateTime? FileTimeStamp { get=>_fileTimeStamp; set => SetProperty(ref _fileTimeStamp, value);
        }

        [NotNull]
        [Column]
        public string Context { get=>_context; set => SetProperty(ref _context, value);}
        
        [Column]
        [NotNull]
        public Guid JahresabschlussId { get=>_jahresabschlussId; set => SetProperty(ref _jahresabschlussId, value);}


        public void UpdateFileContent(string filename)
        {
         // A missing or null path keeps the previous content unchanged.
         if (File.Exists(filename))
          FileContent = File.ReadAllBytes(filename);
        }
    }
}
