/*
 * Holds the state behind a selection window: header texts, the full list of offered subsidiaries,
 * the chosen ones and a command that runs ShowSelector. RefreshCheckableEntities builds a checkbox
 * entry for each subsidiary in AllSelections and ticks it when a chosen subsidiary has the same
 * Name. It then refills SelectedEntities with the ticked entries. The text properties raise
 * PropertyChanged only when their value changes, while AllSelections and PreSelectAll are stored
 * without notification. Both AllSelections and SelectedEntities should be set before refreshing,
 * because the refresh reads both.
 */
using System;
using System.Linq;
using System.Data;

using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Konzern.Models;
using GalaSoft.MvvmLight.Command;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// A ViewModel for the linker part of an 1:n-selector.
    /// </summary>
    public partial class SimpleSelectorViewModel : ViewModelBase
    {
        #region members

        private string header;
        private string selectionHeader;
        private string windowHeader;
        private bool preSelectAll;

        /// <summary>
        /// Starts empty, so RefreshCheckableEntities can enumerate it before any list is supplied.
        /// </summary>
        private List<Subsidiary> allSelections = new List<Subsidiary>();
        private ObservableCollection<Subsidiary> selectedEntities = new ObservableCollection<Subsidiary>();
        /// <summary>
        /// Readonly, so bindings keep the same instance; the refresh clears and refills it rather
        /// than replacing it.
        /// </summary>
        protected readonly ObservableCollection<CheckableEntity> checkableEntities = new ObservableCollection<CheckableEntity>();

        private ICommand showSelectorCommand;
        #endregion members

        #region constructor

        public SimpleSelectorViewModel()
        {
        }
        #endregion constructor

        #region properties

        /// <summary>
        /// Header-method containing the NotifyPropertyChanged... 
        /// It raises a NotifyPropertyChanged-Event.
        /// </summary>
        public string Header
        {
            get { return this.header; }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when the text is unchanged.
                if (value != this.header)
                {
                    this.header = value;
                    OnPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// SelectionHeader-method containing the NotifyPropertyChanged...
        /// It raises a NotifyPropertyChanged-Event.
        /// </summary>
        public string SelectionHeader
        {
            get
            {
                return this.selectionHeader;
            }
            set
            {
                if (value != this.selectionHeader)
                {
                    this.selectionHeader = value;
                    OnPropertyChanged("SelectionHeader");
                }
            }
        }

        public string WindowHeader
        {
            get { return this.windowHeader; }
            set
            {
                if (value != this.windowHeader)
                {
                    this.windowHeader = value;
                    OnPropertyChanged("WindowHeader");
                }
            }
        }

        public bool PreSelectAll
        {
            get { return this.preSelectAll; }
            // Stored without a PropertyChanged event; it only has an effect at the next
            // RefreshCheckableEntities, which copies it into IsDefined.
            set { this.preSelectAll = value; }
        }

        /// <summary>
        /// The collection of all available entities.
        /// </summary>
        /// <value>All the suggestions.</value>
        public List<Subsidiary> AllSelections
        {
            get { return this.allSelections; }
            set
            {
                // Null is ignored, so the getter never returns null; an accepted assignment raises
                // no PropertyChanged.
                if (value != null)
                {
                    if (value != this.allSelections)
                        this.allSelections = value;
                }
            }
        }

        /// <summary>
        /// The collection of all selected entities.
        /// </summary>
        /// <value>The selected entities.</value>
        public ObservableCollection<Subsidiary> SelectedEntities
        {
            get { return this.selectedEntities; }
            set
            {
                // Null is ignored, so the refresh can always call Clear and Add on this
                // collection.
                if (value != null)
                {
                    if (value != this.selectedEntities)
                    {
                        this.selectedEntities = value;
                        OnPropertyChanged("SelectedEntities");
                    }
                }
            }
        }

        /// <summary>
        /// The ShowSelectorCommand.
        /// </summary>
        public ICommand ShowSelectorCommand
        {
            get
            {
                // Created on first access and then reused, so every caller gets the same command
                // instance.
                if (showSelectorCommand == null)
                    showSelectorCommand = new RelayCommand(ShowSelector);

                return showSelectorCommand;
            }
        }
        #endregion properties

        #region methods

        /// <summary>
        /// Rebuilds the checkable entities from AllSelections and SelectedEntities.
        /// </summary>
        internal void RefreshCheckableEntities()
        {
            this.checkableEntities.Clear();
            // OfType also drops null elements of the list.
            foreach (Subsidiary item in this.AllSelections.OfType<Subsidiary>())
            {
                // Names are compared ordinally, so "Nord" and "nord" do not match. Duplicate names
                // in AllSelections are all checked.
                var checkableEntity = new CheckableEntity(item, "Name", "ActiveState")
                {
                    IsChecked =
                        this.SelectedEntities.Any(c => string.Equals(c.Name, item.Name, StringComparison.Ordinal))
                };

                this.checkableEntities.Add(checkableEntity);
            }

            // Preselect-mechanism
            this.SelectedEntities.Clear();

            // SelectedEntities was emptied just above, after the checks had been computed from it.
            // Example: AllSelections holds A, B and C, and SelectedEntities holds a separate
            // object named B. Only B is checked, and SelectedEntities then holds the B instance
            // taken from AllSelections.
            foreach (CheckableEntity c in this.checkableEntities.Where(c => c.IsChecked))
            {
                var subsidiary = c.Entity as Subsidiary;

                if (subsidiary is null)
                    continue;

                // Each kept subsidiary gets IsDefined set to the current PreSelectAll, whether
                // that is true or false.
                subsidiary.IsDefined = PreSelectAll;
                this.SelectedEntities.Add(subsidiary);
            }
        }
        #endregion methods
    }
}
