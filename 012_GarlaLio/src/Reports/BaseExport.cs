/*
 * Prepares a WPF document page for export by derived exporters and supplies helpers they share.
 * Construction either loads a page from a document or takes a ready page, and then passes it to
 * SetPageAndOptions. That method stores the options and collects their extra parameters. It also
 * writes the page-object XML files under the local application data folder, records the options in
 * a static holder and runs PrePrint on the page. The helpers find the visible children to print,
 * choose each element's PrintType and decide whether a question row counts as empty. Export,
 * written by each subclass, runs only after all of this.
 */
using log4net;
using Newtonsoft.Json;
using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.Helpers.Reflection;

namespace GarlaLio.Reports
{
    public abstract partial class BaseExport
    {
        #region FIELDS

        protected DependencyObject wpBasicPage;
        /// <summary>
        /// Collects the option extra parameters once per instance; when a key repeats, the first
        /// value kept here wins.
        /// </summary>
        protected readonly Dictionary<string, string> allExtraParams = new Dictionary<string, string>();
        protected ProgressInfoWindow _progressInfoWindow = new ProgressInfoWindow();
        protected SynXMLDocumentParams currentOptions;
        protected string currentFolderName;

        protected static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<Type> _contentHolders = new List<Type>();

        #endregion

        private BaseExport() { }

        /// <summary>
        /// Loads the page named by the document's default document and reports progress in the
        /// window as it goes; when the loaded object is not a WpBasicPage, the export goes on with
        /// a null page.
        /// </summary>
        public BaseExport(WpDocument wpDocument, SynXMLDocumentParams documentParams)
        {
            #region INIT

            allExtraParams = new Dictionary<string, string>();
            _progressInfoWindow = new ProgressInfoWindow();
            _contentHolders = new List<Type>();

            _progressInfoWindow.AddBoldMessage("Page Initialization...");
            _progressInfoWindow.ProgressValue = 0;
            _progressInfoWindow.Maximum = 5;

            _progressInfoWindow.AddMessage("Creating WpBasicPage...");
            WpBasicPage page = WpPageLoader.CreateAndLoad(wpDocument.WpDefaultDocument.FullClassName, false) as WpBasicPage;
            if (page != null)
            {
                // The page loads and exports the values of the document it is given.
                page.WpDocument = wpDocument;
                page.WpDefaultDocument = wpDocument.WpDefaultDocument;
            }
            // Loading happens after the document is assigned, so the page loads that document's
            // values.
            page?.LoadPage();

            _progressInfoWindow.ProgressValue = 1;
            _progressInfoWindow.AddMessage("Setting Document Parameters...");
            #endregion
            #region SETTINGS

            SetPageAndOptions(page, documentParams);

            #endregion
            // Progress jumps from 1 straight to Maximum (5) once the settings step is done, so the
            // bar ends full.
            _progressInfoWindow.ProgressValue = 5;
        }

        /// <summary>
        /// Uses the given page as it is: it is not loaded here and no progress messages are added.
        /// </summary>
        public BaseExport(WpBasicPage wpBasicPage, SynXMLDocumentParams documentParams)
        {
            SetPageAndOptions(wpBasicPage, documentParams);
        }

        // Names of the export's resource folder, page-object files and skipped containers; they exist
        // nowhere else in the product. The three page-object XML resources are not part of this
        // build, so CopyFileStreamTo rejects their null streams until they are supplied.
        private static class Constants
        {
            internal const string DOCUMENT_FOLDER_NAME = "GarlaLio";
            internal const string OBJECTS_FOLDER_NAME = "Objects";
            internal const string BLACKBOX_XML_NAME = "blackbox.xml";
            internal const string COMBO_XML_NAME = "combo.xml";
            internal const string OBJECTS_XML_NAME = "objects.xml";
            internal const string BLACKBOX_XML_RESOURCE = "GarlaLio.Resources.Objects.blackbox.xml";
            internal const string COMBO_XML_RESOURCE = "GarlaLio.Resources.Objects.combo.xml";
            internal const string OBJECTS_XML_RESOURCE = "GarlaLio.Resources.Objects.objects.xml";
            internal const string SCROLL_VIEWER_NAME = "ScrollViewer";
            internal const string MANAGED_UI_2_NAME = "ManagedUI2";
            internal const string GAP_TEXT_BLOCK_NAME = "GapTextBlock";
        }

        /// <summary>
        /// The page-object parameters the export was started with (set by LoadResources).
        /// </summary>
        private static class SynPageObjects
        {
            internal static SynXMLDocumentParams XMLDocumentParams { get; private set; }
            internal static string RootPath { get; private set; }

            internal static void SetXMLDocumentParams(SynXMLDocumentParams options, string rootPath)
            {
                XMLDocumentParams = options;
                RootPath = rootPath;
            }
        }

        /// <summary>
        /// The text a control shows: TextBox, TextBlock or SynRadioCheckBox text; null for others.
        /// </summary>
        private static string TryGetControlText(DependencyObject control)
        {
            return control switch
            {
                TextBox textBox => textBox.Text,
                TextBlock textBlock => textBlock.Text,
                SynRadioCheckBox radioCheckBox => radioCheckBox.Text,
                _ => null
            };
        }

        protected double ToleranceDouble => 0.00001;

        /// <summary>
        /// Must run before Export, because it fills wpBasicPage, currentOptions, currentFolderName
        /// and allExtraParams, writes the resource files and runs PrePrint. Null options fall back
        /// to SynXMLDocumentParams.DefaultParams.
        /// </summary>
        private void SetPageAndOptions(WpBasicPage page, SynXMLDocumentParams options)
        {
            wpBasicPage = page;
            currentOptions = options ?? SynXMLDocumentParams.DefaultParams;
            // Without a page, the folder name stays empty.
            currentFolderName = page?.WpDocument?.Name ?? string.Empty;

            if (currentOptions?.ExtraParams is not null)
            {
                foreach (KeyValuePair<string, string> pair in currentOptions.ExtraParams)
                {
                    if (!allExtraParams.ContainsKey(pair.Key))
                    {
                        allExtraParams[pair.Key] = pair.Value;
                    }
                }
            }


            // Resources are set up even when there is no page.
            LoadResources(currentOptions);

            if (page is not null)
            {
                page.PrePrint();

                // Only a main page runs PrePrint on its Pages, and only one level down; the
                // sub-pages' own Pages are not visited here.
                if (page.IsMainPage)
                {
                    foreach (WpBasicPage p in page.Pages)
                    {
                        p.PrePrint();
                    }
                }
            }
        }

        /// <summary>
        /// When root is a TabControl whose logical parent is a FrameworkElement, the search
        /// restarts from that parent, so a TabControl inside a Grid yields the Grid's children.
        /// Otherwise it returns the first logical children of type T under root, keeping only
        /// visible ones.
        /// </summary>
        protected List<T> FindPrintableChildren<T>(DependencyObject root) where T : UIElement
        {
            TabControl tabControl = root as TabControl;
            UIElement parentControl = tabControl is not null ? LogicalTreeHelper.GetParent(tabControl) as FrameworkElement : null;
            if (parentControl is not null) return FindPrintableChildren<T>(parentControl);

            return MyUiHelpers.FindFirstLogicalChildren<T>(root).Where(c => c.IsVisible).ToList();
        }

        protected List<UIElement> FindPrintableChildren(DependencyObject root)
        {
            return FindPrintableChildren<UIElement>(root);
        }

        /// <summary>
        /// The attached PrintType comes first. If it is NonPrintable, the element's Name is parsed
        /// case-insensitively as a PrintType, so a control named "maptextbox" becomes MapTextBox. A
        /// Name that fails to parse, an empty one included, throws inside the try and leaves the
        /// type NonPrintable.
        /// </summary>
        protected PrintType TryGetPrintType(UIElement element)
        {
            PrintType type = WpProperties.GetPrintType(element);

            string printFormName = element.GetValue(FrameworkElement.NameProperty).ToString();
            try
            {
                if (type == PrintType.NonPrintable)
                {
                    type = (PrintType)Enum.Parse(typeof(PrintType), printFormName, true);
                }
            }
            catch (Exception) { }

            // Elements whose names contain one of the three container names, and signature
            // elements, are returned as NonPrintable at this point.
            if (type == PrintType.NonPrintable)
            {
                // lasst das mal nicht mehr ausdrucken
                if (printFormName.IndexOf(Constants.SCROLL_VIEWER_NAME, StringComparison.OrdinalIgnoreCase) != -1 ||
                    printFormName.IndexOf(Constants.MANAGED_UI_2_NAME, StringComparison.OrdinalIgnoreCase) != -1 ||
                    printFormName.IndexOf(Constants.GAP_TEXT_BLOCK_NAME, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return PrintType.NonPrintable;
                }
                else if (element is GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)
                {
                    return PrintType.NonPrintable;
                }
            }

            return type;
        }

        /// <summary>
        /// Builds LocalApplicationData\GarlaLio\Objects, creating missing folders along the way.
        /// Each XML file is copied from the assembly only when it is absent, so files already on
        /// disk are never overwritten. The options and folder go into the static SynPageObjects, so
        /// the last export constructed sets them for all.
        /// </summary>
        public void LoadResources(SynXMLDocumentParams options)
        {
            string rootFolderName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string documentFolder = Path.Combine(rootFolderName, Constants.DOCUMENT_FOLDER_NAME);
            string resourcesFolderName = Path.Combine(documentFolder, Constants.OBJECTS_FOLDER_NAME);

            string blackXMLPath = Path.Combine(resourcesFolderName, Constants.BLACKBOX_XML_NAME);
            string comboXMLPath = Path.Combine(resourcesFolderName, Constants.COMBO_XML_NAME);
            string objectsXMLPath = Path.Combine(resourcesFolderName, Constants.OBJECTS_XML_NAME);

            string rootPath = resourcesFolderName;

            if (!Directory.Exists(resourcesFolderName))
            {
                DirectoryInfo inf = Directory.CreateDirectory(resourcesFolderName);
            }

            if (!File.Exists(blackXMLPath))
            {
                CopyFileStreamTo(Assembly.GetExecutingAssembly().GetManifestResourceStream(Constants.BLACKBOX_XML_RESOURCE), blackXMLPath, FileMode.Create);
            }

            if (!File.Exists(comboXMLPath))
            {
                CopyFileStreamTo(Assembly.GetExecutingAssembly().GetManifestResourceStream(Constants.COMBO_XML_RESOURCE), comboXMLPath, FileMode.Create);
            }

            if (!File.Exists(objectsXMLPath))
            {
                CopyFileStreamTo(Assembly.GetExecutingAssembly().GetManifestResourceStream(Constants.OBJECTS_XML_RESOURCE), objectsXMLPath, FileMode.Create);
            }

            SynPageObjects.SetXMLDocumentParams(options, rootPath);
        }

        /// <summary>
        /// Copies the stream into the file in 32 KB chunks until Read returns 0. FileMode.Create
        /// truncates any existing file first.
        /// </summary>
        private static void CopyFileStreamTo(Stream currentStream, string filePath, FileMode mode)
        {
            if (currentStream == null)
            {
                throw new ArgumentNullException(nameof(currentStream));
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("The file path must not be empty.", nameof(filePath));
            }

            using FileStream fileStream = new FileStream(filePath, mode, FileAccess.ReadWrite);

            int count;
            byte[] byteArray = new byte[32768];

            while ((count = currentStream.Read(byteArray, 0, 32768)) > 0)
            {
                fileStream.Write(byteArray, 0, count);
            }
        }

        /// <summary>
        /// Decides whether a question row counts as unanswered, checking its cases in order. A
        /// MapQuestion row with non-empty text of its own is empty when no checked SynRadioCheckBox
        /// child has that same text. Otherwise the first MapTextBox child, then the first
        /// MapTextBlock child, decides by whether its text is empty. After that a SynGroupBox is
        /// empty when unchecked, and any other row counts as empty.
        /// </summary>
        public static bool IsFreiFrageEmpty(DependencyObject row)
        {
            string freiFragetext = TryGetControlText(row);
            if (WpProperties.GetPrintType(row) == PrintType.MapQuestion)
            {
                if (!string.IsNullOrEmpty(freiFragetext))
                {
                    // For example, row text "Ja" with a checked child whose text is "Ja" finds a
                    // match, so the check falls through to the text children below.
                    SynRadioCheckBox exists = UIHelper.FindLogicalChildren<SynRadioCheckBox>(row).FirstOrDefault(rcb => rcb.IsChecked == true && rcb.Text == freiFragetext);
                    if (exists is null)
                    {
                        return true;
                    }
                }
            }

            TextBox txt = UIHelper.FindLogicalChildren<TextBox>(row).FirstOrDefault(c => WpProperties.GetPrintType(c) == PrintType.MapTextBox);
            if (txt is not null)
            {
                return string.IsNullOrEmpty(txt.Text);
            }

            TextBlock tb = UIHelper.FindLogicalChildren<TextBlock>(row).FirstOrDefault(c => WpProperties.GetPrintType(c) == PrintType.MapTextBlock);
            if (tb is not null)
            {
                return string.IsNullOrEmpty(tb.Text);
            }

            SynGroupBox sgb = row as SynGroupBox;
            if (sgb is not null)
            {
                return !sgb.IsChecked;
            }

            return true;
        }

        /// <summary>
        /// Each derived export writes the prepared page to outputFileName and reports success as a
        /// bool; the constructor has already run PrePrint and the resource setup.
        /// </summary>
        public abstract bool Export(string outputFileName);
    }
}
