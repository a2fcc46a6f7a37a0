using System.Windows;
using System.Windows.Controls;
using GarlaLio.Converters;
using MinoTia;

namespace GarlaLio;

public static partial class WpProperties
{
	/// <summary>Print types an element adds to its own when printed (e.g. the employee checklist of the folder contents page); default None.</summary>
	public static readonly DependencyProperty AdditionalPrintTypesProperty = DependencyProperty.RegisterAttached(nameof(AdditionalPrintTypesProperty).Replace("Property", string.Empty), typeof(PrintType), typeof(UIElement), new PropertyMetadata(PrintType.None));

	public static PrintType GetAdditionalPrintTypes(DependencyObject obj) => (PrintType)obj.GetValue(AdditionalPrintTypesProperty);

	public static void SetAdditionalPrintTypes(DependencyObject obj, PrintType value) => obj.SetValue(AdditionalPrintTypesProperty, value);

	/// <summary>Shows the vertical and/or horizontal scroll bar of the editor when its content needs it; otherwise the bar is off.</summary>
	public static void SetScrollHeader(this SynRichTextBox richTextBox, bool vertical, bool horizontal)
	{
		richTextBox.VerticalScrollBarVisibility = vertical ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled;
		richTextBox.HorizontalScrollBarVisibility = horizontal ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled;
	}
}
