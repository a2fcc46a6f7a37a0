/*
 * Drives a group-audit page that lets the user assign component auditors to the subsidiary bound
 * as DataContext. LoadAllSubsidiaries reads two ordered subsidiary lists from the properties page
 * and offers the first to every ComponentAuditorSelector found in the logical tree. It then
 * restores each selector's saved choice and subscribes to changes in it. Each later change
 * refreshes visibility and the signature control's finish flag. InitPage must run that load first,
 * then adjusts the auditor heading, hooks the radio check boxes and performs the first visibility
 * update.
 */
namespace GarlaLio.Konzern.Documents.PruefungshandlungenBedeutsameTeileinheiten
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Helpers;
    using Interface.Constants;
    using MinoTia;
    using GarlaLio.Konzern.Helpers;
    using GarlaLio.Konzern.Models;

    /// <summary>
    /// Represents a page within a document of the type <see cref="DocumentData"/>.
    /// </summary>
    public partial class PruefungshandlungenBedeutsameTeileinheitenSubPage : KonzernBasicPage, IComponentConnector
    {
        /// <summary>
        /// Subsidiaries stored on the properties page under the ComponentAuditor id, sorted by
        /// Position; only LoadAllSubsidiaries fills it, and UpdateVisibility compares their names
        /// with each selector's current selection.
        /// </summary>
        private readonly List<Subsidiary> _alleTeilbereichspruefer;

        /// <summary>
        /// Initializes a new instance of the <see cref="PruefungshandlungenBedeutsameTeileinheitenSubPage"/> class.
        /// </summary>
        public PruefungshandlungenBedeutsameTeileinheitenSubPage()
        {
            // Created before InitializeComponent so that UpdateVisibility sees an empty list, not
            // null, if it runs before any load.
            _alleTeilbereichspruefer = new List<Subsidiary>();

            InitializeComponent();

            // Switches attachment display on in the export options read for this page.
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), true);
        }

        private void SelectedEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateVisibility();
            // Finishing is allowed only while the signature control reports no open tasks;
            // recomputed on every add or remove in any watched selector.
            SignatureControl.CanBeFinished = !SignatureControl.HasOpenTasks;
        }

        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the click from reaching the disabled group box; the
            // dialog's choice is not read here.
            e.Handled = true;

            SynMessageBox.Show("Ách! Diese Seite wurde als WPG-WiPrüf-Seite aus dem Standard-Prüfprogramm gekennzeichnet." + Environment.NewLine
                                            + "Du willst es qeng machen! Jetz muss ich Josef anrufen!" + Environment.NewLine
                                            + Environment.NewLine
                                            + "Willst du die Seite ausblenden oder im Prüfungsprogramm lassen?" + Environment.NewLine
                                            + Environment.NewLine
                                            + "OK: Im Prüfungsprogramm lassen (Seite sichtbar lassen)" + Environment.NewLine
                                            + "Abbrechen: Die Seite aus dem Prüfprogramm entfernen (Seite wird ausgeblendet)",
                "Bestätigung erforderlich", MessageBoxButton.OKCancel, SynMessageBoxIcons.Warning);
        }

        protected override void LoadAllSubsidiaries()
        {
            // Both lists are cleared before refilling so that repeated loads do not duplicate
            // entries.
            _allSubsidiaries.Clear();

            // The offered choices are the subsidiaries saved under ComponentAuditorCreation, in
            // ascending Position order.
            _allSubsidiaries.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("EigenschaftenTeilbereichsprueferPage", this, WpPersistenceId.ComponentAuditorCreation)
                                                                .OrderBy(ts => ts.Position));

            _alleTeilbereichspruefer.Clear();
            _alleTeilbereichspruefer.AddRange(Result.GetAvailableSubsidiariesOnWpBasicPage("EigenschaftenTeilbereichsprueferPage", this, WpPersistenceId.ComponentAuditor).OrderBy(ts => ts.Position));

            if (_allSubsidiaries != null)
            {
                // Stays empty when DataContext is not a Subsidiary or has no name, so the matched
                // TextBlock is then blanked; for a subsidiary named "A" it reads "Prüfung der
                // Teileinheit 'A' als Teilbereichsprüfer".
                string defaultText = string.Empty;
                if (DataContext is Subsidiary documentDataSubsidiary)
                {
                    if (!string.IsNullOrEmpty(documentDataSubsidiary.Name))
                        defaultText = "Prüfung der Teileinheit '" + documentDataSubsidiary.Name + "' als Teilbereichsprüfer";
                }

                foreach (ComponentAuditorSelector item in UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this))
                {
                    if (item is null) continue;

                    if (item.DataContext is ComponentAuditorSelectorViewModel cvm)
                    {
                        // Only the first TextBlock whose text equals the placeholder constant,
                        // ignoring case, is replaced; after replacement it no longer matches on a
                        // later load.
                        if (UIHelper.FindLogicalChildren<TextBlock>(item).FirstOrDefault(x => x.Text.Equals(WpTexts.txt00001427594978, StringComparison.OrdinalIgnoreCase)) is TextBlock tb)
                            tb.Text = defaultText;

                        // ToList hands each view model its own list rather than the page's field.
                        cvm.AllSelections = _allSubsidiaries.ToList();

                        // The saved selection is looked up with the selector's control Name as the
                        // persistence key and no page name.
                        var alleZugehörigeTeileinheiten = Result.GetAvailableSubsidiariesOnWpBasicPage(null, this,
                                                        item.Name).ToList();

                        // With nothing saved, the view model keeps the SelectedEntities collection
                        // it already had.
                        if (alleZugehörigeTeileinheiten.Any())
                            cvm.SelectedEntities = new ObservableCollection<Subsidiary>(alleZugehörigeTeileinheiten);

                        // Subscribing after the possible replacement attaches the handler to the
                        // collection the view model now holds.
                        cvm.SelectedEntities.CollectionChanged += SelectedEntities_CollectionChanged;
                    }
                }
            }
        }

        public override void InitPage()
        {
            // Runs first so the selectors are filled before the heading and visibility are
            // updated.
            LoadAllSubsidiaries();

            if (DataContext is Subsidiary documentDataSubsidiary && !string.IsNullOrEmpty(documentDataSubsidiary.Name))
            {
                if (!string.IsNullOrEmpty(AuditorNameText?.Text))
                {
                    // The case-insensitive check stops the name from being appended again on a
                    // repeated InitPage; for heading "X" and name "A" the result is
                    // "XTeileinheitenprüfersA".
                    if (!AuditorNameText.Text.ToLower().Contains(documentDataSubsidiary.Name.ToLower()))
                        AuditorNameText.Text = AuditorNameText.Text + "Teileinheitenprüfers" + documentDataSubsidiary.Name;
                }
            }

            // Every SynRadioCheckBox in the logical tree gets the page's value-changed handler.
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                cb.ValueChanged += Cb_ValueChanged;

            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            HideAbschlussPruefer(OptionsStackPanel);

            // No setting of the program says whether the auditor is required, so it counts as not set.
            bool? abschlussPrueferErforderlich = null;

            if (abschlussPrueferErforderlich.HasValue)
            {
                if (abschlussPrueferErforderlich == true)
                {
                    SecondaryOptionCheckBox.IsChecked = true;
                }
                else if (_alleTeilbereichspruefer.Any())
                {
                    foreach (ComponentAuditorSelector item in UIHelper.FindLogicalChildren<ComponentAuditorSelector>(this))
                    {
                        if (item is null) continue;

                        if (item.DataContext is ComponentAuditorSelectorViewModel cvm)
                        {
                            var namen = cvm.SelectedEntities.Select(x => x.Name);
                            if (_alleTeilbereichspruefer.Any(x => namen.Contains(x.Name)))
                                PrimaryOptionCheckBox.IsChecked = true;
                            else
                                SecondaryOptionCheckBox.IsChecked = true;
                        }
                    }
                }
            }
            // In a designer the details group is shown and the placeholder hidden; at run time it
            // is the reverse.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                DetailsGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Collapsed;
            }
            else
            {
                DetailsGroupBox.Visibility = Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }

            // Refreshed on every visibility update so that the signature control follows the
            // current team members.
            SignatureControl.RefreshMembers();
        }

        ///<inheritdoc/>
        public override bool CheckCanBeFinished()
        {
            ThrowIfNotInDesignMode();
            // The result depends only on the signature control's open tasks.
            return !SignatureControl.HasOpenTasks;
        }

        /// <summary>
        /// Hides the auditor's own rows in the given panel; nothing in the program says which rows
        /// those are, so the panel stays as it is.
        /// </summary>
        private void HideAbschlussPruefer(StackPanel panel)
        {
        }

        /// <summary>
        /// Throws when the page is not shown in a designer (as its name says).
        /// </summary>
        private void ThrowIfNotInDesignMode()
        {
            // Reads the WPF designer flag for this element.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                throw new InvalidOperationException("This check runs only in design mode.");
        }
    }
}
