using System;

namespace GarlaLio.Documents
{
    public partial class AuswirkungenCoronaPage
    {
        /// <summary>
        /// Whether the page is shown inside the engagement planning / the closing meeting; nothing
        /// sets them, so they keep their default (false).
        /// </summary>
        public bool IsInAuftragsplanung { get; set; }

        public bool IsInSchlussbesprechung { get; set; }

        /// <summary>
        /// No code shows which radio buttons this enables or when; it does nothing.
        /// </summary>
        private void ableSelectionToAllRadButtons()
        {
        }

        /// <summary>
        /// Gives the signature the page's finish check, as the other pages do after an edit.
        /// </summary>
        private void UpdateIsFinishedState()
        {
            this.documentSignature.CanBeFinished = this.CheckCanBeFinished();
        }

        // The page's texts exist nowhere in the code; none is invented here, each read throws.
        private static string NotInThisBuild(string name) =>
            throw new NotSupportedException(name + ": the texts of this page are not part of this build");

        private static string txtTitelAuswirkungenCovid => NotInThisBuild(nameof(txtTitelAuswirkungenCovid));
        private static string txtErsetzenVon => NotInThisBuild(nameof(txtErsetzenVon));
        private static string txtErsetzenDurch => NotInThisBuild(nameof(txtErsetzenDurch));
        private static string txtHinweisSperreFeldauswahlCovidKeyDateWennNichtVerwendetWorden => NotInThisBuild(nameof(txtHinweisSperreFeldauswahlCovidKeyDateWennNichtVerwendetWorden));
        private static string txtHinweisInAuftragsplanungAnzeigeAuswirkungenCovidKeyDateWennNotCheckedUsedInAuswirkungenCoronaPage => NotInThisBuild(nameof(txtHinweisInAuftragsplanungAnzeigeAuswirkungenCovidKeyDateWennNotCheckedUsedInAuswirkungenCoronaPage));
        private static string txtUnvollstaendigVerwendetAuswirkungenCoronaRueberleitung => NotInThisBuild(nameof(txtUnvollstaendigVerwendetAuswirkungenCoronaRueberleitung));
        private static string txtMindestensEinFeldInAuftragsplanungAusgewaehlt => NotInThisBuild(nameof(txtMindestensEinFeldInAuftragsplanungAusgewaehlt));
        private static string txtMindestensEineAuswirkungAusgewaehlt => NotInThisBuild(nameof(txtMindestensEineAuswirkungAusgewaehlt));
        private static string txtStatusNichtAusgewaehlt => NotInThisBuild(nameof(txtStatusNichtAusgewaehlt));
        private static string txtHinweisTextNichtVerwendetKommentarPflschicht => NotInThisBuild(nameof(txtHinweisTextNichtVerwendetKommentarPflschicht));
    }
}
