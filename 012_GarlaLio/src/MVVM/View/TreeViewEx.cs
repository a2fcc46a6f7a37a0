/*
 * Tree view that, when one of its top-level items other than the first is removed, selects and
 * focuses the item just before it instead of running the base removal handling. It creates
 * TreeViewItemEx containers so nested levels get similar handling, and it exposes IgnoreDeleteFix,
 * which those containers read from their nearest TreeViewEx ancestor.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.MVVM.View
{
    public class TreeViewEx : TreeView
    {
        public TreeViewEx():base() { }

        /// <summary>
        /// Defaults to true, and while true, TreeViewItemEx containers under this tree skip their
        /// own reselection on removal.
        /// </summary>
        public static readonly DependencyProperty IgnoreDeleteFixProperty = DependencyProperty.Register(nameof(IgnoreDeleteFix), typeof(bool), typeof(TreeViewEx), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            var isHandled = false;
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Only removals after the first item have a predecessor: removing index 3 selects
                // the container at index 2, while removing index 0 goes straight to the base
                // handler.
                if (e.OldStartingIndex - 1 > -1)
                {
                    var ti = (TreeViewItemEx)ItemContainerGenerator.ContainerFromIndex(e.OldStartingIndex - 1);
                    if (ti != null)
                    {
                        ti.IsSelected = true;
                        ti.Focus();
                    }
                    // When no container exists at that index, the change still reaches the base
                    // handler below.
                    isHandled = ti != null;
                }
            }
            if (!isHandled)
            {
                base.OnItemsChanged(e);
            }
        }




        protected override DependencyObject GetContainerForItemOverride() => new TreeViewItemEx();

        /// <summary>
        /// Setting "true" -> TreeViewItemEx will keep focus on last selected element if items are deleted. Default is true
        /// </summary>
        public bool IgnoreDeleteFix
        {
            get { return (bool)GetValue(IgnoreDeleteFixProperty); }
            set { SetValue(IgnoreDeleteFixProperty, value); }
        }
        }
}
