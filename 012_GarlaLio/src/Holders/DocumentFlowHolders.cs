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
    internal sealed class FlowDocumentBlocks
    {
        internal static BlockCollection Get(FlowDocument document) { return document.Blocks; }
    }

    internal sealed class BlockCount
    {
        internal static int Get(BlockCollection blocks) { return blocks.Count; }
    }

    internal sealed class BlockCollectionFirst
    {
        /// <summary>
        /// This is null when the document has no blocks, so check it before using it as an
        /// insertion anchor.
        /// </summary>
        internal static Block Get(BlockCollection blocks) { return blocks.FirstBlock; }
    }

    /// <summary>
    /// Puts a new block in front of an existing one.
    /// </summary>
    internal sealed class BlockInserter
    {
        /// <summary>
        /// nextSibling must already belong to this collection. newItem takes its place and every
        /// later block moves one down. A block that already has a parent cannot be inserted and
        /// throws.
        /// </summary>
        internal static void InsertBefore(BlockCollection blocks, Block nextSibling, Block newItem) { blocks.InsertBefore(nextSibling, newItem); }
    }

    internal sealed class BlockAdder
    {
        /// <summary>
        /// A WPF block can have only one parent, so adding one that sits in another collection
        /// throws.
        /// </summary>
        internal static void Add(BlockCollection blocks, Block block) { blocks.Add(block); }
    }

    internal sealed class BlockRangeAdder
    {
        internal static void AddRange(BlockCollection blocks, IEnumerable<Block> newItems) { blocks.AddRange(newItems); }
    }

    internal sealed class RunFactory
    {
        internal static Run Create() { return new Run(); }
        internal static Run Create(string text) { return new Run(text); }
    }

    internal sealed class RunTextSetter
    {
        internal static void SetText(Run run, string text) { run.Text = text; }
    }

    internal sealed class RunFontWeightSetter
    {
        internal static void SetFontWeight(Run run, FontWeight fontWeight) { run.FontWeight = fontWeight; }
    }

    internal sealed class BoldFontWeight
    {
        internal static FontWeight Get() { return FontWeights.Bold; }
    }

    internal sealed class InlineParagraphFactory
    {
        internal static Paragraph Create(Inline inline) { return new Paragraph(inline); }
    }

    internal sealed class FlowParagraphFactory
    {
        internal static Paragraph Create() { return new Paragraph(); }
    }

    internal sealed class StringLength
    {
        internal static int Get(string text) { return text.Length; }
    }

    internal sealed class StringSubstring
    {
        /// <summary>
        /// This throws when startIndex + length exceeds the length. For example, "Anlage" with (2,
        /// 4) gives "lage", but (2, 5) throws.
        /// </summary>
        internal static string Get(string text, int startIndex, int length) { return text.Substring(startIndex, length); }
    }

    internal sealed class TextBlockText
    {
        internal static string GetText(TextBlock textBlock) { return textBlock.Text; }
        internal static void Set(TextBlock textBlock, string text) { textBlock.Text = text; }
    }

    /// <summary>
    /// The running application object.
    /// </summary>
    internal sealed class CurrentApplication
    {
        /// <summary>
        /// This is null when no WPF Application object has been created in this process.
        /// </summary>
        internal static Application Get() { return Application.Current; }
    }

    internal sealed class ApplicationResourceFinder
    {
        /// <summary>
        /// This throws when the key is not found, whereas TryFindResource returns null.
        /// </summary>
        internal static object FindResource(Application application, object resourceKey) { return application.FindResource(resourceKey); }
    }

    internal sealed class StyleCast
    {
        /// <summary>
        /// A null value passes through as null. Any other non-Style value throws
        /// InvalidCastException.
        /// </summary>
        internal static Style ToStyle(object value) { return (Style)value; }
    }

    internal sealed class ApplicationShutdownMode
    {
        internal static void SetShutdownMode(Application application, ShutdownMode shutdownMode) { application.ShutdownMode = shutdownMode; }
    }

    /// <summary>
    /// The element's name (x:Name).
    /// </summary>
    internal sealed class FrameworkElementName
    {
        internal static string Get(FrameworkElement element) { return element.Name; }
    }

    internal sealed class ObjectText
    {
        /// <summary>
        /// A null value throws here, whereas Convert.ToString does not.
        /// </summary>
        internal static string Get(object value) { return value.ToString(); }
    }

    internal sealed class EnumeratorStep
    {
        internal static bool MoveNext(IEnumerator enumerator) { return enumerator.MoveNext(); }
    }

    internal sealed class ElementDataContext
    {
        internal static void Set(FrameworkElement element, object dataContext) { element.DataContext = dataContext; }
    }

    internal sealed class ErrorLogWriter
    {
        /// <summary>
        /// log4net drops the message when the Error level is disabled for this logger.
        /// </summary>
        internal static void Write(ILog logger, object message) { logger.Error(message); }
    }

    internal sealed class WarningLogWriter
    {
        internal static void Write(ILog logger, object message) { logger.Warn(message); }
    }
}
