using System.Collections.Generic;
using System.IO;
using MiteRio.License;
using ProxyType = MiteRio.License.ZalveTo.ProxyType;

namespace CyvaTec.InteropDLL
{
    /// <summary>
    /// Holds the values Marshalling.CreateInputParams hands to the native InputParams object on
    /// each dll call
    /// </summary>
    internal class InputParamWrapper
    {
        public string Cmd;
        public bool ForceInternetCheck;
        public bool PreventInternetCheck;
        public string Serial;
        public string LicenseFilePath;
        public string ProjectKey;
        public string ProjectName;

        public string ProxyHost = "";
        public int ProxyPort;
        public string ProxyUser = "";
        public string ProxyPass = "";
        public ProxyType ProxyType = ProxyType.ProxyType_AutoDetect;

        /// <summary>user data ("ud_..." and other license settings) sent with every call</summary>
        public Dictionary<string, string> userParameters = new Dictionary<string, string>();
        /// <summary>the command of one call, e.g. "cmd" and "takeActivationItem0"</summary>
        public Dictionary<string, string> commandParameters = new Dictionary<string, string>();
        public Dictionary<string, string> debugParameters = new Dictionary<string, string>();
        public List<string> aditionalLicenseServers = new List<string>();
        public List<string> aditionalPingServers = new List<string>();

        /// <summary>
        /// Drops the command of the previous call; user data, servers, proxy, path and project stay.
        /// </summary>
        public void Clear()
        {
            Cmd = null;
            commandParameters.Clear();
        }

        /// <summary>
        /// Takes the proxy of the underlying operating system, as the license settings detect it.
        /// </summary>
        public void DetectProxy()
        {
            var proxy = new ZalveTo.RendaNex();
            proxy.DetectProxy();
            ProxyType = proxy.Type;
            ProxyHost = proxy.Hostname;
            ProxyPort = proxy.Port;
            ProxyUser = proxy.Username;
            ProxyPass = proxy.Password;
        }

        public string DumpToString()
        {
            StringWriter stringWriter = new StringWriter();
            ObjectDumper.Write(this, 10, stringWriter);
            return stringWriter.ToString();
        }
    }
}
