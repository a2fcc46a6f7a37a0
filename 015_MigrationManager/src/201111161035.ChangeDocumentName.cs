/*
 * Changes the default document whose GUID begins 015BE1F5, the one the AddUmbuchungsliste
 * migration inserts. It runs one native SQL command built by
 * DefaultConfigHelpers.GetSQLUpdateDefaultDocument. The Migration version here is later than that
 * migration's, so the insert it updates is applied first.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;
using MigrationManager;

namespace MigrationManager
{
    /// <summary>
    /// Ändert  beim DefaultDocument 16-09.01 den Namen + Beschreibung von Umbuchungsliste in Ressourcenliste
    /// </summary>
    [Migration("20111116103530")]
    [Description("ChangeDocumentName")]
    public class ChangeDocumentName : Migration
    {
        public override void Up()
        {
            // Passes the same fifteen arguments as the original insert except two. The fifth is
            // left empty where the insert passed Umbuchungsliste, and the seventh is Ressourcen
            // where the insert passed OK+.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("{015BE1F5-EB5D-440c-A732-31D974BBD226}"),
                                                                    "16-09.01",
                                                                    "16-09.01", "16-09.01",
                                                                    "",
                                                                    10,
                                                                    "Ressourcen", "16-09.01",
                                                                    true,
                                                                    false, false,
                                                                    new Guid("E04AA4C9-55F4-44e9-87A5-F7C93D7FFD83"),
                                                                    false,
                                                                    "",
                                                                    false));
        }

        public override void Down()
        {
        }
    }
}
