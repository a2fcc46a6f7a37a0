namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
        /// <summary>
        /// Whether a loaded setting of this name exists (GetSetting would otherwise hand out a new global one).
        /// </summary>
        public bool HasSetting(string propertyName)
        {
            return FindSettingByName(propertyName) != null;
        }
    }
}
