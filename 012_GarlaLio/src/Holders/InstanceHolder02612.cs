using GarlaLio.Helpers.Query;

namespace Holders
{
	/// <summary>
	/// Static field only; nothing here sets it, so it stays null until assigned elsewhere.
	/// </summary>
	internal sealed class InstanceHolder02612
	{
		internal static ColumnValues ColumnValues;
	}
}
