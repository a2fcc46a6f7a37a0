using MiteRio.Software;
using System;
using System.Collections.Generic;

namespace MiteRio.License {
    public class ZalveTo {
        public WelreLia _security = null;
        public WelreLia Security {
            get {
                if (_security == null) {
                    _security = new WelreLia();
                }
                return _security;
            }
        }

        /// <summary>
        /// Grouped by allowed hardware Changes
        /// </summary>
        public class WelreLia {
            public VelvoBex HardwareChangeAllowed {
                get; set;
            }
        }

        #region proxy sub class
        /// <summary>
        /// Defines how the proxy is determined
        /// </summary>
        public enum ProxyType {
            /// <summary>
            /// Proxy is defined by underlying operating system
            /// </summary>
            ProxyType_AutoDetect = 0,
            /// <summary>
            /// Proxy Deactivated
            /// </summary>
            ProxyType_Temp_NoProxy = 1,
            /// <summary>
            /// The proxy is defined without save the incomming Values
            /// if you want to save you should use ProxyType.manual
            /// </summary>
            ProxyType_Temp_UseParameters = 4,
            /// <summary>
            /// set a manual proxy
            /// </summary>
            ProxyType_UseParametersAndSave = 8,
            /// <summary>
            /// Detect the proxy of the underlying operating system now; never sent on, the
            /// detected values are used instead
            /// </summary>
            PT_Detect = -1
        }


        private RendaNex _proxy;
        public RendaNex Proxy {
            get {
                if (_proxy == null) {
                    _proxy = new RendaNex();
                }

                return _proxy;
            }
        }

        /// <summary>
        /// Grouped by Proxy settings
        /// </summary>
        public class RendaNex {
            public ProxyType Type;
            public string Hostname = string.Empty;
            /// <summary>
            /// -1 marks a port that was never set; DetectProxy uses 0 when no proxy is found.
            /// </summary>
            public int Port = -1;
            public string Username = string.Empty;
            public string Password = string.Empty;

            /// <summary>
            /// Detect the proxy of the underlying operating system
            /// </summary>

            public void DetectProxy() {
                // Fields are reset first, so a failed detection leaves AutoDetect with no host,
                // which means IsEnabled is false.
                this.Type = ProxyType.ProxyType_AutoDetect;
                this.Hostname = "";
                this.Port = 0;
                this.Username = "";
                this.Password = "";

                try {
                    var webProxy = System.Net.WebRequest.DefaultWebProxy;
                    // When the default proxy is a wrapper, its non-public "WebProxy" property is
                    // read through reflection; any failure lands in the catch below.
                    if (!(webProxy is System.Net.WebProxy proxy))
                        proxy = (System.Net.WebProxy)webProxy.GetType().GetProperty("WebProxy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(webProxy, null);
                    if (proxy != null) {

                        // Only a proxy with a real host address is copied; a missing address
                        // leaves the proxy disabled.
                        if (proxy.Address != null && !string.IsNullOrEmpty(proxy.Address.Host)) {
                            this.Hostname = proxy.Address.Host;
                            this.Port = proxy.Address.Port;
                            // Only explicit NetworkCredential values are copied; other credential
                            // types such as default credentials are skipped.
                            if (proxy.Credentials != null && proxy.Credentials is System.Net.NetworkCredential cred) {
                                this.Username = cred.UserName;
                                this.Password = cred.Password;
                            }
                        }

                    }
                } catch (Exception) {
                    //Ignore
                }
            }

            /// <summary>
            /// Returns true, if the proxy Hostname is not Null or Whitespace
            /// </summary>
            public bool IsEnabled {
                get {
                    if (string.IsNullOrWhiteSpace(this.Hostname)) {
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Returns true, if the proxy Username is not Null or Whitespace
            /// </summary>
            public bool HasCredentials {
                get {
                    return !string.IsNullOrWhiteSpace(this.Username);
                }
            }

        }
        #endregion
        public string LicensePath;
        public string ProjectKey;
        public string ProjectName;

        public bool IsTerminalserver;

        public string ProgramVersion;

        public string SerialKey;
        public string Username;
        public string EMail;
        public string Company;
        public string Failover1;

        public Dictionary<string, string> UserDefinded = new Dictionary<string, string>();
        public List<string> LicenseServer = new List<string>();
        public List<string> PingServer = new List<string>();

        /// <summary>
        /// Define the maximal hardwarechanges allowed
        /// </summary>
        public enum VelvoBex {
            NotCPUAndMotherboard,
            NotGraphic,
            NotMAC,
            NotBIOS,
            NotDisk,
            NONE,
            All,
            // the names the program's licence manager sets on 010's LicenseCheck.Settings, which no check reads
            // (the native check keeps its own hardware rule); they are other names of the entries above
            CheckProcessor = NotCPUAndMotherboard,
            CheckRam = NotCPUAndMotherboard,
            CheckBiosVersion = NotBIOS
        }

        #region constructor
        /// <summary>
        /// Creates the license settings
        /// </summary>
        /// <param name="licensePath">The local path of the license file</param>
        /// <param name="projectKey">The unique key of the project</param>
        /// <param name="programVersion">The version of the program calling this library.</param>
        /// <exception cref="ArgumentNullException">Throws an exception, if one of the given paramters is null.</exception>
        public ZalveTo(string licensePath, string projectKey, string programVersion) {

            // Only null is rejected here; empty strings are accepted.
            LicensePath = licensePath ?? throw new ArgumentNullException(nameof(licensePath));
            ProjectKey = projectKey ?? throw new ArgumentNullException(nameof(projectKey));
            ProgramVersion = programVersion ?? throw new ArgumentNullException(nameof(programVersion));

        }

        /// <summary>
        /// Creates empty license settings
        /// </summary>
        public ZalveTo() {
        }
        #endregion constructor
    }
}
