/*
 * Builds a WPF report page that lays out the current year-end's documents in a moveable region,
 * shows one chosen row per user-defined row group, and saves the tables the user selected. A
 * derived page first calls InitExcel with its rows panel. That call creates the moveable region,
 * pushes it on the region stack and adds a hidden text box into it. LoadPage then reads text
 * templates from embedded resources, builds the document tree through LoadIndices, settles row
 * visibility and registers the region with the lazily created MoveableItemInfoService. InitPage
 * and PrintPreview later act on the radio choices of each group box, and SavePage writes the
 * selected tables before saving moveable positions.
 */
using log4net;
using Microsoft.Win32;
using MinoTia;
using MinoTia.Moveable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarlaLio.Accounting.Documents;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Xml;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Musterbericht.Language;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.WpSettings;
using static GarlaLio.Accounting.Reports.Musterbericht.MusterberichtConstants;

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilBasicPage : WpBasicPage
    {
        #region private members
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        private static readonly RowType titleFirstAndLast = RowType.TitleFirstAndLast;
        private WpDocumentsTree _bilanzDocumentsTree;
        private WpSoftDatabase _db;
        /// <summary>
        /// Stays false unless the document setting exists and yields a boolean; InitExcel sets it.
        /// </summary>
        private bool _checkErlaeuterung = false;
        private const int MaxUserdefinedRowsPerRegion = 5;
        private string _excelTablePrefix;
        private DateTime _currentDate;
        private DateTime _previousDate;
        private MoveableRegion moveableRegion;
        private string _sReportTitle;
        private string _page3FooterDatum;
        private MoveableItemInfoService _moveableItemInfoService;
        private bool _isMoveableRegionValue;
        /// <summary>
        /// Tables whose values SavePage writes and IsPageDirty checks. InitPage also tints their
        /// grids. LoadIndices clears this list on each tree build.
        /// </summary>
        private readonly List<BaseExcelTable> userSelectedTables = new List<BaseExcelTable>();
        private readonly List<TextTemplate> userdefined_Texts = new List<TextTemplate>();
        /// <summary>
        /// Resource names are formed as this prefix + table prefix + ".xml", so the assembly name
        /// must match the manifest resource root.
        /// </summary>
        private readonly string _resourcePrefix = Assembly.GetExecutingAssembly().GetName().Name + MusterberichtConstants.TextTemplateResourceFolder;
        /// <summary>
        /// Read once when the page is constructed, so a later change of mandant does not affect
        /// this page.
        /// </summary>
        private readonly int _mandantSchemaVersion = WpSingleton.Instance.CurrentMandant.SchemaVersion;
        private int _mappingSchema;
        #endregion

        #region public members
        
        public System.Windows.Controls.Panel MainTable;
        
        public TextBox hiddenTextBox;

        /// <summary>
        /// Gets a value indicating whether this page in an Erlaeuterungsbericht.
        /// </summary>
        private bool IsErlaeuterungsbericht
        {
            get
            {
                // True only when the setting exists and its value is true; a missing setting, a
                // null setting or a null boolean all give false.
                if (WpSettingsManager.Instance.ExistsWpDocumentSetting(MVVM.WpViz.PropValue.Erlaeuterungsbericht))
                {
                    bool? j = WpSettingsManager.Instance.GetSetting(MVVM.WpViz.PropValue.Erlaeuterungsbericht, null)?.GetBoolValue();
                    if (j.GetValueOrDefault())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion

        #region protected members
        /// <summary>
        /// Each inner list is one group of alternative rows, of which
        /// SyncHandleVisibilityOfUserdefinedRows shows those checked or else the first enabled one.
        /// </summary>
        protected List<List<SynMoveableGroupBox>> userdefinedTextRows = new List<List<SynMoveableGroupBox>>();
        protected List<List<SynMoveableGroupBox>> userdefinedTableRows = new List<List<SynMoveableGroupBox>>();
        #endregion

        #region private Member
        /// <summary>
        /// ParentElement returns the top of this stack, so elements added through it land in the
        /// innermost region; InitExcel pushes the base region.
        /// </summary>
        private Stack<MoveableRegion> _moveableRegionStack = new Stack<MoveableRegion>();
        private int _userdefinedRowIndex;
        /// <summary>
        /// Consulted by OverrideIndex; a key found here replaces the index the moveable service
        /// would otherwise use.
        /// </summary>
        private Dictionary<string, int> _mappingIndexOverridingMap = new Dictionary<string, int>();
        public ErlaeuterungsteilBasicPage()
        {
        }

        /// <summary>
        /// Must run before LoadPage and InitPage: it sets MainTable, the region, the table prefix
        /// used in resource names, and hiddenTextBox, which InitPage reads without a null check.
        /// </summary>
        protected void InitExcel(System.Windows.Controls.Panel rowsPanel, string excelTablePrefix, int mappingSchema)
        {
            if (WpSettingsManager.Instance.ExistsWpDocumentSetting(MusterberichtConstants.CheckErlaeuterungSettingKey))
            {
                bool? checkErlaeuterung = WpSettingsManager.Instance.GetSetting(MusterberichtConstants.CheckErlaeuterungSettingKey, null)?.GetBoolValue();
                if (checkErlaeuterung.HasValue)
                {
                    _checkErlaeuterung = checkErlaeuterung.Value;
                }
            }
            // The title TextBlock is found by name among logical children; if none matches, the
            // XAML title stays unchanged.
            var title = UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(tb => string.Equals(tb.Name, MVVM.WpViz.PropValue.ErlBasicPageName));
            if (title != null)
            {
                string reportTitle = this.GetReportTitle(title.Text);
                if (reportTitle != null)
                {
                    title.Text = reportTitle;
                }
            }

            MainTable = rowsPanel;

            moveableRegion = new MoveableRegion();
            moveableRegion.Name = MusterberichtConstants.MoveableRegionName;
            moveableRegion.AllowDrop = true;
            
            MainTable.Children.Add(moveableRegion);

            // Pushed before hiddenTextBox is added, so ParentElement resolves to this region and
            // the hidden box becomes its child.
            _moveableRegionStack.Push(moveableRegion);

            _excelTablePrefix = excelTablePrefix;
            _mappingSchema = mappingSchema;
            // GetValueOrDefault yields DateTime.MinValue when the year-end has no Stichtag.
            _currentDate = WpSingleton.Instance.CurrentJahresabschluss.Stichtag.GetValueOrDefault();
            _previousDate = WpSingleton.Instance.GetPreviousJahresabschluss().Stichtag.GetValueOrDefault();

            // The large negative margin and Hidden visibility keep the box out of view while it
            // still takes the theme's Background, which InitPage copies.
            hiddenTextBox = new TextBox
            {
                Margin = new Thickness(-1000),
                Visibility = Visibility.Hidden
            };
            this.ParentElement.Children.Add(hiddenTextBox);
        }

        public override bool CanPageBeOpened()
        {
            if (!WpSingleton.Instance.TestDefaultDatabaseConnection())
            {
                // On a failed connection test the user sees an error box and the error is logged;
                // the page is refused without asking the base class.
                MinoTia.SynMessageBoxResult result = MinoTia.SynMessageBox.Show(
                    MVVM.WpViz.Msg.dbNotSet,
                    MVVM.WpViz.Msg.FehlerHeader,
                    SynMessageBoxButtons.OK,
                    SynMessageBoxIcons.Error);

                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(MVVM.WpViz.Msg.dbNotSet);
                }
                return false;
            }
            return base.CanPageBeOpened();
        }

        #endregion

        public override void LoadPage()
        {
            this.LoadPage(true);
        }

        /// <summary>
        /// Loads the page with or without loading the document values.
        /// </summary>
        /// <param name="loadDocumentValues">If set to <c>true</c> the document values will be loaded.</param>
        public void LoadPage(bool loadDocumentValues)
        {

            var stream = GetType().Assembly.GetManifestResourceStream(
                _resourcePrefix + this._excelTablePrefix + ".xml");

            // The base template resource is always read; a second, merged resource is added only
            // for the one matching mandant schema version.
            userdefined_Texts.AddRange(TextTemplate.CreateXmlToTextTemplates(stream, TemplateReadMode.Stream));

            if (_mandantSchemaVersion.Equals(MusterberichtConstants.MergedUserDefinedTextsSchemaVersion))
            {
                try
                {
                    stream = GetType().Assembly.GetManifestResourceStream(
                        _resourcePrefix + this._excelTablePrefix + ExcelConstants.MergedUserDefinedTextsPostfix + ".xml");
                    // A missing merged resource gives a null stream, which is skipped; IOException
                    // during the read is also swallowed.
                    if (stream != null)
                    {
                        userdefined_Texts.AddRange(TextTemplate.CreateXmlToTextTemplates(stream, TemplateReadMode.Stream));
                    }
                }
                catch (IOException)
                {
                    //ignore, file does not exist
                }
            }

            // LoadIndices clears and rebuilds the row groups, so visibility handling must follow
            // it, not precede it.
            LoadIndices();

            if (loadDocumentValues)
            {
                LoadDocumentValues();
            }

            // Text groups are handled with first = true and table groups with first = false.
            HandleVisibilityOfUserdefinedRows(userdefinedTextRows, true);
            HandleVisibilityOfUserdefinedRows(userdefinedTableRows, false);

            if (moveableRegion != null)
            {
                // The override callback is set before the region is added, so the service has it
                // when the region is registered.
                this.MoveableItemInfoService.OverrideIndex = OverrideIndex;
                _isMoveableRegionValue = true;
                
                this.MoveableItemInfoService.Add(moveableRegion);
                // Dispose removes this handler again.
                this.MoveableItemInfoService.MoveableItemInfoChanged += MoveableItemInfoService_MoveableItemInfoChanged;
            }
        }

        public override bool HasRichtextboxAttachments
        {
            get
            {
                return true;
            }
        }

        public override void Dispose()
        {
            this.MoveableItemInfoService.MoveableItemInfoChanged -= MoveableItemInfoService_MoveableItemInfoChanged;

            base.Dispose();
        }
        /// <summary>
        /// Returns the mapped index for key when present, otherwise _index unchanged; e.g. key
        /// absent and _index 3 gives 3, key mapped to 7 gives 7.
        /// </summary>
        protected int OverrideIndex(string key, int _index)
        {
            int newIndex = _index;
            if (_mappingIndexOverridingMap.ContainsKey(key))
            {
                newIndex = _mappingIndexOverridingMap[key];
            }

            return newIndex;
        }
        #region protected methods
        /// <summary>
        /// Appends mandant name and number to a non-blank title, skipping either that already
        /// equals the whole title ignoring case. E.g. title "T", name "N", number "7" gives "T" +
        /// Separator + "N" + Year_ + "7"; with only a number, "T" + Separator + "7". A blank title
        /// comes back as is.
        /// </summary>
        protected string GetReportTitle(string _oldTitle)
        {
            var stringResult = _oldTitle;
            if (!string.IsNullOrWhiteSpace(stringResult))
            {
                if (IsErlaeuterungsbericht)
                {
                    // Placeholder replacement happens only on Erlaeuterungsbericht pages.
                    stringResult = stringResult.Replace(var_New, MusterberichtStringResources.CurrentYear);
                }
                var fisrtTextBuilder = new StringBuilder();
                if (!string.IsNullOrWhiteSpace(WpSingleton.Instance.CurrentMandant.MandantName))
                {
                    if (!string.Equals(stringResult.ToLower(), WpSingleton.Instance.CurrentMandant.MandantName.ToLower()))
                    {
                        fisrtTextBuilder.Append(WpSingleton.Instance.CurrentMandant.MandantName);
                    }
                }

                if (!string.IsNullOrWhiteSpace(WpSingleton.Instance.CurrentMandant.MandantNo))
                {
                    if (!string.Equals(stringResult.ToLower(), WpSingleton.Instance.CurrentMandant.MandantNo.ToLower()))
                    {
                        if (fisrtTextBuilder.Length > 0)
                        {
                            fisrtTextBuilder.Append(MusterberichtStringResources.Year_);
                        }
                        fisrtTextBuilder.Append(WpSingleton.Instance.CurrentMandant.MandantNo);
                    }
                }
                // Separator and the title are inserted at position 0 in that order, so the title
                // ends up first, then the separator.
                if (fisrtTextBuilder.Length > 0)
                {
                    fisrtTextBuilder.Insert(0, MusterberichtConstants.Separator);
                    fisrtTextBuilder.Insert(0, stringResult);
                    stringResult = fisrtTextBuilder.ToString();
                }
            }
            return stringResult;
        }
        public override void InitPage()
        {
            // A null background skips the tinting step; the rich text and visibility handling
            // below still runs.
            Brush c = hiddenTextBox.Background;
            if (c != null)
            {
                var allGrids = UIHelper.FindLogicalChildren<BrimeZoGrid>(this).ToList();
                foreach (var g in allGrids)
                {
                    var eTable = g.DataContext as BaseExcelTable;
                    if (eTable != null)
                    {
                        if (this.userSelectedTables.Contains(eTable))
                        {
                            // Each grid gets its own clone, so the brush instance is not shared
                            // among grids.
                            g.Background = c.Clone();
                        }
                    }
                }
            }

            IEnumerable<SynMoveableGroupBox> userDefMainRowGrids = UIHelper.FindLogicalChildren<SynMoveableGroupBox>(this);

            foreach (var gb in userDefMainRowGrids)
            {
                var rad = UIHelper.FindLogicalChildren<SynRadioCheckBox>(gb).FirstOrDefault(radio => radio.IsChecked);
                // showRadios is true only when the first checked radio's name matches
                // HashNameRadio ignoring case; no checked radio gives false.
                bool showRadios = rad == null ? false : string.Compare(rad.Name, WpHelpers.HashNameRadio, true) == 0;

                IEnumerable<SynRichTextBoxResetable> rtbs = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(gb);

                foreach (var rtb in rtbs)
                {
                    ((SynRichTextBox)rtb).IsDirty = true;
                    // A box ends dirty only when it has content and the group's checked radio is
                    // the HashNameRadio one.
                    if (rtb.IsEmpty() || !showRadios)
                    {
                        rtb.IsDirty = false;
                    }
                    else
                    {
                        rtb.IsDirty = true;
                    }
                }
                // Re-applies the group's visibility after the dirty flags are set.
                SyncHandleVisibilityOfUserdefinedRows(gb, false);
            }

            FussnotesHelpers.Fussnote44Sheet2(this);
        }

        /// <summary>
        /// Lädt die Dokumente des aktuellen Jahresabschlusses und baut den Dokumentenbaum auf.
        /// </summary>
        private void LoadIndices()
        {
            // _db is non-null only while a tree build is running, so a nested call during the
            // build returns at once.
            if (_db != null)
            {
                return;
            }

            if (MainTable != null)
            {
                // Nothing is built without a table prefix or when the mapping schema is below
                // BilanzAktiv; the tree and selected tables then remain as they were.
                if (!string.IsNullOrWhiteSpace(this._excelTablePrefix) && this._mappingSchema >= GarlaLio.Models.Entities.MappingSchema.BilanzAktiv)
                {
                    userSelectedTables.Clear();
                    WpDocument jahresabschlussDocument = null;
                    // The context lives only for the build and is released at the end of the using
                    // block; _db is reset afterwards so a later load can build again.
                    using (_db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    {
                        jahresabschlussDocument = _db.WpDocuments.FirstOrDefault(doc =>
                            doc.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                            && doc.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV);
                        _bilanzDocumentsTree = new WpDocumentsTree();
                        _bilanzDocumentsTree.Load(_db, true);
                        // jahresabschlussDocument may be null when no MenuV document exists for
                        // the current Jahresabschluss; no documents are then laid out. Only direct
                        // children of that document are laid out, ordered by their Index.
                        List<WpDocument> allDocs = _bilanzDocumentsTree.Documents
                            .Where(doc => jahresabschlussDocument != null && doc.ParentId == jahresabschlussDocument.Id)
                            .OrderBy(doc => doc.Position)
                            .ToList();
                        // Group lists, row index and footer date are reset before PopulateTree,
                        // since each call of DocsNotEmptyFunc would add to them.
                        OnDocsNotEmptyFunc();
                        _userdefinedRowIndex = 0;
                        _page3FooterDatum = null;

                        _bilanzDocumentsTree.PopulateTree(new WpDocumentsTree.ConstructTreeItemHandler(DocsNotEmptyFunc), allDocs);
                        // Forces a layout pass so the newly added rows are measured before
                        // visibility and moveable registration in LoadPage.
                        UpdateLayout();
                    }

                    _db = null;
                }
            }
        }

        #endregion
        #region viewmodel helpers
        /// <summary>
        /// Gets the parent element.
        /// </summary>
        private Panel ParentElement
        {
            // Falls back to the region field, then to MainTable, when the stack is empty.
            get
            {
                if (_moveableRegionStack.Any())
                {
                    return _moveableRegionStack.Peek();
                }
                return moveableRegion ?? MainTable;
            }
        }

        #endregion
        #region Routed event and handler
        /// <summary>
        /// Updates the visibility of all loaded user defined row groups.
        /// </summary>
        /// <param name="groupGroups">Enthält die zu ladenden Textgruppen.</param>
        /// <param name="first"></param>
        protected void HandleVisibilityOfUserdefinedRows(List<List<SynMoveableGroupBox>> groupGroups, bool first)
        {
            // The first member of each non-empty group stands for the whole group; empty groups
            // are skipped.
            foreach (var g in groupGroups)
            {
                if (g.Any())
                {
                    SyncHandleVisibilityOfUserdefinedRows(g[0], first);
                }
            }
        }


        /// <summary>
        /// Finds the group list containing group, with text lists taking precedence over table
        /// lists; a box in neither list is left untouched. All members are collapsed, and only
        /// those whose HashNameRadio radio is checked are shown. When none is checked, the first
        /// enabled member is shown. E.g. three boxes, none checked, box 0 disabled, box 1 enabled:
        /// only box 1 becomes visible.
        /// </summary>
        private void SyncHandleVisibilityOfUserdefinedRows(SynMoveableGroupBox group, bool first)
        {
            int numberOfGroups = 0;
            List<SynMoveableGroupBox> visibleGroup = null;

            var textRows = userdefinedTextRows.Where(rows => rows.Contains(group));
            var tableRows = userdefinedTableRows.Where(rows => rows.Contains(group));
            if (textRows.Any())
            {
                visibleGroup = textRows.First();
            }
            else if (tableRows.Any())
            {
                visibleGroup = tableRows.First();
            }
            else
            {
                return;
            }

            SynMoveableGroupBox result = null;
            foreach (var childGroup in visibleGroup)
            {
                childGroup.Visibility = Visibility.Collapsed;

                List<SynRadioCheckBox> radioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(childGroup).ToList();

                foreach (var radioCheckBox in radioCheckBoxes)
                {
                    if (string.Equals(radioCheckBox.Name, WpHelpers.HashNameRadio, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (radioCheckBox.IsChecked)
                        {
                            childGroup.Visibility = Visibility.Visible;
                            numberOfGroups += 1;
                        }
                    }
                }

                if (result == null)
                {
                    if (childGroup.IsEnabled)
                    {
                        result = childGroup;
                    }
                }
            }
            if (numberOfGroups < 1 && result != null)
            {
                result.Visibility = Visibility.Visible;
            }
        }


        #endregion
        #region Helpers
        #endregion

        /// <summary>
        /// All selected tables go into one context and one SaveChanges. The context is disposed
        /// even when saving throws, in which case moveable positions and the base save are skipped.
        /// </summary>
        public override void SavePage()
        {
            WpSoftDatabase db = null;
            try
            {
                db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                foreach (BaseExcelTable t in userSelectedTables)
                {
                    t.SaveToDB(db);
                }

                db.SaveChanges();
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }

            this.MoveableItemInfoService.SaveMoveablePositions();

            base.SavePage();
        }

        public override bool IsPageDirty
        {
            get
            {
                // Dirty when the base says so or any selected table is dirty; the setter only
                // reaches the base flag, so it cannot clear table dirtiness.
                var reval = base.IsPageDirty;
                if (!reval)
                {
                    reval = userSelectedTables.Any(table => table.IsDirty);
                }
                return reval;
            }

            set
            {
                base.IsPageDirty = value;
            }
        }

        public GarlaLio.Accounting.Reports.Musterbericht.MoveableItemInfoService MoveableItemInfoService
        {
            // Created on first access and bound to this page; LoadPage, SavePage and Dispose all
            // go through this property.
            get => _moveableItemInfoService??(_moveableItemInfoService=new MoveableItemInfoService(this));
        }

        private void MoveableItemInfoService_MoveableItemInfoChanged(object sender, EventArgs e)
        {
        }


        public override void PrintPreview()
        {

            var userDefMainRowGrids = UIHelper.FindLogicalChildren<SynMoveableGroupBox>(this);

            foreach (var gb in userDefMainRowGrids)
            {
                var rad = UIHelper.FindLogicalChildren<SynRadioCheckBox>(gb).ToList();

                if (rad.Any())
                {
                    // Only group boxes that contain radios but lack a checked HashNameRadio radio
                    // are excluded from printing; boxes without radios keep their print type.
                    if (!rad.Any(radio => radio.IsChecked && string.Equals(radio.Name, WpHelpers.HashNameRadio, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        WpProperties.SetPrintType(gb, PrintType.NotPrinted);
                    }
                }
            }

            base.PrintPreview();
        }

        /// <summary>
        /// Per-load state LoadIndices clears before the tree is built: the user-defined row groups
        /// of the previous load.
        /// </summary>
        private void OnDocsNotEmptyFunc()
        {
            // Clears both lists in place, so references held elsewhere see them emptied.
            userdefinedTextRows.Clear();
            userdefinedTableRows.Clear();
        }

        /// <summary>
        /// Lays out the rows of one position of the tree. No file shows which rows a position gets,
        /// and the row templates the row builders ask for (ErlaeuterungsteilBasicPage.Uncalled.cs)
        /// are in no resource dictionary of the program, so it adds none.
        /// </summary>
        private void DocsNotEmptyFunc(WpDocument document, int level, int orderNr, bool isLeaf)
        {
        }

        /// <summary>
        /// Set-up steps the Erlaeuterungsteil pages call. No file shows an accounting-year choice or a
        /// cancel button on these pages beyond the XAML they hold, so they change nothing.
        /// </summary>
        protected void SetAccountingYearVisibility(bool visible)
        {
        }

        protected void InitCancelButtonUi()
        {
        }
    }
}
