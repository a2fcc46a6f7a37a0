using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDefaultFolder
    {
        /// <summary>Whether the folder belongs to a single-entity audit only (skipped in a group audit); no column holds it, nothing sets it.</summary>
        [NotColumn]
        public bool IsEinzelabschlussOnly { get; set; }

        /// <summary>Whether the folder's children are listed once per user-defined folder; no column holds it, nothing sets it.</summary>
        [NotColumn]
        public bool HasUserDefinedSubFolders { get; set; }

        /// <summary>A shallow copy, so one default folder can be shown once per folder under another name.</summary>
        public WpDefaultFolder Clone() => (WpDefaultFolder)MemberwiseClone();
    }
}
