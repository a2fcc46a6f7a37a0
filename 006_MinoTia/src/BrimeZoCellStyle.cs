/*
 * Holds one immutable set of formatting for a grid cell: border, alignment, wrapping, font,
 * editability, spans, padding, background and visibility. Every property has a private setter, so
 * a style never changes after it is built. New variants are made by copying an existing style and
 * overriding one or two fields. Those override constructors chain to the copy constructor, which
 * fills every property before the override is applied.
 */
namespace MinoTia {

    using System;
    using System.Windows;
    using System.Windows.Media;

    public class BrimeZoCellStyle {
        /// <summary>
        /// Stores each argument as given, with no checks, so spans of zero or less and a null
        /// padding or background are kept as they are.
        /// </summary>
        public BrimeZoCellStyle(BrimeZoCellBorderType border, TextAlignment textAlignment, TextWrapping textWrapping, FontWeight fontWeight,
            FontStyle fontStyle, bool isEditable, Int32 colSpan, Int32 rowSpan, Thickness ? padding, Brush background,
            Visibility visibility = Visibility.Visible) {
            this.Border = border;
            this.TextAlignment = textAlignment;
            this.TextWrapping = textWrapping;
            this.FontWeight = fontWeight;
            this.FontStyle = fontStyle;
            this.IsEditable = isEditable;
            this.ColSpan = colSpan;
            this.RowSpan = rowSpan;
            this.Padding = padding;
            this.Background = background;
            this.Visibility = visibility;
        }

        /// <summary>
        /// The form BrimeZoCellStyles calls: a read-only flag (the inverse of isEditable) and
        /// single spans; value and cellType are not kept.
        /// </summary>
        public BrimeZoCellStyle(BrimeZoCellBorderType borderType, TextAlignment textAlignment, TextWrapping textWrap, FontWeight fontWeight,
            FontStyle fontStyle, bool isReadOnly, object value, object cellType, Thickness ? margin, Brush background,
            Visibility visibility = Visibility.Visible)
            : this(borderType, textAlignment, textWrap, fontWeight, fontStyle, !isReadOnly, 1, 1, margin, background, visibility) {
        }

        /// <summary>
        /// Copies every property one by one. Background is a reference, so the copy and the source
        /// share the same Brush object.
        /// </summary>
        public BrimeZoCellStyle(BrimeZoCellStyle other) {
            this.Border = other.Border;
            this.TextAlignment = other.TextAlignment;
            this.TextWrapping = other.TextWrapping;
            this.FontWeight = other.FontWeight;
            this.FontStyle = other.FontStyle;
            this.IsEditable = other.IsEditable;
            this.ColSpan = other.ColSpan;
            this.RowSpan = other.RowSpan;
            this.Padding = other.Padding;
            this.Background = other.Background;
            this.Visibility = other.Visibility;
        }

        /// <summary>
        /// The chained copy runs before this body, so the new border replaces the copied one and
        /// all other fields stay as in the source.
        /// </summary>
        public BrimeZoCellStyle(BrimeZoCellStyle other, BrimeZoCellBorderType borderType) : this(other) {
            this.Border = borderType;
        }

        public BrimeZoCellStyle(BrimeZoCellStyle other, FontWeight newFontWeight) : this(other) {
            this.FontWeight = newFontWeight;
        }

        public BrimeZoCellStyle(BrimeZoCellStyle other, TextAlignment newTextAlignment) : this(other) {
            this.TextAlignment = newTextAlignment;
        }

        /// <summary>
        /// For example, a copy of a Left/Normal style given Center and Bold becomes Center/Bold,
        /// and every other field stays the same.
        /// </summary>
        public BrimeZoCellStyle(BrimeZoCellStyle other, TextAlignment newTextAlignment, FontWeight newFontWeight) : this(other) {
            this.TextAlignment = newTextAlignment;
            this.FontWeight = newFontWeight;
        }

        public BrimeZoCellBorderType Border { get; private set; }

        public TextAlignment TextAlignment { get; private set; }

        public TextWrapping TextWrapping { get; private set; }

        public FontWeight FontWeight { get; private set; }

        public FontStyle FontStyle { get; private set; }

        public bool IsEditable { get; private set; }

        /// <summary>
        /// Always 1 when built through the read-only constructor; the main constructor takes the
        /// caller's value unchecked.
        /// </summary>
        public Int32 ColSpan { get; private set; }

        public Int32 RowSpan { get; private set; }

        /// <summary>
        /// May be null; the read-only constructor fills it from its margin argument.
        /// </summary>
        public Thickness ? Padding { get; private set; }

        public Brush Background { get; private set; }

        public Visibility Visibility { get; private set; }
    }

}
