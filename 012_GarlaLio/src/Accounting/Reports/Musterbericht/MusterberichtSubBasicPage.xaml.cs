namespace GarlaLio.Accounting.Reports.Musterbericht
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;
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
            reportViewModel = new MusterberichtViewModel(ServiceLocator.Current.GetInstance<IReportDataContext>());
            DefaultTextFilePrefix = defaultTextFilePrefix;
            KapitelNummer = defaultNumber;
            DefaultChapterNumber = defaultNumber;
            // Runs before the settings flag and the regexes are set, so anything it triggers must
            // not depend on them.
            LoadPageInfosFromDb();
            // Both settings must hold; RumpfGjCurrent is nullable, so a null value counts as false
            // here.
            IsTransferedRumpfGjCurrent = ServiceLocator.Current.GetInstance<Settings>().IsTransfered && ServiceLocator.Current.GetInstance<Settings>().RumpfGjCurrent == true;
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

        public static readonly string MusterberichteResourcePath = System.IO.Path.Combine(Reports.Helpers.VorlagenPfadHelper.Vorlagenpfad, "Musterberichte");

        /// <summary>
        /// Shares the same dictionary instance as the Erlaeuterungsteil pages, so both offer the
        /// same variables for insertion.
        /// </summary>
        private static readonly Dictionary<string, string> variablesToInsert= ErlaeuterungsteilBasicPage.variablesToInsert;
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
        public TextBlock GetSubPageTitle()
        {
            // The trailing "?? null" has no effect; the result is null when no header TextBlock
            // carries the tag.
            return UIHelper.FindLogicalChildren<TextBlock>(GetPageHeader()).Where(r => r.Tag?.ToString() == UnterzeichneterTag)?.FirstOrDefault() ?? null;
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

        public TabItem ParentTabItem
        {
            // Null unless the main page is a MusterberichtMainPage.
            get { return (MainPage as MusterberichtMainPage)?.GetTabItem(this); }
        }

        protected WpSettingsManager SettingsManager
        {
            // Null until the page belongs to a MusterberichtMainPage, in which case LoadPage skips
            // restoring settings.
            get { return (MainPage as MusterberichtMainPage)?.settingsManager; }
        }
        #endregion

        #region Insert Pages Overrides

        /// <summary>
        /// Forwards the save to the main page first, so it learns of the change before the base
        /// save runs.
        /// </summary>
        public override void SavePage()
        {
            (MainPage as MusterberichtMainPage)?.SavePage();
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
                SettingsManager.LoadSettings(this);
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
                    tb.ResetAction = ApplyResetableTextSettings;
                    tb.AttachmentForRichTextBox = ResolveVariables;
                    tb.RtbInsertVariables = variablesToInsert;
                    if (editableElement)
                        FormatSubLabels(tb, true);
                    tb.SaveResetState();
                }
            }
            AddOnKeyUp();
            InitializeRadioCheckBoxes();
            WireRadioMouseHandlers();
            UpdateUserDefinedFreifragen();
            RegisterMoveableRegions();

            // This guard blocks repeated wiring of the handlers on later calls. It is only set
            // once a sample region is found, so on pages without one the handlers are added again
            // on every call.
            if (!moveableRegionsInitialized)
            {
                foreach (SynRadioCheckBox checkBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    checkBox.IsCheckedChanged += CheckBoxValueChanged;
                    if (checkBox.HasDependentControls)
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

                    ItemInfoService.Register(sampleRegion);

                    // This subscription is removed in Dispose; otherwise the service would keep
                    // the page alive.
                    ItemInfoService.MoveableItemInfoChanged += MoveableItemInfoService_MoveableItemInfoChanged;

                    GlueWaltHaftEtc();

                    moveableRegionsInitialized = true;
                }
            }
        }

        public override void Dispose()
        {
            ItemInfoService.MoveableItemInfoChanged -= MoveableItemInfoService_MoveableItemInfoChanged;
            base.Dispose();
        }

        /// <summary>
        /// Always true for this page family, so derived pages report attachments without overriding
        /// it.
        /// </summary>
        public override bool HasRichtextboxAttachments => true;

        #endregion
    }
}
