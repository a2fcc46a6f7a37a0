/*
 * Sets IsStartup to 'True' on each Jahresabschluss that owns a WpDocuments row with a
 * WpDocumentValues entry whose PersistenceId is 'cbNeugruendung' and ControlValue is 'True'.
 * Jahresabschluss rows without such a value are left unchanged, not set to false.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20141104112400")]
    public class UpdateIsStartup : Migration
    {
        public override void Up()
        {
            string sql;

            // When one Jahresabschluss has several matching documents or values, the join only
            // writes the same value again.
            sql = "UPDATE Jahresabschluss SET Jahresabschluss.IsStartup = 'True' FROM Jahresabschluss INNER JOIN WpDocuments wd ON Jahresabschluss.JahresabschlussId =  wd.JahresabschlussId INNER JOIN WpDocumentValues wv ON wd.Id = wv.WpDocumentId WHERE wv.PersistenceId = 'cbNeugruendung' AND wv.ControlValue = 'True'";
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
        }
    }
}
