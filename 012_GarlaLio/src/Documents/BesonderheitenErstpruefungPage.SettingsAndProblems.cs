using MinoTia;

namespace GarlaLio.Documents
{
    public partial class BesonderheitenErstpruefungPage
    {
        /// <summary>The planning settings of the statement the page reads.</summary>
        private static class Setting
        {
            public const string PlanungDocumentType = "PLANUNG_DOCUMENT_TYPE";
            public const string PlanungMussEntschaedigung = "PLANUNG_MUSS_ENTSCHAEDIGUNG";
        }

        /// <summary>Whether the group is marked unaudited; nothing in this build sets it, so it is false.</summary>
        public bool IsKonzernUngeprueft { get; set; }

        /// <summary>Whether the statement follows the old standard; nothing in this build sets it, so it is false.</summary>
        public bool IsOldStandard { get; set; }

        // The page's messages come from the numbered text table, which is not part of this build.
        private static string Problem2 => WPLocalizer.S(nameof(Problem2));
        private static string Problem15 => WPLocalizer.S(nameof(Problem15));
        private static string Problem16 => WPLocalizer.S(nameof(Problem16));
        private static string Problem45 => WPLocalizer.S(nameof(Problem45));
        private static string Problem46 => WPLocalizer.S(nameof(Problem46));
        private static string Problem112 => WPLocalizer.S(nameof(Problem112));
        private static string Problem113 => WPLocalizer.S(nameof(Problem113));
        private static string Problem114 => WPLocalizer.S(nameof(Problem114));
        private static string Problem155 => WPLocalizer.S(nameof(Problem155));
        private static string Problem171 => WPLocalizer.S(nameof(Problem171));
        private static string Problem172 => WPLocalizer.S(nameof(Problem172));
    }

    internal static class BesonderheitenCheckBoxExtensions
    {
        /// <summary>
        /// Marks a check box of a group project with the problem it stands for: the text shows as
        /// the box's tool tip.
        /// </summary>
        public static void SetSpecialCheckBox(this SynRadioCheckBox checkBox, string problem)
        {
            checkBox.ToolTip = problem;
        }
    }
}
