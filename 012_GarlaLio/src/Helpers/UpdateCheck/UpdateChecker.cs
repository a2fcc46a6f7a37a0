/*
 * Checks a remote XML feed for newer releases of the running program. LoadDocument downloads and
 * parses the feed from Url once and caches it, and both checks return false or null until that has
 * succeeded. CheckForCriticalUpdates compares the Version attribute of each critical Release entry
 * with the entry assembly's version. CheckForSuccessorUpdates reads the SuccessorRelease entry and
 * reports it only when no program in the Windows uninstall registry has the same major version.
 * Failures go to the passed ILog instead of being thrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using log4net;

namespace GarlaLio.Helpers.UpdateCheck
{
    internal sealed class UpdateChecker
    {
        /// <summary>
        /// Assigned only after a full parse, so a failed download leaves it null and the next
        /// LoadDocument call tries again.
        /// </summary>
        private XmlDocument XmlDoc { get; set; }

        public string Url { get; set; }

        public bool LoadDocument(ILog log)
        {
            if (string.IsNullOrEmpty(Url))
            {
                return false;
            }

            // Once loaded, the feed is not fetched again for this instance, even if Url changes.
            if (XmlDoc != null)
            {
                return true;
            }

            System.Net.WebClient client = new System.Net.WebClient();
            // Downloads go through the system's default proxy, authenticated with the current
            // user's credentials.
            System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
            proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            client.Proxy = proxy;

            try
            {
                string xmlData = client.DownloadString(Url);
                using (var stringReader = new StringReader(xmlData))
                {
                    using (var reader = XmlReader.Create(stringReader))
                    {
                        var doc = new XmlDocument();
                        doc.Load(reader);
                        XmlDoc = doc;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Download and XML errors are logged and reported as false.
                log.Error("Fehler beim Laden der Update-Informationen von \"" + Url + "\": " + ex.Message);
            }
            return false;
        }

        public bool CheckForCriticalUpdates(ILog log)
        {
            if (XmlDoc == null)
            {
                return false;
            }

            // The path is relative to the document node, so the root element must be Product;
            // Category is matched against the numeric value of Category.Critical.
            string xpath = string.Format("Product/Release[@Category = '{0}']", (int)Helpers.Category.Critical);
            try
            {
                var nodeList = XmlDoc.SelectNodes(xpath);
                if (nodeList == null || nodeList.Count == 0)
                {
                    log.Info("Update-Prüfung: Keine Knoten zum Ausdruck '" + xpath + "' gefunden");
                    return false;
                }

                // Without an entry assembly there is nothing to compare, so no update is reported.
                Version installedVersion = Assembly.GetEntryAssembly()?.GetName().Version;
                if (installedVersion == null)
                {
                    return false;
                }

                foreach (var node in nodeList)
                {
                    if (node is XmlNode)
                    {
                        var xmlNode = node as XmlNode;
                        var versionNode = xmlNode.SelectSingleNode("@Version");
                        var versionValue = versionNode != null ? versionNode.InnerText : null;
                        // Entries without a Version attribute are logged and skipped.
                        if (string.IsNullOrEmpty(versionValue))
                        {
                            log.Warn("Update-Prüfung: Keine Versionsinformation gefunden: " + xmlNode.InnerText);
                        }
                        else
                        {
                            Version version = new Version(versionValue);
                            if (version > installedVersion)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Fehler bei der Suche nach wichtigen Updates: " + ex.Message);
            }

            return false;
        }

        public SuccessorInformation CheckForSuccessorUpdates(ILog log)
        {
            try
            {
                // A missing feed and a missing SuccessorRelease element both give null.
                var successorReleaseNode = XmlDoc?.SelectSingleNode("Product/SuccessorRelease");
                if (successorReleaseNode == null)
                {
                    return null;
                }

                var versionNode = successorReleaseNode.Attributes?.GetNamedItem("Version");
                var dateNode = successorReleaseNode.Attributes?.GetNamedItem("ReleaseDate");
                var periodNode = successorReleaseNode.Attributes?.GetNamedItem("AuditPeriod");

                // All three attributes are required; if any one is missing, no successor is
                // reported.
                if (versionNode == null || dateNode == null || periodNode == null)
                {
                    return null;
                }

                Version version = new Version(versionNode.Value);
                // A successor whose major version is already installed is not offered.
                if (IsVersionInstalled(version))
                {
                    return null;
                }

                // ReleaseDate goes through the parsing setter of SuccessorInformation.
                return new SuccessorInformation()
                {
                    AuditPeriod = periodNode.Value,
                    ReleaseDate = dateNode.Value,
                    Version = versionNode.Value
                };
            }
            catch (Exception ex)
            {
                log.Error("Fehler bei der Suche nach eine neuen Jahresversion: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Scans uninstall entries for a program whose DisplayName and Publisher both start with
        /// "garlalio", ignoring case, and whose VersionMajor equals version.Major; an entry with
        /// VersionMajor 5 matches successor 5.2 but not 6.0.
        /// </summary>
        private bool IsVersionInstalled(Version version)
        {
            const string productIdString = "garlalio";
            const string xpName = @"DisplayName";
            const string xpPublisher = @"Publisher";
            const string xpVersionMajor = @"VersionMajor";

            // On 64-bit Windows the WOW6432Node view is read, which holds the uninstall entries of
            // 32-bit programs.
            var registryPath = Environment.Is64BitOperatingSystem
                ? @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
                : @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            using (var baseKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath))
            {
                if (baseKey == null)
                {
                    // Without the uninstall key the version counts as installed, so no successor
                    // is reported.
                    return true;
                }

                foreach (var subKey in baseKey.GetSubKeyNames())
                {
                    using (var appKey = baseKey.OpenSubKey(subKey))
                    {
                        if (appKey == null)
                        {
                            continue;
                        }

                        try
                        {
                            string productName = (string)appKey.GetValue(xpName);
                            string publisher = (string)appKey.GetValue(xpPublisher);
                            var versionMajor = appKey.GetValue(xpVersionMajor);
                            if (string.IsNullOrEmpty(productName) || string.IsNullOrEmpty(publisher) || versionMajor == null)
                            {
                                continue;
                            }

                            if (!productName.StartsWith(productIdString, StringComparison.InvariantCultureIgnoreCase) ||
                                !publisher.StartsWith(productIdString, StringComparison.InvariantCultureIgnoreCase))
                            {
                                continue;
                            }

                            // VersionMajor must be stored as a 32-bit integer; any other value
                            // type makes this cast throw, and the empty catch then skips the
                            // entry.
                            int current = (int)versionMajor;
                            // if the current value is not equal, this is not the correct product
                            if (current == version.Major)
                            {
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // When no entry matches, the successor counts as not installed.
            return false;
        }
    }
}
