using System;
using System.Globalization;
using System.Linq;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.WpSettings;
using MinoTia;

namespace GarlaLio.Accounting.Reports
{
    public class AllgemeineAuftragsbedingungenPage : CustomizableReport
    {
        /// <summary>Whether the report opens for editing (setting "ZahlenmodulReportEdit"); nothing else reads it.</summary>
        private bool startEditOnOpening;

        public AllgemeineAuftragsbedingungenPage()
        {
            InitializeCustomizableReport(WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen, guidIsRegelGuid: false);
            // false is passed as the default for the edit-on-opening setting.
            startEditOnOpening = WpSettingsManager.Instance.GetGlobalSetting("ZahlenmodulReportEdit", bool.FalseString).GetBoolValue() ?? false;
        }

        private Boolean checkIfReportCanBeOpened(Boolean onOpen)
        {
            var usLaCu = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // For a Japanese user language, the report is refused for both opening and printing
            // when the English-for-Japanese setting is true, its default.
            if (usLaCu == "ja")
            {
                // The setting's key (wpConstants.USE_ENGLISH_TO_JAPANESE_REPORTS) is not part of this build, so its default applies.
                bool? startWithEN = true;
                if (startWithEN != null)
                {
                    if ((bool)startWithEN)
                        return false;
                }
            }
            // Only the printing path shows the warning; true is returned whichever way the box is
            // closed.
            if (onOpen == false)
                if (SynMessageBox.Show("Przycisk \"wpisz tekst przypominajacy o opcjach wystepujacych przy otwieraniu, to jest,,A4-właczone/pionowo, WIDOK - wylaczone/pionowo\",", "zabronione - wpisz treść komunikatu", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning) == SynMessageBoxResult.OK)
                    return true;
            return true;
        }
        public override Boolean CanPageBeOpened()
        {
            // true marks opening, which skips the warning.
            return checkIfReportCanBeOpened(true);
        }

        public override Boolean CanBePrinted()
        {
            return checkIfReportCanBeOpened(false);
        }
    }
}
