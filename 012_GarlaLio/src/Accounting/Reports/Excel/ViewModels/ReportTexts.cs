namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    /// <summary>
    /// Captions of the editable Excel tables.
    /// </summary>
    internal static class ReportTexts
    {
        /// <summary>
        /// Fixed German captions, the same on every call regardless of culture.
        /// </summary>
        internal static string a119_R_VermoegensbuchungCaption
        {
            get { return "Vermögensbuchungen"; }
        }

        internal static string a540_R_FolgeSkontoTableExcelCaption
        {
            get { return "Skonto Folgejahr"; }
        }
    }
}
