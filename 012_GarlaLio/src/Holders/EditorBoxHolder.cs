/*
 * Holds one RichTextBox in a static field so any code in the assembly can reach it; it is null
 * until assigned.
 */
using System.Windows.Controls;

namespace Holders {
    internal sealed class EditorBoxHolder {
        internal static RichTextBox EditorBox;
    }
}
