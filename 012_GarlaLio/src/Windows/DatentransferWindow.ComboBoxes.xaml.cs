/*
 * Handles the selection logic of the data-transfer window. Choosing a source client fills the
 * source year list from a store that depends on the source format, and choosing a target client
 * fills the target year list. Apart from clearing the source client, each combo change then runs
 * UpdateButtonStates. That method compares the chosen pair of year-ends with the last stored pair
 * and enables the two document tabs only when the two year-ends differ. It reloads documents when
 * the pair has changed, and the start and copy controls follow from the result. Tagged check boxes
 * toggle groups of item boxes or set the select-all and attachment flags.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
using log4net;
using GarlaLio.DataTransfer;
using LinqToDB;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MinoTia;

namespace GarlaLio.Windows
{
    public partial class DatentransferWindow : Window
    {
        private void cbxMandantenSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setDataTransferProgress(false);
            if (mandantComboBox.SelectedItem is Mandant)
            {
                // For this format no year list is built, so SourceYearCombo keeps whatever
                // ItemsSource it already had.
                if (IsSourceWpSoft613)
                {
                    Logger.Info("Quelldatenbanktyp ohne Jahresabschlussauswahl.");
                }
                else if (IsSourceWpSoft614_1
                    || IsSourceWpSoft614_2
                    || IsSourceWpSoft614_3)
                {
                    using (QueryBuilder builder = new QueryBuilder())
                    {
                        using (WpSoftLegacyHelper wpsoftLegacyHelper = new WpSoftLegacyHelper("userTable4.IniFile"))
                        {
                            Mandant _mand = (Mandant)mandantComboBox.SelectedItem;
                            // The legacy formats read year-ends through WpSoftLegacyHelper, keyed
                            // by OriginalMandantId rather than Id; each format branch builds the
                            // helper from its own ini name.
                            List<Jahresabschluss> listFL_jahresabschluss = wpsoftLegacyHelper.GetJahresabschluesse(_mand.OriginalMandantId);
                            SourceYearCombo.ItemsSource = listFL_jahresabschluss;
                        }
                    }
                }
                else if (IsSourceWpSoft658Beta)
                {
                    using (WpSoftLegacyHelper wpsoftLegacyHelper = new WpSoftLegacyHelper("userTable5.IniFile"))
                    {
                        Mandant _mand = (Mandant)mandantComboBox.SelectedItem;
                        List<Jahresabschluss> listFL_jahresabschluss = wpsoftLegacyHelper.GetJahresabschluesse(_mand.OriginalMandantId);
                        SourceYearCombo.ItemsSource = listFL_jahresabschluss;
                    }
                }
                else if (IsSourceWpSoft670)
                {
                    using (WpSoftLegacyHelper wpsoftLegacyHelper = new WpSoftLegacyHelper("userTable6.IniFile"))
                    {
                        Mandant _mand = (Mandant)mandantComboBox.SelectedItem;
                        List<Jahresabschluss> listFL_jahresabschluss = wpsoftLegacyHelper.GetJahresabschluesse(_mand.OriginalMandantId);
                        SourceYearCombo.ItemsSource = listFL_jahresabschluss;
                    }
                }
                else
                {
                    // In the remaining formats the year-ends are already loaded on the Mandant
                    // itself, so only a filter is applied.
                    Mandant _mand = (Mandant)mandantComboBox.SelectedItem;
                    List<Jahresabschluss> listJahresabschluss = null;
                    // Format 655 offers only completed annual statements as source; all other
                    // formats filter with IsJapVisible instead.
                    if (IsSourceWpSoft655)
                    {
                        listJahresabschluss = _mand.Jahresabschluesse.Where(IsAnnualStatementComplete).ToList();
                    }
                    else
                    {
                        listJahresabschluss = _mand.Jahresabschluesse.Where(Jahresabschluss.IsJapVisible).ToList();
                    }
                    SourceYearCombo.ItemsSource = listJahresabschluss;
                }

            }
            else
            {
                // Returning here skips UpdateButtonStates. If this handler is attached to the box
                // that UpdateButtonStates clears, that clearing re-enters here and ends without
                // calling back into it.
                SourceYearCombo.ItemsSource = null;
                return;
            }
            UpdateButtonStates();
        }

        private void cbxMandantenTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Mandant mandantSource = (Mandant)MandantComboBox.SelectedItem;

            // Passing null for the client box refills only the target year list; the null year-end
            // leaves nothing selected, so a new client always starts without a chosen year.
            PopulateComboBoxes(null, mandantSource, JahresabschlussComboBox, null);

             // Anzeige aktualisieren.
            UpdateButtonStates();
        }

        private void cbxJahresabschluessTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateButtonStates();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBoxChecked)
            {
                // A "blue" box copies its state onto every item box of the tab that is currently
                // shown: "blueItem" boxes on the first tab, "redItem" boxes on the second.
                if ((checkBoxChecked.Tag.ToString() == "blue"))
                {
                    if (MainTabControl.SelectedItem == FirstTabItem)
                    {
                        // The matches are materialized with ToList before any IsChecked is set. If
                        // the item boxes raise this same handler, their tags match no branch, so
                        // they only refresh the start button.
                        foreach (CheckBox checkbox in UIHelper.FindLogicalChildren<CheckBox>(FirstTabPanel).Where(cBox => cBox.Tag.ToString() == "blueItem").ToList())
                        {
                            checkbox.IsChecked = checkBoxChecked.IsChecked;
                        }
                    }
                    else
                    {
                        foreach (CheckBox checkbox in UIHelper.FindLogicalChildren<CheckBox>(SecondTabPanel).Where(cBox => cBox.Tag.ToString() == "redItem").ToList())
                        {
                            checkbox.IsChecked = checkBoxChecked.IsChecked;
                        }
                    }
                }
                else if ((checkBoxChecked.Tag.ToString() == "red"))
                {
                    // Before the window is initialized, this event can only come from boxes that
                    // start checked, so the flag is set to true rather than read. Afterwards an
                    // indeterminate state (null) counts as false.
                    if (!IsInitialized)
                    {
                        FirstTabSelectAll = true;
                    }
                    else
                    {
                        FirstTabSelectAll = checkBoxChecked.IsChecked ?? false;
                    }
                }
                else if ((checkBoxChecked.Tag.ToString() == "green"))
                {
                    if (!IsInitialized)
                    {
                        IncludeAttachments = true;
                    }
                    else
                    {
                        IncludeAttachments = checkBoxChecked.IsChecked ?? false;
                    }
                }
                UpdateStartButton();
            }
        }

        private void UpdateButtonStates()
        {
            // _bStartActive decides whether the tabs and start button are enabled; _bStart records
            // that the chosen pair of year-ends differs from the last stored pair.
            bool _bStartActive = false;
            bool _bStart = false;
            if (!(mandantComboBox.SelectedItem is null))
            {
                if (!(SourceYearCombo.SelectedItem is null))
                {
                    if (!(MandantComboBox.SelectedItem is null) && !(JahresabschlussComboBox.SelectedItem is null))
                    {
                        // Reference comparison against the stored pair. For example, with stored
                        // (A, B) and the target changed to C, _bStart becomes true and (A, C) is
                        // stored; a repeat call with the same selections leaves _bStart false, so
                        // documents are not reloaded again.
                        if (CurrentAnnualStatement != SourceYearCombo.SelectedItem as Jahresabschluss
                            || PreviousAnnualStatement != JahresabschlussComboBox.SelectedItem as Jahresabschluss)
                        {
                            _bStart = true;
                        }
                        CurrentAnnualStatement = (Jahresabschluss)SourceYearCombo.SelectedItem;
                        PreviousAnnualStatement = (Jahresabschluss)JahresabschlussComboBox.SelectedItem;
                        // The same year-end on both sides is refused with a message, and the tabs
                        // stay disabled.
                        if (CurrentAnnualStatement.Id == PreviousAnnualStatement.Id)
                        {
                            MinoTia.SynMessageBoxResult result = SynMessageBox.Show(
                                Synnotec_Language.GetLanguage(15312),
                                Synnotec_Language.GetLanguage(15536),
                                SynMessageBoxButtons.OK,
                                MinoTia.SynMessageBoxIcons.Information);
                            _bStartActive = false;
                        }
                        else
                        {
                            _bStartActive = true;
                        }
                    }
                }
            }
            // With SkipExisting set, a source client whose Id is in ExistingYearIds is rejected
            // with a warning. The selection is cleared and the tabs are disabled before they are
            // applied below.
            if (SkipExisting && !(mandantComboBox.SelectedItem is null))
            {
                if (ExistingYearIds.Contains(((Mandant)mandantComboBox.SelectedItem).Id))
                {
                    MinoTia.SynMessageBoxResult resultMandant = SynMessageBox.Show(
                       Synnotec_Language.GetLanguage(15216),
                       Synnotec_Language.GetLanguage(15540),
                       SynMessageBoxButtons.OK,
                       MinoTia.SynMessageBoxIcons.Warning);
                    mandantComboBox.SelectedItem = null;
                    _bStartActive = false;
                }
            }
            FirstTabItem.IsEnabled = _bStartActive;
            SecondTabItem.IsEnabled = _bStartActive;
            // Documents are loaded only for a valid pair that has just changed. The
            // non-short-circuit & gives the same result as && here.
            if (_bStartActive & _bStart)
            {
                LoadDocuments(true, null);
            }
            UpdateStartButton();
            // Copying is offered only when the opened database has the client database type and a
            // source year is selected; a SelectedIndex of -1 means none is.
            CopyEnabledCheck.IsEnabled = database.DbType == WpSingleton.Instance.ClientDbType && SourceYearCombo.SelectedIndex >= 0;
        }

        /// <summary>
        /// Fills a client list (when given) with the clients of the opened database and selects the given
        /// client, then fills a year list (when given) with that client's year-ends and selects the given one.
        /// </summary>
        private void PopulateComboBoxes(ComboBox mandantBox, Mandant mandant, ComboBox jahresabschlussBox = null, Jahresabschluss jahresabschluss = null)
        {
            if (mandantBox != null)
            {
                // The context is disposed at the end of this block, so year-ends are fetched
                // eagerly with LoadWith; the year list below reads them later from the Mandant
                // objects.
                using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    var mandants = db.Mandants.LoadWith(m => m.Jahresabschluesse).OrderBy(m => m.MandantName).ToList();
                    mandantBox.ItemsSource = mandants;
                    // The reloaded list holds new instances, so the given client is found again by
                    // Id. A null client or an unknown Id leaves no selection.
                    mandantBox.SelectedItem = mandant == null ? null : mandants.FirstOrDefault(m => m.Id == mandant.Id);
                }
            }
            if (jahresabschlussBox != null)
            {
                var jahresabschluesse = mandant?.Jahresabschluesse;
                jahresabschlussBox.ItemsSource = jahresabschluesse;
                // Matching is again by Id. With no client, or no year-ends on it, the list is
                // empty and nothing is selected.
                jahresabschlussBox.SelectedItem = jahresabschluss == null || jahresabschluesse == null ? null : jahresabschluesse.FirstOrDefault(j => j.Id == jahresabschluss.Id);
            }
        }

        /// <summary>
        /// The start button works once a pair of year-ends is chosen (the document tabs are enabled).
        /// </summary>
        private void UpdateStartButton()
        {
            // This must run after FirstTabItem.IsEnabled has been set, as UpdateButtonStates does.
            confirmButton.IsEnabled = FirstTabItem.IsEnabled;
        }

        /// <summary>
        /// Numbered texts of the language table, which is not part of this build.
        /// </summary>
        private static class Synnotec_Language
        {
            internal static string GetLanguage(int id)
            {
                throw new NotSupportedException("the encoded table is not part of this build");
            }
        }
    }
}
