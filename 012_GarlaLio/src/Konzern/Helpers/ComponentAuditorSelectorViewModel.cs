/*
 * Holds the state behind the component auditor selector: the selection mode, a description text
 * and a list of available subsidiaries. Each setter raises a property change only when the value
 * differs, so bindings are not notified on repeated assignments. Two private handlers keep the
 * check state of subsidiaries in line with the stored auditor ID and with the items picked in the
 * selected list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using GarlaLio.Konzern.Models;

namespace GarlaLio.Konzern.Helpers
{
    public class ComponentAuditorSelectorViewModel : SimpleSelectorViewModel
    {
        private string descriptionBlock;
        /// <summary>
        /// Readonly so that Clear empties the same instance any bound list already holds, rather
        /// than swapping in a new one.
        /// </summary>
        private readonly ObservableCollection<Subsidiary> SubsidiaryAvailable = new ObservableCollection<Subsidiary>();
        private SelectionMode selMode = SelectionMode.Multiple;

        public ComponentAuditorSelectorViewModel()
        {
        }
        public SelectionMode SelectionMode
        {
            get { return selMode; }
            set
            {
                if (value != selMode)
                {
                    selMode = value;
                    // Only the switch to Single touches Header here. Switching back to Multiple
                    // leaves Header at "CA_SgP" unless a caller resets it.
                    if (value == SelectionMode.Single)
                    {
                        Header = "CA_SgP";
                    }
                    OnPropertyChanged("SelectionMode");
                }
            }
        }

        /// <summary>
        /// Narrative or summary text shown to the user.
        /// </summary>
        public string DescriptionBlock
        {
            get { return descriptionBlock; }
            set
            {
                if (value != descriptionBlock)
                {
                    descriptionBlock = value;
                    OnPropertyChanged("DescriptionBlock");
                }
            }
        }

        /// <summary>
        /// Handles the case when an item in Available List gets checked or unchecked
        /// </summary>
        private void SubsidiaryAvailableHandler()
        {
            // After the clear, the matching loop below marks entries in AllSelections and not in
            // this list.
            SubsidiaryAvailable.Clear();
            foreach (Subsidiary sub in AllSelections)
            {
                // Each subsidiary whose Id equals Masterdata.Component_AuditorSelectedID is
                // checked, and every other one is unchecked, so stale checks are removed too.
                sub.IsChecked = sub.Id.Equals(Masterdata.Component_AuditorSelectedID);
            }
        }

        /// <summary>
        /// Handle item when selected in Selected ListBox
        /// </summary>
        private void SelectedSubsidiaryHandler(Subsidiary selItem)
        {
            Ui.SlideAnSelectById(SubsidiaryAvailable, selItem.Id);

            // Takes the first available entry with the same Id. If none exists, nothing is
            // toggled.
            Subsidiary dummy = (from item in SubsidiaryAvailable
                                where item.Id.Equals(selItem.Id)
                                select item).FirstOrDefault();
            if (dummy != null)
            {
                // Mirrors the selection inversely: a checked selected item leaves its available
                // counterpart unchecked, and the reverse.
                dummy.IsChecked = !selItem.IsChecked;
            }
        }
    }
}
