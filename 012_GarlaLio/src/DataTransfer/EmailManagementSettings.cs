using GarlaLio.Models.Entities;

namespace GarlaLio
{
    /// <summary>
    /// The e-mail handling option the data transfer asks before it starts (setting GlobalStrings.Setting_EmailProgram).
    /// </summary>
    internal class EmailManagementSettings
    {
        public EmailManagementSettings(WpSetting setting)
        {
            Setting = setting;
        }

        public WpSetting Setting { get; }

        public bool IsManagementManual { get; set; }
    }
}
