/*
 * Splits each 'ZM_NUMBERED_ITEM_Erläuterungsteil' setting into three settings, for Bilanz -
 * Aktiva, Bilanz - Passiva and Gewinn- und Verlustrechnung, then deletes the original. Each INSERT
 * ... SELECT copies the DomainId of every matching row and gives the copy a fresh NEWID() and the
 * current time for CreatedOn and UpdatedOn. Each copy gets Value 'True' and DomainType 2, whatever
 * the original held.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20140925182000")]
    public class UpdateErlaeterungsteilSettings : Migration
    {
        public override void Up()
        {
            string sql;

            sql = "INSERT INTO WpSettings (Id, Name, Value, DomainType, DomainId, CreatedOn, UpdatedOn) SELECT NEWID(), 'ZM_NUMBERED_ITEM_Erläuterungsteil Bilanz - Aktiva', 'True', 2, DomainId, GETDATE(), GETDATE() FROM WpSettings WHERE Name = 'ZM_NUMBERED_ITEM_Erläuterungsteil'";
            ExecuteNativeCommand(sql);

            sql = "INSERT INTO WpSettings (Id, Name, Value, DomainType, DomainId, CreatedOn, UpdatedOn) SELECT NEWID(), 'ZM_NUMBERED_ITEM_Erläuterungsteil Bilanz - Passiva', 'True', 2, DomainId, GETDATE(), GETDATE() FROM WpSettings WHERE Name = 'ZM_NUMBERED_ITEM_Erläuterungsteil'";
            ExecuteNativeCommand(sql);

            sql = "INSERT INTO WpSettings (Id, Name, Value, DomainType, DomainId, CreatedOn, UpdatedOn) SELECT NEWID(), 'ZM_NUMBERED_ITEM_Erläuterungsteil Gewinn- und Verlustrechnung', 'True', 2, DomainId, GETDATE(), GETDATE() FROM WpSettings WHERE Name = 'ZM_NUMBERED_ITEM_Erläuterungsteil'";
            ExecuteNativeCommand(sql);

            // The delete must come last. All three INSERTs select from these rows, so running it
            // earlier would leave nothing to copy.
            sql = "DELETE FROM WpSettings WHERE Name = 'ZM_NUMBERED_ITEM_Erläuterungsteil'";
            ExecuteNativeCommand(sql);

        }

        public override void Down()
        {
        }
    }
}
