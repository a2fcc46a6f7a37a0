namespace GarlaLio.Documents.Berichtskritik
{
    /// <summary>
    /// Messages of the page that generates the report review.
    /// </summary>
    internal static class MessageStatic
    {
        internal static string MessagePageHidden
        {
            get { return "Die Seite ist ausgeblendet."; }
        }

        /// <summary>
        /// Each property returns a fixed German literal; no translation lookup happens here.
        /// </summary>
        internal static string MessageDonotCheckSingleRadioCheckBox
        {
            get { return "Bitte wählen Sie eine Antwort aus."; }
        }

        internal static string MessageDonotDoesNotExplanatoryStatement
        {
            get { return "Bitte geben Sie eine Erläuterung ein."; }
        }
    }
}
