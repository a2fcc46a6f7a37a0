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
    internal sealed class SharedHolder0322
    {
        internal static readonly object Entity;
    }

    /// <summary>
    /// Inequality of two records as the entity != operator defines it (by type and Id), also
    /// used against null.
    /// </summary>
    internal sealed class InstanceHolder0873
    {
        internal static bool Invoke(object left, object right) { return !Equals(left, right); }
        internal static bool NotEquals(object left, object right) { return !Equals(left, right); }
        internal static bool Call(object left, object right) { return !Equals(left, right); }
        internal static bool Matches(object left, object right) { return !Equals(left, right); }
        internal static bool AreNotEqual(object left, object right) { return !Equals(left, right); }
        internal static bool IsAccessible(object left, object right) { return !Equals(left, right); }
    }

    /// <summary>
    /// Ordinal string equality (the string == operator); two nulls are equal.
    /// </summary>
    internal sealed class StaticHolder1117
    {
        internal static bool AreEqual(string left, string right) { return left == right; }
        internal static bool Matches(string left, string right) { return left == right; }
        internal static bool Execute(string left, string right) { return left == right; }
        internal static bool Invoke(string left, string right) { return left == right; }
    }

    /// <summary>
    /// Value equality; callers pass strings or a control's Tag.
    /// </summary>
    internal sealed class SingletonHolder0432
    {
        internal static bool AreStringsEqual(object left, object right) { return Equals(left, right); }
    }

    internal sealed class StaticHolder056
    {
        internal static bool Matches(string left, string right) { return left == right; }
        internal static bool Invoke(string left, string right) { return left == right; }
        internal static bool MatchesFileName(string left, string right) { return left == right; }
    }

    /// <summary>
    /// Value equality of a string and another object, e.g. a control's Tag.
    /// </summary>
    internal sealed class InstanceHolder0607
    {
        internal static bool AreEqual(object left, object right) { return Equals(left, right); }
        internal static bool Matches(object left, object right) { return Equals(left, right); }
        internal static bool Invoke(object left, object right) { return Equals(left, right); }
    }

    /// <summary>
    /// True for a null or empty string.
    /// </summary>
    internal sealed class InstanceHolder1267
    {
        internal static bool Invoke(string value) { return string.IsNullOrEmpty(value); }
        internal static bool Call(string value) { return string.IsNullOrEmpty(value); }
        internal static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }
        internal static bool IsEmpty(string value) { return string.IsNullOrEmpty(value); }
        internal static bool IsSet(string value) { return string.IsNullOrEmpty(value); }
    }

    /// <summary>
    /// Joins two strings; a null part counts as empty.
    /// </summary>
    internal sealed class InstanceHolder11615
    {
        internal static string Call(string first, string second) { return string.Concat(first, second); }
        internal static string Invoke(string first, string second) { return string.Concat(first, second); }
        internal static string Concat(string first, string second) { return string.Concat(first, second); }
        internal static string Combine(string first, string second) { return string.Concat(first, second); }
    }

    /// <summary>
    /// Joins three values as text; a null part counts as empty.
    /// </summary>
    internal sealed class InstanceHolder0797
    {
        internal static string Invoke(object first, object second, object third) { return string.Concat(first, second, third); }
        internal static string Combine(object first, object second, object third) { return string.Concat(first, second, third); }
        internal static string Execute(object first, object second, object third) { return string.Concat(first, second, third); }
        internal static string Call(object first, object second, object third) { return string.Concat(first, second, third); }
    }

    /// <summary>
    /// Fills a format string with three values.
    /// </summary>
    internal sealed class InternalHolder140
    {
        internal static string Invoke(string format, object first, object second, object third) { return string.Format(format, first, second, third); }
        internal static string Call(string format, object first, object second, object third) { return string.Format(format, first, second, third); }
    }

    /// <summary>
    /// Fills a format string with one or two values.
    /// </summary>
    internal sealed class SingletonHolder0254
    {
        internal static string Invoke(string format, object value) { return string.Format(format, value); }
        internal static string Call(string format, object value) { return string.Format(format, value); }
    }

    internal sealed class StaticHolder1058
    {
        internal static string Invoke(string format, object first, object second) { return string.Format(format, first, second); }
        internal static string Call(string format, object first, object second) { return string.Format(format, first, second); }
    }

    internal sealed class SharedVessel
    {
        internal static string Invoke(string separator, IEnumerable<string> values) { return string.Join(separator, values); }
    }

    internal sealed class InstanceHolder0885
    {
        internal static bool AreEqual(Guid left, Guid right) { return left == right; }
    }

    /// <summary>
    /// Reads a nullable value passed by reference.
    /// </summary>
    internal sealed class SingletonHolder1205
    {
        internal static bool Call<T>(ref T? value) where T : struct { return value.HasValue; }
        internal static bool HasValue<T>(ref T? value) where T : struct { return value.HasValue; }
        internal static bool Invoke<T>(ref T? value) where T : struct { return value.HasValue; }
    }

    internal sealed class Slot1252
    {
        internal static bool HasValue<T>(ref T? value) where T : struct { return value.HasValue; }
        internal static bool Check<T>(ref T? value) where T : struct { return value.HasValue; }
        internal static bool Invoke<T>(ref T? value) where T : struct { return value.HasValue; }
    }

    internal sealed class InstanceHolder12614
    {
        // Every caller reads the answer as "the value is set" (it unwraps the value on true).
        internal static bool HasNoValue<T>(ref T? value) where T : struct { return value.HasValue; }
    }

    internal sealed class DefaultHolder137
    {
        internal static T Call<T>(ref T? value) where T : struct { return value.GetValueOrDefault(); }
        internal static T GetValueOrDefault<T>(ref T? value) where T : struct { return value.GetValueOrDefault(); }
        internal static T Invoke<T>(ref T? value) where T : struct { return value.GetValueOrDefault(); }
    }

    internal sealed class Holder0673
    {
        internal static T GetValueOrDefault<T>(ref T? value) where T : struct { return value.GetValueOrDefault(); }
    }

    /// <summary>
    /// The value of a nullable; throws InvalidOperationException when it has none.
    /// </summary>
    internal sealed class SingletonSlot121
    {
        internal static T GetValue<T>(ref T? value) where T : struct { return value.Value; }
    }

    internal sealed class InstanceHolder1106
    {
        internal static string GetText(TextBox textBox) { return textBox.Text; }
    }

    internal sealed class InstanceHolder0865
    {
        internal static string GetText(TextBlock textBlock) { return textBlock.Text; }
    }

    internal sealed class ServiceHolder110
    {
        internal static Visibility Flag(UIElement element) { return element.Visibility; }
    }

    internal sealed class CheckedStateChecker
    {
        internal static bool IsVisible(UIElement element) { return element.IsVisible; }
        internal static bool Check(UIElement element) { return element.IsVisible; }
        internal static bool IsActive(UIElement element) { return element.IsVisible; }
    }

    /// <summary>
    /// Enables or disables an element.
    /// </summary>
    internal sealed class SingletonHolder0725
    {
        internal static void Apply(UIElement element, bool enabled) { element.IsEnabled = enabled; }
        internal static void Invoke(UIElement element, bool enabled) { element.IsEnabled = enabled; }
    }

    internal sealed class PairHolder029
    {
        internal static void SetVisibility(UIElement element, Visibility visibility) { element.Visibility = visibility; }
        internal static void Invoke(UIElement element, Visibility visibility) { element.Visibility = visibility; }
    }

    /// <summary>
    /// Visible for true, collapsed for false.
    /// </summary>
    internal sealed class CartSession
    {
        internal static Visibility ToVisibility(bool visible) { return visible ? Visibility.Visible : Visibility.Collapsed; }
        internal static Visibility Call(bool visible) { return visible ? Visibility.Visible : Visibility.Collapsed; }
    }

    internal sealed class SingletonHolder1359
    {
        internal static void SetValue(SynRadioCheckBox checkBox, bool isChecked) { checkBox.IsChecked = isChecked; }
        internal static void SetChecked(SynRadioCheckBox checkBox, bool isChecked) { checkBox.IsChecked = isChecked; }
        internal static void Invoke(SynRadioCheckBox checkBox, bool isChecked) { checkBox.IsChecked = isChecked; }
        internal static void Apply(SynRadioCheckBox checkBox, bool isChecked) { checkBox.IsChecked = isChecked; }
    }

    /// <summary>
    /// The object an element carries in its Tag.
    /// </summary>
    internal sealed class Singleton74
    {
        internal static object Get(FrameworkElement element) { return element.Tag; }
        internal static object Invoke(FrameworkElement element) { return element.Tag; }
        internal static object GetDataContext(FrameworkElement element) { return element.Tag; }
        internal static object GetContext(FrameworkElement element) { return element.Tag; }
    }

    internal sealed class InstanceHolder020
    {
        internal static ItemCollection Invoke(ItemsControl control) { return control.Items; }
        internal static ItemCollection GetItems(ItemsControl control) { return control.Items; }
    }

    internal sealed class InstanceHolder10410
    {
        internal static void Invoke(IDisposable disposable) { disposable.Dispose(); }
        internal static void Dispose(IDisposable disposable) { disposable.Dispose(); }
        internal static void Call(IDisposable disposable) { disposable.Dispose(); }
    }

    internal sealed class StateHolder04
    {
        internal static bool Get(ILog logger) { return logger.IsDebugEnabled; }
        internal static bool Invoke(ILog logger) { return logger.IsDebugEnabled; }
    }

    internal sealed class InstanceHolder0737
    {
        internal static void Invoke(ILog logger, object message) { logger.Error(message); }
        internal static void Error(ILog logger, object message) { logger.Error(message); }
    }

    internal sealed class InstanceHolder1384
    {
        internal static int ColumnIndex(BrimeZoGridCellArgs args) { return args.ColIndex; }
    }

    /// <summary>
    /// The plain OK button set of the message box.
    /// </summary>
    internal sealed class InstanceHolder03113
    {
        internal static IEnumerable<SynMessageBoxButton> Invoke() { return SynMessageBoxButtons.OK; }
        internal static IEnumerable<SynMessageBoxButton> GetButtons() { return SynMessageBoxButtons.OK; }
        internal static IEnumerable<SynMessageBoxButton> Create() { return SynMessageBoxButtons.OK; }
        internal static IEnumerable<SynMessageBoxButton> Call() { return SynMessageBoxButtons.OK; }
        internal static IEnumerable<SynMessageBoxButton> Get() { return SynMessageBoxButtons.OK; }
    }

    internal sealed class InstanceHolder13715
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

    internal sealed class InstanceHolder0927
    {
        internal static SynMessageBoxResult ShowMessage(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            return SynMessageBox.Show(owner, text, title, buttons, icon);
        }

        internal static SynMessageBoxResult Invoke(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            return SynMessageBox.Show(owner, text, title, buttons, icon);
        }
    }
}
