/*
 * Runs three native SQL commands built by DefaultConfigHelpers: a default-document insert, then a
 * folder update, then a folder insert. The document GUID created first is passed again as the
 * tenth argument of the folder update. The GUID starting AEB816E2 is the ninth argument of both
 * folder calls, so the three rows are tied together only through these literal GUIDs.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{

    /// <summary>
    /// Füht Umbuchungsliste zu klasse DefaultDocument hinzu.
    /// </summary>
    [Migration("20110929080637")]
    [Description("AddUmbuchungsliste")]
    public class AddUmbuchungsliste : Migration
    {
        public override void Up()
        {
            // Runs first because the folder update below passes this document's GUID as its tenth
            // argument. The code 16-09.01 fills several argument slots here and reappears in that
            // folder update.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new System.Guid("{015BE1F5-EB5D-440c-A732-31D974BBD226}"),
                                                             "16-09.01",
                                                             "16-09.01", "16-09.01",
                                                             "Umbuchungsliste",
                                                             10,
                                                             "OK+", "16-09.01",
                                                             true,
                                                             false, false,
                                                             new Guid("E04AA4C9-55F4-44e9-87A5-F7C93D7FFD83"),
                                                             false,
                                                             "",
                                                             false));

            // Updates an existing folder GUID and passes 16-09.01 both as the second and the last
            // argument, while the insert below passes empty strings in those slots.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("{7BF91755-8B03-4b72-8A67-C38E884E83E2}"),
                                       "16-09.01",
                                       0,
                                       "Umbuchungsliste",
                                       true,
                                       false,
                                       false,
                                       false,
                                       new Guid("{AEB816E2-C79D-4406-BE22-2D7354725DC1}"),
                                       new Guid("{015BE1F5-EB5D-440c-A732-31D974BBD226}"),
                                       "16-09.01"));
            // Inserts a new folder with the same ninth-argument GUID as the update above and null
            // in the tenth slot, where the update names the new document.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("{5CE86C41-6330-42a2-A54E-F0EE13F7E220}"),
                                                     "",
                                                     0,
                                                     "Umbuchungslisten",
                                                     true,
                                                     false, false, false,
                                                     new Guid("{AEB816E2-C79D-4406-BE22-2D7354725DC1}"),
                                                     null,
                                                     ""));
        }

        public override void Down()
        {
        }
    }
}
