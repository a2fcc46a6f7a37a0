using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Helpers
{
    public static partial class JahresabschlussHelper
    {
        /// <summary>
        /// Deletes a year-end the way the lists hide deleted data: the record is flagged IsDeleted
        /// and saved. With showErrors a failure is shown; the progress helper (if any) takes one
        /// step. Returns false when the year-end could not be saved.
        /// </summary>
        public static bool Delete(string connectionString, Jahresabschluss jahresabschluss, bool showErrors, ShowProgressHelper progressHelper)
        {
            try
            {
                using (var db = new WpSoftDatabase(connectionString))
                {
                    jahresabschluss.IsDeleted = true;
                    db.Update(jahresabschluss);
                }
                progressHelper?.Step();
                return true;
            }
            catch (System.Exception ex)
            {
                if (showErrors)
                    MinoTia.SynMessageBox.Show(ex.Message, "Jahresabschluss löschen", System.Windows.MessageBoxButton.OK, MinoTia.SynMessageBoxIcons.Error);
                return false;
            }
        }
    }
}
