using LinqToDB;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
        /// <summary>
        /// Writes the one loaded setting back to the database (SaveAll writes them all).
        /// </summary>
        public void Update(WpSetting setting)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                db.Update(setting);
            }
        }
    }
}
