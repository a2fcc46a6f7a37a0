namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
        /// <summary>
        /// Whether the firm belongs to the Normera group (the GesamtU control pages then show the
        /// group's wording and decisions). No setting or code in this build sets it, so it is false.
        /// </summary>
        public bool IsNormeraGroupCompany { get; set; }
    }
}
