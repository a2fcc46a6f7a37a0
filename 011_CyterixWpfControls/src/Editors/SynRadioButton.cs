/*
 * A RadioButton that carries vector shape settings (geometry, colour and stroke brushes, size,
 * stroke thickness and margins) as dependency properties for a style or template to bind to. None
 * has registered metadata, so each starts at its type's default until set: null for the geometry
 * and brushes, 0 for the doubles, and zero Thickness values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyterix.Wpf.Controls.Editors
{
    public class SynRadioButton : RadioButton
    {
        /// <summary>
        /// Limited to SolidColorBrush, unlike VectorStroke below, which accepts any Brush.
        /// </summary>
        public static readonly DependencyProperty VectorColorProperty =
            DependencyProperty.Register("VectorColor", typeof(SolidColorBrush), typeof(SynRadioButton));
        public SolidColorBrush VectorColor
        {
            get { return (SolidColorBrush)GetValue(VectorColorProperty); }
            set { SetValue(VectorColorProperty, value); }
        }

        /// <summary>
        /// Null until set, so any shape bound to it has no geometry to draw.
        /// </summary>
        public static readonly DependencyProperty VectorDataProperty =
            DependencyProperty.Register("VectorData", typeof(Geometry), typeof(SynRadioButton));
        public Geometry VectorData
        {
            get { return (Geometry)GetValue(VectorDataProperty); }
            set { SetValue(VectorDataProperty, value); }
        }

        /// <summary>
        /// VectorWidth and VectorHeight both default to 0, so they need values before anything
        /// sized by them takes up space.
        /// </summary>
        public static readonly DependencyProperty VectorWidthProperty =
            DependencyProperty.Register("VectorWidth", typeof(double), typeof(SynRadioButton));
        public double VectorWidth
        {
            get { return (double)GetValue(VectorWidthProperty); }
            set { SetValue(VectorWidthProperty, value); }
        }

        public static readonly DependencyProperty VectorHeightProperty =
            DependencyProperty.Register("VectorHeight", typeof(double), typeof(SynRadioButton));
        public double VectorHeight
        {
            get { return (double)GetValue(VectorHeightProperty); }
            set { SetValue(VectorHeightProperty, value); }
        }

        /// <summary>
        /// Registered with no coercion or validation, so negative values are stored exactly as
        /// given.
        /// </summary>
        public static readonly DependencyProperty VectorStrokeThicknessProperty =
            DependencyProperty.Register("VectorStrokeThickness", typeof(double), typeof(SynRadioButton));
        public double VectorStrokeThickness
        {
            get { return (double)GetValue(VectorStrokeThicknessProperty); }
            set { SetValue(VectorStrokeThicknessProperty, value); }
        }

        public static readonly DependencyProperty VectorStrokeProperty =
            DependencyProperty.Register("VectorStroke", typeof(Brush), typeof(SynRadioButton));
        public Brush VectorStroke
        {
            get { return (Brush)GetValue(VectorStrokeProperty); }
            set { SetValue(VectorStrokeProperty, value); }
        }

        /// <summary>
        /// VectorMargin and TextMargin are separate Thickness values, so the shape and the text can
        /// be spaced independently.
        /// </summary>
        public static readonly DependencyProperty VectorMarginProperty =
            DependencyProperty.Register("VectorMargin", typeof(Thickness), typeof(SynRadioButton));
        public Thickness VectorMargin
        {
            get { return (Thickness)GetValue(VectorMarginProperty); }
            set { SetValue(VectorMarginProperty, value); }
        }

        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(SynRadioButton));
        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }
    }
}
