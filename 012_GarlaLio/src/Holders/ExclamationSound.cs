using System.Media;

namespace Holders
{
    /// <summary>
    /// The warning sound after a failed data transfer (DatentransferWindow.DocumentsGroup.xaml.cs imports System.Media for it).
    /// </summary>
    internal sealed class ExclamationSound
    {
        internal static void Play() { SystemSounds.Exclamation.Play(); }
    }
}
