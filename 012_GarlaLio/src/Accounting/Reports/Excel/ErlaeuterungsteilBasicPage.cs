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
using static GarlaLio.Accounting.Reports.Musterbericht.MusterberichtConstants;

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilBasicPage : WpBasicPage
    {
        #region private members
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        private static readonly RowType titleFirstAndLast = RowType.TitleFirstAndLast;
        private WpBilanzDocumentsTree _bilanzDocumentsTree;
        private WpSoftDatabase _db;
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
        private readonly List<BaseExcelTable> userSelectedTables = new List<BaseExcelTable>();
        private readonly List<TextTemplate> userdefined_Texts = new List<TextTemplate>();
        private readonly string _resourcePrefix = Assembly.GetExecutingAssembly().GetName().Name + MusterberichtConstants.TextTemplateResourceFolder;
        private readonly int _mandantSchemaVersion = WpSingleton.Instance.CurrentMandant.SchemaVersion;
        private int _mappingSchema;
        #endregion

        #region public members
        /// <summary>
        /// Die Variablen, die ausgetauscht werden sollen
        /// </summary>
        public static readonly Dictionary<string, string> variablesToInsert = new Dictionary<string, string>()
        {
            {WpFussnotesHelpers.WpAVGVariableName, GarlaLio.Interface.CommonResources.AVGGewinnOderVerlust},
            {WpFussnotesHelpers.WpOpinionHeadlineName, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.Headline_Bestätigungsvermerk_Text},
            {WpFussnotesHelpers.WpOpinionTestatText, GarlaLio.Interface.CommonResources.TestierungsText},
            {WpFussnotesHelpers.WpOpinionTestatTextPub, GarlaLio.Interface.CommonResources.TestierungsText_pub},
            {WpFussnotesHelpers.WpOpinionAnlage, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.BestätigungsvermerkAnlagen},
            {WpFussnotesHelpers.WpErlaeuterungDatum, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtDatum},
            {WpFussnotesHelpers.WpErlaeuterungFirmenName, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtFirmenName},
            {WpFussnotesHelpers.WpErlaeuterungJahr, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtJahr},
            {WpFussnotesHelpers.WpErlaeuterungKundenNr, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtKundenNr}
        };
        
        public System.Windows.Controls.Panel MainTable;
        
        public TextBox hiddenTextBox;

        /// <summary>
        /// Titel aus einem TextBlock laden falls angegegeben.
        /// </summary>
        public string GetReportDocumentTitle()
        {
            // The title is read once and cached. A blank TextBlock leaves the field empty, so
            // later calls look it up again.
            if (string.IsNullOrWhiteSpace(this._sReportTitle))
            {
                TextBlock title = UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(tb => string.Equals(tb.Name, MVVM.WpViz.PropValue.ErlBasicPageName));
                if (title != null)
                {
                    if (!string.IsNullOrWhiteSpace(title.Text))
                    {
                        _sReportTitle = title.Text;
                    }
                }
            }
            return _sReportTitle;
        }
        /// <summary>
        /// Gets a value indicating whether this page in an Erlaeuterungsbericht.
        /// </summary>
        private bool IsErlaeuterungsbericht
        {
            get
            {
                // Returns true only when the setting exists and holds a true bool. A missing value
                // or a value of another type counts as false.
                if (WpSettings.Instance.ContainsSetting(MVVM.WpViz.PropValue.Erlaeuterungsbericht, null))
                {
                    bool? j = WpSettings.Instance.GetSetting(MVVM.WpViz.PropValue.Erlaeuterungsbericht, null) as bool?;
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
        protected List<List<SynMoveableGroupBox>> userdefinedTextRows = new List<List<SynMoveableGroupBox>>();
        protected List<List<SynMoveableGroupBox>> userdefinedTableRows = new List<List<SynMoveableGroupBox>>();
        #endregion

        #region private Member
        private Stack<MoveableRegion> _moveableRegionStack = new Stack<MoveableRegion>();
        private int _userdefinedRowIndex;
        private Dictionary<string, int> _mappingIndexOverridingMap = new Dictionary<string, int>();
        public ErlaeuterungsteilBasicPage()
        {
        }

        protected void InitExcel(System.Windows.Controls.Panel rowsPanel, string excelTablePrefix, int mappingSchema)
        {
            if (WpSettings.Instance.ContainsSetting(MusterberichtConstants.CheckErlaeuterungSettingKey, null))
            {
                bool? checkErlaeuterung = WpSettings.Instance.GetSetting(MusterberichtConstants.CheckErlaeuterungSettingKey, null) as bool?;
                if (checkErlaeuterung.HasValue)
                {
                    _checkErlaeuterung = checkErlaeuterung.Value;
                }
            }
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

            _moveableRegionStack.Push(moveableRegion);

            _excelTablePrefix = excelTablePrefix;
            _mappingSchema = mappingSchema;
            _currentDate = WpSingleton.Instance.CurrentJahresabschluss.Datum.GetValueOrDefault();
            _previousDate = WpSingleton.Instance.GetPreviousJahresabschluss().Stichtag;

            // The hidden box is used in InitPage only as a source of a background brush, and the
            // large negative margin keeps it out of sight.
            hiddenTextBox = new TextBox
            {
                Margin = new Thickness(-1000),
                Visibility = Visibility.Hidden
            };
            // InitExcel has just pushed the region onto the stack, so ParentElement returns the
            // region and the hidden text box is added inside it.
            this.ParentElement.Children.Add(hiddenTextBox);
        }

        public override bool CanPageBeOpened()
        {
            if (!WpSingleton.Instance.IsDatabaseAvailable)
            {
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
            // The base check runs only when the database is available. Otherwise the page refuses
            // to open after showing and logging the error.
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

            // The template resource is named from the assembly name, the template folder and the
            // table prefix, so InitExcel must have set _excelTablePrefix before this method runs.
            var stream = GetType().Assembly.GetManifestResourceStream(
                _resourcePrefix + this._excelTablePrefix + ".xml");

            userdefined_Texts.AddRange(TextTemplate.CreateXmlToTextTemplates(stream, TemplateReadMode.Stream));

            // Only mandants on the merged schema version get the extra template file; for them its
            // texts are appended after the base texts, so FirstOrDefault by name in
            // CreateEditableTableContainer prefers a base template when both files define the same
            // name.
            if (_mandantSchemaVersion.Equals(MusterberichtConstants.MergedUserDefinedTextsSchemaVersion))
            {
                try
                {
                    stream = GetType().Assembly.GetManifestResourceStream(
                        _resourcePrefix + this._excelTablePrefix + ExcelConstants.MergedUserDefinedTextsPostfix + ".xml");
                    // A missing merged resource comes back as null from GetManifestResourceStream
                    // rather than as an exception, so the null check is what actually skips the
                    // absent file.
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

            // Templates must be loaded before the rows are built, because
            // CreateEditableTableContainer looks up each row's text in userdefined_Texts.
            LoadIndices();

            if (loadDocumentValues)
            {
                FussnotesHelpers.LoadDocumentValues(this);
            }

            // Visibility is applied only after document values are loaded, since it depends on
            // which radio in each group ended up checked.
            HandleVisibilityOfUserdefinedRows(userdefinedTextRows, true);
            HandleVisibilityOfUserdefinedRows(userdefinedTableRows, false);

            // The service's OverrideIndex hook is set before the region is registered, so
            // positions restored during Add already use the overriding map.
            if (moveableRegion != null)
            {
                this.MoveableItemInfoService.OverrideIndex = OverrideIndex;
                _isMoveableRegionValue = true;
                
                this.MoveableItemInfoService.Add(moveableRegion);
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
            // Unsubscribes the handler that LoadPage attached. Reading MoveableItemInfoService
            // creates the service on demand, so this is harmless even when LoadPage never ran.
            this.MoveableItemInfoService.MoveableItemInfoChanged -= MoveableItemInfoService_MoveableItemInfoChanged;

            base.Dispose();
        }
        /// <summary>
        /// Returns the stored index for the key when one is mapped, otherwise the index it was
        /// given. For example, with the map {"a": 3}, OverrideIndex("a", 1) returns 3 and
        /// OverrideIndex("b", 1) returns 1.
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
        protected string GetReportTitle(string _oldTitle)
        {
            var stringResult = _oldTitle;
            if (!string.IsNullOrWhiteSpace(stringResult))
            {
                if (IsErlaeuterungsbericht)
                {
                    stringResult = stringResult.Replace(var_New, MusterberichtStringResources.CurrentYear);
                }
                var fisrtTextBuilder = new StringBuilder();
                if (!string.IsNullOrWhiteSpace(WpSingleton.Instance.CurrentMandant.Name))
                {
                    // The client name and number are appended only when they differ from the
                    // title, ignoring case, so the title doesn't repeat itself.
                    if (!string.Equals(stringResult.ToLower(), WpSingleton.Instance.CurrentMandant.Name.ToLower()))
                    {
                        fisrtTextBuilder.Append(WpSingleton.Instance.CurrentMandant.Name);
                    }
                }

                if (!string.IsNullOrWhiteSpace(WpSingleton.Instance.CurrentMandant.MandantenNr))
                {
                    if (!string.Equals(stringResult.ToLower(), WpSingleton.Instance.CurrentMandant.MandantenNr.ToLower()))
                    {
                        if (fisrtTextBuilder.Length > 0)
                        {
                            fisrtTextBuilder.Append(MusterberichtStringResources.Year_);
                        }
                        fisrtTextBuilder.Append(WpSingleton.Instance.CurrentMandant.MandantenNr);
                    }
                }
                if (fisrtTextBuilder.Length > 0)
                {
                    // The result takes the form title, separator, name, then the year separator
                    // and number. For example, "Bericht" becomes
                    // "Bericht<Separator>Name<Year_>123".
                    fisrtTextBuilder.Insert(0, MusterberichtConstants.Separator);
                    fisrtTextBuilder.Insert(0, stringResult);
                    stringResult = fisrtTextBuilder.ToString();
                }
            }
            return stringResult;
        }
        public override void InitPage()
        {
            // Only the tables the user selected are tinted, each with a clone of the brush, so the
            // shared brush of the hidden box is never modified.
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
                            g.Background = c.Clone();
                        }
                    }
                }
            }

            IEnumerable<SynMoveableGroupBox> userDefMainRowGrids = UIHelper.FindLogicalChildren<SynMoveableGroupBox>(this);

            foreach (var gb in userDefMainRowGrids)
            {
                var rad = UIHelper.FindLogicalChildren<SynRadioCheckBox>(gb).FirstOrDefault(radio => radio.IsChecked);
                // Rich text boxes are marked changed only when the hash radio is checked and the
                // text is not empty. Everything else is reset to unchanged.
                bool showRadios = rad == null ? false : string.Compare(rad.Name, WpHelpers.HashNameRadio, true) == 0;

                IEnumerable<SynRichTextBoxResetable> rtbs = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(gb);

                foreach (var rtb in rtbs)
                {
                    ((SynRichTextBox)rtb).SharedData.IsDirty = true;
                    if (rtb.IsEmpty || !showRadios)
                    {
                        rtb.ResetChangedToFalse();
                    }
                    else
                    {
                        rtb.ResetChangedToTrue();
                    }
                }
                HandleVisibilityOfUserdefinedRows(gb);
            }

            FussnotesHelpers.Fussnote44Sheet2(this);
        }

        /// <summary>
        /// Lädt die Dokumente des aktuellen Jahresabschlusses und baut den Dokumentenbaum auf.
        /// </summary>
        private void LoadIndices()
        {
            // LoadIndices runs at most once per load: _db is non-null only while the using block
            // below is open, and it is reset to null afterwards, so a re-entrant call during tree
            // construction returns here instead of opening a second connection.
            if (_db != null)
            {
                return;
            }

            if (MainTable != null)
            {
                if (!string.IsNullOrWhiteSpace(this._excelTablePrefix) && this._mappingSchema >= ((int)WpSoftDatabase.Schema.BASIS))
                {
                    userSelectedTables.Clear();
                    WpDocument jahresabschlussDocument = null;
                    using (_db = new WpSoftDatabase(WpSingleton.Instance.DatabaseSettings.ConnectionString))
                    {
                        jahresabschlussDocument = _db.WpDocuments.FirstOrDefault(doc =>
                            doc.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                            && doc.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV);
                        _bilanzDocumentsTree = new WpBilanzDocumentsTree(_mappingSchema);
                        _bilanzDocumentsTree.LoadDocuments(_db, true, false);
                        // jahresabschlussDocument may be null when no MenuV document exists for
                        // the current Jahresabschluss; the Where clause then throws. Only direct
                        // children of that document are laid out, ordered by their Index.
                        List<WpDocument> allDocs = _bilanzDocumentsTree.Documents
                            .Where(doc => doc.ParentId == jahresabschlussDocument.Id)
                            .OrderBy(doc => doc.Index)
                            .ToList();
                        // OnDocsNotEmptyFunc runs before the counters below are reset and before
                        // the tree is constructed, so per-load state is cleared before
                        // DocsNotEmptyFunc is called for each document.
                        OnDocsNotEmptyFunc();
                        _userdefinedRowIndex = 0;
                        _page3FooterDatum = null;

                        // Each tree item is handed to DocsNotEmptyFunc while _db is still open,
                        // because the table builders call LoadFromDatabase with _db; building
                        // tables outside this block would pass them a null context.
                        _bilanzDocumentsTree.ConstructTree(new WpDocumentsTreeBase.ConstructTreeItemHandler(DocsNotEmptyFunc), allDocs);
                        // Forces a layout pass so that the group boxes added during tree
                        // construction have their logical children available to the
                        // FindLogicalChildren lookups that follow.
                        UpdateLayout();
                    }

                    // The using block has already disposed the context, so the field is cleared to
                    // keep later callers from touching a disposed database and to let the guard at
                    // the top of the method pass again on the next load.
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
            get
            {
                if (_moveableRegionStack.Any())
                {
                    return _moveableRegionStack.Peek();
                }
                return moveableRegion ?? MainTable;
            }
        }
        private int GetIndexOfDose(WpDocument wpDocument)
        {
            int i = Mapping.CURRENT_MUSTERBERICHT.BlattMapping.NEW_ERLAEUTERUNGSTEIL;
            if ((wpDocument.LongName ?? "").StartsWith(DocumentNames.Muster10Name))
            {
                // The document's position in its array is used, plus one. A name that is not found
                // gives FindIndex -1, so the result is 0.
                i = 1 + System.Array.FindIndex(sheet2ArbeitsverträgeArray, name => string.Equals(name, wpDocument.LongName, StringComparison.OrdinalIgnoreCase));
            }
            else if ((wpDocument.LongName ?? "").StartsWith(DocumentNames.Muster10aName))
            {
                // The name is compared without the Muster prefix. A LongName shorter than
                // MusterNamePrefixLength makes Substring throw.
                i = 1 + System.Array.FindIndex(sheet2ArbeitsverträgeEpArray, name => string.Equals(name, wpDocument.LongName.Substring(MusterberichtConstants.MusterNamePrefixLength), StringComparison.OrdinalIgnoreCase));
            }
            else if ((wpDocument.LongName ?? "").StartsWith(DocumentNames.Muster10bName))
            {
                i = 1 + System.Array.FindIndex(sheet2ArbeitsverträgeGruppenArray, name => string.Equals(wpDocument.LongName, name));
            }
            else
            {
                i = wpDocument.Index;
            }
            return i;        
        }
        /// <summary>
        /// Fügt die benutzerdefinierten Textzeilen eines Dokuments ein.
        /// </summary>
        private void InitializeCurrentUserdefinedGroupBoxes(WpDocument wpDocument, int index)
        {
            var groupRows = new List<SynMoveableGroupBox>(MaxUserdefinedRowsPerRegion);
            userdefinedTextRows.Add(groupRows);

            // Rows are numbered from 1 to MaxUserdefinedRowsPerRegion, and that number is part of
            // the group name, the tag and the database key, so changing the range changes which
            // stored rows are found again.
            for (int row = 1; row <= MaxUserdefinedRowsPerRegion; row++)
            {
                string groupTextName = string.Format(MusterberichtConstants.UserdefinedGroupNameFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTextName, row);
                CreateNewEditable2ColumnTableContainer(MusterberichtConstants.UserdefinedTextName, wpDocument, row);

                // The box is looked up by name among the children of the current parent.
                // CreateEditableTableContainer renames the box it builds, so a row is added to
                // groupRows only when that generated name matches UserdefinedGroupNameFormat. Rows
                // that don't match are simply not tracked.
                var boxes = ParentElement.Children.OfType<SynMoveableGroupBox>().Where(box => string.Equals(box.Name, groupTextName, StringComparison.OrdinalIgnoreCase));
                if (boxes.Any())
                {
                    SynMoveableGroupBox boxG = boxes.First();
                    boxG.Tag = string.Format(MusterberichtConstants.UserdefinedGroupTagFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTextName, wpDocument.WpDefaultDocumentId, row);

                    foreach (var rb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(boxG).ToList())
                    {
                        // The handler is attached before the default radio is checked, so checking
                        // it already runs the visibility logic for this group.
                        rb.ValueChanged += HandleVisibilityOfUserdefinedRows;
                        if (string.Equals(rb.Name, MusterberichtConstants.DefaultRadioName, StringComparison.OrdinalIgnoreCase))
                        {
                            rb.IsChecked = true;
                        }
                    }
                    groupRows.Add(boxes.First());
                }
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
            foreach (var g in groupGroups)
            {
                if (g.Any())
                {
                    SyncHandleVisibilityOfUserdefinedRows(g[0], first);
                }
            }
        }

        /// <summary>
        /// Toggle visibility of the user defined rows of the group the check box belongs to.
        /// </summary>
        /// <param name="sender">
        /// The check box to event came from.
        /// </param>
        /// <param name="e">Arguments.</param>
        private void HandleVisibilityOfUserdefinedRows(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var cb = sender as SynRadioCheckBox;
            if (cb == null)
            {
                return;
            }

            var group = UIHelper.TryFindParent<SynMoveableGroupBox>(cb);

            if (group == null)
            {
                return;
            }

            SyncHandleVisibilityOfUserdefinedRows(group, false);
        }

        /// <summary>
        /// Among the five rows of the list that contains the given box, shows every row whose hash
        /// radio is checked. If none is checked, it shows the first enabled row, so a group never
        /// disappears completely. A box that belongs to no tracked list is left unchanged.
        /// </summary>
        private void SyncHandleVisibilityOfUserdefinedRows(SynMoveableGroupBox group, bool first)
        {
            int numberOfGroups = 0;
            List<SynMoveableGroupBox> visibleGroup = null;

            var textRows = userdefinedTextRows.Where(rows => rows.Contains(group));
            var tableRows = userdefinedTableRows.Where(rows => rows.Contains(group));
            // Text row lists are searched before table row lists, so a box that appears in both is
            // handled as a text row.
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
                // Every row is collapsed first, so a row whose radio was just unchecked becomes
                // hidden again.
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
            // Example: when none of the five rows is checked and rows 1 and 2 are disabled, only
            // row 3 is shown.
            if (numberOfGroups < 1 && result != null)
            {
                result.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Fügt die benutzerdefinierten Tabellenzeilen eines Dokuments ein.
        /// </summary>
        private void InitializeCurrentUserdefinedGroupBoxesNewEditableTableContainer(WpDocument docB, int index)
        {
            var groupRows = new List<SynMoveableGroupBox>(MaxUserdefinedRowsPerRegion);
            userdefinedTableRows.Add(groupRows);

            for (int row = 1; row <= MaxUserdefinedRowsPerRegion; row++)
            {
                string moduleName = WpSingleton.Instance.GetCurrentModulesIndexName;
                List<string> columnHeaders = new List<string>();
                columnHeaders.Add(MusterberichtConstants.Separator);
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn1Prefix, moduleName));
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn2Prefix, moduleName));
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn3Prefix, moduleName));
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn4Prefix, moduleName));

                Editable5ColumnsSimpleTable table = new Editable5ColumnsSimpleTable(columnHeaders, MusterberichtConstants.UserdefinedTableTitle);
                // One row of four empty cells is added before loading, which gives the table its
                // shape even when no stored data exists for the key.
                table.AddRows(new string[] { "", "", "", "" });
                // The key is built from the table prefix, the name and the row number, so every
                // user-defined table row of a page type has its own persisted record.
                table.LoadFromDatabase(_db, CreateNewUniqueKey(row, MusterberichtConstants.UserdefinedTableName), docB);
                StaticTableFrHelpers(table, MusterberichtConstants.UserdefinedTableTemplate, MusterberichtConstants.UserdefinedTableName, docB, row, null);

                string groupName = string.Format(MusterberichtConstants.UserdefinedGroupNameFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTableName, row);
                var boxes = ParentElement.Children.OfType<SynMoveableGroupBox>().Where(box => string.Equals(box.Name, groupName, StringComparison.OrdinalIgnoreCase));
                if (boxes.Any())
                {
                    SynMoveableGroupBox boxA = boxes.First();
                    boxA.Tag = string.Format(MusterberichtConstants.UserdefinedGroupTagFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTableName, docB.WpDefaultDocumentId, row);

                    foreach (var rb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(boxA).ToList())
                    {
                        rb.ValueChanged += HandleVisibilityOfUserdefinedRows;
                        if (string.Equals(rb.Name, MusterberichtConstants.DefaultRadioName, StringComparison.OrdinalIgnoreCase))
                        {
                            rb.IsChecked = true;
                        }
                    }

                    List<TextBox> textBoxes = UIHelper.FindLogicalChildren<TextBox>(boxA).ToList();
                    if (textBoxes.Any())
                    {
                        // The first TextBox carries the description tag with the row number, so
                        // for example row 2 gets the description prefix followed by "2".
                        textBoxes[0].Tag = string.Concat(MusterberichtConstants.UserdefinedDescriptionPrefix, row.ToString());
                    }
                    groupRows.Add(boxes.First());
                }
            }
        }

        /// <summary>
        /// Initialization of a user defined row: names, identification, event handlers and text template.
        /// </summary>
        /// <param name="groupBox">The group box to initialize.</param>
        /// <param name="templateName">The name of the text template.</param>
        /// <param name="document">The document the row belongs to.</param>
        /// <param name="index">The row index.</param>
        private void CreateEditableTableContainer(SynMoveableGroupBox groupBox, string templateName, WpDocument document, int index)
        {
            var radioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).ToList();
            var border = UIHelper.FindLogicalChildren<Border>(groupBox).FirstOrDefault();

            TextBox description = UIHelper.FindLogicalChildren<TextBox>(groupBox).FirstOrDefault();
            string moveableGroupBox = string.Concat(MusterberichtConstants.GroupBoxNamePrefix, templateName, MusterberichtStringResources.ViewbleGroupBox, index.ToString());
            string moveableGroupBoxOuter = string.Concat(MusterberichtConstants.RichTextBoxNamePrefix, templateName, MusterberichtStringResources.ViewbleGroupBox, index.ToString());
            groupBox.Name = moveableGroupBox;
            groupBox.Tag = moveableGroupBox;

            List<string> definitions = new List<string>();
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSzfZeit);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSzfZeitAl35);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSzfZeitEpAl35);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArMasrenten);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSachzBewehAbhlg);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArWpKonst);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArGruppenArbeitsverträgeGruppen);
            definitions.Add(WpFussnotesHelpers.WpSksVotum);
            definitions.Add(WpFussnotesHelpers.WpLiquiditätsInsolvDrohen);
            definitions.Add(WpFussnotesHelpers.WpLiquiditätsInsolvTatsächlich);
            definitions.Add(WpFussnotesHelpers.WpAVGGewinnOderVerlust);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussLagebericht);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussLageberichtindexv);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussVollstDarstellung);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussOfflegungsweise);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussOffensichtlichkeitsPruefung);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussEigenInteresse);
            definitions.Add(WpFussnotesHelpers.WpNummerierungDfsbg);
            // Only the listed variable templates get a document-specific Uid, made by appending
            // the document Id. All other boxes have their Uid cleared, so they cannot collide or
            // be tracked by a stale Uid.
            if (definitions.Contains(templateName, StringComparer.OrdinalIgnoreCase))
            {
                groupBox.Uid = string.Concat(groupBox.Uid, MusterberichtStringResources.ViewbleGroupBox, document.Id.ToString());
            }
            else
            {
                groupBox.Uid = null;
            }
            groupBox.AddIdentification(document.Id);

            // Fake documents get no tag on the border or the rich text box, so those elements are
            // not linked to the name of the movable group box.
            if (!GarlaLio.Accounting.Reports.Excel.Helpers.DocToTemplate.FakeDocumentList.Contains(document.Id))
            {
                border.Tag = moveableGroupBox;
            }
            else
            {
                border.Tag = null;
            }
            border.AddIdentification(document.Id);

            foreach (SynRadioCheckBox rb in radioCheckBoxes)
            {
                rb.ValueChanged += CheckBox_ValueChanged;
                // Using the box name as GroupName makes the radios in one box exclusive to each
                // other while staying independent of the radios in other boxes.
                rb.GroupName = moveableGroupBox;
                rb.AddIdentification(document.Id);
            }

            SynRichTextBoxResetable margin = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(groupBox).FirstOrDefault();
            if (margin != null)
            {
                FussnotesHelpers.SetDocumentValues(margin, variablesToInsert);
                margin.AskSelf = GetReplaceVariableFunction;
                // The template match is ordinal and case-sensitive, unlike the case-insensitive
                // check of definitions above.
                TextTemplate tt = userdefined_Texts.FirstOrDefault(d => string.Equals(d.Name, templateName));
                if (tt != null && tt.Description != null)
                {
                    var description1 = tt.Description;
                    margin.SetDocument(description1);
                    if (!GarlaLio.Accounting.Reports.Excel.Helpers.DocToTemplate.FakeDocumentList.Contains(document.Id))
                    {
                        margin.Tag = moveableGroupBoxOuter;
                    }
                    else
                    {
                        margin.Tag = null;
                    }
                    margin.AddIdentification(document.Id);
                }
                else
                {
                    Logger.Error(String.Format(@""".............{0}.xml NOT FOUND", templateName));
                }
            }

            if (description != null)
            {
                description.AddIdentification(document.Id);
                // The description TextBox is used only for editing and is kept out of printed
                // output.
                FussnotesHelpers.SetPrintType(description, PrintType.NotPrinted);
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var rb = sender as SynRadioCheckBox;
            if (rb != null)
            {
                Guid? id = rb.GetAnItentificationOrDefault();

                // The group box is matched by both name and identification, because the same
                // generated name repeats for every document on the page.
                var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(box => { return string.Equals(box.Name, rb.GroupName) && box.GetAnItentificationOrDefault() == id; });
                HandleVisibilityOfUserdefinedRows(groupBox);
            }
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Erzeugt den eindeutigen Schlüssel einer Tabelle.
        /// </summary>
        /// <param name="index">Zeilenindex.</param>
        /// <param name="name">Name der Tabelle.</param>
        /// <returns>Der Schlüssel.</returns>
        private string CreateNewUniqueKey(int index, string name)
        {
            string[] sa = {_excelTablePrefix,
            MusterberichtStringResources.ViewbleGroupBox,
            name, MusterberichtStringResources.ViewbleGroupBox, 
            index.ToString()};

            return string.Join(string.Empty, sa);
        }
        public string GetAlternative(string alt1, string alt2)
        {
            string sr = null;
            var filteredResult = _bilanzDocumentsTree.Documents.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.GewinnVerlustvortrag);
            if (filteredResult != null)
            {
                string val = _bilanzDocumentsTree.GetDocumentValue(filteredResult);
                if (!string.IsNullOrWhiteSpace(val))
                {
                    sr = alt1;
                    // The comparison result is checked against a resource value, not a literal. If
                    // the document holds no value, or no GewinnVerlustvortrag document exists,
                    // both alternatives are returned joined by the separator.
                    if (String.Compare(val, alt2, StringComparison.InvariantCultureIgnoreCase) >= MusterberichtStringResources.Index)
                    {
                        sr = alt2;
                    }
                }
            }
            if (sr == null)
            {
                sr = string.Concat(alt1, MusterberichtConstants.AlternativeSeparator, alt2, MusterberichtConstants.AlternativeSuffix);
            }
            return sr;
        }

        public string GetGewinnvortragOrVerlustvortrag()
        {
            return GetAlternative(MusterberichtStringResources.Gewinnvortrag, MusterberichtStringResources.Verlustvortrag);
        }

        public string GetJahresueberschussOrJahresfehlbetragPassiv()
        {
            return GetAlternative("Jahresueberschuss", "Jahresfehlbetrag");
        }

        /// <summary>
        /// Ersetzt die Variablen eines Textbausteins.
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="variable"></param>
        /// <returns></returns>
        public string GetReplaceVariableFunction(RichTextBox rtb, string variable)
        {
            // The variable is wrapped in its delimiters, so the replacements below only act on the
            // wrapped token.
            string d = String.Concat(GarlaLio.Interface.CommonResources.WpSoftSquiggelKlammerZu, variable, WpFussnotesHelpers.WpConcatKlammer);

            d = WpFussnotesHelpers.ReplaceErlaeuterungDatum(d, WpSingleton.Instance.CurrentJahresabschluss);

            d = d.Replace(GarlaLio.Interface.CommonResources.Jahreery, _currentDate.ToString(ExcelConstants.DateFormat));
            d = d.Replace(GarlaLio.Interface.CommonResources.Dry, WpSingleton.Instance.CurrentMandant.Ort);
            d = d.Replace(GarlaLio.Interface.CommonResources.Kmae, WpSingleton.Instance.CurrentMandant.MandantenNr);
            d = d.Replace(WpFussnotesHelpers.WpErlaeuterungJahrPattern, WpFussnotesHelpers.GetGeschaeftsjahrText(_currentDate, WpSingleton.Instance.CurrentJahresabschluss.Beginn));
            // Escaped variable markers are restored after all other replacements, so they are
            // never taken for a real variable.
            d = d.Replace(MusterberichtConstants.VariableEscapePattern, MusterberichtConstants.VariableEscapeReplacement);

            d = WpHelpers.HashSquiggelEtc(d);
            return d;
        }
        #endregion

        public override void SavePage()
        {
            WpSoftDatabase db = null;
            try
            {
                // All selected tables are saved in a single context with one SaveChanges call. If
                // any SaveToDB call throws, the changes are not committed, the context is still
                // disposed, and the movable positions are not saved.
                db = new WpSoftDatabase(WpSingleton.Instance.DatabaseSettings.ConnectionString);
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
                var reval = base.IsPageDirty;
                if (!reval)
                {
                    // Table edits count as unsaved changes even when the base page is clean.
                    reval = userSelectedTables.Any(table => table.IsDirty);
                }
                return reval;
            }

            set
            {
                base.IsPageDirty = value;
            }
        }

        /// <summary>
        /// Erzeugt eine zweispaltige Tabelle und fügt sie der Seite hinzu.
        /// </summary>
        /// <param name="name">Fussnotenname</param>
        /// <param name="document">Das zugehörige Dokument.</param>
        /// <param name="index">Zeilenindex.</param>
        /// <param name="addDate">Fügt das Datum in die Fusszeile ein.</param>
        /// <param name="header">Überschrift der Gruppe.</param>
        /// <param name="rowTitles">Die Zeilentitel.</param>
        /// <returns>Die erzeugte Tabelle.</returns>
        private Editable2ColumnsTable CreateNewEditable2ColumnTable(string name, WpDocument document, int index, bool addDate, string header, IEnumerable<string> rowTitles)
        {
            Editable2ColumnsTable r = new Editable2ColumnsTable();
            r.HeaderRows.Add(BaseEditableRow.Create(RowType.Title, "", WpSingleton.Instance.GetCurrentModulesIndexName, "", "", ""));

            if (addDate)
            {
                r.FooterRows[Mapping.CURRENT_MUSTERBERICHT.FooterMapping.UserdefinedRowsTable2Columns.RowIndexDate].Text = string.Concat(MusterberichtConstants.FooterDatePrefix, _currentDate.ToString(ExcelConstants.DateFormat));
            }

            r.AddRows(rowTitles);
            r.LoadFromDatabase(_db, CreateNewUniqueKey(index, name), document);
            StaticTableFrHelpers(r, MusterberichtConstants.Editable2ColumnsTableTemplate, name, document, index, header);
            return r;
        }

        private void StaticTableFrHelpers(BaseExcelTable r, string templateName, string name, WpDocument document, int index)
        {
            StaticTableFrHelpers(r, templateName, name, document, index, null);
        }
        private void StaticTableFrHelpers(BaseExcelTable r, string templateName, string name, WpDocument document, int index, string header)
        {
            // The table is registered before its box is built, so SavePage, IsPageDirty and the
            // highlighting in InitPage all include it.
            userSelectedTables.Add(r);
            SynMoveableGroupBox boxOne = this.CreateTemplate<SynMoveableGroupBox>(templateName, r);
            if (header != null)
            {
                boxOne.SetGroupBoxHeader(MusterberichtStringResources.IntegratedDoc, header);
            }
            CreateEditableTableContainer(boxOne, name, document, index);
            ParentElement.Children.Add(boxOne);
        }

        private void CreateNewEditable2ColumnTableContainer(string name, WpDocument document, int index)
        {
            SynMoveableGroupBox boxOne = this.CreateTemplate<SynMoveableGroupBox>(MusterberichtStringResources.Editable_2_Columns_template);
            CreateEditableTableContainer(boxOne, name, document, index);
            ParentElement.Children.Add(boxOne);
        }
        public GarlaLio.Accounting.Reports.Musterbericht.MoveableItemInfoService MoveableItemInfoService
        {
            // The service is created lazily on first access and then reused for the life of the
            // page.
            get => _moveableItemInfoService??(_moveableItemInfoService=new MoveableItemInfoService(this));
        }

        private void MoveableItemInfoService_MoveableItemInfoChanged(object sender, EventArgs e)
        {
        }

        public bool HasMoveableRegions => this._isMoveableRegionValue;

        public override void PrintPreview()
        {

            var userDefMainRowGrids = UIHelper.FindLogicalChildren<SynMoveableGroupBox>(this);

            foreach (var gb in userDefMainRowGrids)
            {
                var rad = UIHelper.FindLogicalChildren<SynRadioCheckBox>(gb).ToList();

                if (rad.Any())
                {
                    // A box that has radios but no checked hash radio is excluded from printing.
                    // Boxes without any radios always print.
                    if (!rad.Any(radio => radio.IsChecked && string.Equals(radio.Name, WpHelpers.HashNameRadio, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        FussnotesHelpers.SetPrintType(gb, PrintType.NotPrinted);
                    }
                }
            }

            base.PrintPreview();
        }
    }
}
