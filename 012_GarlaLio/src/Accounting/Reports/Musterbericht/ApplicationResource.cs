namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Text and switch of the sample report page on findings and extensions.
    /// </summary>
    internal static class ApplicationResource
    {
        internal static bool IsBaubetreuungsunternehmen
        {
            get { return false; }
        }

        internal static string BaubetreuungsunternehmenText
        {
            get { return "Nur bei Baubetreuungsunternehmen"; }
        }
    }
}
