using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using log4net;
using MinoTia;

namespace Holders
{
    /// <summary>
    /// Stands for a missing entity; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class NullEntity
    {
        internal static readonly object Entity;
    }

    /// <summary>
    /// Ordinal string equality (the string == operator); two nulls are equal.
    /// </summary>
    internal sealed class StringEquality
    {
        internal static bool AreEqual(string left, string right) { return left == right; }
    }

    /// <summary>
    /// Joins two strings; a null part counts as empty.
    /// </summary>
    internal sealed class TwoStringConcat
    {
        internal static string Concat(string first, string second) { return string.Concat(first, second); }
    }

    /// <summary>
    /// Joins three values as text; a null part counts as empty.
    /// </summary>
    internal sealed class ThreeValueConcat
    {
        internal static string Concat(object first, object second, object third) { return string.Concat(first, second, third); }
    }

    /// <summary>
    /// Fills a format string with three values.
    /// </summary>
    internal sealed class ThreeValueFormat
    {
        internal static string Format(string format, object first, object second, object third) { return string.Format(format, first, second, third); }
    }

    /// <summary>
    /// Fills a format string with one or two values.
    /// </summary>
    internal sealed class OneValueFormat
    {
        internal static string Format(string format, object value) { return string.Format(format, value); }
    }

    internal sealed class TwoValueFormat
    {
        internal static string Format(string format, object first, object second) { return string.Format(format, first, second); }
    }

    internal sealed class StringJoin
    {
        internal static string Join(string separator, IEnumerable<string> values) { return string.Join(separator, values); }
    }

    internal sealed class GuidEquality
    {
        internal static bool AreEqual(ref Guid value, Guid other) { return value.Equals(other); }
        internal static bool AreEqual(Guid left, Guid right) { return left == right; }
    }

    /// <summary>
    /// The value of a nullable passed by reference, or the type's default when it has none.
    /// </summary>
    internal sealed class NullableFallback
    {
        internal static T GetValueOrDefault<T>(ref T? value) where T : struct { return value.GetValueOrDefault(); }
    }

    /// <summary>
    /// The value of a nullable; throws InvalidOperationException when it has none.
    /// </summary>
    internal sealed class NullableValue
    {
        internal static T GetValue<T>(ref T? value) where T : struct { return value.Value; }
    }

    internal sealed class TextBoxText
    {
        internal static string GetText(TextBox textBox) { return textBox.Text; }
    }

    internal sealed class VisibilityReader
    {
        internal static Visibility GetVisibility(UIElement element) { return element.Visibility; }
    }

    internal sealed class VisibleCheck
    {
        internal static bool IsVisible(UIElement element) { return element.IsVisible; }
    }

    /// <summary>
    /// Enables or disables an element.
    /// </summary>
    internal sealed class ElementEnabler
    {
        internal static void SetEnabled(UIElement element, bool enabled) { element.IsEnabled = enabled; }
    }

    internal sealed class VisibilitySetter
    {
        internal static void SetVisibility(UIElement element, Visibility visibility) { element.Visibility = visibility; }
    }

    /// <summary>
    /// Visible for true, collapsed for false.
    /// </summary>
    internal sealed class VisibleOrCollapsed
    {
        internal static Visibility ToVisibility(bool visible) { return visible ? Visibility.Visible : Visibility.Collapsed; }
    }

    internal sealed class RadioCheckBoxCheckedSetter
    {
        internal static void SetChecked(SynRadioCheckBox checkBox, bool isChecked) { checkBox.IsChecked = isChecked; }
    }

    internal sealed class ItemsControlItems
    {
        internal static ItemCollection GetItems(ItemsControl control) { return control.Items; }
    }

    internal sealed class Disposer
    {
        internal static void Dispose(IDisposable disposable) { disposable.Dispose(); }
    }

    internal sealed class DebugLogCheck
    {
        internal static bool IsDebugEnabled(ILog logger) { return logger.IsDebugEnabled; }
    }

    internal sealed class GridCellColumn
    {
        internal static int ColumnIndex(BrimeZoGridCellArgs args) { return args.ColIndex; }
    }

    /// <summary>
    /// The plain OK button set of the message box.
    /// </summary>
    internal sealed class OkButtonSet
    {
        internal static IEnumerable<SynMessageBoxButton> GetButtons() { return SynMessageBoxButtons.OK; }
    }

    internal sealed class MessageBoxDisplay
    {
        internal static SynMessageBoxResult ShowMessage(string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            return SynMessageBox.Show(text, title, buttons, icon);
        }

        internal static SynMessageBoxResult ShowMessage(string text, string title, Window owner, SynMessageBoxIcons icon)
        {
            return SynMessageBox.Show(owner, text, title, SynMessageBoxButtons.OK, icon);
        }
    }

    internal sealed class OwnedMessageBoxDisplay
    {
        internal static SynMessageBoxResult ShowMessage(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            return SynMessageBox.Show(owner, text, title, buttons, icon);
        }
    }
}
