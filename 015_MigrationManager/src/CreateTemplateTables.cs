/*
 * Adds two tables, tblTEId and tblTITemplates, each keyed by a non-null Guid ID. tblTITemplates
 * keeps the template content itself in a Blob column.
 */
using System;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20110303191514")]
    [System.ComponentModel.Description("CreateTemplateTables")]
    public class CreateTemplateTables:Migration
    {
        public override void Up()
        {
            // Unlike the migrations here that rebuild the primary key with MsSqlHelpers after
            // AddTable, no such rebuild follows either table in this migration.
            this.AddTable("tblTEId", (string)null, new Field("ID", ModelDataType.Guid, false),
                new Field("IntNumber", ModelDataType.Int64, false),
                new Field("DteCreated", ModelDataType.DateTime, false),
                new Field("IntVersion", ModelDataType.Int32, false),
               new Field("StrFilename", ModelDataType.String, false).WithSize(255));

            // The creation date and time are stored in two separate DateTime columns,
            // DteCreatedDate and DteCreatedTime.
            this.AddTable("tblTITemplates", (string)null, new Field("ID", ModelDataType.Guid, false),
                new Field("StrTitle", ModelDataType.String, false).WithSize(255),
                new Field("StrDescription", ModelDataType.String, false).WithSize(4000),
                new Field("BlbTemplate", ModelDataType.Blob, false),
                new Field("DteCreatedDate", ModelDataType.DateTime, false),
                new Field("DteCreatedTime", ModelDataType.DateTime, false),
                new Field("DteModifiedTime", ModelDataType.DateTime, false));
        }

        public override void Down()
        {
        }
    }
}
