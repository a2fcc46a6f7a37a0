namespace GarlaLio.Converters
{
    /// <summary>
    /// Texts of the XML export.
    /// </summary>
    internal static class SysMsgRes
    {
        internal static string XmlConvertHeaderLengthDescription
        {
            get { return "Länge des Kopfbereichs in Zeichen"; }
        }
    }
}
