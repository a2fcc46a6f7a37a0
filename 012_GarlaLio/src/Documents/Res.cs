namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the document pages (read as Res.X). Further keys go into other partial files of this class.
    /// </summary>
    internal static partial class Res
    {
        internal static string Documents_SaveAsPdf_Filename_Filter
        {
            get { return "PDF-Dateien (*.pdf)|*.pdf"; }
        }

        internal static string Documents_SaveAsPdf_Title
        {
            get { return "Als PDF speichern"; }
        }

        internal static string Documents_SaveAsPdf_Error
        {
            get { return "Die PDF-Datei konnte nicht gespeichert werden: "; }
        }

        internal static string Documents_SaveAsPdf_Retry
        {
            get { return "Die PDF-Datei konnte nicht gespeichert werden. Erneut versuchen?"; }
        }
    }
}
