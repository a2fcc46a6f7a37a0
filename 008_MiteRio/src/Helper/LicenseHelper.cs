/*
 * Maps license commands and license sources to the objects and names that carry them out. These
 * are the command name sent as text, the API object that runs a web request, and the object that
 * loads the license. Values not listed in a switch give an empty string or null, so callers get
 * nothing usable for them.
 */
using MiteRio.License;
using MiteRio.License.Api;
using MiteRio.License.Source;
using MiteRio.License.WebServiceStubs;
using MiteRio.LicenseCmd;

namespace MiteRio.Helper
{
    public class LicenseHelper
    {

        public static string CommandFactory(LicenseCommands cmd)
        {
            switch (cmd)
            {
                case LicenseCommands.Activate:
                    return "activate";
                case LicenseCommands.Deactivate:
                    return "deactivate";
                case LicenseCommands.Check:
                    return "check";
                case LicenseCommands.GetActivationStates:
                    return "getActivationStates";
                case LicenseCommands.GetModules:
                    return "getModules";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Activate, Deactivate and Check all map to ApiExecuteLicenseAction with the same request
        /// and settings. GetActivationStates and GetModules each get their own API class.
        /// </summary>
        public static IApi ApiFactory(LicenseCommands cmd, executeRequest lic, ZalveTo setting)
        {
            switch (cmd)
            {
                case LicenseCommands.Activate:
                    return new ApiExecuteLicenseAction(lic, setting);
                case LicenseCommands.Deactivate:
                    return new ApiExecuteLicenseAction(lic, setting);
                case LicenseCommands.Check:
                    return new ApiExecuteLicenseAction(lic, setting);
                case LicenseCommands.GetActivationStates:
                    return new ApiGetActivationStates(lic, setting);
                case LicenseCommands.GetModules:
                    return new ApiGetLicenseModules(lic, setting);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only LicenseSource.File yields an object, a LicenseFile built from the settings. Every
        /// other source returns null.
        /// </summary>
        public static ILicense LicenseSourceFactory(LicenseSource source, ZalveTo setting)
        {
            switch (source)
            {
                case LicenseSource.File:
                    return new LicenseFile(setting);
                default:
                    return null;
            }
        }
    }
}
