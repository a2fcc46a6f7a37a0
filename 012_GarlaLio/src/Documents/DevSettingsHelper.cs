namespace GarlaLio.Documents
{
    /// <summary>
    /// Developer switches of the size-class page (GroessenKlassePage): whether the rates of the K tables
    /// are used and whether the option panel shows. Nothing in this build sets them, so both stay off.
    /// </summary>
    public static class DevSettingsHelper
    {
        public static bool IsGroessenKlasseBeiK(WpBasicPage page)
        {
            return false;
        }

        public static bool HasGroessenKlasseOptionen(WpBasicPage page)
        {
            return false;
        }
    }
}
