/*
 * Keeps one WPF ImageSource in a static field shared process-wide; it stays null until assigned.
 */
using System.Windows.Media;

namespace Holders {
    internal sealed class IconHolder {
        internal static ImageSource Icon;
    }
}
