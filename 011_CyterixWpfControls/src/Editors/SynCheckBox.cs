/*
 * A CheckBox that adds check-mark size, text margin and a brush as dependency properties, so a
 * style or template can bind to them. None is registered with metadata, so until set each holds
 * its type's default: 0 for the doubles, a zero Thickness and a null brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyterix.Wpf.Controls.Editors
{
    public class SynCheckBox : CheckBox
    {
        public static readonly DependencyProperty CheckMarkWidthProperty =
            DependencyProperty.Register("CheckMarkWidth", typeof(double), typeof(SynCheckBox));

        public double CheckMarkWidth
        {
            get { return (double)GetValue(CheckMarkWidthProperty); }
            set { SetValue(CheckMarkWidthProperty, value); }
        }

        public static readonly DependencyProperty CheckMarkHeightProperty =
            DependencyProperty.Register("CheckMarkHeight", typeof(double), typeof(SynCheckBox));

        public double CheckMarkHeight
        {
            get { return (double)GetValue(CheckMarkHeightProperty); }
            set { SetValue(CheckMarkHeightProperty, value); }
        }

        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(SynCheckBox));

        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        /// <summary>
        /// Typed as SolidColorBrush, so a gradient or any other kind of Brush cannot be assigned.
        /// </summary>
        public static readonly DependencyProperty VectorColorProperty =
            DependencyProperty.Register("VectorColor", typeof(SolidColorBrush), typeof(SynCheckBox));

        public SolidColorBrush VectorColor
        {
            get { return (SolidColorBrush)GetValue(VectorColorProperty); }
            set { SetValue(VectorColorProperty, value); }
        }
    }
}
