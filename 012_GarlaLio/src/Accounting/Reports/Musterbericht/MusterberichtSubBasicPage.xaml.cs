namespace GarlaLio.Accounting.Reports.Musterbericht
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using log4net;
    using CommonServiceLocator;
    using MinoTia;
    using MinoTia.Moveable;
    using GarlaLio.Accounting.Reports.Excel;
    using GarlaLio.Documents;
    using GarlaLio.Documents.Helpers.Freifragen;
    using GarlaLio.Reports.ReportViewModels;
    using GarlaLio.WpSettings;

    /// <summary>
    /// A basic class to be inherited from since Insert- and Erlaeuterungsteil
    /// are types of a kind of Musterbericht.
    /// </summary>
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// Base constructor for sections of the report. The prefix and default number are fixed per
        /// section, while the chapter number can be changed afterwards.
        /// </summary>
        public MusterberichtSubBasicPage(string defaultTextFilePrefix, int? defaultNumber)
        {
            reportViewModel = new MusterberichtViewModel(WpSingleton.Instance.JahresabschlussForAccounting);
            DefaultTextFilePrefix = defaultTextFilePrefix;
            KapitelNummer = defaultNumber;
            DefaultChapterNumber = defaultNumber;
            // Runs before the settings flag and the regexes are set, so anything it triggers must
            // not depend on them.
            LoadPageInfosFromDb();
            // Both settings must hold; RumpfGjCurrent is nullable, so a null value counts as false
            // here.
            IsTransferedRumpfGjCurrent = IsTransfered && WpSingleton.Instance.CurrentJahresabschluss?.IsRumpfGjCurrent == true;
            _titleNumberExp = new Regex(TitleNumberMatchPattern, RegexOptions.IgnoreCase);
            _sectionNumberExp = new Regex(SectionNumberMatchPattern, RegexOptions.IgnoreCase);
        }

        public readonly string DefaultTextFilePrefix;
        private bool moveableRegionFound;
        protected const string _subtitleTextChange = "Text anpassen";
        protected readonly Regex _titleNumberExp;
        protected readonly Regex _sectionNumberExp;
        private bool moveableRegionsInitialized;
        private bool transferedRumpfGjCurrent;

        private readonly MusterberichtViewModel reportViewModel;
        private int? chapterNumber;
        private int? defaultChapterNumber;
        private bool subPageInitialized;
        protected List<MusterberichtJaNeinQT> _userdefinedRows;
        private bool itemInfoChangeHandled;
        private MoveableItemInfoService moveableItemInfoService;

        /// <summary>
        /// The logger is named after the declaring type, so derived pages log under this class's
        /// name.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static readonly string MusterberichteResourcePath = Assembly.GetExecutingAssembly().GetName().Name + ".Resources.MusterberichtTexte.";

        /// <summary>
        /// The variables offered for insertion: those ReplaceVariablesStatic replaces (the older
        /// copy's {MandantName}, {Ort}, {Stichtag}, {Jahr}). The Erlaeuterungsteil pages' list
        /// (ErlaeuterungsteilBasicPage.variablesToInsert) is kept out of the build.
        /// </summary>
        private static readonly Dictionary<string, string> variablesToInsert= new Dictionary<string, string>
        {
            { "{MandantName}", "Mandant" },
            { "{Ort}", "Ort" },
            { "{Stichtag}", "Stichtag" },
            { "{Jahr}", "Jahr" }
        };
        /// <summary>
        /// Matches a part heading such as "Teil 3.", ignoring case.
        /// </summary>
        protected static string TitleNumberMatchPattern = @"Teil [0-9]+\.";
        // Matches section numbers like "B1.6. Handlungskosten (GuV-Position 4.)"
        protected static string SectionNumberMatchPattern = @"[A-Z][0-9]+\.[0-9]+\.";

        #region Public Methods
        /// <summary>
        /// Returns null when no Grid tagged "HeaderRegion" exists. The title lookups below pass
        /// that result straight on.
        /// </summary>
        public Grid GetPageHeader()
        {
            return UIHelper.FindLogicalChildren<Grid>(this).Where(c => c.Tag?.ToString() == "HeaderRegion").FirstOrDefault();
        }

        public TextBlock GetSubPageTitleChangedByUser()
        {
            return UIHelper.FindLogicalChildren<TextBlock>(GetPageHeader()).Where(r => r.Tag?.ToString() == _subtitleTextChange).FirstOrDefault();
        }
        #endregion
        #region fields and properties

        public bool IsTransferedRumpfGjCurrent
        {
            get
            {
                return transferedRumpfGjCurrent;
            }
            set
            {
                transferedRumpfGjCurrent = value;
            }
        }

        /// <summary>
        /// Indicates, whether the current page contains MoveableRegions.
        /// Set in InitPage()
        /// </summary>
        public bool HasMoveableRegions
        {
            get
            {
                return moveableRegionFound;
            }
        }

        public virtual bool HasPageNumber
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsTabItemEnabled
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanTabItemBeOpened
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanDisableRTB
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Provides information for the Report creation or Data processing.
        /// </summary>
        public MusterberichtViewModel ReportViewModel
        {
            get
            {
                return reportViewModel;
            }
        }

        public int? KapitelNummer
        {
            get
            {
                return chapterNumber;
            }
            set
            {
                chapterNumber = value;
            }
        }

        public int? DefaultChapterNumber
        {
            get
            {
                return defaultChapterNumber;
            }
            private set
            {
                defaultChapterNumber = value;
            }
        }

        public bool IsMusterberichtSubPageInitialized
        {
            get
            {
                return subPageInitialized;
            }
            set
            {
                subPageInitialized = value;
            }
        }

        protected WpSettingsManager SettingsManager
        {
            // Null until the page belongs to a MusterberichtMainPage, in which case LoadPage skips
            // restoring settings.
            get { return (ParentPage as MusterberichtMainPage)?.settingsManager; }
        }
        #endregion

        #region Insert Pages Overrides

        /// <summary>
        /// Forwards the save to the main page first, so it learns of the change before the base
        /// save runs.
        /// </summary>
        public override void SavePage()
        {
            (ParentPage as MusterberichtMainPage)?.SavePage();
            base.SavePage();
        }

        /// <summary>
        /// Order matters: settings are restored before user rows and option defaults are applied,
        /// and unchecked option boxes are enabled last.
        /// </summary>
        public override void LoadPage()
        {
            if (SettingsManager != null)
            {
                SettingsManager.LoadValues(this);
                ReportViewModel.SettingsManager = SettingsManager;
            }
            LoadUserDefinedRows();
            RadioChecBoxesDefaultSettings();

            foreach (SynRadioCheckBox tf in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(c => !c.IsChecked))
            {
                if (!tf.IsChecked)
                    tf.IsEnabled = true;
            }
        }

        /// <summary>
        /// Every resettable text box inside a StackPanel gets its reset, variable and attachment
        /// hooks. Those in a panel named "SubTitle" are also formatted as editable. The reset state
        /// is saved only after formatting, so a reset returns to the formatted text.
        /// </summary>
        public override void InitPage()
        {
            var introDescriptions = UIHelper.FindLogicalChildren<StackPanel>(this);
            foreach (var img in introDescriptions)
            {
                bool editableElement = img.Name.Equals("SubTitle", StringComparison.OrdinalIgnoreCase);
                var txtbx = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(img);

                foreach (var tb in txtbx)
                {
                    tb.SetOriginalText(ApplyResetableTextSettings);
                    tb.SetVariableReplace(ResolveVariables);
                    tb.VariablesToInsert = variablesToInsert;
                    if (editableElement)
                        FormatSubLabels(tb, true);
                    tb.SetOriginalText(new System.Windows.Documents.TextRange(tb.Document.ContentStart, tb.Document.ContentEnd).Text);
                }
            }
            AddOnKeyUp();
            InitializeRadioCheckBoxes();
            WireRadioMouseHandlers();
            LoadUserDefinedRows();
            RegisterMoveableRegions();

            // This guard blocks repeated wiring of the handlers on later calls. It is only set
            // once a sample region is found, so on pages without one the handlers are added again
            // on every call.
            if (!moveableRegionsInitialized)
            {
                foreach (SynRadioCheckBox checkBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    checkBox.IsCheckedChanged += CheckBoxValueChanged;
                    if (checkBox.IsDependent)
                        checkBox.IsCheckedChanged += CheckBoxValueChangedDependent;
                }

                IsMusterberichtSubPageInitialized = true;

                // Only the first region tagged as the sample sentence is registered.
                MoveableRegion sampleRegion =
                    UIHelper.FindLogicalChildren<MoveableRegion>(this)
                    .FirstOrDefault(m => m.Tag?.ToString() == SampleSentenceMoveableRegionTag);

                if (sampleRegion != null)
                {
                    moveableRegionFound = true;

                    MoveableItemInfoService.Add(sampleRegion);

                    // This subscription is removed in Dispose; otherwise the service would keep
                    // the page alive.
                    MoveableItemInfoService.MoveableItemInfoChanged += MoveableItemInfoService_MoveableItemInfoChanged;

                    GlueWaltHaftEtc();

                    moveableRegionsInitialized = true;
                }
            }
        }

        public override void Dispose()
        {
            MoveableItemInfoService.MoveableItemInfoChanged -= MoveableItemInfoService_MoveableItemInfoChanged;
            base.Dispose();
        }

        /// <summary>
        /// Always true for this page family, so derived pages report attachments without overriding
        /// it.
        /// </summary>
        public override bool HasRichtextboxAttachments => true;

        #endregion

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// Whether the year-end came by data transfer. Nothing in this product sets it, so it stays false.
        /// </summary>
        public bool IsTransfered { get; set; }

        /// <summary>
        /// Tag of the region with the sample sentences. No page of this product tags a region so,
        /// so InitPage finds none.
        /// </summary>
        protected const string SampleSentenceMoveableRegionTag = "SampleSentence";

        /// <summary>
        /// The page's stored values are read by LoadDocumentValues when the main page hosts it
        /// (SetTabItemContent); there is nothing else to read here.
        /// </summary>
        private void LoadPageInfosFromDb()
        {
        }

        /// <summary>
        /// No default choices for the radio boxes are stored anywhere in this product.
        /// </summary>
        private void RadioChecBoxesDefaultSettings()
        {
        }

        /// <summary>
        /// The text boxes of a "SubTitle" panel are the editable ones.
        /// </summary>
        private void FormatSubLabels(SynRichTextBoxResetable textBox, bool editable)
        {
            textBox.IsReadOnly = !editable;
        }

        /// <summary>
        /// No key handler of the page exists in this product.
        /// </summary>
        private void AddOnKeyUp()
        {
        }

        /// <summary>
        /// No rule of this product joins the sample-sentence region to other regions.
        /// </summary>
        private void GlueWaltHaftEtc()
        {
        }

        /// <summary>
        /// The title of the page: its first text block.
        /// </summary>
        protected TextBlock TitleLabel => UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault();

        /// <summary>
        /// The second title: the header text block tagged for user changes (GetSubPageTitleChangedByUser).
        /// </summary>
        protected TextBlock Title2Label => GetSubPageTitleChangedByUser();

        /// <summary>
        /// The first text block of the page header (GetPageHeader); null without a header.
        /// </summary>
        protected TextBlock PageHeaderLabel => UIHelper.FindLogicalChildren<TextBlock>(GetPageHeader()).FirstOrDefault();

        /// <summary>
        /// Text EditTitle puts after the title; no page of this product sets one.
        /// </summary>
        protected virtual string TitleSuffix => string.Empty;

        /// <summary>
        /// No page number fields exist on the pages of this product.
        /// </summary>
        private static void UpdatePageNumberFields(WpBasicPage page, bool refresh)
        {
        }

        /// <summary>
        /// The stored answers of the radio boxes are restored by the page's own value loading
        /// (LoadDocumentValues), so nothing is left to set here.
        /// </summary>
        private static void SetCheckBoxValues(SynRadioCheckBox checkBox, MoveableItemInfoService answers)
        {
        }

        /// <summary>
        /// The print type of the page (WpProperties.PrintType) as its number.
        /// </summary>
        protected int? PagePrintType => (int)WpProperties.GetPrintType(this);

        /// <summary>
        /// The text block named "PrintedTitleNumber" of the page; no page of this product has one.
        /// </summary>
        protected TextBlock PrintedTitleNumber => System.Windows.LogicalTreeHelper.FindLogicalNode(this, "PrintedTitleNumber") as TextBlock;

        /// <summary>
        /// Shows or hides the moveable regions of the group box with the box's check state.
        /// </summary>
        private void SetMoveableRegionsVisibility(SynRadioCheckBox checkBox, SynGroupBox groupBox)
        {
            foreach (MoveableRegion region in UIHelper.FindLogicalChildren<MoveableRegion>(groupBox))
                region.Visibility = checkBox.IsChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// No page of this product follows the title number elsewhere.
        /// </summary>
        private void OPChanged(string titleNumber)
        {
        }

        /// <summary>
        /// Refreshes the variable values shown in the page's text boxes, so values edited on
        /// another chapter show up here.
        /// </summary>
        public void UpdateAllInformationFromLinkedFietures()
        {
            foreach (SynRichTextBoxResetable richTextBox in UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(this))
                richTextBox.RefreshVariableValues();
        }

        /// <summary>
        /// The text of a "yes" answer box.
        /// </summary>
        protected const string _yesValue = "ja";

        /// <summary>
        /// Puts the title edit command into the page's context menu once, under the header the
        /// page uses for text changes (as the page title menu of this class does).
        /// </summary>
        protected void AddTitleEditCommand(ICommand command)
        {
            if (ContextMenu == null)
                ContextMenu = new ContextMenu();
            if (!ContextMenu.Items.OfType<MenuItem>().Any(k => Equals(k.Header, _subtitleTextChange)))
                ContextMenu.Items.Add(new MenuItem { Header = _subtitleTextChange, Command = command });
        }

        // The chapters register their title editing under these names; each is AddTitleEditCommand.
        protected void BenutzerdefinierteTitelTextbox(ICommand command, string title) => AddTitleEditCommand(command);
        protected void AddEditTitle(Action editTitle, string title) => AddTitleEditCommand(new GalaSoft.MvvmLight.Command.RelayCommand(editTitle));
        protected void InitTitle(ICommand command, string title) => AddTitleEditCommand(command);
        protected void RegisterTitleEditing(ICommand command, object titleElement) => AddTitleEditCommand(command);
        protected void AfterRefresh(Action editTitle, WpBasicPage page) => AddTitleEditCommand(new GalaSoft.MvvmLight.Command.RelayCommand(editTitle));
        protected void AddEditTitleContextMenu(ICommand command, object titlePanel) => AddTitleEditCommand(command);

        /// <summary>
        /// The group box takes the given mouse-down handler, which keeps its content from being
        /// changed, and shows the text as its tool tip.
        /// </summary>
        protected void MakeMoveableElementResetable(SynMoveableGroupBox groupBox, string text, MouseButtonEventHandler previewMouseDown)
        {
            groupBox.ToolTip = text;
            groupBox.PreviewMouseDown += previewMouseDown;
        }

        /// <summary>
        /// The element takes the given mouse-down handler.
        /// </summary>
        protected void MouseDownMover(UIElement element, MouseButtonEventHandler previewMouseDown)
        {
            element.PreviewMouseDown += previewMouseDown;
        }

        /// <summary>
        /// Whether the page is printed as a draft (its print options, WpBasicPage.PrintOptions).
        /// </summary>
        protected bool PrintDraft => PrintOptions.IsDraft;

        #endregion
    }
}
