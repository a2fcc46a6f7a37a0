/*
 * Keeps a map from persistence id to lists of WpDocument, and exposes a bindable list of document
 * names for each of four consolidation-impact ids. Assigning a new map clears the shared
 * FlowDocument and raises change notifications for the four menu properties. A bound view that
 * re-reads them runs each getter, which refills its own collection from the map through
 * FillMenuItems. The four collections are created once and only refilled, so bindings keep the
 * same instances.
 */
using LinqToDB;
using LinqToDB.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace GarlaLio.Konzern.Helpers
{
    public partial class ConsolidationImpactsControlViewModel : ViewModelBase
    {

        /// <summary>
        /// Keys are persistence ids such as WpPersistenceId.ConsolidationImpactIII; each value
        /// holds the documents whose names feed one menu.
        /// </summary>
        private Dictionary<string, List<WpDocument>> _allConsolidationImpacts = new Dictionary<string, List<WpDocument>>();

        /// <summary>
        /// Emptied whenever a different map is assigned to AllConsolidationImpacts.
        /// </summary>
        private readonly FlowDocument _observations = new FlowDocument();
        private readonly ObservableCollection<string> _menuIIIItems = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _menuIVItems = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _menuVItems = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _menuVIItems = new ObservableCollection<string>();


        public Dictionary<string, List<WpDocument>> AllConsolidationImpacts
        {
            get { return _allConsolidationImpacts; }
            set
            {
                // A null value or the same dictionary instance is ignored, so neither the
                // FlowDocument nor the menus change; changing entries inside the current
                // dictionary raises no notification either.
                if (value != null && value != _allConsolidationImpacts)
                {
                    _allConsolidationImpacts = value;
                    _observations.Blocks.Clear();
                    // Notifications go out only after the field is replaced, so the getters read
                    // the new map.
                    RaisePropertyChanged(nameof(MenuIIIItems));
                    RaisePropertyChanged(nameof(MenuIVItems));
                    RaisePropertyChanged(nameof(MenuVItems));
                    RaisePropertyChanged(nameof(MenuVIItems));
                }
            }
        }

        #region MenuItems

        /// <summary>
        /// Replaces the collection's content with the names of the documents stored under the given
        /// id, in list order. If the map has no such key, the collection is left untouched and
        /// keeps any names from an earlier map.
        /// </summary>
        private void FillMenuItems(ObservableCollection<string> menuItemCollection, string documentPersistenceId)
        {
            if (_allConsolidationImpacts != null)
            {
                if (_allConsolidationImpacts.TryGetValue(documentPersistenceId, out var documents))
                {
                    // Clearing before adding stops names from an earlier fill from piling up,
                    // since the getter runs this on every read.
                    menuItemCollection.Clear();

                    foreach (var document in documents)
                    {
                        menuItemCollection.Add(document.Name);
                    }
                }
            }
        }

        public ObservableCollection<string> MenuIIIItems
        {
            get
            {
                // Runs on every read, so each access rebuilds the list from the current map.
                FillMenuItems(_menuIIIItems, WpPersistenceId.ConsolidationImpactIII);

                return _menuIIIItems;


            }
        }

        public ObservableCollection<string> MenuIVItems
        {
            get
            {
                FillMenuItems(_menuIVItems, WpPersistenceId.ConsolidationImpactIV);

                return _menuIVItems;
            }
        }

        public ObservableCollection<string> MenuVItems
        {
            get
            {
                FillMenuItems(_menuVItems, WpPersistenceId.ConsolidationImpactV);

                return _menuVItems;
            }
        }

        public ObservableCollection<string> MenuVIItems
        {
            get
            {
                FillMenuItems(_menuVIItems, WpPersistenceId.ConsolidationImpactVI);

                return _menuVIItems;
            }
        }

        #endregion


    }
}
