/*
 * Runs the page for one subsidiary's working document. It fills each component-auditor selector
 * with units, puts the subsidiary's name into headings, and presets one of two options from a
 * setting and the current selections. LoadAllSubsidiaries fills two unit lists from two stores and
 * loads each selector's saved selection. It also subscribes to selection changes, so every change
 * re-runs UpdateVisibility and recomputes whether the signature block can be finished. InitPage
 * attaches handlers to the radio checkboxes and calls UpdateVisibility. UpdateVisibility reads
 * _trueAllSubsidiares, which stays empty until LoadAllSubsidiaries has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio;
using GarlaLio.Documents.Helpers;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern.Models;
using GarlaLio.WpSettings;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Extensions;

namespace GarlaLio.Konzern.Documents.PruefungshandlungenNichtBedeutsameTeileinheiten
{
    public partial class PruefungshandlungenNichtBedeutsameTeileinheitenSubPage : KonzernBasicPage
    {
        /// <summary>
        /// Holds the units from the ComponentAuditor store, while _allSubsidiaries holds those from
        /// the creation store. Only UpdateVisibility reads this list, to choose which option to
        /// preset.
        /// </summary>
        List<GarlaLio.Konzern.Models.Subsidiary> _trueAllSubsidiares = new List<GarlaLio.Konzern.Models.Subsidiary>();

        public PruefungshandlungenNichtBedeutsameTeileinheitenSubPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached to each selector's SelectedEntities. Each add or remove re-evaluates the
        /// presets and the signature block's finish state, so both follow the selection.
        /// </summary>
        private void SelectedEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateVisibility();
            SignatureBlock.CanBeFinished = CheckCanBeFinished();
        }

        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The event is marked handled before the notice appears, so the click never reaches
            // the disabled group box's controls. The OK-only box offers the user no choice.
            e.Handled = true;
            SynMessageBoxResult messageBoxResult = SynMessageBox.Show(Constants.MessageBox_WritingNotAlloved, Constants.Notice, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
        }

        /// <summary>
        /// Both lists are cleared before refilling, so loading again never duplicates units. They
        /// are sorted by Position to keep the order stable.
        /// </summary>
        protected override void LoadAllSubsidiaries()
        {
            _allSubsidiaries.Clear();
            _allSubsidiaries.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("EigenschaftenTeilbereichsprueferPage", this, WpPersistenceId.ComponentAuditorCreation).OrderBy(c => c.Position));
            _trueAllSubsidiares.Clear();
            _trueAllSubsidiares.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("EigenschaftenTeilbereichsprueferPage", this, WpPersistenceId.ComponentAuditor).OrderBy(c => c.Position));

            if (_allSubsidiaries != null)
            {
                // This is the default heading. It is swapped for the name-specific text only when
                // the document is a Subsidiary with a non-empty Name. For example, Name "Alpha"
                // replaces each Constants.Konzern in the template with "Alpha".
                string teileinheitPruefer = Constants.EntityAuditor;
                if (SelectedWpLibraryDocument != null)
                {
                    Subsidiary sub = SelectedWpLibraryDocument as Subsidiary;
                    if (sub != null)
                    {
                        if (!String.IsNullOrEmpty(sub.Name))
                        {
                            teileinheitPruefer = Constants.ConstantsTSKorrukturen.EntityAuditorKap131_132.Replace(Constants.Konzern, sub.Name);
                        }
                    }
                }
                var selectors = UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this);
                foreach (ComponentAuditorSelector componentAuditorSelector in selectors)
                {
                    if (componentAuditorSelector == null) continue;
                    var vm = componentAuditorSelector.DataContext as ComponentAuditorSelectorViewModel;
                    if (vm != null)
                    {
                        // The heading is found by its default text, ignoring case. Once it has
                        // been replaced, later runs find no match, and the new text stays.
                        var textBlockContent = UIHelper.FindLogicalChildren<TextBlock>(componentAuditorSelector).FirstOrDefault(c => c.Text.Equals("Auswahl Teileinheitsprüfer:", StringComparison.OrdinalIgnoreCase));
                        if (textBlockContent != null)
                        {
                            textBlockContent.Text = teileinheitPruefer;
                        }
                        // AllSelections is not cleared here, so running this method again on
                        // the same selector adds the units a second time.
                        vm.AllSelections.AddRange(_allSubsidiaries.ToList());
                        // The selector's Group serves as the persistence key, so each selector
                        // keeps its own saved selection.
                        var selectionAuditorKey = componentAuditorSelector.Group;
                        // The saved selection is stored per selector under its Group
                        // for the current working document. Anything other than a non-empty
                        // List<Subsidiary> leaves the selection empty.
                        var selectedModelStrings = Result.GetAvailableSubsidiariesOnWpBasicPage(null, this, selectionAuditorKey).ToList();
                        if(selectedModelStrings != null && selectedModelStrings.Any())
                        {
                            vm.SelectedEntities.AddRange(selectedModelStrings);
                        }

                        vm.SelectedEntities.CollectionChanged += SelectedEntities_CollectionChanged;
                    }
                }
            }
        }

        public override void InitPage()
        {
            base.InitPage();
            if (SelectedWpLibraryDocument != null)
            {
                Subsidiary sub = SelectedWpLibraryDocument as Subsidiary;
                if (sub != null)
                {
                    if (!String.IsNullOrEmpty(sub.Name))
                    {
                        // Replace runs only on a non-empty label whose text differs from the name.
                        // Once Constants.Konzern has been replaced, Replace finds nothing more, so
                        // repeated InitPage calls leave the label unchanged.
                        if (!String.IsNullOrEmpty(SubsidiaryNameLabel?.Text))
                        {
                            if (!SubsidiaryNameLabel.Text.Equals(sub.Name))
                            {
                                SubsidiaryNameLabel.Text = SubsidiaryNameLabel.Text.Replace(Constants.Konzern, sub.Name);
                            }
                        }
                    }
                }
            }

            // Every SynRadioCheckBox in the logical tree gets the same ValueChanged handler.
            foreach (var item in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                item.ValueChanged += Cb_ValueChanged;
            }
            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            WpSettingsManager settings = WpSettingsManager.Instance;
            // A missing or empty setting skips all presets. Convert.ToBoolean accepts only "True"
            // or "False", ignoring case and surrounding whitespace, and throws FormatException on
            // any other value.
            if (settings.GetSetting("WPSOFTNOPFLICHT_05", "").Value != "")
            {
                bool? optional = Convert.ToBoolean(settings.GetSetting("WPSOFTNOPFLICHT_05", "").Value);
                // When the setting is true, DefaultOption is always preset. When it is false and
                // there are ComponentAuditor units, the preset depends on whether a selected
                // unit's Name is in that list.
                if (optional == true)
                {
                    DefaultOption.IsChecked = true;
                }
                else if (_trueAllSubsidiares.Any())
                {
                    // Each selector sets one of the two options, so with several selectors the
                    // last one visited decides. For example, if the selected names are {A} and
                    // this list holds {A, B}, SubsidiarySelectedOption is checked.
                    var selectors = UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this);
                    foreach (ComponentAuditorSelector componentAuditorSelector in selectors)
                    {
                        if (componentAuditorSelector == null) continue;
                        var vm = componentAuditorSelector.DataContext as ComponentAuditorSelectorViewModel;
                        if (vm != null)
                        {
                            var selectableEntitiesAsStrings = vm.SelectedEntities.Select(c => c.Name);
                            if (_trueAllSubsidiares.Any(c => selectableEntitiesAsStrings.Contains(c.Name)))
                            {
                                SubsidiarySelectedOption.IsChecked = true;
                            }
                            else
                            {
                                DefaultOption.IsChecked = true;
                            }
                        }
                    }
                }
            }

            // VjAlle comes from the base page. When it is true, the details and the result
            // placeholder are hidden together.
            if (VjAlle)
            {
                DetailsGroupBox.Visibility = Visibility.Collapsed;
                PlaceholderResult.Visibility = Visibility.Collapsed;
            }
            else
            {
                DetailsGroupBox.Visibility = Visibility.Visible;
                PlaceholderResult.Visibility = Visibility.Visible;
            }
            // The signature block's members are refreshed after the visibility changes, so it
            // reflects the current state of the page.
            SignatureBlock.RefreshMembers();
        }

        public override bool CheckCanBeFinished()
        {
            // Finishing depends only on the signature block having no open tasks; the page adds no
            // checks of its own.
            bool result = true;
            result = result && !SignatureBlock.HasOpenTasks;
            return result;
        }

    }

}
