/*
 * Creates WpExcelGrids and then WpExcelCells. For each table, the primary key that AddTable set up
 * is replaced by one built from MsSqlHelpers SQL on the Id column.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130328134750")]
    [Description("AddWpExcelGridAndCell")]
    public class AddWpExcelGridAndCell : Migration
    {
        public override void Up()
        {
            // grid

            this.AddTable("WpExcelGrids", (string)null,
               new Field("Id", ModelDataType.Guid, false),
               new Field("PersistenceId", ModelDataType.String, false).WithSize(250),
               new ForeignKeyField("WpDocumentId", ModelDataType.Guid, false, "WpDocuments", null, "Id")
           );

            // The existing key has to be dropped first, since a table can hold only one primary
            // key and the create below would otherwise fail.
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("WpExcelGrids"));

            // Recreates the key on Id. The two flag arguments are passed as defined by
            // MsSqlHelpers.
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("WpExcelGrids", "Id", true, false));

            // cell

            this.AddTable("WpExcelCells", (string)null,
               new Field("Id", ModelDataType.Guid, false),
               new Field("Row", ModelDataType.Int32, false),
               new Field("Column", ModelDataType.Int32, false),
               new Field("Content", ModelDataType.String, false).WithSize(250),
               new ForeignKeyField("WpExcelGridId", ModelDataType.Guid, false, "WpExcelGrids", null, "Id")
           );

            // The same drop-then-create sequence as for the grid table.
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("WpExcelCells"));

            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("WpExcelCells", "Id", true, false));
        }
        public override void Down()
        {
        }
    }
}
