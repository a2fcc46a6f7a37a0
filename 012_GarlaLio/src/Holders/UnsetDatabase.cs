/*
 * Keeps one shared WpSoftDatabase reference in a static field.
 */
using GarlaLio.Models;

namespace Holders
{
	internal sealed class UnsetDatabase
	{
		/// <summary>
		/// Null until assigned; all readers share it.
		/// </summary>
		internal static WpSoftDatabase Database;
	}
}
