namespace GarlaLio.Konzern.Helpers
{
    public partial class SimpleSelectorViewModel
    {
        /// <summary>
        /// Whether the selector was chosen (the GesamtU accounting-policy page sets it in group mode
        /// when a risk box is checked). Nothing reads it in this build.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
