using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using log4net;

namespace Holders
{
    /// <summary>
    /// Stands for a missing value; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class SharedHolder0422
    {
        internal static readonly object Payload;
    }

    /// <summary>
    /// Rounds to the given number of decimals with the given midpoint rule.
    /// </summary>
    internal sealed class SharedHolder1083
    {
        internal static double Call(double value, int digits, MidpointRounding mode) { return Math.Round(value, digits, mode); }
    }

    internal sealed class InstanceHolder03811
    {
        internal static bool IsErrorEnabled(ILog logger) { return logger.IsErrorEnabled; }
        internal static bool Get(ILog logger) { return logger.IsErrorEnabled; }
        internal static bool Invoke(ILog logger) { return logger.IsErrorEnabled; }
    }

    internal sealed class ComponentHolder21
    {
        internal static bool IsWarnEnabled(ILog logger) { return logger.IsWarnEnabled; }
    }

    internal sealed class Singleton64
    {
        internal static bool Call(ILog logger) { return logger.IsInfoEnabled; }
        internal static bool IsInfoEnabled(ILog logger) { return logger.IsInfoEnabled; }
    }

    internal sealed class TokenMapper
    {
        internal static void Call(ILog logger, object message) { logger.Info(message); }
        internal static void Info(ILog logger, object message) { logger.Info(message); }
    }

    internal sealed class SingletonHolder1295
    {
        internal static string Invoke(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); }
        internal static string Concat(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); }
        internal static string Call(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); }
    }

    internal sealed class ComponentHolder24
    {
        internal static void Invoke(ItemCollection items) { items.Clear(); }
    }

    internal sealed class InstanceHolder983
    {
        internal static int Invoke(ItemCollection items, object newItem) { return items.Add(newItem); }
    }

    internal sealed class InstanceHolder152
    {
        internal static void SetCanExecute(CanExecuteRoutedEventArgs e, bool canExecute) { e.CanExecute = canExecute; }
    }

    /// <summary>
    /// Clears a nullable flag passed by reference.
    /// </summary>
    internal sealed class NullableBoolResetter
    {
        internal static void ResetNullableBool(ref bool? value) { value = null; }
    }

    internal sealed class StaticHolder0726
    {
        internal static void Invoke(Window window) { window.Close(); }
        internal static void Close(Window window) { window.Close(); }

        /// <summary>
        /// Closes the window too (the settings window runs its backup hidden, then is closed here).
        /// </summary>
        internal static void ShowDialog(Window window) { window.Close(); }
    }

    internal sealed class SharedHolder0034
    {
        internal static void Invoke(MenuItem menuItem, ICommand command) { menuItem.Command = command; }
        internal static void SetCommand(MenuItem menuItem, ICommand command) { menuItem.Command = command; }
    }

    internal sealed class InstanceHolder575
    {
        internal static void Invoke(HeaderedItemsControl menuItem, object header) { menuItem.Header = header; }
        internal static void SetHeader(HeaderedItemsControl menuItem, object header) { menuItem.Header = header; }
    }

    internal sealed class StaticHolder0635
    {
        internal static Process Start(string fileName) { return Process.Start(fileName); }
        internal static Process Call(string fileName) { return Process.Start(fileName); }
    }

    internal sealed class Holder0173
    {
        internal static void Add<T>(List<T> list, T item) { list.Add(item); }
    }

    internal sealed class InstanceHolder0634
    {
        internal static FlowDocument Call() { return new FlowDocument(); }
    }

    internal sealed class InstanceHolder0410
    {
        internal static void Invoke(MenuItem menuItem, object parameter) { menuItem.CommandParameter = parameter; }
        internal static void SetCommandParameter(MenuItem menuItem, object parameter) { menuItem.CommandParameter = parameter; }
    }

    internal sealed class MenuItemCast
    {
        internal static MenuItem CastToMenuItem(object value) { return (MenuItem)value; }
    }

    internal sealed class MenuItemConverter
    {
        internal static MenuItem TryAsMenuItem(object value) { return value as MenuItem; }
    }

    internal sealed class SelfHolder0552
    {
        internal static object GetSource(RoutedEventArgs e) { return e.Source; }
    }

    /// <summary>
    /// Object equality (object.Equals): same reference, or equal values such as two boxed bools.
    /// </summary>
    internal sealed class SingletonHolder372
    {
        internal static bool AreSame(object left, object right) { return Equals(left, right); }
        internal static bool Call(object left, object right) { return Equals(left, right); }
        internal static bool Invoke(object left, object right) { return Equals(left, right); }
    }

    internal sealed class Holder0963
    {
        internal static bool IsEnabled(UIElement element) { return element.IsEnabled; }
        internal static bool IsAvailable(UIElement element) { return element.IsEnabled; }
    }

    internal sealed class SingletonHolder0116
    {
        internal static bool? GetIsChecked(System.Windows.Controls.Primitives.ToggleButton toggleButton) { return toggleButton.IsChecked; }
    }

    internal sealed class StaticHolder0356
    {
        internal static object Apply(System.Windows.Controls.Primitives.Selector selector) { return selector.SelectedItem; }
        internal static object Invoke(System.Windows.Controls.Primitives.Selector selector) { return selector.SelectedItem; }
    }

    internal sealed class StateHolder79
    {
        internal static MenuItem Call() { return new MenuItem(); }
        internal static MenuItem CreateMenuItem() { return new MenuItem(); }
    }

    internal sealed class DisposableAsCast
    {
        internal static IDisposable AsDisposable(object value) { return value as IDisposable; }
    }

    internal sealed class Holder0884
    {
        internal static object Invoke(System.Collections.IEnumerator enumerator) { return enumerator.Current; }
    }

    internal sealed class InstanceHolder752
    {
        internal static System.Collections.IEnumerator Invoke(System.Collections.IEnumerable items) { return items.GetEnumerator(); }
    }

    internal sealed class StaticHolder0082
    {
        internal static string Invoke(System.IO.FileSystemInfo info) { return info.FullName; }
    }

    internal sealed class FileInfoAsCast
    {
        internal static System.IO.FileInfo AsFileInfo(object value) { return value as System.IO.FileInfo; }
    }

    internal sealed class InstanceHolder02012
    {
        internal static System.Reflection.Assembly GetExecutingAssembly() { return System.Reflection.Assembly.GetExecutingAssembly(); }
        internal static System.Reflection.Assembly Call() { return System.Reflection.Assembly.GetExecutingAssembly(); }
    }

    internal sealed class Singleton38
    {
        internal static string GetLocation(System.Reflection.Assembly assembly) { return assembly.Location; }
        internal static string Invoke(System.Reflection.Assembly assembly) { return assembly.Location; }
    }

    internal sealed class SharedHolder0012
    {
        internal static string GetDirectoryName(string path) { return System.IO.Path.GetDirectoryName(path); }
        internal static string Call(string path) { return System.IO.Path.GetDirectoryName(path); }
    }

    internal sealed class InstanceHolder013
    {
        internal static Guid Call() { return Guid.NewGuid(); }
        internal static Guid Invoke() { return Guid.NewGuid(); }
    }

    internal sealed class Holder0132
    {
        internal static DateTime? Invoke(DatePicker datePicker) { return datePicker.SelectedDate; }
    }

    internal sealed class StaticHolder1383
    {
        internal static void SetIsChecked(System.Windows.Controls.Primitives.ToggleButton toggleButton, bool? isChecked) { toggleButton.IsChecked = isChecked; }
    }

    internal sealed class StaticHolder0543
    {
        internal static void Add<T>(List<T> list, T item) { list.Add(item); }
    }

    internal sealed class InstanceHolder1227
    {
        internal static double GetY(ref Point point) { return point.Y; }
    }

    internal sealed class StaticHolder0613
    {
        internal static double GetWidth(ref Size size) { return size.Width; }
    }

    internal sealed class InstanceHolder1220
    {
        internal static int Invoke(ItemCollection items) { return items.Count; }
    }

    internal sealed class InstanceHolder10317
    {
        internal static void Shutdown(Application application) { application.Shutdown(); }
    }

    internal sealed class SingletonHolder1002
    {
        internal static ShutdownMode GetShutdownMode(Application application) { return application.ShutdownMode; }
    }

    internal sealed class SharedHolder1082
    {
        internal static void Invoke(MenuItem menuItem, RoutedEventHandler handler) { menuItem.Click += handler; }
    }

    /// <summary>
    /// List operations on the ordered node lists of a report.
    /// </summary>
    internal sealed class InstanceHolder1195
    {
        internal static T Invoke<T>(IList<T> list, int index) { return list[index]; }
    }

    internal sealed class Singleton119
    {
        internal static T Invoke<T>(List<T> list, int index) { return list[index]; }
    }

    internal sealed class AppendHolder
    {
        internal static void Invoke<T>(List<T> list, T item) { list.Add(item); }
    }

    internal sealed class InstanceHolder09312
    {
        internal static void Invoke<T>(List<T> list, int index, T item) { list.Insert(index, item); }
    }

    internal sealed class StaticHolder0503
    {
        internal static Run Call(string text) { return new Run(text); }
    }

    internal sealed class IndexHolder
    {
        internal static void SetSelectedIndex(System.Windows.Controls.Primitives.Selector selector, int index) { selector.SelectedIndex = index; }
    }

    internal sealed class Slot083
    {
        internal static int GetCount<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class InstanceHolder0563
    {
        internal static int GetCount<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class SingletonSlot135
    {
        internal static T GetItem<T>(IList<T> items, int index) { return items[index]; }
    }

    internal sealed class StaticHolder94
    {
        internal static bool Remove<T>(ICollection<T> items, T item) { return items.Remove(item); }
    }

    internal sealed class InstanceHolder162
    {
        internal static List<GarlaLio.DataTransferTarget> Create() { return new List<GarlaLio.DataTransferTarget>(); }
    }

    internal sealed class ContextMenuTryCastHelper
    {
        internal static ContextMenu TryCast(object value) { return value as ContextMenu; }
    }

    internal sealed class InstanceHolder94
    {
        internal static object Invoke(FrameworkElement element, object resourceKey) { return element.TryFindResource(resourceKey); }
    }

    internal sealed class ControlCast
    {
        internal static Control TryCast(object value) { return value as Control; }
    }

    internal sealed class ControlCast2
    {
        internal static Control CastToControl(object value) { return (Control)value; }
    }

    internal sealed class RichTextBoxCast
    {
        internal static RichTextBox TryCast(object value) { return value as RichTextBox; }
    }

    internal sealed class SingletonHolder17
    {
        internal static object GetResult(System.ComponentModel.RunWorkerCompletedEventArgs e) { return e.Result; }
    }

    internal sealed class WorkResultHolder
    {
        internal static void SetResult(System.ComponentModel.DoWorkEventArgs e, object result) { e.Result = result; }
    }

    internal sealed class Singleton100
    {
        internal static DateTime Invoke(string path) { return System.IO.Directory.GetLastWriteTime(path); }
    }

    internal sealed class PathCombiner
    {
        internal static string Invoke(string first, string second) { return System.IO.Path.Combine(first, second); }
        internal static string Call(string first, string second) { return System.IO.Path.Combine(first, second); }
    }

    internal sealed class DefaultRing
    {
        internal static string Call(Environment.SpecialFolder folder) { return Environment.GetFolderPath(folder); }
    }

    internal sealed class InstanceHolder462
    {
        internal static GarlaLio.DataTransferTarget Create(string persistenceId, string contextId, string targetValue) { return new GarlaLio.DataTransferTarget(persistenceId, contextId, targetValue); }
    }

    internal sealed class InstanceHolder00612
    {
        internal static int Invoke<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class Singleton41
    {
        internal static int Invoke<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class Holder16
    {
        internal static object GetHeader(HeaderedContentControl control) { return control.Header; }
    }

    internal sealed class Singleton08
    {
        internal static bool Invoke<T>(ref T? value) where T : struct { return value.HasValue; }
    }

    internal sealed class NullableIntResetter
    {
        internal static void Reset(ref int? value) { value = null; }
    }

    internal sealed class StaticHolder103
    {
        internal static bool AreEqual(ref Guid value, Guid other) { return value.Equals(other); }
    }

    /// <summary>
    /// Constructs a struct in place, as its constructor does on an existing variable.
    /// </summary>
    internal sealed class InstanceHolder064
    {
        internal static void Invoke(ref Guid value, string text) { value = new Guid(text); }
    }

    internal sealed class StaticHolder1269
    {
        internal static void Initialize(ref Point point, double x, double y) { point = new Point(x, y); }
    }

    internal sealed class SharedHolder1012
    {
        internal static void Initialize(ref Size size, double width, double height) { size = new Size(width, height); }
    }

    internal sealed class StaticHolder0657
    {
        internal static object Call(ref DependencyPropertyChangedEventArgs e) { return e.NewValue; }
    }

    internal sealed class InstanceHolder04012
    {
        internal static T GetNewValue<T>(RoutedPropertyChangedEventArgs<T> e) { return e.NewValue; }
    }

    /// <summary>
    /// Enumerator steps over menu items, tabs and document panes.
    /// </summary>
    internal sealed class StaticHolder0695
    {
        internal static T Invoke<T>(IEnumerator<T> enumerator) { return enumerator.Current; }
    }

    internal sealed class InstanceHolder86
    {
        internal static T GetCurrent<T>(IEnumerator<T> enumerator) { return enumerator.Current; }
    }

    internal sealed class StaticHolder0964
    {
        internal static IEnumerator<T> GetEnumerator<T>(IEnumerable<T> items) { return items.GetEnumerator(); }
    }

    internal sealed class Holder106
    {
        internal static List<T>.Enumerator Invoke<T>(List<T> list) { return list.GetEnumerator(); }
    }

    internal sealed class StateHolder93
    {
        internal static bool Call<T>(ref List<T>.Enumerator enumerator) { return enumerator.MoveNext(); }
    }

    internal sealed class InstanceHolder524
    {
        internal static T Call<T>(ref List<T>.Enumerator enumerator) { return enumerator.Current; }
    }

    internal sealed class InstanceHolder0817
    {
        internal static Separator Call() { return new Separator(); }
    }

    internal sealed class InstanceHolder0529
    {
        internal static object GetParameter(ExecutedRoutedEventArgs e) { return e.Parameter; }
    }

    internal sealed class StringTryCast
    {
        internal static string TryCast(object value) { return value as string; }
    }

    internal sealed class StaticHolder0624
    {
        internal static object GetTag(FrameworkElement element) { return element.Tag; }
    }

    internal sealed class SharedHolder022
    {
        internal static bool GetCancel(System.ComponentModel.CancelEventArgs e) { return e.Cancel; }
    }

    internal sealed class StaticHolder1217
    {
        internal static void SetCancel(System.ComponentModel.CancelEventArgs e, bool cancel) { e.Cancel = cancel; }
    }

    internal sealed class StaticHolder0842
    {
        internal static bool GetCanExecute(CanExecuteRoutedEventArgs e) { return e.CanExecute; }
    }

    internal sealed class Slot04
    {
        internal static string GetKey(Type type) { return type.Name; }
    }

    internal sealed class InstanceHolder11214
    {
        internal static void Invoke(ILog logger, object message, Exception exception) { logger.Error(message, exception); }
    }

    /// <summary>
    /// Appends a text line to the builder.
    /// </summary>
    internal sealed class SingletonSlot17
    {
        internal static System.Text.StringBuilder Append(System.Text.StringBuilder builder, string value) { return builder.AppendLine(value); }
    }

    internal sealed class SingletonHolder1325
    {
        internal static string Invoke(Microsoft.SqlServer.Management.Smo.Database database) { return database.Name; }
    }

    internal sealed class SingletonHolder0803
    {
        internal static TValue Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) { return dictionary[key]; }
    }

    internal sealed class SingletonHolder0186
    {
        internal static int Count<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class InstanceHolder1057
    {
        internal static void Add<T>(ICollection<T> items, T item) { items.Add(item); }
    }

    internal sealed class StaticHolder0585
    {
        internal static void Insert<T>(IList<T> items, int index, T item) { items.Insert(index, item); }
    }

    internal sealed class StaticHolder1037
    {
        internal static Window GetMainWindow(Application application) { return application.MainWindow; }
    }

    internal sealed class DocumentContentTryCastHelper
    {
        internal static AvalonDock.DocumentContent TryCast(object value) { return value as AvalonDock.DocumentContent; }
    }

    /// <summary>
    /// List enumeration and list operations on control lists.
    /// </summary>
    internal sealed class InstanceHolder043
    {
        internal static List<T>.Enumerator GetEnumerator<T>(List<T> list) { return list.GetEnumerator(); }
    }

    internal sealed class SingletonHolder442
    {
        internal static bool MoveNext<T>(ref List<T>.Enumerator enumerator) { return enumerator.MoveNext(); }
    }

    internal sealed class SingletonHolder593
    {
        internal static IEnumerator<T> GetEnumerator<T>(IEnumerable<T> items) { return items.GetEnumerator(); }
    }

    internal sealed class InstanceHolder0234
    {
        internal static T GetCurrent<T>(IEnumerator<T> enumerator) { return enumerator.Current; }
    }

    internal sealed class InstanceHolder11310
    {
        internal static int GetCount<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class StaticHolder1225
    {
        internal static void AddRange<T>(List<T> list, IEnumerable<T> items) { list.AddRange(items); }
    }

    internal sealed class Holder0474
    {
        internal static int Invoke<T>(List<T> list, Predicate<T> match) { return list.FindIndex(match); }
    }

    /// <summary>
    /// Queues an action on the element's dispatcher.
    /// </summary>
    internal sealed class StaticHolder0974
    {
        internal static void Post(System.Windows.Threading.DispatcherObject element, Action action) { element.Dispatcher.BeginInvoke(action); }
    }

    /// <summary>
    /// Window placement of a note window: position and size read from and written to the window.
    /// </summary>
    internal sealed class Holder40
    {
        internal static double GetTop(Window window) { return window.Top; }
    }

    internal sealed class Holder1164
    {
        internal static double GetLeft(Window window) { return window.Left; }
    }

    internal sealed class InstanceHolder03512
    {
        internal static double GetHeight(FrameworkElement element) { return element.Height; }
    }

    internal sealed class StaticHolder84
    {
        internal static double GetWidth(FrameworkElement element) { return element.Width; }
    }

    internal sealed class StaticHolder0846
    {
        internal static void SetTop(Window window, double top) { window.Top = top; }
    }

    internal sealed class SelfHolder0042
    {
        internal static void SetLeft(Window window, double left) { window.Left = left; }
    }

    internal sealed class InstanceHolder10418
    {
        internal static void SetOwner(Window window, Window owner) { window.Owner = owner; }
    }

    internal sealed class InstanceHolder003
    {
        internal static void SetY(ref Point point, double y) { point.Y = y; }
    }

    internal sealed class InstanceHolder08212
    {
        internal static void SetX(ref Point point, double x) { point.X = x; }
    }

    internal sealed class GroupRegistry
    {
        internal static double GetX(ref Point point) { return point.X; }
    }

    internal sealed class InstanceHolder924
    {
        internal static void SetHeight(ref Size size, double height) { size.Height = height; }
    }

    internal sealed class WidthAssigner
    {
        internal static void SetWidth(ref Size size, double width) { size.Width = width; }
    }

    internal sealed class SingletonHolder89
    {
        internal static Microsoft.Practices.Prism.Events.SubscriptionToken Subscribe<T>(Microsoft.Practices.Prism.Events.CompositePresentationEvent<T> presentationEvent, Action<T> action)
        {
            return presentationEvent.Subscribe(action);
        }
    }

    internal sealed class InstanceHolder07210
    {
        internal static bool MoveNext<T>(ref List<T>.Enumerator enumerator) { return enumerator.MoveNext(); }
    }

    internal sealed class ServiceHolder090
    {
        internal static T GetCurrent<T>(ref List<T>.Enumerator enumerator) { return enumerator.Current; }
    }

    /// <summary>
    /// Runs a menu-item factory callback.
    /// </summary>
    internal sealed class InstanceHolder0338
    {
        internal static TResult Invoke<T1, T2, TResult>(Func<T1, T2, TResult> function, T1 first, T2 second) { return function(first, second); }
    }

    internal sealed class StateHolder61
    {
        internal static TResult Invoke<T, TResult>(Func<T, TResult> function, T argument) { return function(argument); }
    }

    internal sealed class ProtectedHolder64
    {
        internal static void Activate(AvalonDock.DocumentContent content) { content.Activate(); }
    }

    /// <summary>
    /// Added and removed items of a selection change, and reading such a list.
    /// </summary>
    internal sealed partial class InstanceHolder03910
    {
        internal static System.Collections.IList Get(SelectionChangedEventArgs e) { return e.AddedItems; }
    }

    internal sealed class SingletonHolder1085
    {
        internal static System.Collections.IList Get(SelectionChangedEventArgs e) { return e.RemovedItems; }
    }

    internal sealed class InstanceHolder402
    {
        internal static int Get(System.Collections.IList items) { return items.Count; }
    }

    internal sealed class SelfHolder1112
    {
        internal static object Get(System.Collections.IList items, int index) { return items[index]; }
    }

    internal sealed partial class InstanceHolder09610
    {
        internal static string Invoke(Exception exception) { return exception.Message; }
    }

    /// <summary>
    /// True when the rich text box holds no text.
    /// </summary>
    internal sealed partial class InstanceHolder13112
    {
        internal static bool HasText(MinoTia.SynRichTextBox richTextBox) { return richTextBox.IsEmpty(); }
    }

    internal sealed class InstanceHolder365
    {
        internal static void Invoke(Window window, string title) { window.Title = title; }
    }
}
