using System.Windows.Controls;

namespace GarlaLio.Controls
{
    /// <summary>
    /// Base of the controls laid over a tree item (TreeViewItemAdorner): holds the overlay content,
    /// whose buttons the tree's move helper looks up, as its Child.
    /// </summary>
    public class AdornedControl : Decorator
    {
    }
}
