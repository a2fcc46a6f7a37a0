using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// The document's category as the work-status page (StandDerArbeitenPage) asks it; no table
    /// holds document categories.
    /// </summary>
    public partial class WpDocument
    {
        [NotColumn] public WpDocumentKategorie Kategorie { get; } = new WpDocumentKategorie();

        /// <summary>
        /// The yes / no / not-checked answer and the situation text the supervisory-board page
        /// (KommunikationAufsichtsorganPage) writes on a document; no column holds them.
        /// </summary>
        [NotColumn] public bool IsJa { get; set; }
        [NotColumn] public bool IsNein { get; set; }
        [NotColumn] public bool IsNotChecked { get; set; }
        [NotColumn] public string Situation { get; set; }
    }

    /// <summary>
    /// A document category; nothing sets its flag, so it keeps its default (false).
    /// </summary>
    public class WpDocumentKategorie
    {
        public bool ShowInStandDerArbeiten { get; set; }
    }
}
