using System.Collections.Generic;
using System.Linq;
using System.Windows;

using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// Liefert die Gruppen der Seite, deren übergeordnete Elemente bis zur Seite hin alle sichtbar sind.
        /// </summary>
        private IEnumerable<SynGroupBox> GetVisibleGroupBoxes()
        {
            // Candidates come from the logical tree and are prefiltered by IsGroupBoxYes; the walk
            // below then drops any group whose ancestor up to this page is not Visible.
            foreach (SynGroupBox groupBox in UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(IsGroupBoxYes))
            {
                bool goUp = true;
                DependencyObject p = LogicalTreeHelper.GetParent(groupBox);
                // Stops at this page or at the tree root, so a page's own visibility never
                // excludes its groups.
                while (goUp && p != null && !(p is MusterberichtSubBasicPage))
                {
                    // Collapsed and Hidden both count as not visible, and non-UIElement ancestors
                    // are skipped without deciding anything.
                    if (p is UIElement element && element.Visibility != Visibility.Visible)
                    {
                        goUp = false;
                    }

                    p = LogicalTreeHelper.GetParent(p);
                }

                if (goUp)
                {
                    yield return groupBox;
                }
            }
        }
    }
}
