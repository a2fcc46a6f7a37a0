/*
 * A split button that lets the user pick a colour from its menu. It watches MenuItemsSource and
 * wires a click handler onto each SynColorItem added to it. A click copies that item's colour into
 * SelectedColor and then raises the button's own Click event.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls.Primitives;

namespace MinoTia
{
    public class SynColorPicker : SynSplitButton
    {
        /// <summary>
        /// The default is black. AffectsRender makes WPF re-render the control when the colour
        /// changes.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor",
                typeof(Color),
                typeof(SynColorPicker),
                new FrameworkPropertyMetadata(Colors.Black,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnSelectedColorChanged)));

        public Color SelectedColor
        {
            get
            {
                return (Color)GetValue(SelectedColorProperty);
            }
            set
            {
                SetValue(SelectedColorProperty, value);
            }
        }

        public SynColorPicker()
        {
            // The handler is attached in the constructor, so only items added after construction
            // get wired.
            MenuItemsSource.CollectionChanged += MenuItemsSource_CollectionChanged;
        }

        static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The handler acts only when the sender is an ObservableCollection&lt;object&gt;. It skips
        /// any item that is not a SynColorItem.
        /// </summary>
        void MenuItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableCollection<object> addedItemsCollection = sender as ObservableCollection<object>;
            if (addedItemsCollection != null)
            {
                // Detaching handlers from removed items keeps a removed item's click from still
                // changing this picker's colour.
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems.OfType<SynColorItem>())
                    {
                        item.Click -= item_Click;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems.OfType<SynColorItem>())
                    {
                        item.Click += item_Click;
                    }
                }
            }
        }

        void item_Click(object sender, RoutedEventArgs e)
        {
            SynColorItem colorItem = sender as SynColorItem;
            if (colorItem != null)
            {
                // SelectedColor is set before Click is raised, so Click handlers read the newly
                // picked colour.
                this.SelectedColor = colorItem.Color;
                // Re-raises the split button's Click so that listeners react to a menu pick the
                // same way as to a button press.
                this.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));

            }
        }
    }
}
