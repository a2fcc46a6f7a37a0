/*
 * Event argument that carries one tree node view model, set after the parameterless constructor
 * has run.
 */
using System;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.Services {
    public class TreeViewItemViewModelEventsArgs : EventArgs {
        public TreeViewItemViewModel ViewModel { get; set; }

        public TreeViewItemViewModelEventsArgs() {
        }
    }
}
