namespace GarlaLio.Documents.Helpers.Freifragen
{
    public partial class MusterberichtJaNeinQT
    {
        /// <summary>The persisted name of the row's answer border (a page that repeats rows gives each its own).</summary>
        public string VisibilityTextbausteinPropertyName { get; set; }

        /// <summary>The persisted name of the row's text field (a page that repeats rows gives each its own).</summary>
        public string NeueInformationsTextbausteinPropertyName { get; set; }

        /// <summary>Whether the row holds nothing: no question text and no answer.</summary>
        public bool IsEmpty => !HasQuestionText && !IsAnswerSet;
    }
}
