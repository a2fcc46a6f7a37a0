/*
 * Code-behind of a dialog that lists CheckableEntity items for checking, backed by a
 * SelectorWindowViewModel built from the caller's collection. The constructor sets the data
 * context before InitializeComponent. When any item is a CheckableCategoryEntity, it also groups
 * and sorts the list's default view by Category. Write-only properties toggle the header text and
 * panel visibility after construction. Search filters that same default view by label or
 * subsidiary name, and Select allows at most one checked item in Single mode before closing with
 * DialogResult true.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Konzern.Models;

namespace GarlaLio.Konzern.Windows
{
    /// <summary>
    /// Interaction logic for SelectorWindow.xaml
    /// </summary>
    public partial class SelectorWindow : Window
    {
        private readonly SelectorWindowViewModel _viewModel;
        /// <summary>
        /// This is the window's own copy of the mode, independent of the view model's
        /// SelectionMode; Select_Click reads it through the property.
        /// </summary>
        private System.Windows.Controls.SelectionMode _selectionMode = System.Windows.Controls.SelectionMode.Multiple;

        private SelectorWindow()
        {
        }

        public SelectorWindow(ObservableCollection<CheckableEntity> checkableEntities, bool preselectAll = false)
        {
            // Passing Close lets the view model close this window through its close action.
            _viewModel = new SelectorWindowViewModel(checkableEntities, Close);
            // True checks every entity at once through the view model's CheckAll. False leaves the
            // checks untouched, because it equals the default and the setter ignores unchanged
            // values.
            _viewModel.IsAllSelected = preselectAll;
            DataContext = _viewModel;
            // entityList exists only after InitializeComponent, so the grouping below must come
            // after this call.
            InitializeComponent();

            if (checkableEntities.Any(e => e is CheckableCategoryEntity))
            {
                // The default view is shared by every binding to this same collection, so the
                // grouping here and the search filter later both act on it. With no ItemsSource it
                // is null, hence the check.
                CollectionView _collectionView = (CollectionView)CollectionViewSource.GetDefaultView(entityList.ItemsSource);
                if (_collectionView != null)
                {
                    PropertyGroupDescription _groupDescription = new PropertyGroupDescription("Category");
                    // The Category grouping is added only if the view has none yet, so a view that
                    // already carries groups does not get a second level.
                    if (!_collectionView.GroupDescriptions.Any())
                    {
                        _collectionView.GroupDescriptions.Add(_groupDescription);
                    }
                    // Sorting by Category keeps each group's items together, in ascending enum
                    // order.
                    _collectionView.SortDescriptions.Clear();
                    _collectionView.SortDescriptions.Add(new SortDescription("Category", ListSortDirection.Ascending));
                }
            }
        }

        #region ===== P R O P E R T I E S =====

        public string Header
        {
            set
            {
                headerRun.Text = value;
            }
        }

        public bool ShowDescription
        {
            set
            {
                descriptionBox.Visibility = Visibility.Visible.IfTrue(value);
                inverseDescriptionBox.Visibility = Visibility.Collapsed.IfTrue(value);
            }
        }

        public bool ShowCheckAll
        {
            set
            {
                checkAllPanel.Visibility = Visibility.Visible.IfTrue(value);
            }
        }

        public bool ShowUnCheckAll
        {
            set
            {
                unCheckAllPanel.Visibility = Visibility.Visible.IfTrue(value);
            }
        }

        public bool ShowSearch
        {
            set
            {
                searchPanel.Visibility = Visibility.Visible.IfTrue(value);
            }
        }

        public System.Windows.Controls.SelectionMode SelectionMode
        {
            get
            {
                return _selectionMode;
            }
            set
            {
                if (value != _selectionMode)
                {
                    _selectionMode = value;
                }
            }
        }

        #endregion

        #region ===== E V E N T - H A N D L E R =====

        /// <summary>
        /// dieser Event-Handler ermöglicht das Scrollen im Inhalt der ScrollViewer-Komponente mittels Mausrad
        /// </summary>
        /// <param name="sender">ScrollViewer-Komponenete</param>
        /// <param name="e">Event-Daten</param>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Markierung, dass der Event vollständig behandelt wurde
            e.Handled = true;

            // Only the sign of Delta counts, so one notch or several in one event scroll a single
            // line.
            if (e.Delta > 0.0)
            {    // das Mausrad wird nach oben bewegt
                scrollViewer.LineUp();
            }
            else
            {    // das Mausrad wird nach unten bewegt
                scrollViewer.LineDown();
            }
        }

        private void UnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks every item directly; IsAllSelected keeps its current value.
            foreach (var entity in _viewModel.CheckableEntities)
            {
                entity.IsChecked = false;
            }
        }

        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = searchBox.Text;
            // Each keystroke replaces the filter, which captures the box's current text. An item
            // matches when its Label, or else the Name of a Subsidiary in Entity, contains the
            // text ignoring case; for example, "bank" matches "Hausbank AG". Items with neither
            // count as empty text and show only while the box is empty.
            CollectionViewSource.GetDefaultView(entityList.ItemsSource).Filter = item =>
                string.IsNullOrEmpty(text) || ((((CheckableEntity)item).Label ?? (((CheckableEntity)item).Entity as Subsidiary)?.Name)?.ToString() ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private void Select_Click(object sender, RoutedEventArgs e)
        {
            if (SelectionMode == System.Windows.Controls.SelectionMode.Single)
            {
                // In Single mode, two or more checked items block closing with an error box; zero
                // or one passes.
                if (_viewModel.CheckableEntities.Count(c => c.IsChecked) >= 2)
                {
                    SynMessageBox.Show(Strings.TooManyCheckables, Strings.TooManyCheckables_Text, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                    return;
                }
            }

            // Marks the dialog as confirmed, so ShowDialog returns true.
            this.DialogResult = true;
            Close();
        }

        #endregion
    }
}
