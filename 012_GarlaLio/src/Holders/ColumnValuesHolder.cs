/*
 * Keeps one shared ColumnValues instance in a static field.
 */
using GarlaLio.Helpers.Query;

namespace Holders
{
	internal sealed class ColumnValuesHolder
	{
		/// <summary>
		/// Null until assigned; all readers share it.
		/// </summary>
		internal static ColumnValues ColumnValues;
	}
}
