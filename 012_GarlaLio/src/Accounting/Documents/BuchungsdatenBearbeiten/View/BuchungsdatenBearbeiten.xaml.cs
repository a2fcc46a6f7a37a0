/*
 * Code-behind for a WPF window with a data grid and a tree view. The grid's sort is remembered in
 * _additionalSorting. Header clicks record it, the Buchungsdatum column gets a fixed two-key sort,
 * and each binding target update reapplies it. The first update uses the default date then
 * Monatsbelegnr sort. On load, the first star-width column is frozen to pixels once the last
 * column nears its minimum width. Closing asks to save when the view model is dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using MinoTia;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.View
{
    public partial class BuchungsdatenBearbeiten : Window
    {
        /// <summary>
        /// Sort descriptions reapplied after each data update; null until PerformSort or a header
        /// click first sets them.
        /// </summary>
        private List<SortDescription> _additionalSorting;
        
        public BuchungsdatenBearbeiten()
        {
            InitializeComponent();
        }
        
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid != null)
            {
                // Only the first star-sized column is watched, and its width changes drive the
                // check against the last column.
                var firstNumericColumn = dataGrid.Columns.Where(cc => cc.Width.IsStar).FirstOrDefault();
                var lastNumericColumn = dataGrid.Columns.LastOrDefault();
                if (firstNumericColumn != null && lastNumericColumn != null)
                {
                    var dpd = DependencyPropertyDescriptor
                        .FromProperty(DataGridColumn.ActualWidthProperty, typeof(DataGridColumn));
                    dpd.AddValueChanged(firstNumericColumn, (sn, ea) =>
                    {
                        // The IsStar test makes the conversion happen once. Example: MinWidth 60
                        // and ActualWidth 80 give a gap of 20, which is below 25, so the column is
                        // fixed.
                        if (firstNumericColumn.Width.IsStar &&
                            Math.Abs(lastNumericColumn.ActualWidth -
                                     lastNumericColumn.MinWidth) 
                            < 25)
                        {
                            // Fixing the star column at its current displayed width in pixels
                            // takes it out of star sizing, so it stops sharing space with the
                            // other columns.
                            firstNumericColumn.Width = new DataGridLength(
                                firstNumericColumn.Width.DisplayValue, 
                                DataGridLengthUnitType.Pixel, 
                                firstNumericColumn.Width.DisplayValue,
                                firstNumericColumn.Width.DisplayValue);
                        }
                    });
                }
            }
        }
        
        private void DataGrid_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            var collView = CollectionViewSource.GetDefaultView(dataGrid.ItemsSource) as ListCollectionView;
            // The null check tells the first load apart from later ones. The first load also sets
            // the sort arrow on the first displayed column.
            if (_additionalSorting == null)
            {
                // Default sorting Date - Monatsbelegnr
                dataGrid.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;
                PerformSort(collView, ListSortDirection.Ascending);
                return;
            }
            // DeferRefresh makes clearing and re-adding the descriptions cost a single refresh of
            // the view.
            using (collView.DeferRefresh())
            {
                // perform previously remembered sorting
                collView.SortDescriptions.Clear();
                foreach (var sd in _additionalSorting) 
                    collView.SortDescriptions.Add(new SortDescription(sd.PropertyName, sd.Direction));
            }
        }

        private void PerformSort(ICollectionView view, ListSortDirection direction)
        {
            using (view.DeferRefresh())
            {
                view.SortDescriptions.Clear();
                view.SortDescriptions.Add(new SortDescription("Buchungsdatum", direction));
                view.SortDescriptions.Add(new SortDescription("Monatsbelegnr", direction));
                // ToList copies the descriptions, so a later Clear on the view leaves the
                // remembered list intact.
                _additionalSorting = view.SortDescriptions.ToList();
            }

        }

        /// <summary>
        /// Direction chosen on the last click of _lastSortedColumn; null means the next click
        /// starts at Ascending.
        /// </summary>
        private ListSortDirection? _getLastListSortDirection;

        private DataGridColumn _lastSortedColumn;
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Switching to another column resets the toggle. That column's first click then sorts
            // ascending rather than continuing the previous column's direction.
            if(_lastSortedColumn != e.Column)
                _getLastListSortDirection = null;
            _lastSortedColumn = e.Column;

            var dataGrid = sender as DataGrid;
            if (dataGrid != null)
            {
                var collView = CollectionViewSource.GetDefaultView(dataGrid.ItemsSource);
                if (collView != null)
                {
                    var sortpropname = e.Column.SortMemberPath;
                    ListSortDirection update_sortorder = ListSortDirection.Ascending;
                    // Only Ascending flips to Descending, so clicks on one column alternate:
                    // Ascending, Descending, Ascending.
                    if (_getLastListSortDirection == ListSortDirection.Ascending)
                        update_sortorder = ListSortDirection.Descending;
                    _getLastListSortDirection = update_sortorder;

                    // The date column gets the two-key date and Monatsbelegnr sort. Handled stops
                    // the grid's own single-column sort from replacing it.
                    if (sortpropname == "Buchungsdatum")
                    {
                        PerformSort(collView, update_sortorder);
                        e.Handled = true;
                        return;
                    }

                    // Other columns keep the grid's default sort. Only the description is stored,
                    // so it can be restored after the next data update.
                    List<SortDescription> sortdesc = new List<SortDescription>();
                    sortdesc.Add(new SortDescription(sortpropname, update_sortorder));
                    _additionalSorting = sortdesc;
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            BuchungsdatenBearbeitenViewModel viewModel = DataContext as BuchungsdatenBearbeitenViewModel;
            if (viewModel != null)
            {
                if(viewModel.IsDirty)
                {
                    SynMessageBoxResult result = SynMessageBox.Show("Wollen Sie die vorgenommenen Korrekturen vor dem Schließen speichern?", "Vorgang abschließen", SynMessageBoxButton.YesNoCancel, SynMessageBoxIcons.Question);
                    // Cancel keeps the window open. Yes saves the corrections before closing. No
                    // and any other result close without saving.
                    switch(result)
                    {
                        case SynMessageBoxResult.Cancel:
                            e.Cancel = true;
                            return;
                        case SynMessageBoxResult.No:
                            e.Cancel = false;
                            return;
                        case SynMessageBoxResult.Yes:
                            viewModel.SaveModifiedBuchungsdaten();
                            e.Cancel = false;
                            return;
                        default:
                            e.Cancel = false;
                            return;
                    }
                }
            }
        }
        
        private void TreeViewItem_OnSelected(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource != null)
            {
                TreeViewItem selectedItem = e.OriginalSource as TreeViewItem;
                if (selectedItem != null)
                {
                    Size actual = selectedItem.RenderSize;

                    // The item is scrolled into view only when its RenderSize reports IsEmpty;
                    // items with a size are left where they are.
                    if (actual.IsEmpty)
                    {
                        selectedItem.BringIntoView();
                    }
                }
            }
        }
    }
}
