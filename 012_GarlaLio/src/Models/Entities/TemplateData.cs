/*
 * Maps a database table row that holds an imported file: its extension, its directory relative to
 * an import root, its full bytes and its timestamps. The public constructor builds a row from a
 * FileInfo on disk by reading the whole file into memory and deriving the path and name fields.
 * Each mapped property setter passes its own name to SetProperty through a lambda such as () =>
 * FilePath. IsDeleted is not mapped to a column and is decided once, in the constructor, from the
 * file name.
 */
using System;
using System.IO;
using GarlaLio.DataAccess.DataModels.Utils;
using LinqToDB.Mapping;
// ReSharper disable NotAccessedField.Local
// ReSharper disable ArgumentsStyleLiteral
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global

namespace GarlaLio.Models.Entities
{
    [Table("TemplateDatas", Schema = "dbo")]
    public class TemplateData : Entity
    {
        private string _filePath;
        private string _fileName;
        private byte[] _fileConent;
        private DateTime? _releasedOn;

        private readonly string _sourceDirectory;

        /// <summary>
        /// Form of SetProperty that names the property by an expression.
        /// </summary>
        private bool SetProperty<T>(ref T field, T value, System.Linq.Expressions.Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access such as () => Id; the cast takes the
            // member's name from it, so any other expression shape throws InvalidCastException.
            return SetProperty(ref field, value, ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Set for files the import leaves out; held in memory only.
        /// </summary>
        [NotColumn]
        public bool IsDeleted { get; set; }

        private TemplateData()
        {
        }

        public TemplateData(FileInfo fileInfo, string sourceDirectory) 
        {
            // Must be assigned before GetRelativeDirectory runs on the next lines, because that
            // method strips this prefix from the file's directory.
            _sourceDirectory = sourceDirectory;
            var blobKey = GetFileType(fileInfo);
            var filePath = GetRelativeDirectory(fileInfo);
            FilePath = filePath;
            // FileName receives only the extension, with its leading dot, for example ".xlsx" for
            // "a.xlsx", not the full file name.
            FileName = blobKey;
            // Reads the entire file into memory, so file size bounds memory use, and I/O errors
            // from the read propagate out of the constructor.
            FileContent = File.ReadAllBytes(fileInfo.FullName);
            CreatedOn = fileInfo.CreationTime;
            // The file is flagged when its name is shorter than 12 characters, unless it equals
            // SUCHE_AZ.XLSX in any casing; for example "a.xlsx" (6 characters) is flagged and
            // "report_2.xlsx" (13) is not.
            IsDeleted = !string.Equals("SUCHE_AZ.XLSX", fileInfo.Name.ToUpper(), StringComparison.OrdinalIgnoreCase) && fileInfo.Name.Length < 12;
        }

        [NotNull, PrimaryKey]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value, () => Id);
        }

        [Nullable, Column]
        public string FilePath
        {
            get => _filePath;
            set => SetProperty(ref _filePath, value, () => FilePath);
        }
        [Column, NotNull]
        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value, () => FileName);
        }
        [Column, NotNull]
        public byte[] FileContent
        {
            get => _fileConent;
            set => SetProperty(ref _fileConent, value, () => FileContent);
        }
        [NotNull, Column]
        public DateTime CreatedOn
        {
            get => _createdOn;
            set => SetProperty(ref _createdOn, value, () => CreatedOn);
        }

        [Nullable, Column]
        public DateTime UpdatedOn
        {
            get => _updatedOn;
            set => SetProperty(ref _updatedOn, value, () => UpdatedOn);
        }

        [Column, Nullable]
        public DateTime? ReleasedOn
        {
            get => _releasedOn;
            set => SetProperty(ref _releasedOn, value, () => ReleasedOn);
        }

        /// <summary>
        /// Turns the file's directory into a path relative to the source directory, using "\" for
        /// the root itself and an empty string only for a null FileInfo.
        /// </summary>
        private string GetRelativeDirectory(FileInfo fileInfo)
        {
            var result = string.Empty;
            if (fileInfo != null)
            {
                var filePath = fileInfo.DirectoryName;
                // Replace removes every occurrence of the source directory, not just a leading
                // one, and throws if _sourceDirectory is null or empty; a null DirectoryName
                // becomes empty and so ends up as "\". Example: source "C:\T" and directory
                // "C:\T\A\B" give "\A\B".
                filePath = filePath != null ? filePath.Replace(_sourceDirectory, "") : string.Empty;
                // Strips every leading backslash, so "\A\B" becomes "A\B".
                while (filePath?.StartsWith("\\") ?? false)
                {
                    filePath = filePath.Substring(1);
                }

                if (filePath != null)
                {
                    // A file directly in the source directory leaves an empty string, which is
                    // stored as "\".
                    if (filePath.Length < 1)
                    {
                        filePath = "\\";
                    }
                }

                if (!string.IsNullOrEmpty(filePath))
                {
                    result = filePath;
                }
            }
            return result;
        }

        private static string GetFileType(FileInfo tblFile)
        {
            var result = string.Empty;
            if (tblFile != null)
            {
                result = tblFile.Extension;
            }
            return result;
        }
    }
}
