using System;

namespace GarlaLio.MVVM.ViewModel
{
    /// <summary>
    /// Numbered texts of the program's text table, which does not come with the sources.
    /// </summary>
    internal static class LocalText
    {
        public static string CoreText(int id)
        {
            throw new NotSupportedException("The encoded text table (CoreText " + id + ") is not part of this build.");
        }
    }
}
