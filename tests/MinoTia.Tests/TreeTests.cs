using System.Linq;
using MinoTia.Algorithm;
using Xunit;

namespace MinoTia.Tests
{
    /// <summary>
    /// The tree the planning screens build their items in: roots and children joined through the
    /// child collections, searched in both traversal orders.
    /// </summary>
    public class TreeTests
    {
        /// <summary>
        /// Gives each item a name that the asserts can compare.
        /// </summary>
        private class Node : TTreeItem<Tree, ITreeItem, ITreeItem>
        {
            public Node(string name) : base(null) { Name = name; }

            public string Name { get; }
        }

        /// <summary>
        /// Roots a and b, with a1 and a2 under a: a small tree with one two-level branch.
        /// </summary>
        private static Tree Build(out Node a, out Node a1, out Node a2, out Node b)
        {
            var tree = new Tree();
            a = new Node("a");
            b = new Node("b");
            a1 = new Node("a1");
            a2 = new Node("a2");
            tree.Roots.Add(a);
            tree.Roots.Add(b);
            a.Children.Add(a1);
            a.Children.Add(a2);
            return tree;
        }

        [Fact]
        public void FindsEveryItemInBothOrders()
        {
            var tree = Build(out var a, out var a1, out var a2, out var b);

            // The default order puts each parent before its children (a, a1, a2, b); DepthFirst
            // puts children first (a1, a2, a, b).
            Assert.Equal(new[] { "a", "a1", "a2", "b" }, tree.FindAllTreeItems<Node>().Select(n => n.Name));
            Assert.Equal(new[] { "a1", "a2", "a", "b" }, tree.FindAllTreeItems<Node>(TreeTraversal.DepthFirst).Select(n => n.Name));
            Assert.Same(a, a2.Parent);
            Assert.Same(tree, a2.Tree);
            Assert.Equal(101, a2.Depth);
        }

        [Fact]
        public void SelectedItemsAndCollapseReachTheWholeSubtree()
        {
            var tree = Build(out var a, out var a1, out var a2, out var b);
            a2.IsSelected = true;
            b.IsSelected = true;
            // Expanding a reaches its whole subtree; b, outside it, stays collapsed.
            tree.CollapseExpand(a, true);

            // Selected items come back in tree order, whatever their depth.
            Assert.Equal(new[] { "a2", "b" }, tree.FindSelectedTreeItems<Node>().Select(n => n.Name));
            Assert.True(a1.IsExpanded && a2.IsExpanded);
            Assert.False(b.IsExpanded);
        }

        [Fact]
        public void MovingAndRemovingKeepParentAndChildrenInStep()
        {
            var tree = Build(out var a, out var a1, out var a2, out var b);

            // Setting Parent moves the item: it leaves a.Children and joins b.Children, and stays
            // attached.
            a2.Parent = b;
            Assert.Equal(new[] { "a1" }, a.Children.Cast<Node>().Select(n => n.Name));
            Assert.Same(a2, b.Children.Single());
            Assert.True(a2.IsAttached);

            // Removing a detaches its whole subtree, while a2, already moved under b, stays.
            // Removing it a second time returns false.
            Assert.True(tree.RemoveTreeItem(a));
            Assert.False(a.IsAttached);
            Assert.Null(a1.Tree);
            Assert.Equal(new[] { "b", "a2" }, tree.FindAllTreeItems<Node>().Select(n => n.Name));
            Assert.False(tree.RemoveTreeItem(a));
        }

        [Fact]
        public void ReorderingRootsKeepsThemInTheTree()
        {
            var tree = Build(out var a, out var a1, out var a2, out var b);

            // Moving within Roots must not detach the items the way a remove followed by an add
            // would.
            tree.Roots.Move(0, 1);

            Assert.Equal(new[] { "b", "a" }, tree.Roots.Cast<Node>().Select(n => n.Name));
            Assert.Same(tree, a.Tree);
            Assert.Same(tree, a1.Tree);
            Assert.True(a.IsAttached);
        }
    }
}
