/*
 * Adds column-header sorting to a `ListView` with a `GridView` through the attached bool
 * `ListImplementOrdering`. When it is set true, a `Loaded` handler sorts by the first column
 * ascending, and a bubbling `Click` handler sorts by whichever header was clicked. Both handlers
 * update the default collection view of `ItemsSource` and show arrow templates taken from the
 * application's first merged resource dictionary. Both handlers are closures over the same
 * last-header, last-column and direction variables, created fresh on each property change. They
 * are kept in private attached properties so the next change can find and detach them.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows;
using GarlaLio.AccountingImport.View.Behaviors;

namespace GarlaLio.AccountingImport.View.Behaviors {
    /// <summary>
    /// Column header sorting for ListViews
    /// </summary>
    public static class ListViewBehaviors {

	#region ListImplementOrdering

	/// <summary>
	/// Defaults to false; every change runs `ListImplementOrderingChanged`.
	/// </summary>
	public static readonly DependencyProperty ListImplementOrderingProperty =
				DependencyProperty.RegisterAttached("ListImplementOrdering",
				typeof(bool),
				typeof(ListViewBehaviors),
				new UIPropertyMetadata(false,
					new PropertyChangedCallback(ListImplementOrderingChanged))
			 );

		/// <summary>
		/// Remembers the attached click handler, because the closure cannot be recreated later for
		/// removal.
		/// </summary>
		private static readonly DependencyProperty SortClickHandlerProperty =
				DependencyProperty.RegisterAttached("SortClickHandler", typeof(RoutedEventHandler), typeof(ListViewBehaviors));

		private static readonly DependencyProperty SortLoadedHandlerProperty =
				DependencyProperty.RegisterAttached("SortLoadedHandler", typeof(RoutedEventHandler), typeof(ListViewBehaviors));

		public static void SetListImplementOrdering(ListView target, bool value) {
			target.SetValue(ListImplementOrderingProperty, value);
		}

		public static bool GetListImplementOrdering(ListView target) {
			return (bool) target.GetValue(ListImplementOrderingProperty);
		}

		/// <summary>
		/// Targets that are not a `ListView` are ignored.
		/// </summary>
		public static void ListImplementOrderingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			ListView listView = d as ListView;
			if (listView != null) {
				ListViewBehaviors.OnImplementOrderingChanged(listView, (bool) e.NewValue);
			}
		}

		/// <summary>
		/// Old handlers are removed first, so setting true twice leaves only one pair attached, and
		/// setting false leaves none.
		/// </summary>
		private static void OnImplementOrderingChanged(ListView listView, bool value) {
			RoutedEventHandler oldClickHandler = listView.GetValue(SortClickHandlerProperty) as RoutedEventHandler;
			if (oldClickHandler != null) {
				listView.RemoveHandler(ButtonBase.ClickEvent, oldClickHandler);
			}
			RoutedEventHandler oldLoadedHandler = listView.GetValue(SortLoadedHandlerProperty) as RoutedEventHandler;
			if (oldLoadedHandler != null) {
				listView.Loaded -= oldLoadedHandler;
			}
			// Sort memory shared by the two handlers below; a new property change starts from
			// empty state.
			GridViewColumnHeader _lastHeaderClicked = null;
			ListSortDirection _lastDirection = ListSortDirection.Ascending;
			GridViewColumn _lastColumn = null;

			//	first time, sort by the first column
			RoutedEventHandler loadedHandler = delegate(object sender, RoutedEventArgs e) {
				// On load the first column is sorted ascending and gets the up arrow, so the
				// GridView needs at least one column. Any earlier click is forgotten, so only
				// _lastColumn is set.
				GridView gridView = listView.View as GridView;
				if (gridView != null) {
					// `Loaded` can run more than once, so the arrow from the previous sort is
					// cleared before column 0 gets it.
					if (_lastColumn != null) {
						_lastColumn.HeaderTemplate = null;
					}
					_lastDirection = ListSortDirection.Ascending;
					_lastHeaderClicked = null;
					Sort(gridView.Columns[0], _lastDirection, listView);
					// `MergedDictionaries[0]` must exist; a missing key makes the `as` cast yield
					// null, which shows the plain header.
					gridView.Columns[0].HeaderTemplate = Application.Current.Resources.MergedDictionaries[0]["UpArrowDataTemplate"] as DataTemplate;
					_lastColumn = gridView.Columns[0];
				}
			};

			// `GridViewColumnHeader` is a button, so its `Click` bubbles to the `ListView`. The
			// padding header is the filler right of the last column and has no column to sort.
			RoutedEventHandler simpleSortEventHandler = delegate(object sender, RoutedEventArgs e) {
				GridViewColumnHeader columnHeader = e.OriginalSource as GridViewColumnHeader;
				if (columnHeader != null && columnHeader.Role != GridViewColumnHeaderRole.Padding) {
					ListSortDirection eNewDirection;	//	direction to be sorted on

					//	different column
					if (columnHeader != _lastHeaderClicked && columnHeader.Column != _lastColumn) {
						eNewDirection = ListSortDirection.Ascending;
					} else {
						//	toggle direction
						if (_lastDirection == ListSortDirection.Ascending) {
							eNewDirection = ListSortDirection.Descending;
						} else {
							eNewDirection = ListSortDirection.Ascending;
						}
					}

					//	actually sort everything
					Sort(columnHeader.Column, eNewDirection, listView);
					if (eNewDirection == ListSortDirection.Ascending) {
						columnHeader.Column.HeaderTemplate = Application.Current.Resources.MergedDictionaries[0]["UpArrowDataTemplate"] as DataTemplate;
					}
					else {
						columnHeader.Column.HeaderTemplate = Application.Current.Resources.MergedDictionaries[0]["DownArrowDataTemplate"] as DataTemplate;
					}

					//	remove arrow from previously sorted header
					if(_lastHeaderClicked != null && _lastHeaderClicked != columnHeader) {
						_lastHeaderClicked.Column.HeaderTemplate = null;
					} else if(_lastHeaderClicked == null && _lastColumn != columnHeader.Column) {
						_lastColumn.HeaderTemplate = null;
					}

					_lastHeaderClicked = columnHeader;
					_lastDirection = eNewDirection;
					_lastColumn = columnHeader.Column;
				}
			};

			if (value) {
				listView.Loaded += loadedHandler;
				listView.AddHandler(ButtonBase.ClickEvent, simpleSortEventHandler);
				listView.SetValue(SortLoadedHandlerProperty, loadedHandler);
				listView.SetValue(SortClickHandlerProperty, simpleSortEventHandler);
			} else {
				listView.ClearValue(SortLoadedHandlerProperty);
				listView.ClearValue(SortClickHandlerProperty);
			}
		}

        /// <summary>
        /// Sorts by header text unless the column's `DisplayMemberBinding` has a path. Header
        /// `Amount` bound to `Value` sorts by `Value`, while a template-only column relies on its
        /// header text matching a property name.
        /// </summary>
        private static void Sort(GridViewColumn column, ListSortDirection direction, ListView listView) {
            string sortBy = column.Header.ToString();

            //	use the binding path if possible instead of the column header
			Binding binding = column.DisplayMemberBinding as Binding;
			if(binding != null && binding.Path != null) {
				sortBy = binding.Path.Path;
			}

			Sort(sortBy, direction, listView);
		}

		/// <summary>
		/// Clearing first keeps a single sort key. A null view means there is nothing to sort.
		/// </summary>
		private static void Sort(string sortBy, ListSortDirection direction, ListView lv) {
			ICollectionView dataView = CollectionViewSource.GetDefaultView(lv.ItemsSource);
			if (dataView == null) {
				return;
			}
			dataView.SortDescriptions.Clear();
			SortDescription sd = new SortDescription(sortBy, direction);
			dataView.SortDescriptions.Add(sd);
			dataView.Refresh();
		}

		#endregion
    }
}
