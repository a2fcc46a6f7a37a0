using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Flags the attachment services (Services/Attachments) read, which dbo.Attachments has no
    /// column for. Nothing sets them, so each keeps its default.
    /// </summary>
    public partial class Attachment
    {
        /// <summary>Kept and restored by the updating service around a failed update.</summary>
        [NotColumn] public bool IsTemplate { get; set; }

        [NotColumn] public byte[] RefreshId { get; set; }

        /// <summary>A scanned document, which the saving service does not write out while a temporary files directory is set.</summary>
        [NotColumn] public bool ScanDocument { get; set; }

        /// <summary>Read by the printing service's filters.</summary>
        [NotColumn] public bool ATTA_FILE { get; set; }

        /// <summary>An attachment that cannot be printed (the printing service only names it).</summary>
        [NotColumn] public bool LINK { get; set; }

        /// <summary>An attachment the printing service prints from its file path instead of the stored data.</summary>
        [NotColumn] public bool Link { get; set; }
    }
}
