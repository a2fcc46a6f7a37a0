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
    internal sealed class NullValue
    {
        internal static readonly object Value;
    }

    /// <summary>
    /// Rounds to the given number of decimals with the given midpoint rule.
    /// </summary>
    internal sealed class MidpointRounder
    {
        /// <summary>
        /// With 0 digits, 2.5 gives 2 under ToEven and 3 under AwayFromZero. 2.675 rounded to 2
        /// digits gives 2.67 even with AwayFromZero, because the double stored for it lies just
        /// below 2.675.
        /// </summary>
        internal static double Round(double value, int digits, MidpointRounding mode) { return Math.Round(value, digits, mode); }
    }

    internal sealed class LogErrorLevel
    {
        /// <summary>
        /// These checks let a caller skip building a costly message when the level is turned off.
        /// </summary>
        internal static bool IsErrorEnabled(ILog logger) { return logger.IsErrorEnabled; }
    }

    internal sealed class LogWarnLevel
    {
        internal static bool IsWarnEnabled(ILog logger) { return logger.IsWarnEnabled; }
    }

    internal sealed class LogInfoLevel
    {
        internal static bool IsInfoEnabled(ILog logger) { return logger.IsInfoEnabled; }
    }

    internal sealed class LogInfoWriter
    {
        internal static void Info(ILog logger, object message) { logger.Info(message); }
    }

    internal sealed class FourStringConcat
    {
        /// <summary>
        /// Null parts count as empty strings.
        /// </summary>
        internal static string Concat(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); }
    }

    internal sealed class ItemsClearer
    {
        /// <summary>
        /// This throws InvalidOperationException while the control's ItemsSource is set, and so
        /// does Add below.
        /// </summary>
        internal static void Clear(ItemCollection items) { items.Clear(); }
    }

    internal sealed class ItemsAdder
    {
        internal static int Add(ItemCollection items, object newItem) { return items.Add(newItem); }
    }

    internal sealed class CanExecuteSetter
    {
        /// <summary>
        /// CanExecute starts as false, so a handler that never sets it leaves the command disabled.
        /// </summary>
        internal static void SetCanExecute(CanExecuteRoutedEventArgs e, bool canExecute) { e.CanExecute = canExecute; }
    }

    /// <summary>
    /// Clears a nullable flag passed by reference.
    /// </summary>
    internal sealed class NullableBoolResetter
    {
        internal static void ResetNullableBool(ref bool? value) { value = null; }
    }

    /// <summary>
    /// Closes the window (the settings window also runs its backup hidden, then is closed here).
    /// </summary>
    internal sealed class WindowCloser
    {
        /// <summary>
        /// Close raises Closing, which may cancel it. Calling Close while the window is already
        /// closing throws InvalidOperationException.
        /// </summary>
        internal static void Close(Window window) { window.Close(); }
    }

    internal sealed class MenuItemCommandSetter
    {
        /// <summary>
        /// Once a command is set, the item's IsEnabled follows the command's CanExecute.
        /// </summary>
        internal static void SetCommand(MenuItem menuItem, ICommand command) { menuItem.Command = command; }
    }

    internal sealed class HeaderSetter
    {
        internal static void SetHeader(HeaderedItemsControl menuItem, object header) { menuItem.Header = header; }
    }

    internal sealed class ProcessStarter
    {
        /// <summary>
        /// A document path opens in the program associated with its file type. The result can be
        /// null when no new process was started.
        /// </summary>
        internal static Process Start(string fileName) { return Process.Start(fileName); }
    }

    internal sealed class ListAdder
    {
        internal static void Add<T>(List<T> list, T item) { list.Add(item); }
    }

    internal sealed class FlowDocumentFactory
    {
        internal static FlowDocument Create() { return new FlowDocument(); }
    }

    internal sealed class MenuItemCommandParameterSetter
    {
        internal static void SetCommandParameter(MenuItem menuItem, object parameter) { menuItem.CommandParameter = parameter; }
    }

    internal sealed class MenuItemCast
    {
        /// <summary>
        /// Any other type throws InvalidCastException here, whereas MenuItemConverter returns null.
        /// </summary>
        internal static MenuItem CastToMenuItem(object value) { return (MenuItem)value; }
    }

    internal sealed class MenuItemConverter
    {
        internal static MenuItem TryAsMenuItem(object value) { return value as MenuItem; }
    }

    internal sealed class RoutedEventSource
    {
        /// <summary>
        /// Source is the element that raised or last re-raised the event, which can differ from
        /// OriginalSource.
        /// </summary>
        internal static object GetSource(RoutedEventArgs e) { return e.Source; }
    }

    internal sealed class ElementEnabledReader
    {
        internal static bool IsEnabled(UIElement element) { return element.IsEnabled; }
    }

    internal sealed class ToggleButtonCheckedReader
    {
        /// <summary>
        /// A null result means the button is in the indeterminate state.
        /// </summary>
        internal static bool? GetIsChecked(System.Windows.Controls.Primitives.ToggleButton toggleButton) { return toggleButton.IsChecked; }
    }

    internal sealed class SelectedItemReader
    {
        /// <summary>
        /// This is null when nothing is selected.
        /// </summary>
        internal static object GetSelectedItem(System.Windows.Controls.Primitives.Selector selector) { return selector.SelectedItem; }
    }

    internal sealed class MenuItemCreator
    {
        internal static MenuItem CreateMenuItem() { return new MenuItem(); }
    }

    internal sealed class DisposableAsCast
    {
        internal static IDisposable AsDisposable(object value) { return value as IDisposable; }
    }

    internal sealed class UntypedEnumeratorReader
    {
        internal static object GetCurrent(System.Collections.IEnumerator enumerator) { return enumerator.Current; }
    }

    internal sealed class UntypedEnumerableReader
    {
        internal static System.Collections.IEnumerator GetEnumerator(System.Collections.IEnumerable items) { return items.GetEnumerator(); }
    }

    internal sealed class FileSystemInfoFullName
    {
        internal static string GetFullName(System.IO.FileSystemInfo info) { return info.FullName; }
    }

    internal sealed class FileInfoAsCast
    {
        internal static System.IO.FileInfo AsFileInfo(object value) { return value as System.IO.FileInfo; }
    }

    internal sealed class AssemblyLocationReader
    {
        internal static string GetLocation(System.Reflection.Assembly assembly) { return assembly.Location; }
    }

    internal sealed class DatePickerSelectedDateReader
    {
        /// <summary>
        /// This is null while no date is chosen.
        /// </summary>
        internal static DateTime? GetSelectedDate(DatePicker datePicker) { return datePicker.SelectedDate; }
    }

    internal sealed class ToggleButtonCheckedSetter
    {
        internal static void SetIsChecked(System.Windows.Controls.Primitives.ToggleButton toggleButton, bool? isChecked) { toggleButton.IsChecked = isChecked; }
    }

    internal sealed class PointYReader
    {
        internal static double GetY(ref Point point) { return point.Y; }
    }

    internal sealed class SizeWidthReader
    {
        internal static double GetWidth(ref Size size) { return size.Width; }
    }

    internal sealed class ItemCollectionCounter
    {
        internal static int GetCount(ItemCollection items) { return items.Count; }
    }

    internal sealed class ApplicationShutdown
    {
        /// <summary>
        /// Shutdown closes every window and ends the application whatever the ShutdownMode,
        /// including OnExplicitShutdown.
        /// </summary>
        internal static void Shutdown(Application application) { application.Shutdown(); }
    }

    internal sealed class ShutdownModeReader
    {
        internal static ShutdownMode GetShutdownMode(Application application) { return application.ShutdownMode; }
    }

    internal sealed class MenuItemClickSubscriber
    {
        /// <summary>
        /// Each call adds one more handler, so subscribing twice runs the handler twice per click.
        /// </summary>
        internal static void AddClickHandler(MenuItem menuItem, RoutedEventHandler handler) { menuItem.Click += handler; }
    }

    /// <summary>
    /// List operations on the ordered node lists of a report.
    /// </summary>
    internal sealed class IndexedItemReader
    {
        internal static T GetItem<T>(IList<T> list, int index) { return list[index]; }
    }

    internal sealed class ListItemReader
    {
        internal static T GetItem<T>(List<T> list, int index) { return list[index]; }
    }

    internal sealed class ListInserter
    {
        /// <summary>
        /// index may equal Count, which appends. Items at and after index move up by one.
        /// </summary>
        internal static void Insert<T>(List<T> list, int index, T item) { list.Insert(index, item); }
    }

    internal sealed class SelectedIndexSetter
    {
        /// <summary>
        /// Setting -1 clears the selection.
        /// </summary>
        internal static void SetSelectedIndex(System.Windows.Controls.Primitives.Selector selector, int index) { selector.SelectedIndex = index; }
    }

    internal sealed class CollectionCounter
    {
        internal static int GetCount<T>(ICollection<T> items) { return items.Count; }
    }

    internal sealed class CollectionRemover
    {
        /// <summary>
        /// This removes only the first match and returns false when there is none.
        /// </summary>
        internal static bool Remove<T>(ICollection<T> items, T item) { return items.Remove(item); }
    }

    internal sealed class DataTransferTargetListFactory
    {
        internal static List<GarlaLio.DataTransferTarget> Create() { return new List<GarlaLio.DataTransferTarget>(); }
    }

    internal sealed class ContextMenuTryCastHelper
    {
        internal static ContextMenu TryCast(object value) { return value as ContextMenu; }
    }

    internal sealed class ResourceFinder
    {
        /// <summary>
        /// The lookup walks up the element tree, then the application resources. It returns null
        /// instead of throwing when the key is not found.
        /// </summary>
        internal static object TryFindResource(FrameworkElement element, object resourceKey) { return element.TryFindResource(resourceKey); }
    }

    internal sealed class ControlCast
    {
        internal static Control TryCast(object value) { return value as Control; }
    }

    internal sealed class ControlExplicitCast
    {
        internal static Control CastToControl(object value) { return (Control)value; }
    }

    internal sealed class RichTextBoxCast
    {
        internal static RichTextBox TryCast(object value) { return value as RichTextBox; }
    }

    internal sealed class WorkerResultReader
    {
        /// <summary>
        /// Reading Result throws when the work threw or was cancelled, so check Error and Cancelled
        /// first.
        /// </summary>
        internal static object GetResult(System.ComponentModel.RunWorkerCompletedEventArgs e) { return e.Result; }
    }

    internal sealed class WorkResultSetter
    {
        /// <summary>
        /// A value set in DoWork reaches RunWorkerCompleted as its Result.
        /// </summary>
        internal static void SetResult(System.ComponentModel.DoWorkEventArgs e, object result) { e.Result = result; }
    }

    internal sealed class DataTransferTargetFactory
    {
        internal static GarlaLio.DataTransferTarget Create(string persistenceId, string contextId, string targetValue) { return new GarlaLio.DataTransferTarget(persistenceId, contextId, targetValue); }
    }

    internal sealed class HeaderReader
    {
        internal static object GetHeader(HeaderedContentControl control) { return control.Header; }
    }

    internal sealed class NullableHasValue
    {
        internal static bool HasValue<T>(ref T? value) where T : struct { return value.HasValue; }
    }

    internal sealed class NullableIntResetter
    {
        internal static void Reset(ref int? value) { value = null; }
    }

    /// <summary>
    /// Constructs a struct in place, as its constructor does on an existing variable.
    /// </summary>
    internal sealed class GuidInitializer
    {
        /// <summary>
        /// An unparsable text throws FormatException, and a null text throws ArgumentNullException.
        /// </summary>
        internal static void Initialize(ref Guid value, string text) { value = new Guid(text); }
    }

    internal sealed class PointInitializer
    {
        internal static void Initialize(ref Point point, double x, double y) { point = new Point(x, y); }
    }

    internal sealed class SizeInitializer
    {
        /// <summary>
        /// A negative width or height throws ArgumentException, and so do the setters below.
        /// </summary>
        internal static void Initialize(ref Size size, double width, double height) { size = new Size(width, height); }
    }

    internal sealed class DependencyPropertyNewValue
    {
        /// <summary>
        /// NewValue is untyped, and it is null when the property was cleared.
        /// </summary>
        internal static object GetNewValue(ref DependencyPropertyChangedEventArgs e) { return e.NewValue; }
    }

    internal sealed class RoutedPropertyNewValue
    {
        internal static T GetNewValue<T>(RoutedPropertyChangedEventArgs<T> e) { return e.NewValue; }
    }

    /// <summary>
    /// Enumerator steps over menu items, tabs and document panes.
    /// </summary>
    internal sealed class EnumeratorReader
    {
        /// <summary>
        /// Current has no defined value before the first MoveNext that returns true.
        /// </summary>
        internal static T GetCurrent<T>(IEnumerator<T> enumerator) { return enumerator.Current; }
    }

    internal sealed class EnumerableReader
    {
        internal static IEnumerator<T> GetEnumerator<T>(IEnumerable<T> items) { return items.GetEnumerator(); }
    }

    internal sealed class ListEnumeratorFactory
    {
        internal static List<T>.Enumerator GetEnumerator<T>(List<T> list) { return list.GetEnumerator(); }
    }

    internal sealed class ListEnumeratorStepper
    {
        /// <summary>
        /// List&lt;T&gt;.Enumerator is a mutable struct. Without ref, MoveNext would advance a copy
        /// and the caller's enumerator would stay where it was. Changing the list during the walk
        /// throws on the next MoveNext.
        /// </summary>
        internal static bool MoveNext<T>(ref List<T>.Enumerator enumerator) { return enumerator.MoveNext(); }
    }

    internal sealed class ListEnumeratorCurrent
    {
        /// <summary>
        /// ref is needed here for the same reason as in the stepper above, so that the caller's own
        /// enumerator is read.
        /// </summary>
        internal static T GetCurrent<T>(ref List<T>.Enumerator enumerator) { return enumerator.Current; }
    }

    internal sealed class SeparatorFactory
    {
        internal static Separator Create() { return new Separator(); }
    }

    internal sealed class ExecutedParameterReader
    {
        internal static object GetParameter(ExecutedRoutedEventArgs e) { return e.Parameter; }
    }

    internal sealed class StringTryCast
    {
        internal static string TryCast(object value) { return value as string; }
    }

    internal sealed class TagReader
    {
        internal static object GetTag(FrameworkElement element) { return element.Tag; }
    }

    internal sealed class CancelReader
    {
        internal static bool GetCancel(System.ComponentModel.CancelEventArgs e) { return e.Cancel; }
    }

    internal sealed class CancelSetter
    {
        /// <summary>
        /// Setting true in a Closing handler keeps the window open.
        /// </summary>
        internal static void SetCancel(System.ComponentModel.CancelEventArgs e, bool cancel) { e.Cancel = cancel; }
    }

    internal sealed class CanExecuteReader
    {
        internal static bool GetCanExecute(CanExecuteRoutedEventArgs e) { return e.CanExecute; }
    }

    internal sealed class TypeNameReader
    {
        internal static string GetName(Type type) { return type.Name; }
    }

    internal sealed class LogErrorWriter
    {
        /// <summary>
        /// The exception's type and stack trace are logged with the message.
        /// </summary>
        internal static void Error(ILog logger, object message, Exception exception) { logger.Error(message, exception); }
    }

    /// <summary>
    /// Appends a text line to the builder.
    /// </summary>
    internal sealed class LineAppender
    {
        /// <summary>
        /// AppendLine adds Environment.NewLine after the value.
        /// </summary>
        internal static System.Text.StringBuilder AppendLine(System.Text.StringBuilder builder, string value) { return builder.AppendLine(value); }
    }

    internal sealed class DatabaseNameReader
    {
        internal static string GetName(Microsoft.SqlServer.Management.Smo.Database database) { return database.Name; }
    }

    internal sealed class CollectionAdder
    {
        internal static void Add<T>(ICollection<T> items, T item) { items.Add(item); }
    }

    internal sealed class IndexedItemInserter
    {
        internal static void Insert<T>(IList<T> items, int index, T item) { items.Insert(index, item); }
    }

    internal sealed class MainWindowReader
    {
        internal static Window GetMainWindow(Application application) { return application.MainWindow; }
    }

    internal sealed class DocumentContentTryCastHelper
    {
        internal static AvalonDock.DocumentContent TryCast(object value) { return value as AvalonDock.DocumentContent; }
    }

    internal sealed class ListRangeAdder
    {
        internal static void AddRange<T>(List<T> list, IEnumerable<T> items) { list.AddRange(items); }
    }

    internal sealed class ListIndexFinder
    {
        /// <summary>
        /// This returns -1 when no item matches.
        /// </summary>
        internal static int FindIndex<T>(List<T> list, Predicate<T> match) { return list.FindIndex(match); }
    }

    /// <summary>
    /// Queues an action on the element's dispatcher.
    /// </summary>
    internal sealed class DispatcherPoster
    {
        /// <summary>
        /// This returns at once. The action runs later on the element's UI thread, after the
        /// current handler has finished, and anything it throws surfaces there, not to the caller.
        /// </summary>
        internal static void Post(System.Windows.Threading.DispatcherObject element, Action action) { element.Dispatcher.BeginInvoke(action); }
    }

    /// <summary>
    /// Window placement of a note window: position and size read from and written to the window.
    /// </summary>
    internal sealed class WindowTopReader
    {
        /// <summary>
        /// Top and Left read NaN until the window has been positioned.
        /// </summary>
        internal static double GetTop(Window window) { return window.Top; }
    }

    internal sealed class WindowLeftReader
    {
        internal static double GetLeft(Window window) { return window.Left; }
    }

    internal sealed class ElementHeightReader
    {
        /// <summary>
        /// Height and Width read NaN when they are sized automatically. ActualHeight and
        /// ActualWidth hold the rendered size.
        /// </summary>
        internal static double GetHeight(FrameworkElement element) { return element.Height; }
    }

    internal sealed class ElementWidthReader
    {
        internal static double GetWidth(FrameworkElement element) { return element.Width; }
    }

    internal sealed class WindowTopSetter
    {
        internal static void SetTop(Window window, double top) { window.Top = top; }
    }

    internal sealed class WindowLeftSetter
    {
        internal static void SetLeft(Window window, double left) { window.Left = left; }
    }

    internal sealed class WindowOwnerSetter
    {
        /// <summary>
        /// The owner must already have been shown. An owned window stays above its owner and closes
        /// with it.
        /// </summary>
        internal static void SetOwner(Window window, Window owner) { window.Owner = owner; }
    }

    internal sealed class PointYSetter
    {
        /// <summary>
        /// Point is a struct, so only a ref parameter changes the caller's variable. The Size
        /// setters below depend on ref for the same reason.
        /// </summary>
        internal static void SetY(ref Point point, double y) { point.Y = y; }
    }

    internal sealed class PointXSetter
    {
        internal static void SetX(ref Point point, double x) { point.X = x; }
    }

    internal sealed class PointXReader
    {
        internal static double GetX(ref Point point) { return point.X; }
    }

    internal sealed class SizeHeightSetter
    {
        internal static void SetHeight(ref Size size, double height) { size.Height = height; }
    }

    internal sealed class WidthAssigner
    {
        internal static void SetWidth(ref Size size, double width) { size.Width = width; }
    }

    internal sealed class EventSubscriber
    {
        internal static Microsoft.Practices.Prism.Events.SubscriptionToken Subscribe<T>(Microsoft.Practices.Prism.Events.CompositePresentationEvent<T> presentationEvent, Action<T> action)
        {
            // Prism's plain Subscribe holds the action weakly and runs it on the publisher's
            // thread. Keep the token in order to unsubscribe.
            return presentationEvent.Subscribe(action);
        }
    }

    /// <summary>
    /// Runs a menu-item factory callback.
    /// </summary>
    internal sealed class BinaryFuncInvoker
    {
        internal static TResult Invoke<T1, T2, TResult>(Func<T1, T2, TResult> function, T1 first, T2 second) { return function(first, second); }
    }

    internal sealed class UnaryFuncInvoker
    {
        internal static TResult Invoke<T, TResult>(Func<T, TResult> function, T argument) { return function(argument); }
    }

    internal sealed class DocumentActivator
    {
        internal static void Activate(AvalonDock.DocumentContent content) { content.Activate(); }
    }

    /// <summary>
    /// Added and removed items of a selection change, and reading such a list.
    /// </summary>
    internal sealed partial class AddedItemsReader
    {
        /// <summary>
        /// On a plain deselection AddedItems is empty, and on a first selection RemovedItems is
        /// empty.
        /// </summary>
        internal static System.Collections.IList GetAddedItems(SelectionChangedEventArgs e) { return e.AddedItems; }
    }

    internal sealed class RemovedItemsReader
    {
        internal static System.Collections.IList GetRemovedItems(SelectionChangedEventArgs e) { return e.RemovedItems; }
    }

    internal sealed class UntypedListCounter
    {
        internal static int GetCount(System.Collections.IList items) { return items.Count; }
    }

    internal sealed class UntypedListItemReader
    {
        internal static object GetItem(System.Collections.IList items, int index) { return items[index]; }
    }

    internal sealed partial class ExceptionMessageReader
    {
        internal static string GetMessage(Exception exception) { return exception.Message; }
    }

    /// <summary>
    /// True when the rich text box holds no text.
    /// </summary>
    internal sealed partial class RichTextEmptyCheck
    {
        internal static bool IsEmpty(MinoTia.SynRichTextBox richTextBox) { return richTextBox.IsEmpty(); }
    }

    internal sealed class WindowTitleSetter
    {
        internal static void SetTitle(Window window, string title) { window.Title = title; }
    }
}
