/*
 * Tree view item that, when a child other than the first is removed, can select and focus the
 * child before it instead of running the base removal handling. Only a TreeViewEx ancestor with
 * IgnoreDeleteFix set to true, its default, keeps the base handling. Without such an ancestor, the
 * reselection runs.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.MVVM.View
{
    public class TreeViewItemEx : TreeViewItem
    {
        public TreeViewItemEx() : base() { }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            var isHandled = false;
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Index 0 has no predecessor, so removing the first child goes to the base
                // handler.
                if (e.OldStartingIndex > 0)
                {
                    var ignoreDeleteFix = false;
                    var treeView = ItemsControlFromItemContainer(this);
                    // Climbs container by container until it reaches a TreeViewEx or runs out of
                    // parents.
                    while (treeView != null && !(treeView is TreeViewEx))
                    {
                        treeView = ItemsControlFromItemContainer(treeView); // Parent level fix (the itsControl that holds this TreeViewItem
                    }
                    if (treeView is TreeViewEx parent)
                    {
                        ignoreDeleteFix = parent.IgnoreDeleteFix;
                    }

                    if (!ignoreDeleteFix)
                    {
                        var ti = (TreeViewItemEx)ItemContainerGenerator.ContainerFromIndex(e.OldStartingIndex - 1);
                        if (ti != null)
                        {
                            ti.IsSelected = true;
                            ti.Focus();
                            // The base handler is skipped only after a predecessor was selected
                            // and focused.
                            isHandled = true;
                        }
                    }
                }
            }
            if (!isHandled)
            {
                base.OnItemsChanged(e);
            }
        }




        /// <summary>
        /// Child containers use the same type, so the cast above holds and the handling repeats at
        /// every depth.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride() => new TreeViewItemEx();
    }
}
