/*
 * Declares WPF attached properties that tag UI elements with grouping, rating, test-case,
 * legal-form, question-info, spacing and printing metadata, each read and written through static
 * Get/Set pairs over the element's dependency-property store. Every property is registered under
 * its field name with "Property" removed, so the XAML attribute name matches the accessor suffix.
 * Some values are stored in one form and exposed in another: PrintingIndent is kept as a "1"/"0"
 * string behind a bool API, and PrintColor's presence is judged by comparing against "0".
 */
using System.Windows;
using System.Windows.Controls;
using Cyterix.Wpf.Controls;
using GarlaLio.Converters;
using MinoTia;

namespace GarlaLio;

public static partial class WpProperties
{
	/// <summary>
	/// Here nameof gives "DependencyGroupNameProperty" and Replace yields "DependencyGroupName",
	/// the name the GetDependencyGroupName/SetDependencyGroupName pair must share for XAML to
	/// resolve the attached property. The default is an empty string.
	/// </summary>
	public static readonly DependencyProperty DependencyGroupNameProperty = DependencyProperty.RegisterAttached(nameof(DependencyGroupNameProperty).Replace("Property", string.Empty), typeof(string), typeof(SynGroupBox), new PropertyMetadata(string.Empty));

	public static readonly DependencyProperty DependsOnIsJobRelatedProperty = DependencyProperty.RegisterAttached(nameof(DependsOnIsJobRelatedProperty).Replace("Property", string.Empty), typeof(string), typeof(SynGroupBox), new PropertyMetadata(string.Empty));

	/// <summary>
	/// WPF calls RatingChanged whenever the effective value of this bool changes from its false
	/// default.
	/// </summary>
	public static readonly DependencyProperty IsRatingGroupProperty = DependencyProperty.RegisterAttached(nameof(IsRatingGroupProperty).Replace("Property", string.Empty), typeof(bool), typeof(UIElement), new PropertyMetadata(false, RatingChanged));

	/// <summary>
	/// The default is written as 0.0 because WPF requires the default value's runtime type to match
	/// the registered type, and a boxed int 0 would be rejected for a double property.
	/// </summary>
	public static readonly DependencyProperty RatingValueProperty = DependencyProperty.RegisterAttached(nameof(RatingValueProperty).Replace("Property", string.Empty), typeof(double), typeof(string), new PropertyMetadata(0.0, RatingValueChanged));

	public static readonly DependencyProperty TypeOfTestCaseProperty = DependencyProperty.RegisterAttached(nameof(TypeOfTestCaseProperty).Replace("Property", string.Empty), typeof(string), typeof(SynGroupBox), new PropertyMetadata(string.Empty));

	public static readonly DependencyProperty GroupingLevelProperty = DependencyProperty.RegisterAttached(nameof(GroupingLevelProperty).Replace("Property", string.Empty), typeof(string), typeof(SynGroupBox), new PropertyMetadata(string.Empty));

	/// <summary>
	/// This is registered as a string, although its accessors expose a bool. The empty default
	/// therefore reads as false, since GetPrintingIndent only treats "1" as true.
	/// </summary>
	public static readonly DependencyProperty PrintingIndentProperty = DependencyProperty.RegisterAttached(nameof(PrintingIndentProperty).Replace("Property", string.Empty), typeof(string), typeof(TextBlock), new PropertyMetadata(string.Empty));

	public static DependencyProperty PrintTypeProperty = DependencyProperty.RegisterAttached(nameof(PrintTypeProperty).Replace("Property", string.Empty), typeof(PrintType), typeof(UIElement), new PropertyMetadata(PrintType.Do_Not_Print));

	public static DependencyProperty PrintFormatProperty = DependencyProperty.RegisterAttached(nameof(PrintFormatProperty).Replace("Property", string.Empty), typeof(PrintFormat), typeof(UIElement), new PropertyMetadata(PrintFormat.Normal));

	public static DependencyProperty PrintGroupProperty = DependencyProperty.RegisterAttached(nameof(PrintGroupProperty).Replace("Property", string.Empty), typeof(string), typeof(UIElement), new PropertyMetadata(string.Empty));

	/// <summary>
	/// With the empty-string default, HasPrintColor returns true, because only the exact string "0"
	/// counts as having no print color.
	/// </summary>
	public static DependencyProperty PrintColorProperty = DependencyProperty.RegisterAttached(nameof(PrintColorProperty).Replace("Property", string.Empty), typeof(string), typeof(UIElement), new PropertyMetadata(string.Empty));

	/// <summary>
	/// Elements with no explicit value report TableStyleTypes.TableGrid.
	/// </summary>
	public static DependencyProperty TableStyleProperty = DependencyProperty.RegisterAttached(nameof(TableStyleProperty).Replace("Property", string.Empty), typeof(TableStyleTypes), typeof(UIElement), new PropertyMetadata(TableStyleTypes.TableGrid));

	public static readonly DependencyProperty CompanyLegalFormProperty = DependencyProperty.RegisterAttached(nameof(CompanyLegalFormProperty).Replace("Property", string.Empty), typeof(string), typeof(SynGroupBox), new PropertyMetadata(string.Empty));

	public static readonly DependencyProperty IsQuestionInfoProperty = DependencyProperty.RegisterAttached(nameof(IsQuestionInfoProperty).Replace("Property", string.Empty), typeof(bool), typeof(TextBlock), new PropertyMetadata(false));

	public static readonly DependencyProperty SpacingProperty = DependencyProperty.RegisterAttached(nameof(SpacingProperty).Replace("Property", string.Empty), typeof(string), typeof(TextBlock), new PropertyMetadata(string.Empty));

	/// <summary>
	/// This casts the stored value directly, so a null obj throws here, while the matching setter
	/// silently skips null.
	/// </summary>
	public static string GetDependencyGroupName(DependencyObject obj) => (string)obj.GetValue(DependencyGroupNameProperty);

	/// <summary>
	/// If obj is null, nothing is stored and no exception is raised.
	/// </summary>
	public static void SetDependencyGroupName(DependencyObject obj, string value)
	{
		if (obj != null)
		{
			obj.SetValue(DependencyGroupNameProperty, value);
		}
	}

	/// <summary>
	/// As with SetDependencyGroupName, a null target is ignored rather than raising an error.
	/// </summary>
	public static void SetDependsOnIsJobRelated(DependencyObject obj, string value)
	{
		if (obj != null)
		{
			obj.SetValue(DependsOnIsJobRelatedProperty, value);
		}
	}

	/// <summary>
	/// Unlike SetIsRatingGroup, there is no null guard, so a null element throws.
	/// </summary>
	public static bool GetIsRatingGroup(UIElement element)
	{
		return (bool)element.GetValue(IsRatingGroupProperty);
	}

	public static void SetIsRatingGroup(UIElement element, bool value)
	{
		if (element != null)
		{
			element.SetValue(IsRatingGroupProperty, value);
		}
	}

	private static void RatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	}

	public static double GetRatingValue(UIElement element)
	{
		return (double)element.GetValue(RatingValueProperty);
	}

	/// <summary>
	/// There is no null check, so a null element throws. The double is boxed into the element's
	/// value store and triggers RatingValueChanged when it differs from the previous value.
	/// </summary>
	public static void SetRatingValue(UIElement element, double value)
	{
		element.SetValue(RatingValueProperty, value);
	}

	private static void RatingValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	}

	public static string GetTypeOfTestCase(DependencyObject obj) => (string)obj.GetValue(TypeOfTestCaseProperty);

	public static void SetTypeOfTestCase(DependencyObject obj, string value)
	{
		obj.SetValue(TypeOfTestCaseProperty, value);
	}

	public static string GetGroupingLevel(DependencyObject obj) => (string)obj.GetValue(GroupingLevelProperty);

	public static void SetGroupingLevel(DependencyObject obj, string value)
	{
		obj.SetValue(GroupingLevelProperty, value);
	}

	/// <summary>
	/// Only the exact string "1" yields true. For example, "1" gives true, while "0", the empty
	/// default, or "yes" all give false.
	/// </summary>
	public static bool GetPrintingIndent(DependencyObject obj)
	{
		return (string)obj.GetValue(PrintingIndentProperty) == "1";
	}

	/// <summary>
	/// This writes "1" or "0" so that GetPrintingIndent round-trips the bool. Passing false stores
	/// "0" as a local value instead of clearing back to the empty default, which reads the same.
	/// </summary>
	public static void SetPrintingIndent(DependencyObject obj, bool value)
	{
		if (value)
		{
			obj.SetValue(PrintingIndentProperty, "1");
		}
		else
		{
			obj.SetValue(PrintingIndentProperty, "0");
		}
	}

	/// <summary>
	/// The boxed enum is cast back directly. Elements never set report PrintType.Do_Not_Print.
	/// </summary>
	public static PrintType GetPrintType(DependencyObject obj) => (PrintType)obj.GetValue(PrintTypeProperty);

	public static void SetPrintType(DependencyObject obj, PrintType value)
	{
		obj.SetValue(PrintTypeProperty, value);
	}

	public static PrintFormat GetPrintFormat(DependencyObject obj) => (PrintFormat)obj.GetValue(PrintFormatProperty);

	public static void SetPrintFormat(DependencyObject obj, PrintFormat value)
	{
		obj.SetValue(PrintFormatProperty, value);
	}

	public static string GetPrintGroup(DependencyObject obj) => (string)obj.GetValue(PrintGroupProperty);

	public static void SetPrintGroup(DependencyObject obj, string value)
	{
		obj.SetValue(PrintGroupProperty, value);
	}

	/// <summary>
	/// Returns false only for the exact string "0". For example, "" gives true, "Red" gives true
	/// and "0" gives false. A stored null also gives true, because null differs from "0".
	/// </summary>
	public static bool HasPrintColor(DependencyObject obj) => (string)obj.GetValue(PrintColorProperty) != "0";

	public static string GetPrintColor(DependencyObject obj) => (string)obj.GetValue(PrintColorProperty);

	public static void SetPrintColor(DependencyObject obj, string value)
	{
		obj.SetValue(PrintColorProperty, value);
	}

	public static TableStyleTypes GetTableStyle(DependencyObject obj) => (TableStyleTypes)obj.GetValue(TableStyleProperty);

	public static void SetTableStyle(DependencyObject obj, TableStyleTypes value)
	{
		obj.SetValue(TableStyleProperty, value);
	}

	public static string GetCompanyLegalForm(DependencyObject obj) => (string)obj.GetValue(CompanyLegalFormProperty);

	public static void SetCompanyLegalForm(DependencyObject obj, string value)
	{
		obj.SetValue(CompanyLegalFormProperty, value);
	}

	/// <summary>
	/// Writes the same property as SetCompanyLegalForm, so either setter overwrites the value read
	/// by GetCompanyLegalForm.
	/// </summary>
	public static void SetCompanyLegalFormCase(DependencyObject obj, string value)
	{
		obj.SetValue(CompanyLegalFormProperty, value);
	}

	public static bool GetIsQuestionInfo(DependencyObject obj) => (bool)obj.GetValue(IsQuestionInfoProperty);

	public static void SetIsQuestionInfo(DependencyObject obj, bool value)
	{
		obj.SetValue(IsQuestionInfoProperty, value);
	}

	/// <summary>
	/// Returns the raw stored string without parsing it. The default is empty.
	/// </summary>
	public static string GetSpacing(DependencyObject obj) => (string)obj.GetValue(SpacingProperty);

	public static void SetSpacing(DependencyObject obj, string value)
	{
		obj.SetValue(SpacingProperty, value);
	}
}
