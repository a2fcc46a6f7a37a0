/*
 * Builds the shared base for group-accounting pages: it gathers the group's subsidiaries, joint
 * ventures and associates from other pages and hands them to the subsidiary generator and selector
 * controls found in this page's logical tree. LoadPage loads the stored selections, gives every
 * control its list, refreshes visibility and can then load consolidation impacts from the database
 * for the same year-end. SavePage writes each generator's rows as stored values before the base
 * save runs. CheckCanBeFinished passes a series of messages through one signature object, and the
 * page counts as finished only when the last message equals WpMessages.Ok. Both collections are
 * cleared and refilled on every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Konzern.Documents
{
    public partial class KonzernBasicPage : WpBasicPage
    {
        #region Fields

        /// <summary>
        /// CheckCanBeFinished uses this as the signature message when checkWesentliche is still
        /// true after the selector loop.
        /// </summary>
        private const string NoSelection = "noch kein Konzernunternehmen ausgewählt wurde";

        /// <summary>
        /// LoadAllSubsidiaries clears and refills this list, and derived pages read it.
        /// </summary>
        protected readonly List<Subsidiary> _allSubsidiaries = new List<Subsidiary>();
        /// <summary>
        /// Keyed by consolidation-impact persistence id and holding only lists with at least one
        /// document; LoadConsolidationImpacts refills it.
        /// </summary>
        private readonly Dictionary<string, List<WpDocument>> _consolidationImpacts = new Dictionary<string, List<WpDocument>>();
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cache behind FinalResultBox.
        /// </summary>
        private SynRichTextBox _finalResultTextBox;
        private WpSettingsManager _settingsManager;

        #endregion

        protected virtual bool ShowConsolidationImpacts => true;
        protected virtual string RelevantConsolidationStep => null;

        #region Properties

        public SynRichTextBox FinalResultBox
        {
            get
            {
                // Searches the logical children for the first SynRichTextBox whose persistence id
                // is empty. If none is found, the field stays null, so the search runs again on
                // every access.
                return _finalResultTextBox ?? (_finalResultTextBox =
                           UIHelper.FindLogicalChildren<SynRichTextBox>(this).FirstOrDefault(c => DocumentPersistenceManager.GetPersistenceId(c) == ""));
            }
        }

        private WpSettingsManager SettingsManager
        {
            // Takes the shared instance on first use and keeps it for later calls.
            get { return _settingsManager ?? (_settingsManager = WpSettingsManager.Instance); }
        }

        /// <summary>
        /// Returns false when the setting is missing or its value is not a valid boolean.
        /// </summary>
        private bool JointVenturesIsNew
        {
            get
            {
                var setting = SettingsManager.GetWpDocumentSetting(WpPersistenceId.JointVenturesIsNew, WpDocument, false);

                if (setting != null)
                {
                    var s = setting.Value;

                    if (bool.TryParse(s, out var result))
                    {
                        return result;
                    }
                }

                return false;
            }
        }

        public bool HasAssoziiertesUnternehmen
        {
            get
            {
                // An unsaved document, one whose id is Guid.Empty, has no stored flag yet, so the
                // setting read by AssociationsIsNew decides; a saved document answers from its own
                // flag.
                if (WpDocument.Id == Guid.Empty)
                {
                    return AssociationsIsNew;
                }
                return WpDocument.HasAssoziiertesUnternehmen;
            }
        }

        /// <summary>
        /// Returns false when the setting is missing or its value is not a valid boolean.
        /// </summary>
        private bool AssociationsIsNew
        {
            get
            {
                var setting = SettingsManager.GetWpDocumentSetting(WpPersistenceId.AssociationsIsNew, WpDocument, false);

                if (setting != null)
                {
                    var s = setting.Value;

                    if (bool.TryParse(s, out var result))
                    {
                        return result;
                    }
                }

                return false;
            }
        }
        #endregion Properties

        protected virtual void UpdateVisibility()
        {

        }

        /// <summary>
        /// Acts only when the checkbox with persistence id YesSelected becomes checked. It
        /// refreshes the first SimpleSelector's view model, and only when the page has no
        /// SimpleSelector does it refresh the first ComponentAuditorSelector. If a SimpleSelector
        /// exists but its DataContext is another type, nothing is refreshed.
        /// </summary>
        protected void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (sender is SynRadioCheckBox cb)
            {
                if (DocumentPersistenceManager.GetPersistenceId(cb) == WpPersistenceId.YesSelected)
                {
                    if (cb.IsChecked)
                    {

                        var simpleSelector = UIHelper.FindLogicalChildren<SimpleSelector>(this).FirstOrDefault();

                        if (simpleSelector != null)
                        {
                            var simpleSelectorViewModel = simpleSelector.DataContext as SimpleSelectorViewModel;

                            if (simpleSelectorViewModel != null)
                            {
                                simpleSelectorViewModel.RefreshCheckableEntities();
                            }
                        }

                        else
                        {
                            var selector = UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this).FirstOrDefault();

                            if (selector != null)
                            {
                                var viewModel = selector.DataContext as ComponentAuditorSelectorViewModel;
                                viewModel?.RefreshCheckableEntities();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The result is built in a fixed order: the new-group identifier entry if one exists, then
        /// subsidiaries, then joint ventures, then associates. Each stored block is sorted by its
        /// position.
        /// </summary>
        public List<Subsidiary> GetSubsidiariesList()
        {
            var items = new List<Subsidiary>();

            // The new-group identifier entry is added only when the helper returns a non-empty id
            // for NeuerKonzernIdentBetrag.
            if (!string.IsNullOrEmpty(KonzernPersistenceIdsHelper.GetKonzernPersistenceId(WpPersistenceId.NeuerKonzernIdentBetrag)))
            {
                items.Add(new Subsidiary
                {
                    IdString = KonzernPersistenceIdsHelper.GetKonzernPersistenceId(WpPersistenceId.NeuerKonzernIdentBetrag),
                    Category = Category.NeuerKonzernIdent
                });
            }

            // Subsidiaries are read from the group-accounting-duty page, while joint ventures and
            // associates come from the consolidation-scope page.
            items.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("KonzernrechnungslegungspflichtPage", this, WpPersistenceId.Subsidiaries)
                .OrderBy(t => t.Position));

            items.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("KonsolidierungskreisPage", this, WpPersistenceId.JointVentures)
                .OrderBy(t => t.Position));

            items.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("KonsolidierungskreisPage", this, WpPersistenceId.Associations)
                .OrderBy(t => t.Position));

            return items;
        }

        protected virtual void LoadAllSubsidiaries()
        {
            // Clearing first keeps repeated loads from adding the same entries twice.
            _allSubsidiaries.Clear();
            _allSubsidiaries.AddRange(GetSubsidiariesList());

            if (_allSubsidiaries != null)
            {
                foreach (var wpElement in UIHelper.FindLogicalChildren<SubsidiaryGenerator>(this))
                {
                    if (wpElement == null)
                    {
                        continue;
                    }

                    var controlCategory = wpElement.Category;

                    var selectedElement = wpElement.DataContext as SubsidiaryGeneratorViewModel;

                    if (selectedElement == null)
                    {
                        continue;
                    }

                    // The control's category fills in the view model's category only when that is
                    // still Unknown, so a category already set on the view model is kept.
                    if (controlCategory != Category.Unknown)
                    {
                        if (selectedElement.Category == Category.Unknown)
                        {
                            selectedElement.Category = controlCategory;
                        }
                    }

                    // Entries with category Unknown go to every generator, and all other entries
                    // go only to the generator with the same control category. For example, a
                    // Kreditinstitut entry reaches only a Kreditinstitut generator. A generator
                    // whose control category is Unknown gets only the Unknown entries.
                    selectedElement.Subsidiaries = new System.Collections.ObjectModel.ObservableCollection<Subsidiary>(_allSubsidiaries.Where(
                        a => a.Category != Category.Unknown ? a.Category == controlCategory : true));

                    // The handlers are attached again each time this runs, so repeated loads
                    // trigger UpdateVisibility several times for a single change.
                    selectedElement.Subsidiaries.CollectionChanged += SubsidiaryGenerator_CollectionChanged;
                    selectedElement.ErrorsChanged += SubsidiaryGeneratorViewModel_ErrorsChanged;
                }

                foreach (var wpElement in UIHelper.FindLogicalChildren<SubsidiarySelector>(this))
                {
                    var selectedElement = wpElement?.DataContext as SubsidiarySelectorViewModel;

                    if (selectedElement != null)
                    {
                        // ToList gives each selector its own list, so changes to one selector's
                        // list do not touch _allSubsidiaries or any other selector.
                        selectedElement.AllSelections = _allSubsidiaries.ToList();
                    }
                }
            }
        }

        private void LoadConsolidationImpacts()
        {
            _consolidationImpacts.Clear();

            // Consolidation impacts III to VI are looked up in this order, each with a separate
            // query.
            var identifier = new List<string>
            {
                WpPersistenceId.ConsolidationImpactIII,
                WpPersistenceId.ConsolidationImpactIV,
                WpPersistenceId.ConsolidationImpactV,
                WpPersistenceId.ConsolidationImpactVI
            };

            foreach (var persistenceId in identifier)
            {
                var impact = GetConsolidationAdjustment(persistenceId);

                // Ids whose query returns no documents are left out. The ids in the list are
                // distinct and the dictionary was cleared first, so Add never meets an existing
                // key.
                if (impact != null)
                {
                    if (impact.Any())
                    {
                        _consolidationImpacts.Add(persistenceId, impact);
                    }
                }
            }

            var consolidationImpact = UIHelper.FindLogicalChildren<ConsolidationImpactsControl>(this).FirstOrDefault();

            if (consolidationImpact != null)
            {
                if (consolidationImpact.DataContext != null)
                {
                    // The lists are handed over only when the control's DataContext is a
                    // ConsolidationImpactsControlViewModel; otherwise the control keeps what it
                    // had.
                    if (consolidationImpact.DataContext is ConsolidationImpactsControlViewModel)
                    {
                        // Each list is copied, so the control works on its own lists and not on
                        // the ones held in _consolidationImpacts.
                        var consolidationImpactsOtherComponents = new Dictionary<string, List<WpDocument>>();

                        if (_consolidationImpacts.Any())
                        {
                            foreach (var kvp in _consolidationImpacts)
                            {
                                consolidationImpactsOtherComponents.Add(kvp.Key, kvp.Value.ToList());
                            }
                        }

                        consolidationImpact.AllConsolidationImpacts = consolidationImpactsOtherComponents;
                    }
                }
            }
        }

        /// <summary>
        /// The documents of this page's year-end that hold a value stored under the given
        /// consolidation-impact persistence id.
        /// </summary>
        private List<WpDocument> GetConsolidationAdjustment(string persistenceId)
        {
            // Returns null without a document, and LoadConsolidationImpacts then skips that id.
            if (WpDocument == null) return null;

            // A new connection is opened per call and disposed when the method returns.
            using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            var jahresabschlussId = WpDocument.JahresabschlussId;
            // Joins stored values to their documents, keeps the rows of this year-end that carry
            // the given persistence id, and Distinct makes a document with several such values
            // appear only once.
            return (from v in db.WpDocumentValues
                    join d in db.WpDocuments on v.WpDocumentId equals d.Id
                    where d.JahresabschlussId == jahresabschlussId && v.PersistenceId == persistenceId
                    select d).Distinct().ToList();
        }

        protected void SubsidiaryGeneratorViewModel_ErrorsChanged(object sender, System.ComponentModel.DataErrorsChangedEventArgs e)
        {
        }

        /// <summary>
        /// A change in any generator's list refreshes visibility. The handler runs once for each
        /// load that attached it.
        /// </summary>
        protected void SubsidiaryGenerator_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateVisibility();
        }

        private void FinalResultBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        public override void LoadPage()
        {
            base.LoadPage();

            // FinalResultBox is null when the page has no matching text box.
            if (FinalResultBox != null)
            {
                // This is attached again on every LoadPage call.
                FinalResultBox.KeyUp += FinalResultBox_KeyUp;
            }

            // The subsidiary generators and selectors get their lists before visibility is updated,
            // which is updated before the consolidation impacts are loaded. Derived pages can
            // turn the loading off through ShowConsolidationImpacts. The selectors' stored choices
            // come first: LoadSelections offers only the stored ones, LoadAllSubsidiaries then offers all.
            LoadSelections();
            LoadAllSubsidiaries();
            UpdateVisibility();

            if (ShowConsolidationImpacts)
            {
                LoadConsolidationImpacts();
            }
        }

        public override void SavePage()
        {
            // Runs before base.SavePage: the subsidiary info and the selectors' choices are stored
            // values no page field saves, so each is written to the database right away.
            ApplySubsidiaryFilters();
            SavePageWithCommentsOnly();
            base.SavePage();

            // Visibility is refreshed again because the save may have changed the stored values it
            // depends on.
            UpdateVisibility();
        }

        /// <summary>
        /// For each generator that has a view model, stores its rows under the generator's own
        /// persistence id with saveImmediately set. A generator whose DataContext is another type
        /// is skipped.
        /// </summary>
        private void SavePageWithCommentsOnly()
        {
            var subsidiaryGenerators = UIHelper.FindLogicalChildren<SubsidiaryGenerator>(this);

            if (subsidiaryGenerators != null)
            {
                foreach (var wpElement in subsidiaryGenerators)
                {
                    if (wpElement == null)
                    {
                        continue;
                    }

                    var controlCategory = wpElement.Category;
                    var selectedElement = wpElement.DataContext as SubsidiaryGeneratorViewModel;

                    if (selectedElement != null)
                    {
                        // The generator's named rows are stored (its trailing blank row is none).
                        // Generators marked ForBilanzpruefer narrow the list to their
                        // credit-institution entries.
                        var selectedSubsidiaries = selectedElement.Subsidiaries.Where(a => !a.IsEmpty).ToList();

                        if (wpElement.ForBilanzpruefer)
                        {
                            // This replaces the non-empty filter instead of adding to it. Here
                            // rows are kept by category alone, whether they are empty or not.
                            selectedSubsidiaries = selectedElement.Subsidiaries.Where(a => a.Category == Category.Kreditinstitut || a.Category == Category.KreditinstitutConz).ToList();

                        }

                    SubsidiariesToHiddenUiElement(selectedSubsidiaries, DocumentPersistenceManager.GetPersistenceId(wpElement), saveImmediately: true);

                    }
                }
            }
        }

        protected virtual void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Every check below overwrites result.Success, so only the last message written decides
        /// the outcome. A page without associates is finished at once.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            var result = new WpDocumentSignature();

            if (!HasAssoziiertesUnternehmen)
            {
                result.Success = WpMessages.Ok;
            }
            else
            {
                foreach (var wpElement in UIHelper.FindLogicalChildren<SubsidiaryGenerator>(this))
                {
                    if (wpElement != null)
                    {
                        var controlCategory = wpElement.Category;

                        var selectedElement = wpElement.DataContext as SubsidiaryGeneratorViewModel;

                        if (selectedElement != null)
                        {
                            #region Assoziierte Unternehmen

                            if (controlCategory == Category.Assoziiertes_Unternehmen &&
                                 selectedElement.Subsidiaries != null)
                            {
                                // Each item's text replaces the one before, so only the last
                                // associate's ToString remains, or null if that item is null.
                                foreach (var item in selectedElement.Subsidiaries)
                                {
                                    result.Success = item?.ToString();
                                }
                            }
                            #endregion
                        }
                    }
                }

                // The checks below run only while JointVenturesIsNew is false, which includes a
                // missing or unparsable setting.
                if (!JointVenturesIsNew)
                {
                    var checkWesentliche = true;

                    foreach (var selectedElement in UIHelper.FindLogicalChildren<SubsidiarySelector>(this)
                        .Where(t => t.Category == Category.Wesentliche))
                    {
                        if (!(selectedElement.DataContext is SubsidiarySelectorViewModel viewModel))
                        {
                            continue;
                        }

                        // A single Wesentliche selector with no selected entity sets the flag to
                        // false. The flag stays true when every such selector has a selection, or
                        // when the page has none.
                        if (viewModel.SelectedEntities == null || !viewModel.SelectedEntities.Any())
                        {
                            checkWesentliche = false;
                        }
                    }

                    if (checkWesentliche)
                    {
                        result.Success = NoSelection;
                    }

                    // The first AdjustmentResultsControl that reports no results puts its error
                    // message over any earlier message.
                    if (this.FindLogicalChildren<AdjustmentResultsControl>().FirstOrDefault(c => c.HasNoResults) is { } adjustmentResultsControl)
                    {
                        result.Success = adjustmentResultsControl.ErrorMessage;
                    }
                }
            }

            // Compares the final message with WpMessages.Ok, so any message left by the checks
            // above makes this return false.
            return result.Success == WpMessages.Ok;
        }
    }
}
