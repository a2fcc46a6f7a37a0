using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using log4net;

namespace Holders
{
    /// <summary>
    /// The top-level blocks of a flow document.
    /// </summary>
    internal sealed class StaticHolder0087
    {
        internal static BlockCollection Invoke(FlowDocument document) { return document.Blocks; }
    }

    internal sealed class ByteBuffers
    {
        internal static int Invoke(BlockCollection blocks) { return blocks.Count; }
    }

    internal sealed class StaticHolder0496
    {
        internal static Block Invoke(BlockCollection blocks) { return blocks.FirstBlock; }
    }

    /// <summary>
    /// Puts a new block in front of an existing one.
    /// </summary>
    internal sealed class InstanceHolder02011
    {
        internal static void Invoke(BlockCollection blocks, Block nextSibling, Block newItem) { blocks.InsertBefore(nextSibling, newItem); }
    }

    internal sealed class InstanceHolder345
    {
        internal static void Invoke(BlockCollection blocks, Block block) { blocks.Add(block); }
    }

    internal sealed class SingletonHolder0234
    {
        internal static void Invoke(BlockCollection blocks, IEnumerable<Block> newItems) { blocks.AddRange(newItems); }
    }

    internal sealed class Holder44
    {
        internal static Run Call() { return new Run(); }
    }

    internal sealed class InstanceHolder107
    {
        internal static void Invoke(Run run, string text) { run.Text = text; }
    }

    internal sealed class InstanceHolder074
    {
        internal static void Invoke(Run run, FontWeight fontWeight) { run.FontWeight = fontWeight; }
    }

    internal sealed class StaticHolder0614
    {
        internal static FontWeight Call() { return FontWeights.Bold; }
    }

    internal sealed class SharedHolder0372
    {
        internal static Paragraph Call(Inline inline) { return new Paragraph(inline); }
    }

    internal sealed class InstanceHolder1037
    {
        internal static Paragraph Call() { return new Paragraph(); }
    }

    /// <summary>
    /// String equality under the given comparison rule.
    /// </summary>
    internal sealed class InstanceHolder072
    {
        internal static bool AreEqual(string left, string right, System.StringComparison comparisonType) { return string.Equals(left, right, comparisonType); }
        internal static bool Call(string left, string right, System.StringComparison comparisonType) { return string.Equals(left, right, comparisonType); }
    }

    internal sealed class PairHolder102
    {
        internal static int Length(string text) { return text.Length; }
        internal static int GetLength(string text) { return text.Length; }
        internal static int Invoke(string text) { return text.Length; }
    }

    internal sealed class InstanceHolder11610
    {
        internal static string Substring(string text, int startIndex, int length) { return text.Substring(startIndex, length); }
        internal static string Invoke(string text, int startIndex, int length) { return text.Substring(startIndex, length); }
    }

    internal sealed class SingletonHolder422
    {
        internal static void SetText(TextBlock textBlock, string text) { textBlock.Text = text; }
        internal static void Invoke(TextBlock textBlock, string text) { textBlock.Text = text; }
    }

    /// <summary>
    /// The running application object.
    /// </summary>
    internal sealed class StateHolder39
    {
        internal static Application Invoke() { return Application.Current; }
        internal static Application GetCurrentApplication() { return Application.Current; }
        internal static Application GetCurrent() { return Application.Current; }
        internal static Application Call() { return Application.Current; }
    }

    internal sealed class SingletonHolder0573
    {
        internal static object Apply(Application application, object resourceKey) { return application.FindResource(resourceKey); }
    }

    internal sealed class StyleCast
    {
        internal static Style ToStyle(object value) { return (Style)value; }
    }

    internal sealed class ServiceHolder102
    {
        internal static void SetShutdownMode(Application application, ShutdownMode shutdownMode) { application.ShutdownMode = shutdownMode; }
    }

    internal sealed class InstanceHolder494
    {
        internal static object GetTag(FrameworkElement element) { return element.Tag; }
        internal static object Invoke(FrameworkElement element) { return element.Tag; }
    }

    /// <summary>
    /// The element's name (x:Name).
    /// </summary>
    internal sealed class SingletonHolder0402
    {
        internal static string GetTag(FrameworkElement element) { return element.Name; }
        internal static string Invoke(FrameworkElement element) { return element.Name; }
        internal static string GetName(FrameworkElement element) { return element.Name; }
    }

    internal sealed class SharedHolder0192
    {
        internal static string ToText(object value) { return value.ToString(); }
        internal static string GetText(object value) { return value.ToString(); }
        internal static string Invoke(object value) { return value.ToString(); }
        internal static string ConvertToString(object value) { return value.ToString(); }
    }

    internal sealed class InstanceHolder1196
    {
        internal static bool MoveNext(IEnumerator enumerator) { return enumerator.MoveNext(); }
        internal static bool Invoke(IEnumerator enumerator) { return enumerator.MoveNext(); }
    }

    internal sealed class SingletonHolder0923
    {
        internal static void SetItemsSource(FrameworkElement element, object dataContext) { element.DataContext = dataContext; }
        internal static void Invoke(FrameworkElement element, object dataContext) { element.DataContext = dataContext; }
        internal static void Apply(FrameworkElement element, object dataContext) { element.DataContext = dataContext; }
        internal static void Attach(FrameworkElement element, object dataContext) { element.DataContext = dataContext; }
    }

    internal sealed class Holder0294
    {
        internal static void LogError(ILog logger, object message) { logger.Error(message); }
        internal static void Get(ILog logger, object message) { logger.Error(message); }
        internal static void Invoke(ILog logger, object message) { logger.Error(message); }
        internal static void Error(ILog logger, object message) { logger.Error(message); }
    }

    internal sealed class InstanceHolder1122
    {
        internal static bool IsErrorEnabled(ILog logger) { return logger.IsErrorEnabled; }
        internal static bool Invoke(ILog logger) { return logger.IsErrorEnabled; }
    }

    internal sealed class InstanceHolder634
    {
        internal static void Call(ILog logger, object message) { logger.Warn(message); }
        internal static void LogInfo(ILog logger, object message) { logger.Warn(message); }
        internal static void Warn(ILog logger, object message) { logger.Warn(message); }
    }
}
