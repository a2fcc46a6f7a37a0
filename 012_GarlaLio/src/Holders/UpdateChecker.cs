/*
 * Downloads an XML document from Url once and caches it, then answers questions about updates from
 * that cached copy. FetchDocument must load the document first; until it does, HasNewerVersion and
 * ReadUpdateInfo return their no-document results. HasNewerVersion compares version entries chosen
 * by a formatted XPath against the entry assembly's version. ReadUpdateInfo builds an AuditHeader
 * from three attributes of one node, unless IsVersionInstalled finds an uninstall registry entry
 * with the same major version. All three public methods log failures instead of throwing, and
 * their boolean results come from EmbeddedData reads.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using log4net;
using Microsoft.Win32;

namespace Holders
{
    internal sealed class UpdateChecker
    {
        /// <summary>
        /// Holds the cached document. It is set only by FetchDocument after a full parse, and once
        /// set it stops any further download.
        /// </summary>
        private XmlDocument xmlDoc;
        private string url;

        public UpdateChecker()
        {
        }

        private XmlDocument XmlDoc
        {
            get
            {
                return xmlDoc;
            }
            set
            {
                xmlDoc = value;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        public bool FetchDocument(ILog log)
        {
            // A blank Url and an already cached document both return before any network access.
            if (string.IsNullOrWhiteSpace(Url))
            {
                return EmbeddedData.ReadInt32(49908) != 0;
            }
            if (XmlDoc != null)
            {
                return EmbeddedData.ReadInt32(49912) != 0;
            }
            WebClient client = new WebClient();
            // Uses the system proxy with the current user's default credentials, so downloads can
            // pass through an authenticating proxy.
            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = CredentialCache.DefaultCredentials;
            client.Proxy = proxy;
            try
            {
                string content = client.DownloadString(Url);
                using (StringReader stringReader = new StringReader(content))
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(xmlReader);
                    // The document is assigned only after Load completes, so a download or parse
                    // failure leaves it null and a later call tries again.
                    XmlDoc = document;
                }
                return EmbeddedData.ReadInt32(49916) != 0;
            }
            catch (Exception ex)
            {
                // Failures are logged with the URL and the full exception, and the call then falls
                // through to the failure result.
                log.Error(string.Concat(StringPool.ReadPackedString(207542), Url, StringPool.ReadPackedString(207639), ex.ToString()));
            }
            return EmbeddedData.ReadInt32(49920) != 0;
        }

        public bool HasNewerVersion(ILog log)
        {
            if (XmlDoc == null)
            {
                return EmbeddedData.ReadInt32(49924) != 0;
            }
            // The XPath is built by formatting a pooled string with an embedded integer.
            string xpath = string.Format(StringPool.ReadPackedString(207646), EmbeddedData.ReadInt32(49928));
            try
            {
                XmlNodeList nodes = XmlDoc.SelectNodes(xpath);
                if (nodes == null || nodes.Count == 0)
                {
                    log.Info(string.Concat(StringPool.ReadPackedString(207715), xpath, StringPool.ReadPackedString(207802)));
                    return EmbeddedData.ReadInt32(49932) != 0;
                }
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, and without a current version no comparison is
                // possible.
                Version currentVersion = entryAssembly == null ? null : entryAssembly.GetName().Version;
                if (currentVersion == null)
                {
                    return EmbeddedData.ReadInt32(49936) != 0;
                }
                foreach (object item in nodes)
                {
                    XmlNode node = item as XmlNode;
                    if (node != null)
                    {
                        XmlNode versionNode = node.SelectSingleNode(StringPool.ReadPackedString(207823));
                        string versionText = versionNode != null ? versionNode.InnerText : null;
                        if (string.IsNullOrWhiteSpace(versionText))
                        {
                            // Entries without version text are logged at warn level and skipped.
                            log.Warn(string.Concat(StringPool.ReadPackedString(207840), node.InnerText));
                        }
                        else
                        {
                            // Malformed text throws here, and the catch below ends the whole scan,
                            // so later entries are never checked.
                            Version availableVersion = new Version(versionText);
                            // Components are compared in order: 2.1 beats 2.0.9 because minor 1 >
                            // 0. Components that are not given count as lower, so 2.1 < 2.1.0.
                            if (availableVersion > currentVersion)
                            {
                                return EmbeddedData.ReadInt32(49940) != 0;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Concat(StringPool.ReadPackedString(207945), ex.ToString()));
            }
            return EmbeddedData.ReadInt32(49944) != 0;
        }

        /// <summary>
        /// Returns null when there is no cached document, the node or any of its three attributes
        /// is missing, the version is already installed, or an exception occurs.
        /// </summary>
        public AuditHeader ReadUpdateInfo(ILog log)
        {
            try
            {
                XmlDocument document = XmlDoc;
                XmlNode infoNode = document == null ? null : document.SelectSingleNode(StringPool.ReadPackedString(208036));
                if (infoNode == null)
                {
                    return null;
                }
                // Attributes is null for nodes that are not elements, so each lookup guards
                // against it.
                XmlNode versionAttribute = infoNode.Attributes == null ? null : infoNode.Attributes[StringPool.ReadPackedString(159749)];
                XmlNode dateAttribute = infoNode.Attributes == null ? null : infoNode.Attributes[StringPool.ReadPackedString(208085)];
                XmlNode urlAttribute = infoNode.Attributes == null ? null : infoNode.Attributes[StringPool.ReadPackedString(208108)];
                if (versionAttribute == null || dateAttribute == null || urlAttribute == null)
                {
                    return null;
                }
                // A malformed version attribute throws FormatException, which the catch below
                // logs.
                Version version = new Version(versionAttribute.Value);
                if (IsVersionInstalled(version))
                {
                    return null;
                }
                AuditHeader info = new AuditHeader();
                info.Url = urlAttribute.Value;
                // The date is copied as raw attribute text and is not parsed.
                info.AuditDate = dateAttribute.Value;
                info.Version = versionAttribute.Value;
                return info;
            }
            catch (Exception ex)
            {
                log.Error(string.Concat(StringPool.ReadPackedString(208131), ex.ToString()));
            }
            return null;
        }

        private bool IsVersionInstalled(Version version)
        {
            // The uninstall key path depends on whether the operating system is 64-bit.
            string uninstallPath = Environment.Is64BitOperatingSystem ? StringPool.ReadPackedString(208339) : StringPool.ReadPackedString(208236);
            using (RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(uninstallPath))
            {
                if (uninstallKey == null)
                {
                    // OpenSubKey returns null when the key is absent, and the result is then an
                    // embedded flag.
                    return EmbeddedData.ReadInt32(49948) != 0;
                }
                string[] subKeyNames = uninstallKey.GetSubKeyNames();
                // The loop's start index and step are both read from EmbeddedData.
                for (int i = EmbeddedData.ReadInt32(49952); i < subKeyNames.Length; i += EmbeddedData.ReadInt32(49968))
                {
                    using (RegistryKey productKey = uninstallKey.OpenSubKey(subKeyNames[i]))
                    {
                        if (productKey == null)
                        {
                            continue;
                        }
                        try
                        {
                            string displayName = productKey.GetValue(StringPool.ReadPackedString(208466)) as string;
                            string publisher = productKey.GetValue(StringPool.ReadPackedString(208489)) as string;
                            object versionValue = productKey.GetValue(StringPool.ReadPackedString(208508));
                            // Entries lacking a display name, a publisher or a version value are
                            // skipped.
                            if (string.IsNullOrWhiteSpace(displayName) || string.IsNullOrWhiteSpace(publisher) || versionValue == null)
                            {
                                continue;
                            }
                            // Both the display name and the publisher must begin with the same
                            // pooled prefix, using comparison modes read from EmbeddedData.
                            if (!displayName.StartsWith(StringPool.ReadPackedString(96112), (StringComparison)EmbeddedData.ReadInt32(49956))
                                || !publisher.StartsWith(StringPool.ReadPackedString(96112), (StringComparison)EmbeddedData.ReadInt32(49960)))
                            {
                                continue;
                            }
                            // A version value that is not stored as an int throws
                            // InvalidCastException here. The empty catch then skips that entry.
                            int installedVersion = (int)versionValue;
                            // Only the major number is compared, so an installed value of 3
                            // matches version 3.2.1.
                            if (installedVersion == version.Major)
                            {
                                return EmbeddedData.ReadInt32(49964) != 0;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return EmbeddedData.ReadInt32(49972) != 0;
        }
    }
}
