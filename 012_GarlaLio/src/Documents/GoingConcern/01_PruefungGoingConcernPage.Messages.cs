namespace GarlaLio.Documents.GoingConcern
{
    public partial class PruefungGoingConcernPage
    {
        /// <summary>
        /// Messages of the page's signature when a step is not answered.
        /// </summary>
        private static class Default
        {
            internal static string PleaseEnterForm
            {
                get { return "Bitte die Prüfungsschritte ausfüllen."; }
            }

            internal static string PleaseCompleteSecondStep
            {
                get { return "Bitte den zweiten Schritt vollständig beantworten."; }
            }
        }
    }
}
