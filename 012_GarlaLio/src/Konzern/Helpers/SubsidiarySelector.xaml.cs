using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GarlaLio.Konzern.Models;
using GarlaLio.MVVM.ViewModel;
using MinoTia;

namespace GarlaLio.Konzern.Helpers
{
    public partial class SubsidiarySelector : UserControl
    {
        protected SimpleSelectorViewModel viewModel3 = new SubsidiarySelectorViewModel();

        public SubsidiarySelector()
        {
            InitializeComponent();

            viewModel3.WindowHeader = "Subsidiary Selection";

            viewModel3.SelectionHeader = "Selected Subsidiaries";
            DataContext = viewModel3;
        }

        public string Description
        {
            set => descriptionBlock.Text = value;
        }

        public string Header
        {
            set => headerBlock.Text = value;
        }

        public string DescriptionBlock
        {
            set => descriptionBlock.Text = value;
        }

        /// <summary>
        /// Name of the page whose stored selection fills this selector (read by the base page).
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// Group of subsidiaries the selector offers: the key its choice is stored under (the base
        /// page writes the choice under Tag and reads it back under Group, so both are one value).
        /// </summary>
        public string Group { get => Tag as string; set => Tag = value; }

        /// <summary>
        /// Kind of group company the selector is for (read by the base page's finish check).
        /// </summary>
        public Category Category { get; set; }

        public string WindowHeader
        {
            set => viewModel3.WindowHeader = value;
        }

        public string SelectionHeader
        {
            set => viewModel3.SelectionHeader = value;
        }

        public bool HideSelector
        {
            set
            {
                headerBlock.Visibility = value ? Visibility.Hidden : Visibility.Visible;

                // Only Buttons found in the logical tree are affected. Hidden keeps their space in
                // the layout, unlike Collapsed.
                foreach (var item in UIHelper.FindLogicalChildren<Button>(this))
                {
                    item.Visibility = value ? Visibility.Hidden : Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Call this before the selector is shown so the checked state matches the current
        /// selection.
        /// </summary>
        public void UpdateSelectedValuesOnOpen() => this.viewModel3.RefreshCheckableEntities();

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel is handed to the enclosing ScrollViewer and turned into horizontal steps:
            // upward scrolls right, downward scrolls left.
            var scv = UIHelper.TryFindParent<ScrollViewer>(this);

            // Without such a parent the event is left unhandled, so the ListView scrolls itself.
            if (scv is null)
            {
                return;
            }

            e.Handled = true;

            if (e.Delta > 0)
            {
                scv.LineRight();
            }
            else
            {
                scv.LineLeft();
            }
        }

        /// <summary>
        /// Checks for null so callers can ask before the selection exists; CountSelected and
        /// GetSelection do no such check.
        /// </summary>
        public bool HasSelection
            => !(this.viewModel3 is null) && !(this.viewModel3.SelectedEntities is null) && this.viewModel3.SelectedEntities.Count > 0;

        public int CountSelected => this.viewModel3.SelectedEntities.Count;

        public ObservableCollection<Subsidiary> GetSelection => this.viewModel3.SelectedEntities;
    }
}
