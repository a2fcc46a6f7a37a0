/*
 * A user control that lists CheckableItem entries with checkboxes and sums up the checked ones in
 * its Text. Assigning ItemsSource through its property, or clicking a checkbox, recomputes Text as
 * the comma-joined labels of the checked items, or as DefaultText when none are checked. Each
 * click also records the clicked item and its position as SelectedItem and SelectedIndex.
 * SelectedItems is rebuilt from ItemsSource on every read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MinoTia{
    /// <summary>
    /// Interaction logic for SynMultiSelectComboBox.xaml
    /// </summary>
    public partial class SynMultiSelectComboBox : UserControl{
        public SynMultiSelectComboBox()
        {
            this.InitializeComponent();
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(SynMultiSelectComboBox),
            new UIPropertyMetadata(null));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SynMultiSelectComboBox),
            new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.Register("DefaultText", typeof(string), typeof(SynMultiSelectComboBox),
            new UIPropertyMetadata(string.Empty));


        public ObservableCollection<CheckableItem> ItemsSource
        {
            get
            {
                // The property is registered as object, so a stored value of any other type makes
                // this cast throw.
                return (ObservableCollection<CheckableItem>)GetValue(ItemsSourceProperty);
            }   
            set
            {
                SetValue(ItemsSourceProperty, value);
                // Bindings and styles set the dependency property without going through this
                // wrapper, so Text is refreshed here only for code that assigns the property.
                this.SetText();
            }
        }

        public ObservableCollection<CheckableItem> SelectedItems
        {
            get
            {
                // Each read copies the checked items into a new collection, so adding to or
                // removing from it leaves ItemsSource unchanged, while the items themselves are
                // shared.
                return (ItemsSource == null) ? null : new ObservableCollection<CheckableItem>(ItemsSource.Where(ci => ci.IsChecked));
            }
        }

        public CheckableItem SelectedItem { get; private set; }

        public int SelectedIndex { get; private set; }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public string DefaultText
        {
            get
            {
                return (string)GetValue(DefaultTextProperty);
            }
            set
            {
                SetValue(DefaultTextProperty, value);
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e){
            this.SetText();

            CheckBox checkBox = sender as CheckBox;
            // These stay -1 and null when the sender is not a CheckBox or has no CheckableItem
            // context; an item that is not in ItemsSource is still recorded but gets index -1.
            int index = -1;
            CheckableItem item = null;

            if (checkBox != null)
            {
                if (checkBox.DataContext != null)
                {
                    item = checkBox.DataContext as CheckableItem;
                    if (item != null && this.ItemsSource != null)
                    {
                        index = this.ItemsSource.IndexOf(item);
                    }
                }
            }

            if (index != this.SelectedIndex)
            {
                this.SelectedIndex = index;
            }

            if (item != this.SelectedItem)
            {
                this.SelectedItem = item;
            }
        }

        private void SetText()
        {
            if (this.SelectedItems != null && this.SelectedItems.Any())
            {
                // Labels are objects, so string.Join uses each one's ToString; for example,
                // checked labels "A" and "B" give "A, B".
                this.Text = string.Join(", ", this.SelectedItems.Select(ci => ci.Label));
            }
            else
            {
                // DefaultText is copied at this moment, so a later change to it shows only after
                // the next SetText.
                this.Text = this.DefaultText;
            }
        }

    }

}
