using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MinoTia.Algorithm
{
	/// <summary>
	/// A node in a tree with a typed parent and typed children.
	/// </summary>
	/// <typeparam name="TParent">The type of the parent node.</typeparam>
	/// <typeparam name="TChild">The type of the child nodes.</typeparam>
	public interface ITTreeItem<TParent, TChild> : ITreeItem, INotifyPropertyChanged
		where TParent : class, ITreeItem
		where TChild : class, ITreeItem
	{
		/// <summary>
		/// Gets or sets the parent node.
		/// </summary>
		TParent Parent { get; set; }

		/// <summary>
		/// Gets the child nodes.
		/// </summary>
		ObservableCollection<TChild> Children { get; }
	}
}
