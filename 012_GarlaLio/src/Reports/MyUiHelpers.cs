/*
 * Yields the direct logical children of a WPF element that match a given type, without descending
 * into their own children.
 */
using System.Collections.Generic;
using System.Windows;

namespace GarlaLio.Reports
{
    public static class MyUiHelpers
    {
        public static IEnumerable<T> FindFirstLogicalChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // A null element yields an empty sequence.
            if (depObj != null)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(depObj))
                {
                    if (child is T doChild)
                        yield return doChild;
                }
            }
        }
    }
}
