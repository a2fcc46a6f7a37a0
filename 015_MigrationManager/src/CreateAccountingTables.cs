/*
 * Creates three linked accounting tables. tblDepartmentSalaries points at tblAccountings and at
 * the parent-folder table, and tblSalaries points at both of the first two. Tables are added
 * parent first, so each foreign key's target already exists. After each AddTable, the primary key
 * is dropped and rebuilt on ID through raw SQL. Down undoes all of it in reverse order.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20110914153603")]
    [System.ComponentModel.Description("CreateAccountingTables")]
    public class CreateAccountingTables:Migration
    {
        public override void Up()
        {
            // IntNumber starts as Int32 here; ChangeAccountNumberType turns it into a String.
            this.AddTable("tblAccountings", (string)null, new Field("ID", ModelDataType.Guid, false),
                new Field("StrTitle", ModelDataType.String, false).WithSize(255),
                new Field("IntNumber", ModelDataType.Int32, false),
                new Field("DblDisbursementRate", ModelDataType.Double, false),
                new Field("BooMultipleDepartmentRates", ModelDataType.Boolean, false),
                new Field("DteCreated", ModelDataType.DateTime, false),
                new Field("DteModified", ModelDataType.DateTime, false),
                new ForeignKeyField("_usr_md_LgUser", ModelDataType.Guid, false, "tblUsers", null, "_usr_md_LgUser"));

            // The primary key AddTable left on the table is dropped, then rebuilt on the ID column
            // from the helper's SQL. The drop has to come first because a table can hold only one
            // primary key.
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("tblAccountings"));
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("tblAccountings", "ID", false, false));

            // This table is added only after tblAccountings exists, because
            // _acctng_md_LgAccounting references its ID.
            this.AddTable("tblDepartmentSalaries", (string)null, new Field("ID", ModelDataType.Guid, false),
                new Field("IntDepartmentNo", ModelDataType.Int32, false),
                new ForeignKeyField("_acctng_md_LgAccounting", ModelDataType.Guid, false, "tblAccountings", null, "ID"),
                new ForeignKeyField("_hr_md_LgCategory", ModelDataType.Guid, false, WellKnownTableNames.ParentFolders, null, "ID"));

            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("tblDepartmentSalaries"));
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("tblDepartmentSalaries", "ID", false, false));

            // The last foreign key points at the ID of tblAccountings.
            this.AddTable("tblSalaries", (string)null, new Field("ID", ModelDataType.Guid, false),
                new Field("StrFirstname", ModelDataType.String, false).WithSize(255),
                new Field("DblSalary", ModelDataType.Double, false),
                new Field("BooFreelancer", ModelDataType.Boolean, false),
                new Field("StrBringForwardInHours", ModelDataType.String, false),
                new ForeignKeyField("_depsal_md_LgDepartmentSalary", ModelDataType.Guid, false, "tblDepartmentSalaries", null, "ID"),
                new ForeignKeyField("_depsal_md_LgDepartment", ModelDataType.Guid, false, "tblAccountings", null, "ID"));

            // Same drop-then-create of the primary key as for the two tables above, again on ID.
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("tblSalaries"));
            this.ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("tblSalaries", "ID", false, false));


        }

        public override void Down()
        {
            // The foreign-key columns are removed first. The tables then go child before parent:
            // tblSalaries, then tblDepartmentSalaries, then tblAccountings. This way no table is
            // dropped while another still references it.
            this.DropColumn("tblSalaries", null, "_depsal_md_LgDepartmentSalary", false);
            this.DropColumn("tblSalaries", null, "_depsal_md_LgDepartment", false);
            this.DropColumn("tblDepartmentSalaries", null, "_acctng_md_LgAccounting", false);
            this.DropTable("tblSalaries", null);

            this.DropTable("tblDepartmentSalaries", null);

            this.DropTable("tblAccountings", null);
        }
    }
}
