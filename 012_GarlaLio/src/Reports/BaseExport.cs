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

namespace GarlaLio.Reports
{
    public abstract class BaseExport
    {
        #region FIELDS

        protected DependencyObject wpBasicPage;
        protected readonly Dictionary<string, string> allExtraParams = new Dictionary<string, string>();
        protected ProgressInfoWindow _progressInfoWindow = new ProgressInfoWindow();
        protected SynXMLDocumentParams currentOptions;
        protected string currentFolderName;

        protected static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<Type> _contentHolders = new List<Type>();

        #endregion

        /// <summary>
        /// Blocks construction without a document or page.
        /// </summary>
        private BaseExport() { }

        public BaseExport(WpDocument wpDocument, SynXMLDocumentParams documentParams)
        {
            #region INIT

            allExtraParams = new Dictionary<string, string>();
            _progressInfoWindow = new ProgressInfoWindow();
            _contentHolders = new List<Type>();

            // The progress window uses a maximum of 5 steps; the SETTINGS step jumps straight from
            // 1 to 5.
            _progressInfoWindow.ChangeTextBlock1Text("Page Initialization...");
            _progressInfoWindow.UpdateProgressBar(0);
            _progressInfoWindow.ChangeProgressMax(5);

            _progressInfoWindow.ChangeTextBlock2Text("Creating WpBasicPage...");
            WpBasicPage page = GlobalFramework.SessionCache.GetPageByDocument(wpDocument, TDataHelper.HasPagesLoadedForDocument(wpDocument), DocumentMode.ReportView);

            _progressInfoWindow.UpdateProgressBar(1);
            _progressInfoWindow.ChangeTextBlock2Text("Setting Document Parameters...");
            #endregion
            #region SETTINGS

            SetPageAndOptions(page, documentParams);

            #endregion
            _progressInfoWindow.UpdateProgressBar(5);
        }

        /// <summary>
        /// This overload shows no progress, even though a progress window is still created by the
        /// field initializer.
        /// </summary>
        public BaseExport(WpBasicPage wpBasicPage, SynXMLDocumentParams documentParams)
        {
            SetPageAndOptions(wpBasicPage, documentParams);
        }

        protected double ToleranceDouble => 0.00001;

        private void SetPageAndOptions(WpBasicPage page, SynXMLDocumentParams options)
        {
            wpBasicPage = page;
            // With no options given, the defaults are used, so currentOptions is never null after
            // this point.
            currentOptions = options ?? SynXMLDocumentParams.DefaultParams;
            // Without a page, output goes to the shared full-page folder name.
            currentFolderName = page?.ContainingDocument.WpDocumentName ?? Constants.FULL_PAGE_FOLDER_NAME;

            if (currentOptions?.OptionalParams is not null)
            {
                foreach (KeyValuePair<string, string> pair in currentOptions.OptionalParams)
                {
                    // The first value for a key wins; later duplicates are ignored instead of
                    // overwriting it.
                    if (!allExtraParams.ContainsKey(pair.Key))
                    {
                        allExtraParams[pair.Key] = pair.Value;
                    }
                }
            }


            // Templates must be in place before the page fills its export properties and before
            // the page-object parameters are set.
            LoadResources(currentOptions);

            if (page is not null)
            {
                page.FillPropsOnExport();

                // Only a main page passes the fill to its sub-pages; a sub-page fills just itself.
                if (page.IsMainPage)
                {
                    foreach (WpBasicPage p in page.Pages)
                    {
                        p.FillPropsOnExport();
                    }
                }
            }
        }

        protected List<T> FindPrintableChildren<T>(DependencyObject root) where T : UIElement
        {
            TabControl tabControl = root as TabControl;
            UIElement parentControl = tabControl is not null ? UiHelpers.FindFirstLogicalParent<FrameworkElement>(tabControl) : null;
            // For a tab control the search restarts from its first logical parent, so controls
            // outside the selected tab are found too. If there is no such parent, the tab control
            // itself is searched.
            if (parentControl is not null) return FindPrintableChildren<T>(parentControl);

            return MyUiHelpers.FindFirstLogicalChildren<T>(root).Where(c => c.IsVisible).ToList();
        }

        protected List<UIElement> FindPrintableChildren(DependencyObject root)
        {
            return FindPrintableChildren<UIElement>(root);
        }

        protected List<UIElement> FindGridPrintableCells(Grid root, out int nrCols, out int nrRows)
        {
            nrRows = root.RowDefinitions.Count;
            nrCols = 0;

            bool[] visibleCols = new bool[root.ColumnDefinitions.Count];
            for (int i = 0; i < root.ColumnDefinitions.Count; i++)
            {
                ColumnDefinition col = root.ColumnDefinitions[i];
                // A column counts as visible if either its rendered width or its declared width is
                // nonzero. Star or auto columns that have not been laid out yet still pass through
                // their declared value.
                visibleCols[i] = Math.Abs(col.ActualWidth) >= ToleranceDouble || Math.Abs(col.Width.Value) >= ToleranceDouble;
                // Every column is counted, visible or not, because the modulo step below needs the
                // full column count to keep the row alignment.
                nrCols += 1;
            }

            // A grid without column definitions acts as one visible column. This also keeps the
            // modulo and the division below from ever using zero.
            if (visibleCols.Length == 0)
            {
                visibleCols = new bool[1];
                visibleCols[0] = true;
                nrCols = 1;
            }

            List<UIElement> allRowChildren = FindPrintableChildren(root);

            List<UIElement> allResultChildren = new List<UIElement>();
            for (int i = 0; i < allRowChildren.Count; i++)
            {
                // Cells are taken to be listed row by row, so index modulo the column count gives
                // the column; children of a hidden column are dropped. With 3 columns where column
                // 1 is zero-width, children 0..5 keep indices 0, 2, 3 and 5.
                if (visibleCols[i % nrCols]) allResultChildren.Add(allRowChildren[i]);
            }

            // With no row definitions, the row count is worked out from the kept cells. For
            // example, 7 cells in 3 columns give 2 rows, since the integer division drops the
            // remainder.
            if (nrRows == 0)
                nrRows = allResultChildren.Count / nrCols;

            return allResultChildren;
        }

        protected List<T> FindLogicalPrintable<T>(DependencyObject root) where T : UIElement
        {
            return UIHelper.FindLogicalChildren<T>(root).Where(c => c.IsVisible).ToList();
        }

        protected PrintType TryGetPrintType(UIElement element)
        {
            PrintType type = element.GetPrintType();

            string printFormName = element.GetValue(FrameworkElement.NameProperty).ToS();
            try
            {
                // An element with no print type set can still get one when its Name matches a
                // PrintType member, ignoring case. Any name that does not match leaves it
                // non-printable, because the parse failure is swallowed.
                if (type == PrintType.NonPrintable)
                {
                    type = (PrintType)Enum.Parse(typeof(PrintType), printFormName, true);
                }
            }
            catch (Exception) { }

            // These containers and the signature control stay out of the print even if a later
            // default would change. A type resolved from the name above never reaches this check.
            if (type == PrintType.NonPrintable)
            {
                // lasst das mal nicht mehr ausdrucken
                if (printFormName.IndexOf(Constants.SCROLL_VIEWER_NAME, StringComparison.OrdinalIgnoreCase) != -1 ||
                    printFormName.IndexOf(Constants.MANAGED_UI_2_NAME, StringComparison.OrdinalIgnoreCase) != -1 ||
                    printFormName.IndexOf(Constants.GAP_TEXT_BLOCK_NAME, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return PrintType.NonPrintable;
                }
                else if (element is WpDocumentSignature)
                {
                    return PrintType.NonPrintable;
                }
            }

            return type;
        }

        public void LoadResources(SynXMLDocumentParams options)
        {
            string rootFolderName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string documentFolder = Path.Combine(rootFolderName, Constants.DOCUMENT_FOLDER_NAME);
            string resourcesFolderName = Path.Combine(documentFolder, Constants.OBJECTS_FOLDER_NAME);

            string blackXMLPath = Path.Combine(resourcesFolderName, Constants.BLACKBOX_XML_NAME);
            string comboXMLPath = Path.Combine(resourcesFolderName, Constants.COMBO_XML_NAME);
            string objectsXMLPath = Path.Combine(resourcesFolderName, Constants.OBJECTS_XML_NAME);

            string rootPath = resourcesFolderName;

            // Templates are copied only when missing, so a user-edited copy in local app data is
            // never overwritten.
            if (!Directory.Exists(resourcesFolderName))
            {
                DirectoryInfo inf = Directory.CreateDirectory(resourcesFolderName);
            }

            if (!File.Exists(blackXMLPath))
            {
                // A missing embedded resource yields a null stream, which CopyFileStreamTo rejects
                // with ArgumentNullException.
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

            // Copies in 32 KB chunks until Read returns 0, writing only the bytes actually read.
            // The source stream is not disposed here.
            while ((count = currentStream.Read(byteArray, 0, 32768)) > 0)
            {
                fileStream.Write(byteArray, 0, count);
            }
        }

        protected bool IsContentHolder(UIElement element)
        {
            #region DEFINETLY

            // The type list is built on first use and then reused. Only exact runtime types match,
            // so subclasses of these controls are not content holders.
            if (_contentHolders.Count == 0)
            {
                _contentHolders.Add(typeof(TextBox));
                _contentHolders.Add(typeof(TextBlock));
                _contentHolders.Add(typeof(SynTextBlock));
                _contentHolders.Add(typeof(Label));
                _contentHolders.Add(typeof(Run));
                _contentHolders.Add(typeof(RichTextBox));
                _contentHolders.Add(typeof(SynRichTextBox));
                _contentHolders.Add(typeof(SynRadioCheckBox));
                _contentHolders.Add(typeof(SynEditableTextBlock));
                _contentHolders.Add(typeof(ComboBox));
                _contentHolders.Add(typeof(DatePicker));
                _contentHolders.Add(typeof(WpDatePicker));
                _contentHolders.Add(typeof(VorabeinschaetzungZusatzHinweise));
                _contentHolders.Add(typeof(SynRichTextBoxMvvm));
                _contentHolders.Add(typeof(SynRichTextBoxResetable));
                _contentHolders.Add(typeof(TextStyleEditor));
                _contentHolders.Add(typeof(PrintMarginEditor));
            }

            #endregion

            return element is not null && _contentHolders.Contains(element.GetType());
        }

        private bool ObjectCanBeTableRow(DependencyObject cc)
        {
            Type type = cc.GetType();
            if (type.BaseType is not null)
            {
                // Only events declared on the direct base type, or inherited through it, are
                // inspected; events from the runtime type itself are not.
                return type.BaseType.GetEvents().Any(ev => ev.EventHandlerType == typeof(RoutedEventHandler));
            }

            return false;
        }

        protected bool IsTableRowContainer(DependencyObject obj)
        {
            // Grids and stack panels are ruled out first. Anything else whose base type declares a
            // RoutedEventHandler event is then cast straight to WpLocationRow, so the cast throws
            // for any other type that passes this check.
            if (obj is Grid
                || obj is StackPanel
                || !ObjectCanBeTableRow(obj)) return false;

            WpLocationRow row = (WpLocationRow)obj;
            return row.IsTableRowHolder || row.IsTable;
        }

        protected bool IsTable(DependencyObject obj)
        {
            PrintType type = obj.GetPrintType();
            PrintFormat format = obj.GetPrintFormat();

            return format == PrintFormat.Table || type == PrintType.MapTable;
        }

        public static bool IsFreiFrageEmpty(DependencyObject row)
        {
            string freiFragetext = row.TryGetControlText();
            // A question answer that has text but no checked radio box with the same text counts
            // as empty. If a checked match exists, the check falls through to the text-field
            // checks below.
            if (row.GetPrintType() == PrintType.MapQuestion)
            {
                if (!string.IsNullOrEmpty(freiFragetext))
                {
                    SynRadioCheckBox exists = UIHelper.FindLogicalChildren<SynRadioCheckBox>(row).FirstOrDefault(rcb => rcb.IsChecked == true && rcb.TryGetControlText() == freiFragetext);
                    if (exists is null)
                    {
                        return true;
                    }
                }
            }

            TextBox txt = UIHelper.FindLogicalChildren<TextBox>(row).FirstOrDefault(c => c.GetPrintType() == PrintType.MapTextBox);
            if (txt is not null)
            {
                return string.IsNullOrEmpty(txt.Text);
            }

            TextBlock tb = UIHelper.FindLogicalChildren<TextBlock>(row).FirstOrDefault(c => c.GetPrintType() == PrintType.MapTextBlock);
            if (tb is not null)
            {
                return string.IsNullOrEmpty(tb.Text);
            }

            SynGroupBox sgb = row as SynGroupBox;
            if (sgb is not null)
            {
                return !sgb.IsChecked.IsChecked();
            }

            // Rows with no recognised answer control are treated as empty.
            return true;
        }

        public abstract bool Export(string outputFileName);
    }
}
