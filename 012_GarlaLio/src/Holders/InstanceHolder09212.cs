using GarlaLio.Models;

namespace Holders
{
	/// <summary>
	/// Plain static field with no locking; readers see null until some caller assigns it.
	/// </summary>
	internal sealed class InstanceHolder09212
	{
		internal static WpSoftDatabase Database;
	}
}
