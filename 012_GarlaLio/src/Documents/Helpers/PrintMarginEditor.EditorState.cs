namespace GarlaLio.Documents.Helpers
{
    public partial class PrintMarginEditor
    {
        /// <summary>
        /// Name of the property whose source was last updated; the general-questions page shows its
        /// margin hint only for "PrintMargin". Nothing sets it, so it reads null.
        /// </summary>
        public new string SourceUpdated { get; set; }

        /// <summary>The editor takes no input; a plain flag nothing sets.</summary>
        public bool IsReadOnly { get; set; }
    }
}
