/*
 * Subclasses ProgressBar with no added members, giving styles a distinct type to target.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyterix.Wpf.Controls.Editors
{
    public class SynProgressBar : ProgressBar
    {
    }
}
