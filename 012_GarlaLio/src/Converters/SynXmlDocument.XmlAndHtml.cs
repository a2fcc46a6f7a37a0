/*
 * Builds XML nodes for the report document and turns saved XML into HTML by applying an XSLT
 * stylesheet stored as an embedded resource. Element helpers wrap values in attributes named after
 * enum members, and HTML-formatted content goes into CDATA so its markup survives. Convert2Html
 * derives the output names, then TryTransform runs XmlToHtml once or twice, changing the shared
 * allExtraParams between runs. Static helpers build desktop output paths, convert in-memory XML
 * through a temporary file, and return a WPF default collection view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Xsl;
using MinoTia;
using System.Xml;
using System.IO;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    /// <summary>
    /// XML file writer embedded in layout with XSLT
    /// </summary>
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// The attribute name is the enum member's text; a null value becomes an empty string
        /// rather than a missing value.
        /// </summary>
        private XmlAttribute MakeAttribute(AtributeType type, object value)
        {
            var parentAttribute = document.CreateAttribute(type.ToString());
            parentAttribute.Value = (value ?? (object)string.Empty).ToString();
            return parentAttribute;
        }

        /// <summary>
        /// When the format attribute's value is the HTML member name, data goes into a CDATA
        /// section so the markup is kept as text; otherwise InnerText escapes it. Empty data leaves
        /// the element without content.
        /// </summary>
        private XmlElement AddElement(PrintType type, XmlAttribute format, string data) {
            var element = document.CreateElement(type.ToString());
            if (format != null) {
                element.Attributes.Append(format);
            }
            if (!string.Empty.Equals(data)) {
                if (format != null && FormatType.HTML.ToString().Equals(format.Value)) {
                    element.AppendChild(document.CreateCDataSection(data));
                    return element;
                }
                element.InnerText = data;
            }
            return element;
        }

        /// <summary>
        /// An empty list returns null. An attribute named after the format member is used first, so
        /// HTML content gets CDATA handling. Without one, the first attribute creates the element
        /// and later ones are appended to it.
        /// </summary>
        private XmlElement AddElement(PrintType type, List<XmlAttribute> attributes, string data) {
            XmlElement xmlIsNew = null;

            if (attributes.Count > 0) {
                var formatAttr = attributes.FirstOrDefault(xa => AtributeType.format.ToString().Equals(xa.Name));
                if (formatAttr != null) {
                    xmlIsNew = AddElement(type, formatAttr, data);
                }

                foreach (var att in attributes) {
                    if (xmlIsNew == null) {
                        xmlIsNew = AddElement(type, att, data);
                        continue;
                    }
                    if (!AtributeType.format.ToString().Equals(att.Value)) {
                        var newAttribute = xmlIsNew.Attributes.Append(att);
                    }
                }

            }
            return xmlIsNew;
        }

        /// <summary>
        /// Uses vertical orientation by default.
        /// </summary>
        private XmlElement AddLayoutElement(bool format, string data) {
            return AddLayoutElement(format, data, Orientation.Vertical);
        }

        /// <summary>
        /// The element is always flagged as HTML format, and its text holds the boolean as "True"
        /// or "False".
        /// </summary>
        private XmlElement AddLayoutElement(bool format, string data, Orientation orientation) {
            var xml = CreateElement(PrintType.list);
            xml.Attributes.Append(MakeAttribute(AtributeType.wrap, "wrap"));
            xml.Attributes.Append(CreateTypeAttribute(AtributeType.format, FormatType.HTML));
            xml.Attributes.Append(MakeAttribute(AtributeType.appearance, data));
            xml.Attributes.Append(MakeAttribute(AtributeType.orientation, orientation.ToString()));
            xml.InnerText = format.ToString();
            return xml;
        }

        /// <summary>
        /// Get string equivalent to xml source document
        /// </summary>
        /// <returns></returns>
        public string ToXmlString()
        {
            // The next line reads document directly, so WriteHeader with a default UserInfo has to
            // fill it in first.
            if (document == null) this.WriteHeader(new UserInfo());         
            return document.OuterXml;
        }

        /// <summary>
        /// Get the file names of XML
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string[] GetHtmlFileNames(String name, bool separateLayouts)
        {
            string xslFile = null;
            string xmlFile = null;
            // In separate mode the last four characters are cut off, for example "invoice.xml"
            // becomes "invoice.htm" and "invoice.xml". A name shorter than four characters makes
            // Substring throw.
            if (!separateLayouts)
            {
                xslFile = (name + ".htm");
                xmlFile = (name + ".xml");
            }
            else
            {
                xslFile = (name.Substring(0, name.Length - 4) + ".htm");
                xmlFile = (name.Substring(0, name.Length - 4) + ".xml");
            }
            var result = new string[EXPORT_FILES_COUNT];
            // The .htm name goes in the XML_FILE slot and the .xml name in the XSL_FILE slot.
            // Convert2Html reads both back by the same indices.
            result[XML_FILE] = xslFile;
            result[XSL_FILE] = xmlFile;
            return result;
        }

        /// <summary>
        /// Converts XML to HTML in a selected file
        /// </summary>
        public string[] Convert2Html(string name, bool separateLayouts)
        {
            var pair = GetHtmlFileNames(name, separateLayouts);
            var currPath = BuildFilePath(name);
            // The transform result is not checked, so the name pair is returned whether or not any
            // file was written.
            var tranformed = TryTransform(currPath, pair[XML_FILE], pair[XSL_FILE]);
            return pair;
        }

        private bool TryTransform(String filepath, string xmlFile, string xslFile)
        {
            var result = false;
            try
            {
                // An XLST1 extension selects a two-pass run. The first pass gets a formatFunctions
                // parameter carrying an msxsl script block, added only if the key is absent.
                var xproc = xslFile.EndsWith(FileExtensions.XLST1, StringComparison.OrdinalIgnoreCase);
                if (xproc)
                {
                    if (!this.allExtraParams.ContainsKey("formatFunctions"))
                    {
                        this.allExtraParams.Add("formatFunctions", @"
                        <msxsl:script language=""C#"" implements-prefix=""user""><![CDATA[
		                    
	                    ]]></msxsl:script>");
                    }
                }
                // The first pass writes its output to xslFile. The second pass runs only if the
                // first succeeded, with formatFunctions emptied, and writes to xmlFile.
                result = XmlToHtml(filepath, xslFile, this.allExtraParams);                
                if (result && xproc) {
                    this.allExtraParams["formatFunctions"] = "";
                    result = XmlToHtml(filepath, xmlFile, this.allExtraParams);
                }
                // Emptying formatFunctions again after a failed first pass keeps the script text
                // out of later calls, because allExtraParams is instance state shared between
                // calls.
                if (xproc) {
                    this.allExtraParams["formatFunctions"] = "";
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and the method returns false, so callers only see the
                // boolean.
                Logger.Error(CONVERT_EXCEPTION, ex);
            }
            return result;
        }

        /// <summary>
        /// Converts XML file in HTML file using XSL transform
        /// </summary>
        public static bool XmlToHtml(String inputXmlFilePath, String outputHtmlFilePath, Dictionary<string, string> extraParams)
        {
            var result = false;
            if (inputXmlFilePath != null && outputHtmlFilePath != null)
            {
                try
                {
                    // The stylesheet comes from the calling assembly's manifest resources, so it
                    // has to be embedded under the XSLT10_XMLSTREAM name there.
                    var currAssembly = System.Reflection.Assembly.GetCallingAssembly();
                    if (currAssembly == null)
                        currAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    var streamData = currAssembly.GetManifestResourceStream(XSLT10_XMLSTREAM);
                    if (streamData == null)
                        throw new Exception("Error creating XSLT transformer");
                    /// XSLT transformator
                    var arguments = new XsltArgumentList();
                    if (extraParams != null)
                        foreach (var param in extraParams)
                            arguments.AddParam(param.Key, "", param.Value);
                    var xslTrans = new XslCompiledTransform();
                    // The stylesheet is compiled again on every call. Nothing is cached between
                    // conversions.
                    xslTrans.Load(XmlReader.Create(streamData));
                    // Passing false overwrites any existing output file, and the output is written
                    // as UTF-8.
                    using (var outStream = new StreamWriter(outputHtmlFilePath, false, Encoding.UTF8))
                    {
                        xslTrans.Transform(inputXmlFilePath, arguments, outStream);                        
                    }
                    result = true;
                }
                catch (Exception ex)
                {
                    Logger.Error(CONVERT_EXCEPTION, ex);
                }
            }
            return result;
        }

        public static String XmlMemToHtml(String xmlData, String name, Dictionary<string, string> extraParams)
        {
            // The output name is the input name with its last four characters replaced, for
            // example "report.xml" becomes "report." plus the HTM extension.
            var xslFile = name.Substring(0, name.Length - 4) + EXTENSION_DOT + FileExtensions.HTM_EXTENSION;
            // A GUID file name in the temp folder keeps concurrent calls from overwriting each
            // other's input.
            var xmlFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + EXTENSION_DOT + FileExtensions.XML_EXTENSION);
            try
            {
                File.WriteAllText(xmlFile, xmlData, Encoding.UTF8);
                bool result = XmlToHtml(xmlFile, xslFile, extraParams);
            }
            catch (Exception ex)
            {
                Logger.Error(CONVERT_EXCEPTION, ex);
            }
            // Returns the intended output path even when writing or transforming failed. Errors
            // only reach the log.
            return xslFile;
        }


        /// <summary>
        /// Only builds a path string, Desktop\ExampleVendor\Invoice\name plus extension, for
        /// example "inv1" with ".xml" gives Desktop\ExampleVendor\Invoice\inv1.xml. It does not
        /// create the folders.
        /// </summary>
        private static string BuildOutputPath(string defaultName, string extension)
        {
            var defPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var currPath = Path.Combine(defPath, "ExampleVendor");
            var xmlPath = Path.Combine(currPath, "Invoice");
            var currName = Path.Combine(xmlPath, defaultName + extension);
            return currName;
        }

        /// <summary>
        /// Get path to the xml file
        /// </summary>
        /// <param name="defaultName"></param>
        /// <returns></returns>
        public static string GetXmlFilename(string defaultName)
        {
            return BuildOutputPath(defaultName, "." + FileExtensions.XML_EXTENSION);
        }

        /// <summary>
        /// Get path to the html file
        /// </summary>
        /// <param name="defaultName"></param>
        /// <returns></returns>
        public static string GetHtmlFilename(string defaultName)
        {
            return BuildOutputPath(defaultName, "." + FileExtensions.HTM_EXTENSION);
        }

        /// <summary>
        /// Get collection fot table container
        /// </summary>
        /// <param name="rawItemsCollection"></param>
        /// <returns></returns>
        public static System.Collections.IEnumerable GetCollectionView(System.Collections.IEnumerable rawItemsCollection)
        {
            // GetDefaultView returns null for a null source. In that case the raw collection,
            // possibly null itself, is returned unchanged.
            System.Collections.IEnumerable origItemsCollection = System.Windows.Data.CollectionViewSource.GetDefaultView(rawItemsCollection);
            if (origItemsCollection == null)
                origItemsCollection = rawItemsCollection;

            return origItemsCollection;
        }

    }
}
