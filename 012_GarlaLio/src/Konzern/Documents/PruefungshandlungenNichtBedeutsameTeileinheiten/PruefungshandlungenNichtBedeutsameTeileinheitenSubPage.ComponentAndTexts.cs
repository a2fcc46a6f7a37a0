namespace GarlaLio.Konzern.Documents.PruefungshandlungenNichtBedeutsameTeileinheiten
{
    public partial class PruefungshandlungenNichtBedeutsameTeileinheitenSubPage
    {
        /// <summary>
        /// The component this page is for (a Subsidiary); nothing in the program sets it, so the
        /// headings keep their general text.
        /// </summary>
        public object SelectedWpLibraryDocument { get; set; }

        /// <summary>
        /// Plain flag: whether all prior-year results are taken over, which hides the details;
        /// nothing in the program sets it.
        /// </summary>
        public bool VjAlle { get; set; }

        /// <summary>
        /// Texts of the page: the selector heading (the heading the XAML shows, kept when no
        /// component is named), the same heading naming the component, and the notice on a
        /// locked group box.
        /// </summary>
        private static class Constants
        {
            public const string Konzern = "{Konzern}";
            public const string EntityAuditor = "Auswahl Teileinheitsprüfer:";
            // The notice text and the component heading exist nowhere in the code; none is invented here, each read throws.
            public static string MessageBox_WritingNotAlloved => throw new System.NotSupportedException("The text MessageBox_WritingNotAlloved is not part of this build");
            public const string Notice = "Hinweis";

            public static class ConstantsTSKorrukturen
            {
                public static string EntityAuditorKap131_132 => throw new System.NotSupportedException("The text EntityAuditorKap131_132 is not part of this build");
            }
        }
    }
}
