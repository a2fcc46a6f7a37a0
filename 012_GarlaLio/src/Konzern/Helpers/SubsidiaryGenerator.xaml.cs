/*
 * Hosts an editable list of Subsidiary entries for one Category, backed by a
 * SubsidiaryGeneratorViewModel that the constructor creates and sets as DataContext. Callers push
 * the description, category and collection through setter-only properties and read HasSubsidiaries
 * to learn whether any entry holds data. Removing a row deletes the entry with the same Id and
 * refills an emptied list with one new entry. Mouse-wheel input pages an enclosing ScrollViewer
 * horizontally.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Konzern.Models;

namespace GarlaLio.Konzern.Helpers
{
    public partial class SubsidiaryGenerator : UserControl
    {
        private readonly SubsidiaryGeneratorViewModel _viewModel;
        private Category _category;

        public SubsidiaryGenerator()
        {
            InitializeComponent();
            // The view model gets whatever Category holds right now; a later Category value
            // reaches only entries created in RemoveSubsidiary_Click.
            _viewModel = new SubsidiaryGeneratorViewModel(Category);
            DataContext = _viewModel;
        }

        public string Description { set => DescriptionBlock.Text = value; }
        public Category Category { get => _category; set => _category = value; }

        /// <summary>
        /// Marks a generator of the balance-sheet auditor, which keeps only its credit-institution rows.
        /// </summary>
        public bool ForBilanzpruefer { get; set; }

        /// <summary>
        /// Replaces the view model's collection; with no getter, callers query it through
        /// HasSubsidiaries.
        /// </summary>
        public ObservableCollection<Subsidiary> Subsidiaries { set => _viewModel.Subsidiaries = value; }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var parentScrollViewer = this.TryFindParent<ScrollViewer>();
            if (parentScrollViewer != null)
            {
                // The event keeps routing only while the parent shows its horizontal scroll bar; a
                // positive Delta (wheel up) pages left, any other value pages right.
                e.Handled = (parentScrollViewer.ComputedHorizontalScrollBarVisibility != Visibility.Visible);
                if (e.Delta > 0)
                    parentScrollViewer.PageLeft();
                else
                    parentScrollViewer.PageRight();
            }
        }

        private void RemoveSubsidiary_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button circleButton)
            {
                var generator = DataContext as SubsidiaryGeneratorViewModel;
                if (generator != null)
                {
                    if (WpSingleton.Instance.IsMandantReadonly)
                    {
                        var msgResult = SynMessageBox.Show("Die Kategorie kann nicht gelöscht werden, da sie in Stammdaten verwendet wird.", "Löschung unmöglich", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning, SynMessageBoxResult.OK);
                        // In read-only mode the entry cannot be deleted: once the warning is
                        // confirmed, nothing is removed.
                        if (msgResult == SynMessageBoxResult.OK)
                            return;
                    }
                    var item = circleButton.DataContext;
                    var subsidiary = item as Subsidiary;
                    if (subsidiary != null)
                    {
                        // Matching is by Id, not reference, so an entry in the collection with the
                        // same Id is removed.
                        var subsidiaryToRemove = generator.Subsidiaries.FirstOrDefault(k => k.Id == subsidiary.Id);
                        if (subsidiaryToRemove != null)
                            generator.Subsidiaries.Remove(subsidiaryToRemove);
                    }
                    // Keeps at least one row by adding a new Subsidiary tagged with _category;
                    // this also runs when the button's DataContext was not a Subsidiary.
                    if (!generator.Subsidiaries.Any())
                    {
                        var subsidiaries = generator.Subsidiaries;
                        var newSubsidiary = new Subsidiary();
                        newSubsidiary.Category = _category;
                        subsidiaries.Add(newSubsidiary);
                    }
                }
            }
        }

        public bool HasSubsidiaries
        {
            get
            {
                if (_viewModel != null)
                {
                    // Only entries whose IsEmpty is false count.
                    return _viewModel.Subsidiaries.Any(k => !k.IsEmpty);
                }
                else
                    return false;
            }
        }

        private void ListBoxItem_KeyUp(object sender, KeyEventArgs e)
        {
            var tb = (e.OriginalSource as TextBox);
            if (tb != null)
            {
                _viewModel.ValidateSubsidiary(tb.Text);
            }
            // The command runs on every key release in the item, even when the key did not come
            // from a TextBox.
            _viewModel.KeyPressedCommand.Execute(null);
        }
    }
}
