using System.Collections;
using System.ComponentModel;

namespace MinoTia.Algorithm
{
	/// <summary>
	/// A node in a tree.
	/// </summary>
	public interface ITreeItem : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets whether this tree item is within a tree.
		/// </summary>
		bool IsAttached { get; }

		/// <summary>
		/// Gets whether this tree item is expanded.
		/// </summary>
		bool IsExpanded { get; set; }

		/// <summary>
		/// Gets whether this tree item is selected.
		/// </summary>
		bool IsSelected { get; set; }

		/// <summary>
		/// Gets the position of this tree item within its parent.
		/// </summary>
		int Position { get; }

		/// <summary>
		/// Gets how deep this node is within the tree.
		/// </summary>
		int Depth { get; }

		/// <summary>
		/// Raises the PropertyChanged event for the given property.
		/// </summary>
		void OnPropertyChanged(string propertyName);

		/// <summary>
		/// Gets the tree in which this node exists.
		/// </summary>
		ITree GetTree();

		/// <summary>
		/// Sets the tree in which this node exists.
		/// </summary>
		bool SetTree(ITree tree);

		/// <summary>
		/// Sets the tree in which this node exists, without actually adding this node to the tree.
		/// </summary>
		void SetTreeDirectly(ITree tree);

		/// <summary>
		/// Retrieves the parent node, or `null`.
		/// </summary>
		ITreeItem GetParent();

		/// <summary>
		/// Sets the parent of this node.
		/// </summary>
		bool SetParent(ITreeItem parent);

		/// <summary>
		/// Directly sets the parent of this node, without modifying anything else.
		/// </summary>
		void SetParentDirectly(ITreeItem parent);

		/// <summary>
		/// Gets the nodes immediately underneath this one.
		/// </summary>
		IList GetChildren();
	}
}
