// The encoded text table the page's selector headings are compared with; the table is not part of this build.
namespace GarlaLio.Konzern.Documents.PruefungshandlungenBedeutsameTeileinheiten
{
    using System;

    internal static class WpTexts
    {
        /// <summary>An encoded text: reading it fails, as every read of the encoded tables does.</summary>
        internal static string txt00001427594978 => throw new NotSupportedException("The encoded table is not part of this build.");
    }
}
