using System.Collections.Generic;

namespace MinoTia.Algorithm
{
	/// <summary>
	/// A collection of nodes, traversable to retrieve specific data.
	/// </summary>
	public interface ITree
	{
		/// <summary>
		/// Retrieves all topmost elements in the tree.
		/// </summary>
		IList<ITreeItem> GetRoots();

		/// <summary>
		/// Returns the maximum nesting depth of this tree.
		/// </summary>
		int GetMaxDepth();

		/// <summary>
		/// Searches this instance of a tree for all tree items, regardless of sublevel.
		/// </summary>
		/// <typeparam name="T">The type of tree item to find.</typeparam>
		IEnumerable<T> FindAllTreeItems<T>() where T : ITreeItem;

		/// <summary>
		/// Searches this instance of a tree for all tree items, regardless of sublevel.
		/// </summary>
		/// <typeparam name="T">The type of tree item to find.</typeparam>
		/// <param name="strategy">The tree traversal method to use for finding items.</param>
		IEnumerable<T> FindAllTreeItems<T>(TreeTraversal strategy) where T : ITreeItem;

		/// <summary>
		/// Searches this instance of a tree for all selected tree items, regardless of sublevel.
		/// </summary>
		/// <typeparam name="T">The type of tree item to find.</typeparam>
		IEnumerable<T> FindSelectedTreeItems<T>() where T : ITreeItem;

		/// <summary>
		/// Removes a node from the tree and all of its children.
		/// </summary>
		/// <typeparam name="T">The type of tree item to remove.</typeparam>
		/// <param name="item">The node to remove.</param>
		/// <returns>`True` on success.  Otherwise, `false`.</returns>
		bool RemoveTreeItem<T>(T item) where T : ITreeItem;
	}
}
