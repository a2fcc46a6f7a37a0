using System;
using System.Windows;


namespace MinoTia.Moveable
{
	/// <summary>
	/// An item whose contents can move around within its parent.
	/// </summary>
	public interface IMoveableItem
	{
		/// <summary>
		/// Resets this item to its initial state.
		/// </summary>
		void Clear();

		/// <summary>
		/// Gets the key identifying this item.
		/// </summary>
		String Key { get; }

		/// <summary>
		/// Gets or sets a value determining whether this instance can transfer upwards.
		/// </summary>
		Boolean CanMoveUp { get; set; }

		/// <summary>
		/// Gets or sets a value determining whether this instance can transfer downwards.
		/// </summary>
		Boolean CanMoveDown { get; set; }

		/// <summary>
		/// Gets or sets a value determining whether the mouse is over this instance.
		/// </summary>
		Boolean IsMouseOver { get; set; }

		/// <summary>
		/// Gets the visibility of the 'up' arrow.
		/// </summary>
		Visibility ArrowUpVisibility { get; }

		/// <summary>
		/// Gets the visibility of the 'down' arrow.
		/// </summary>
		Visibility ArrowDownVisibility { get; }
	}
}
