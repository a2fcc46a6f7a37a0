using System.Windows.Controls;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    /// <summary>
    /// Names the page's constructor, CanPageBeOpened and InitPage read that no file holds. Nothing in this build
    /// stores the page's report settings or the profit-appropriation option, so each keeps its default (off).
    /// </summary>
    public partial class ErtragslagePage
    {
        private readonly PageSettings Settings = new PageSettings();

        /// <summary>Nothing sets the profit-appropriation option.</summary>
        private bool UseGewinnverwendung { get; set; }

        /// <summary>
        /// The page has rows when the current annual statement is shown, the rule the GuV page of the same reports
        /// uses for CanPageBeOpened.
        /// </summary>
        private bool HasRowsToShow => GarlaLio.Models.Entities.Jahresabschluss.IsJapVisible(WpSingleton.Instance.CurrentJahresabschluss);

        /// <summary>The page formats; no file shows what a format changes, so setting one changes nothing.</summary>
        private enum WpDefaultFormat
        {
            Mittelgrau
        }

        private void SetFormat(Panel panel, WpDefaultFormat format)
        {
        }

        /// <summary>The page's report settings, stored as strings where "0" is off.</summary>
        private sealed class PageSettings
        {
            public ReportSettingValues ReportSettings { get; } = new ReportSettingValues();
        }

        private sealed class ReportSettingValues
        {
            public string WpReportVermögensertragslageJahr { get; set; } = "0";

            public string VermögensertragslageShowBorders { get; set; } = "0";

            public string VermögensertragslageShowDiffColumn { get; set; } = "0";

            public string VermögensertragslageHideFirstColumn { get; set; } = "0";

            /// <summary>No store holds these values, so there is nothing to save.</summary>
            public void SaveSetting()
            {
            }
        }
    }
}
