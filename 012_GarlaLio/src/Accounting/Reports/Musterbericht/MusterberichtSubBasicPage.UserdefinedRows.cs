/*
 * Manages the user-defined yes/no question rows of a report page. ApplyRowVisibility collapses
 * answered rows in one region and shows unanswered ones, moves one row of that region to the end
 * of its children and hides it, then calls a virtual hook for subclasses. ClearGroupTextInputs
 * makes the text fields of a group box editable when the group has no "ja" box. Other methods fill
 * visible yes/no boxes from MoveableItemInfoService, lock checked radio boxes so that a click on
 * their panel only shows a message, and refresh regions and page numbers when the item info
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MinoTia.Moveable;
using F = MinoTia.Moveable.MoveableRegion;
using GarlaLio.Documents;
using GarlaLio.Accounting.Reports.Musterbericht;
using MinoTia;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Documents.Helpers;
namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// Versteckt bzw. deaktiviert Frage-Items anhand der Auswahl bzw. Ausfüllung
        /// </summary>
        /// <param name="regionToSearch">Region, in der gesucht werden soll</param>
        /// <param name="itemToExclude">Frage, die ausgenommen werden soll von der weiteren Suche</param>
        private void ApplyRowVisibility(MoveableRegion regionToSearch, MusterberichtJaNeinQT itemToExclude = null)
        {
            // Only rows whose regionName matches the region's RegionName are handled, so rows of
            // other regions keep their state.
            List<MusterberichtJaNeinQT> userdefinedRows = this._userdefinedRows.Where(k => k.regionName.Equals(regionToSearch.RegionName)).ToList();
            // True when nothing is excluded or the excluded question is already answered. An
            // excluded question that is still open gives false.
            bool firstItemFound = itemToExclude == null || itemToExclude.IsAnswerSet;

            foreach (MusterberichtJaNeinQT row in userdefinedRows)
            {
                if (row.IsAnswerSet)
                {
                    row.Visibility = Visibility.Collapsed;
                }
                else if (itemToExclude == null || !firstItemFound || row != itemToExclude)
                {
                    row.Visibility = Visibility.Visible;
                }
                // This runs for every row of the region, whether or not it is answered.
                ClearGroupTextInputs(row);
            }

            // Runs when nothing is excluded or the excluded question is still open.
            if (itemToExclude == null || !firstItemFound)
            {
                // Remove followed by Add moves this row to the end of Children, so it is laid out
                // last before it is collapsed.
                var lastElement = userdefinedRows.LastOrDefault(p => p.regionName == p.RegionName);
                if (lastElement != null)
                {
                    regionToSearch.Children.Remove(lastElement);
                    int index = regionToSearch.Children.Add(lastElement);
                    lastElement.Visibility = Visibility.Collapsed;
                }

            }

            // Called last, after all visibility changes. The base does nothing, so subclasses can
            // react to the final state.
            this.AfterHandleVisibilityOfUserdefinedRows();
        }

        protected virtual void AfterHandleVisibilityOfUserdefinedRows()
        {
        }

        /// <summary>
        /// A group without a SynRadioCheckBox whose name contains "ja" (case-sensitive) counts as a
        /// date or text group, and its SynRichTextBoxResetable fields are unlocked. Groups that
        /// have such a box are left as they are.
        /// </summary>
        private static void ClearGroupTextInputs(SynGroupBox sgb)
        {
            SynRadioCheckBox ja = sgb.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(subkapitel => subkapitel.Name.Contains("ja"));
            if (ja == null)
            {
                //Datum/Text-Felder
                var textFelder = sgb.FindLogicalChildren<SynRichTextBoxResetable>();
                if (textFelder != null)
                {
                    foreach (var textFeld in textFelder)
                    {
                        textFeld.IsReadOnly = false;
                    }
                }
            }

        }//ClearGroupTextInputs

        private void MoveableItemInfoService_MoveableItemInfoChanged(object sender, System.EventArgs e)
        {
            // Regions are registered again first, then the page number fields of this page are
            // updated.
            this.RegisterMoveableRegions();
            UpdatePageNumberFields(this, true);
        }

        private void InitializeRadioCheckBoxes()
        {
            // Only visible boxes whose names contain "ja" or "nein" get values, so hidden rows are
            // skipped.
            var checkBoxes = this.FindLogicalChildren<SynRadioCheckBox>().Where(c => (c.Name.Contains("ja") || c.Name.Contains("nein")) && c.Visibility == Visibility.Visible);
            foreach (var checkBox in checkBoxes)
            {
                SetCheckBoxValues(checkBox, MoveableItemInfoService);
            }
        }

        private void WireRadioMouseHandlers()
        {
            var groupBoxes = this.FindLogicalChildren<SynGroupBox>();
            foreach(var groupBox in groupBoxes)
            {
                var r = groupBox.FindLogicalChildren<SynRadioCheckBox>().Where(c => c.IsChecked && c.Visibility == Visibility.Visible);
                if (r != null && r.Any())
                {
                    foreach (var radioCheckBox in r)
                    {
                        // With hit testing off, a click reaches the parent StackPanel and does not
                        // toggle the box. IsEnabled stays true.
                        radioCheckBox.IsHitTestVisible = false;
                        radioCheckBox.IsEnabled = true;
                        var stackPanel = radioCheckBox.Parent as StackPanel;
                        if (stackPanel != null)
                        {
                            // Removing the handler before adding it means repeated calls leave
                            // only one subscription.
                            stackPanel.MouseUp -= StackPanel_MouseUp;
                            stackPanel.MouseUp += StackPanel_MouseUp;
                        }
                    }
                    groupBox.UpdateLayout();
                }
            }
        }

        private void StackPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var stackPanel = sender as StackPanel;
            if (stackPanel == null)
            {
                return;
            }
            // Shows the message only and changes no state.
            SynMessageBox.Show(TempResources.Musterbericht_Resources.DarstellungAuswählen, TempResources.Musterbericht_Resources.Darstellungsart, MessageBoxButton.OK, SynMessageBoxIcons.Info);
        }

    }//class
}//namespace
