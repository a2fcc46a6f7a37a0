using System;


namespace MinoTia
{
	/// <summary>
	/// The various cell border combinations supported by the BrimeZoGrid control.
	/// </summary>
	[Flags]
	public enum BrimeZoCellBorderType
	{
		/// <summary>
		/// Displays no borders.
		/// </summary>
		NoBorder = 0x0,

		/// <summary>
		/// Displays a left border.
		/// </summary>
		Left = 0x40,
		
		/// <summary>
		/// Displays a top border.
		/// </summary>
		Top = 0x10,
		
		/// <summary>
		/// Displays a right border.
		/// </summary>
		Right = 0x4,
		
		/// <summary>
		/// Displays a bottom border.
		/// </summary>
		Bottom = 0x1,

		/// <summary>
		/// Displays a double bottom border.
		/// </summary>
		BottomDouble = 0x3,		// Bottom + Double

		/// <summary>
		/// Displays left and right borders.
		/// </summary>
		LeftRight = 0x44,		// Left + Right
		
		/// <summary>
		/// Displays left, right, and top borders.
		/// </summary>
		LeftRightTop = 0x54,	// Left + Right + Top
		
		/// <summary>
		/// Displays left, right, top, and bottom borders.
		/// </summary>
		LeftRightTopBottom = 0x55,	// Left + Right + Top + Bottom

		/// <summary>
		/// Marks a line as dashed; a cell border is drawn as a plain line.
		/// </summary>
		Dashed = 0x100,

		/// <summary>Same as NoBorder: the plain cell.</summary>
		Regular = NoBorder,

		/// <summary>Same as NoBorder.</summary>
		None = NoBorder,

		/// <summary>Same as LeftRightTopBottom.</summary>
		All = LeftRightTopBottom,

		/// <summary>Left edge of a table.</summary>
		HasLeftEdge = Left,

		/// <summary>Right edge of a table.</summary>
		HasRightEdge = Right,

		/// <summary>Top edge of a table.</summary>
		HasTopEdge = Top,

		/// <summary>Same as BottomDouble.</summary>
		BottomBold = BottomDouble,

		/// <summary>Right and bottom borders.</summary>
		RightBottom = 0x5,		// Right + Bottom

		/// <summary>Same as Top.</summary>
		Above = Top,

		/// <summary>A dashed line above.</summary>
		AboveDashed = 0x110,	// Top + Dashed

		/// <summary>Top border of a label cell.</summary>
		LabelTop = Top,

		/// <summary>Right border of a label cell.</summary>
		LabelRight = Right,

		/// <summary>Bottom border of a label cell.</summary>
		LabelBottom = Bottom
	}
}
