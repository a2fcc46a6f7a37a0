/*
 * Defines a WPF adorned control with two Visibility dependency properties for showing or hiding
 * its move-up and move-down buttons.
 */
using Cyterix.Wpf.Controls;
using System.Windows;

namespace GarlaLio.Controls
{
    public class TreeViewItemAdorner : AdornedControl
    {
        /// <summary>
        /// Registered under the wrapper's name so XAML can set MoveUpButtonVisibility; it is Hidden
        /// by default, which still reserves layout space.
        /// </summary>
        public static DependencyProperty UpVisibilityProperty
            = DependencyProperty.Register(nameof(MoveUpButtonVisibility), typeof(Visibility), typeof(TreeViewItemAdorner),
            new PropertyMetadata(Visibility.Hidden));

        public static DependencyProperty DownVisibilityProperty
            = DependencyProperty.Register(nameof(MoveDownButtonVisibility), typeof(Visibility), typeof(TreeViewItemAdorner),
            new PropertyMetadata(Visibility.Hidden));

        public TreeViewItemAdorner() { }

        public Visibility MoveUpButtonVisibility
        {
            get { return (Visibility)GetValue(UpVisibilityProperty); }
            // The wrapper only reads and writes the dependency property, so values set by bindings
            // or styles show through it.
            set { SetValue(UpVisibilityProperty, value); }
        }

        public Visibility MoveDownButtonVisibility
        {
            get { return (Visibility)GetValue(DownVisibilityProperty); }
            set { SetValue(DownVisibilityProperty, value); }
        }
    }
}
