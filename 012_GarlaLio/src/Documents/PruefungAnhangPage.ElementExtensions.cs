using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Element helpers of PruefungAnhangPage.
    /// </summary>
    internal static class PruefungAnhangElementExtensions
    {
        /// <summary>A ';'-list of standard document ids a section box depends on; no element of this build sets one.</summary>
        public static readonly DependencyProperty ExtendedTagProperty =
            DependencyProperty.RegisterAttached("ExtendedTag", typeof(string), typeof(PruefungAnhangElementExtensions));

        /// <summary>The option code a section box depends on; no element of this build sets one.</summary>
        public static readonly DependencyProperty FinishTagProperty =
            DependencyProperty.RegisterAttached("FinishTag", typeof(string), typeof(PruefungAnhangElementExtensions));

        internal static string GetExtendedTag(this DependencyObject element) => (string)element.GetValue(ExtendedTagProperty);

        internal static string GetFinishTag(this DependencyObject element) => (string)element.GetValue(FinishTagProperty);

        /// <summary>The element is shown in a window (it has a presentation source).</summary>
        internal static bool IsInVisualTree(this Visual element) => PresentationSource.FromVisual(element) != null;

        /// <summary>The id the text holds, if it is one.</summary>
        internal static IEnumerable<Guid> ToGuids(this string text)
        {
            if (Guid.TryParse(text, out Guid id))
                yield return id;
        }
    }
}
