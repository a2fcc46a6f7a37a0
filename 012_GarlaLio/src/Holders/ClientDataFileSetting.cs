using AppSettings = GarlaLio.Properties.Settings;

namespace Holders
{
    /// <summary>
    /// The local client data file of the connection settings; the data transfer offers the client database
    /// as a source when one is set.
    /// </summary>
    internal sealed class ClientDataFileSetting
    {
        internal static string GetClientDataFile(AppSettings settings) { return settings.ClientDataFile; }
    }
}
