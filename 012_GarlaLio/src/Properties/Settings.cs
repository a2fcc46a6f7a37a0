using System;
using System.Globalization;
using System.Security.Principal;

namespace GarlaLio.Properties {

    internal sealed partial class Settings {

        /// <summary>
        /// True when the Windows user running the program is an administrator; the database
        /// service functions are offered to administrators only.
        /// </summary>
        public static bool IsAdmin {
            get {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent()) {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        /// <summary>
        /// Reads a setting by its name as text. A name these settings do not hold gives
        /// defaultValue.
        /// </summary>
        public string GetValue(string name, string defaultValue) {
            if (base.Properties[name] == null) {
                return defaultValue;
            }
            return Convert.ToString(this[name], CultureInfo.InvariantCulture);
        }
    }
}
