/*
 * Hosts the accounting import main window. The constructor registers the window as owner for item
 * edit dialogs, and a list selection change scrolls the selected entry into view. Closing while
 * the MainViewModel is dirty asks whether to save first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.View
{
    /// <summary>
    /// Interaktionslogik für DataImportWindow.xaml
    /// </summary>
    public partial class DataImportWindow : Window
    {
        public DataImportWindow()
        {
            InitializeComponent();

            // EditItemWindow dialogs take this window as their Owner, so this assignment has to
            // happen before any of them are shown.
            EditItemWindow.OwnerWindow = this;
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView list = sender as ListView;   
            if (list != null)
            {
                list.ScrollIntoView(list.SelectedItem);
            }              
        }

        // unsaved changes?
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            MainViewModel vm = DataContext as MainViewModel;
            if (vm != null && vm.IsDirty)
            {
                // Abort keeps the window open, Ok saves through SaveCommand before closing, and
                // any other answer closes without saving.
                switch(WpMessages.ShowSaveChangesDialog())
                {
                    case MinoTia.SynMessageBoxResult.Abort:
                        e.Cancel=true;
                        break;
                    case MinoTia.SynMessageBoxResult.Cancel:
                        e.Cancel=false;
                        break;
                    case MinoTia.SynMessageBoxResult.Ok:
                        vm.SaveCommand.Execute();
                        e.Cancel=false;
                        break;
                    default:
                        e.Cancel=false;
                        break;
                }
            }
        }
    }
}
