using System.Media;

namespace Holders
{
    /// <summary>
    /// The warning sound after a failed data transfer (the window's piece 5 imports System.Media for it).
    /// </summary>
    internal sealed class InstanceHolder0307
    {
        internal static void Invoke() { SystemSounds.Exclamation.Play(); }
    }
}
