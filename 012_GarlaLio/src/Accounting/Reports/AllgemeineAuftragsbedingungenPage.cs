using System;
using System.Linq;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using MinoTia;

namespace GarlaLio.Accounting.Reports
{
    public class AllgemeineAuftragsbedingungenPage : CustomizableReport
    {
        public AllgemeineAuftragsbedingungenPage()
            : base(WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen)
        {
            // false is passed as the default for the edit-on-opening setting.
            startEditOnOpening = SynSettings.GetInstance().getApplicationSetting("ZahlenmodulReportEdit", false);
        }

        private Boolean checkIfReportCanBeOpened(Boolean onOpen)
        {
            var usLaCu = SynSettings.GetInstance().getUserlocalSetting(usersettingstext.USER_LANGUAGE);
            // For a Japanese user language, the report is refused for both opening and printing
            // when the English-for-Japanese setting is true, which is also its default.
            if (SynCompare.Contains(usLaCu, wpConstants.LANGUAGE_JAPANESE))
            {
                var startWithEN = SynSettings.GetInstance().getApplicationSetting(wpConstants.USE_ENGLISH_TO_JAPANESE_REPORTS, true);
                if (startWithEN != null)
                {
                    if ((bool)startWithEN)
                        return false;
                }
            }
            // Only the printing path shows the warning; true is returned whichever way the box is
            // closed.
            if (onOpen == false)
                if (SynMessageBox.Show(SynGlobals.Instance.Text("Przycisk \"wpisz tekst przypominajacy o opcjach wystepujacych przy otwieraniu, to jest,,A4-właczone/pionowo, WIDOK - wylaczone/pionowo\","), SynGlobals.Instance.Text("zabronione - wpisz treść komunikatu"), SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning) == SynMessageBoxResult.OK)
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
