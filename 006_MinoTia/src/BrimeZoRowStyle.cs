/*
 * Describes how a grid row should look, in one of two forms: a whole WPF Style, or separate height
 * and border values. Each constructor sets only its own group and leaves the other properties
 * null. No property can change after construction.
 */
using System.Windows;
using System.Windows.Media;

namespace MinoTia
{
    public class BrimeZoRowStyle
    {
        public BrimeZoRowStyle(Style style)
        {
            this.RowStyle = style;
        }

        public BrimeZoRowStyle(double? rowHeight, Thickness? borderThickness, Brush borderBrush)
        {
            this.RowHeight = rowHeight;
            this.BorderThickness = borderThickness;
            this.BorderBrush = borderBrush;
        }

        public Style RowStyle { get; private set; }
        public Brush BorderBrush { get; private set; }
        public Thickness? BorderThickness { get; private set; }
        public double? RowHeight { get; private set; }
    }
}
