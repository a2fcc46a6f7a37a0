/*
 * Code-behind for a group document page where the component auditor setting is recorded and
 * subsidiaries are entered and assigned. InitPage wires every radio check box to Cb_ValueChanged
 * and loads the stored fields. LoadAllSubsidiaries fills the shared _allSubsidiaries list from the
 * result, hands each SubsidiaryGenerator the entries of its category, and gives each
 * ComponentAuditorSelector the whole list. When a generator loses keyboard focus, entries not yet
 * in the shared list are appended and pushed to the selectors. SavePage writes the first
 * generator's entered subsidiaries as XML into the document value, stores the check box choice in
 * the settings, and then runs the base save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Input;
using JetBrains.Annotations;
using Microsoft.Practices.Prism;
using GarlaLio.Interface.Constants;
using GarlaLio.Documents.Helpers;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;
using GarlaLio.Extensions;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaktionslogik für EigenschaftenTeilbereichsprueferPage.xaml
    /// </summary>
    public partial class EigenschaftenTeilbereichsprueferPage
    {
        public EigenschaftenTeilbereichsprueferPage()
        {
            InitializeComponent();
        }

        /// <summary>The page can be edited unless the client is opened read-only (as the other pages decide it).</summary>
        private bool IsDocumentEditable => !WpSingleton.Instance.IsMandantReadonly;

        /// <summary>
        /// Whether a subsidiary is the component auditor's own; nothing in the program marks a
        /// subsidiary so, so none counts as own.
        /// </summary>
        private bool IsOwnSubsidiary(Subsidiary subsidiary) => false;

        // override
        // Initialisierung aller GUI-Elemente
        [PublicAPI]
        public override void InitPage()
        {
            base.InitPage();

            // RadioCheckBox

            var AllRadioCheckBC = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this);
            // Handlers are attached before LoadFieldsFromResult, so any value change raised while
            // the fields load also reaches Cb_ValueChanged.
            foreach (var cb in AllRadioCheckBC)
            {
                cb.ValueChanged += Cb_ValueChanged;
            }
            LoadFieldsFromResult();

        }

        // override
        protected override void LoadAllSubsidiaries()
        {
            // Clearing first keeps repeated calls from piling up duplicate entries in the shared
            // list.
            _allSubsidiaries.Clear();
            var subsidiaries = Result.GetAvailableSubsidiariesOnWpBasicPage
            (null, this, WpPersistenceId.ComponentAuditorCreation).
                OrderBy(s => s.Position);

            _allSubsidiaries.AddRange(subsidiaries);


            if (_allSubsidiaries != null)
            {
                var subsidiaryGenerators = UIHelper.FindLogicalChildren<SubsidiaryGenerator>(this);
                foreach (var subsidiaryGenerator in subsidiaryGenerators)
                {
                    if (subsidiaryGenerator is null) continue;
                    var category = subsidiaryGenerator.Category;

                    if (!(subsidiaryGenerator.DataContext is SubsidiaryGeneratorViewModel viewmodel)) continue;
                    // A generator's own Category is copied to its view model only when the view
                    // model has none yet, so a category already set on the view model is kept.
                    if (category != default(Category))
                    {
                        if (viewmodel.Category == default(Category))
                        {
                            viewmodel.Category = category;
                        }
                    }

                    // Each call builds a fresh collection and hooks the change handler to it. The
                    // filter uses the generator's category, not the view model's. Example: for a
                    // generator of category A and subsidiaries in A, B and the default category,
                    // only the A entry is shown. Default-category subsidiaries reach no generator.
                    viewmodel.Subsidiaries = new ObservableCollection<Subsidiary>(_allSubsidiaries.Where(c =>
                        c.Category != default(Category) && c.Category == category));

                    // NOTIFY
                    viewmodel.Subsidiaries.CollectionChanged += SubsidiaryGenerator_CollectionChanged;
                }
                var componentAuditorSelectors = UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this);
                foreach (var selector in componentAuditorSelectors)
                {
                    if (selector != null && selector.DataContext != null)
                    {
                        var viewmodel = selector.DataContext as ComponentAuditorSelectorViewModel;
                        if (viewmodel != null)
                        {
                            var cats = _allSubsidiaries.Where(c => IsOwnSubsidiary(c)).ToList();
                            // The selection is replaced only when the counts differ, so a
                            // selection with the same count but different members stays as it is.
                            // With IsOwnSubsidiary always false, cats is empty and any non-empty
                            // selection is cleared.
                            if (viewmodel.SelectedEntities.Count != cats.Count)
                            {
                                viewmodel.SelectedEntities.Clear();
                                viewmodel.SelectedEntities.AddRange(cats);
                            }
                            // ToList hands over a copy, so later additions to _allSubsidiaries
                            // reach the selector only through the next refresh.
                            viewmodel.AllSelections = _allSubsidiaries.ToList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the given entries without checking for duplicates, which the focus handler
        /// filters beforehand. It then gives every matching selector view model a copy of the whole
        /// shared list.
        /// </summary>
        private void RefreshSubsidiaries(List<Subsidiary> subsidiaries = null, bool wasAdded = true)
        {
            if (_allSubsidiaries != null)
            {
                if (subsidiaries != null)

                    _allSubsidiaries.AddRange(subsidiaries);

                var selectors = UIHelper.FindLogicalChildren<SubsidiarySelector>(this);
                foreach (var selector in selectors)
                {
                    if (selector != null && selector.DataContext != null)
                    {
                        var viewmodel = selector.DataContext as ComponentAuditorSelectorViewModel;
                        if (viewmodel != null)
                        {
                            viewmodel.AllSelections = _allSubsidiaries.ToList();
                        }
                    }
                }
            }
        }

        //override
        protected override void UpdateVisibility()
        {
            // Both panels follow editability together, and the signature members are refreshed in
            // either case.
            if (IsDocumentEditable)
            {
                SubsidiaryGroupBox.Visibility = Visibility.Visible;
                ResultPanel.Visibility = Visibility.Visible;
            }
            else
            {
                SubsidiaryGroupBox.Visibility = Visibility.Collapsed;
                ResultPanel.Visibility = Visibility.Collapsed;
            }
            DocumentSignature.RefreshMembers();
        }

        //override
        public override bool CheckCanBeFinished()
        {
            // remove
            DocumentSignature.ClearOpenTasks();

            // add
            if (!IsDocumentEditable)
            {
                // Only on a read-only page is RefreshMembers called between clearing the open
                // tasks and the check below. Otherwise HasOpenTasks is read right after the clear.
                DocumentSignature.RefreshMembers();
            }

            // With no subsidiaries loaded the page can never be finished, whatever the signature
            // state.
            return _allSubsidiaries.Count != 0 && !DocumentSignature.HasOpenTasks;
        }

        // override
        // Speichern aller GUI-Elemente
        [PublicAPI]
        public override void SavePage()
        {
            // The document blob is written first, then the setting, and only then the base save.
            UpdateCollections();
            SaveKonzernBeteiligungen();
            base.SavePage();
        }

        #region ---------------------------- Save

        private void SaveKonzernBeteiligungen()
        {
            var settingsManager = WpSettingsManager.Instance;
            // Outcomes: group box unchecked stores "False"; checked with neither radio checked
            // stores "True"; checked with a radio checked stores the Accept box's state, so Reject
            // alone gives "False".
            if (SubsidiaryGroupBox.IsChecked)
            {
                if (AcceptRadioCheckBox.IsChecked || RejectRadioCheckBox.IsChecked)
                {
                    // The existing boolean setting is updated in place and then saved; in this
                    // branch the group box state is not written, so the stored value is the Accept
                    // choice rather than the group box state.
                    var setting = settingsManager.GetJapSetting(WpPersistenceId.ComponentAuditorCreation);
                    var theSetting = setting;

                    var keyToValue = AcceptRadioCheckBox.IsChecked;
                    theSetting.Value = keyToValue.ToString();

                    // Returning here skips the general write below, so the group box state cannot
                    // overwrite the Accept choice.
                    settingsManager.SaveAll();
                    return;
                }
            }

            settingsManager.GetJapSetting(WpPersistenceId.ComponentAuditorCreation).Value = SubsidiaryGroupBox.IsChecked.ToString();

            settingsManager.SaveAll();
        }



        private void SubsidiaryGenerator_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var subsidiaryGenerator = sender as SubsidiaryGenerator;



            // A sender that is not a generator, or one without the expected view model, makes the
            // handler do nothing.
            var viewmodel = ((subsidiaryGenerator != null) ? (subsidiaryGenerator.DataContext as SubsidiaryGeneratorViewModel) : null);

            if (viewmodel != null)
            {
                // An empty generator triggers no update.
                var requireUpdate = viewmodel.Subsidiaries.Any();
                if (requireUpdate)
                {
                    var subsidiaries = new List<Subsidiary>();

                    foreach (var subsidiary in viewmodel.Subsidiaries)
                    {

                        // Only entries the shared list does not yet contain are collected, so
                        // repeated focus loss does not add the same entry twice.
                        if (IsOwnSubsidiary(subsidiary)) continue;

                        // Not is there
                        if (!_allSubsidiaries.Contains(subsidiary))
                            subsidiaries.Add(subsidiary);
                    }
                    // The refresh and the push to the selectors happen only when something new was
                    // found.
                    if (subsidiaries.Any())
                    {
                        RefreshSubsidiaries(subsidiaries);
                    }


                }
            }
        }
        #endregion ---------------------------------------- Save


        // UpdateCollections
        private void UpdateCollections()
        {


            // Save Document Values
            if (this.WpDocument != null)
            {

                // Only the ComponentAuditorCreation entry is written back, and only when the page is
                // marked dirty; other document values are left untouched by this page.
                var wpdoc = this.WpDocument.WpDocumentValues.FirstOrDefault(o => o.PersistenceId == WpPersistenceId.ComponentAuditorCreation);
                // Nothing is written when the value entry is missing or the page is not dirty.
                if (wpdoc != null && IsPageDirty)
                {
                    // Only the first generator found is serialized, so entries in any other
                    // generator are not stored here.
                    var generator = UIHelper.FindLogicalChildren<SubsidiaryGenerator>(this).FirstOrDefault();
                    if (generator != null)
                    {
                        var viewmodel = generator.DataContext as SubsidiaryGeneratorViewModel;
                        if (viewmodel != null)
                        {
                            // nur die, die auch erfasst worden sind
                            var written = viewmodel.Subsidiaries.Where(o => !o.IsEmpty);

                            // The serializer type must match the declared type used when reading
                            // the value back (WpBasicPage.GetSubsidiaries reads the XML list of
                            // subsidiaries), otherwise deserialization of the stored bytes fails.
                            var theSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<Subsidiary>));

                            using (var ms = new MemoryStream())
                            {
                                // ToList evaluates the IsEmpty filter at this moment, so the bytes
                                // reflect the generator's current state.
                                theSerializer.Serialize(ms, written.ToList());
                                var array = ms.ToArray();
                                // The blob is replaced only when it is null or its bytes differ,
                                // which leaves an unchanged value untouched.
                                if (wpdoc.ControlValueBlob == null || (wpdoc.ControlValueBlob != null
                                                      && !wpdoc.ControlValueBlob.SequenceEqual(array)))
                                {

                                    wpdoc.ControlValueBlob = array;
                                }
                            }
                        }
                    }

                }
            }
        }
    }
}
