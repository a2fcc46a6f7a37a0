/*
 * Cleans out numbered-item settings in WpSettings and renames the rest from old 'ZAHLENMODUL_'
 * names to 'ZM_NUMBERED_ITEM_' names. The deletes run first, so the renames after them only see
 * rows that survived; a row with an empty or null Value is removed rather than renamed. Each LIKE
 * rename folds any middle part of the old name into one fixed new name, so several old rows can
 * end up with the same name.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    /// <summary>
    /// This version sorts lowest of these eight migrations, so the later ones can rely on the names
    /// it produces.
    /// </summary>
    [Migration("20140825170400")]
    public class UpdateNumberedSettings : Migration
    {
        public override void Up()
        {
            string sql;

            // Löschen den falsch belegten Setting
            sql = "DELETE FROM WpSettings WHERE Name = 'ZAHLENMODUL_PRUEFUNGSBERICHT_LAGEBERICHT'";
            ExecuteNativeCommand(sql);

            // Auflistung löschen falsch belegten Werte
            sql = "DELETE FROM WpSettings WHERE  Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Erläuterungsteil'";
            ExecuteNativeCommand(sql);

            // Löschen den falsch belegten Setting
            sql = "DELETE FROM WpSettings WHERE Name = 'ZAHLENMODUL_PRUEFUNGSBERICHT_VERMOEGENSERTRAGSFINANZLAGE'";
            ExecuteNativeCommand(sql);

            // Auflistung löschen falsch belegten Werte
            sql = "DELETE FROM WpSettings WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Gesellschaftsrechtl. Verhältnisse'";
            ExecuteNativeCommand(sql);

            // Auflistung löschen falsch belegten Werte
            sql = "DELETE FROM WpSettings WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_§53 HGrG'";
            ExecuteNativeCommand(sql);

            // Auflistung löschen nicht benutzter Values
            sql = "DELETE FROM WpSettings WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%' AND (Value = '' OR Value IS NULL)";
            ExecuteNativeCommand(sql);

            // Umbenennung Bilanz
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Bilanz' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Bilanz'";
            ExecuteNativeCommand(sql);

            // Umbenennung Gewinn- und Verlustrechnung
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_GuV' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_GuV'";
            ExecuteNativeCommand(sql);

            // Umbenennung Anhang
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Anhang' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Anhang'";
            ExecuteNativeCommand(sql);

            // Umbenennung Anlagespiegel
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Anlagespiegel' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Anlagespiegel'";
            ExecuteNativeCommand(sql);

            // Umbenennung Lagebericht
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Lagebericht' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Lagebericht'";
            ExecuteNativeCommand(sql);

            // Umbenennung Bestaetigungsvermerk
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Bestätigungsvermerk' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Bestätigungsvermerk'";
            ExecuteNativeCommand(sql);

            // Umbenennung Erlaeterungsteil
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Erläuterungsteil' WHERE Name = 'ZAHLENMODUL_PRUEFUNGSBERICHT_ERLTEIL'";
            ExecuteNativeCommand(sql);

            // Umbenennung VermoegensLage
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Vermögenslage' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Vermögenslage'";
            ExecuteNativeCommand(sql);

            // Umbenennung ErtragsLage
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Ertragslage' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Ertragslage'";
            ExecuteNativeCommand(sql);

            // Umbenennung FinanzLage
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Finanzlage' WHERE Name LIKE 'ZAHLENMODUL_NUMBERED_ITEM%_Finanzlage'";
            ExecuteNativeCommand(sql);

            // Umbenennung Gesellschaftsrechtlicher Teil
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_Gesellschaftsrechtl. Verhältnisse' WHERE Name = 'ZAHLENMODUL_GESELLSCHAFTSRECHTLICHE_GRUNDLAGEN'";
            ExecuteNativeCommand(sql);

            // Umbenennung HGRG53Pruefung
            sql = "UPDATE WpSettings SET Name = 'ZM_NUMBERED_ITEM_§53 HGrG' WHERE Name = 'ZAHLENMODUL_PRUEFUNGSBERICHT_HGRG'";
            ExecuteNativeCommand(sql);

        }

        public override void Down()
        {
        }
    }
}
