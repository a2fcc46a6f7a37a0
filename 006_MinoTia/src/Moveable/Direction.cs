namespace MinoTia.Moveable
{
	/// <summary>
	/// Represents the ways that an item can move within its container.
	/// Only valid for containers that directly support moveable items.
	/// </summary>
	public enum Direction
	{
		/// <summary>Specifies that the item can be move up in its container.</summary>
		Up,

		/// <summary>Specifies that the item can be move down in its container.</summary>
		Down
	}
}
