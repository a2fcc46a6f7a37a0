namespace GarlaLio.Documents.Helpers
{
    public partial class TextStyleEditor
    {
        /// <summary>
        /// The edited style is a stored one rather than the built-in default (set by the
        /// general-questions page when it loads the styles).
        /// </summary>
        public bool IsCustomStyle { get; set; }
    }
}
