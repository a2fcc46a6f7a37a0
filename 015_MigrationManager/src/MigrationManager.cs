/*
 * Holds a chain of LightSpeed schema migrations. Each class carries a version string in its
 * Migration attribute, and the runner orders the migrations by that string; Up applies a change
 * and Down reverses it. Column and table changes go through the base class helpers. Where those do
 * not reach, raw T-SQL is passed to ExecuteNativeCommand, either written inline or built by
 * MsSqlHelpers and DefaultConfigHelpers. Later migrations depend on what earlier ones leave
 * behind, such as DocumentSessions replacing OpenDocuments or folder 10 being set up before 10.3
 * is seeded, so the version order must hold.
 */
namespace MigrationManager
{
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using Mindscape.LightSpeed.Migrations;




    /// <summary>
    /// Makes ControlValueBlob in WpDocumentValues a nullable blob; across these migrations the
    /// final boolean of ChangeColumn and AddColumn gives whether the column allows NULL.
    /// </summary>
    [Migration("20100728082405")]
    public class ChangeWpDocumentValueControlValueBlob : Migration
    {
        public override void Up()
        {
            ChangeColumn("WpDocumentValues", null, "ControlValueBlob", ModelDataType.Blob, true);
        }

        public override void Down()
        {
            // Going back to NOT NULL fails on SQL Server if any row still holds NULL in
            // ControlValueBlob, so such rows must be filled or removed before reverting.
            ChangeColumn("WpDocumentValues", null, "ControlValueBlob", ModelDataType.Blob, false);
        }
    }

    /// <summary>
    /// Creates the OpenDocuments table keyed by a Guid Id, recording a user identity of up to 250
    /// characters and a last access time; a later migration replaces this table with
    /// DocumentSessions.
    /// </summary>
    [Migration("20100903120225")]
    [Description("CreateOpenDocument")]
    public class CreateOpenDocument : Migration
    {
        public override void Up()
        {
            // The cast makes the call bind to the AddTable overload whose second parameter is a
            // string.
            AddTable("OpenDocuments", (string)null, new Field("Id", ModelDataType.Guid, false),
                new Field("UserIdentity", ModelDataType.String,false).WithSize(250),
                new Field("LastAccess", ModelDataType.DateTime, false));
        }

        public override void Down()
        {
            DropTable("OpenDocuments");
        }
    }

     /// <summary>
     /// IsJobOptional is added as nullable, so existing WpDocuments rows simply receive NULL
     /// instead of needing a value.
     /// </summary>
     [Migration("20100906100552")]
     [Description("Create Column IsJobOptional in WpDocument")]
     public class CreateColumnIsJobOptional : Migration
     {
         public override void Up()
         {
             AddColumn("WpDocuments", null, "IsJobOptional", ModelDataType.Boolean, true);
         }

         public override void Down()
         {
             DropColumn("WpDocuments", null, "IsJobOptional");
         }
     }

     /// <summary>
     /// Moves TimeManagementItems from pointing at individual WpDocuments to pointing at their
     /// WpDefaultDocuments, and adds a nullable link to PruefungsTeamMitglieder.
     /// </summary>
     [Migration("20100909082759")]
     [Description("Linking TMI to WpDefaultDocument")]
     public class RefactoringTimeManagement : Migration
     {
         public override void Up()
         {
             // The new key column starts nullable so it can be added to a populated table and then
             // filled by the UPDATE that follows.
             AddForeignKeyColumn("TimeManagementItems", null, "WpDefaultDocumentId", ModelDataType.Guid, true, "WpDefaultDocuments", null, "Id");

             // Backfill by correlated subquery: an item whose WpDocumentId is X gets the
             // WpDefaultDocumentId of the WpDocuments row with Id X, and an item with no such row
             // gets NULL. This must run before WpDocumentId is dropped below, since it reads that
             // column.
             ExecuteNativeCommand(
                 " UPDATE    TimeManagementItems " +
                 " SET       WpDefaultDocumentId = " +
                 "               (SELECT  WpDefaultDocumentId " +
                 "                FROM WpDocuments AS wpd " +
                 "                WHERE (Id = TimeManagementItems.WpDocumentId)) "
                 );

             // SQL Server refuses to drop a column that an index still uses, so the index on
             // WpDocumentId goes first; the IF EXISTS guard lets the step pass on databases where
             // the index was never created.
             ExecuteNativeCommand(
        " IF  EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[TimeManagementItems]') AND name = N'idxWpDocumentId')" +
        "  DROP INDEX [idxWpDocumentId] ON [dbo].[TimeManagementItems] WITH ( ONLINE = OFF )");

            DropColumn("TimeManagementItems", null, "WpDocumentId", true);

             // WpDefaultDocumentId stays nullable, so items that found no matching WpDocument
             // during the backfill remain valid.
             ChangeColumn("TimeManagementItems", null,"WpDefaultDocumentId",ModelDataType.Guid, true);

             // This foreign key targets PruefungsTeamMitglieder through its
             // PruefungsTeamMitgliedId column rather than an Id column.
             AddForeignKeyColumn("TimeManagementItems", null, "PruefungsTeamMitgliedArchivId", ModelDataType.Guid, true, "PruefungsTeamMitglieder", null, "PruefungsTeamMitgliedId");
         }

         public override void Down()
         {
             // Down restores the column layout only: WpDocumentId comes back as a non-nullable
             // foreign key, and WpDefaultDocumentId is dropped without its values being copied
             // back.
             AddForeignKeyColumn("TimeManagementItems", null, "WpDocumentId", ModelDataType.Guid, false, "WpDocuments", null, "Id");

             DropColumn("TimeManagementItems", null, "WpDefaultDocumentId", true);

             

         }
     }
     /// <summary>
     /// IsArchived is added as a boolean that does not allow NULL.
     /// </summary>
     [Migration("20100909112352")]
     [Description("ArchivFlag für PrüfungsteamMitglieder")]
     public class CreateColumnIsArchived : Migration
     {
         public override void Up()
         {
             AddColumn("PruefungsTeamMitglieder", null, "IsArchived", ModelDataType.Boolean, false);
         }

         public override void Down()
         {
             DropColumn("PruefungsTeamMitglieder", null, "IsArchived");
         }
     }

    [Migration("20100910080637")]
    [Description("CreateColumnWpDocumentId in OpenDocument")]
    public class CreateColumnWpDocumentId : Migration
    {
        public override void Up()
        {
            // The document held open is recorded as a nullable Guid.
            AddColumn("OpenDocuments", null, "WpDocumentId", ModelDataType.Guid, true);
            // ProcessId uses the AddColumn overload without a nullability argument, so whether it
            // allows NULL comes from that overload's default.
            AddColumn("OpenDocuments", null, "ProcessId", ModelDataType.Int64);
        }

        public override void Down()
        {
            DropColumn("OpenDocuments", null, "WpDocumentId");
            DropColumn("OpenDocuments", null, "ProcessId");
        }
    }

    /// <summary>
    /// Replaces OpenDocuments with DocumentSessions by creating the new table with the same five
    /// columns and dropping the old one; no rows are copied, so any records present in
    /// OpenDocuments are discarded.
    /// </summary>
    [Migration("20100910101319")]
    [Description("RenameOpenDocumentToDocumentSession")]
    public class RenameOpenDocumentToDocumentSession : Migration
    {
        public override void Up()
        {
            AddTable("DocumentSessions", (string)null, new Field("Id", ModelDataType.Guid, false),
                new Field("UserIdentity", ModelDataType.String, false).WithSize(250),
                new Field("LastAccess", ModelDataType.DateTime, false),
                new Field("WpDocumentId", ModelDataType.Guid, true),
                new Field("ProcessId", ModelDataType.Int64));
            
            // The drop comes after the create, so an exception from AddTable stops Up before
            // OpenDocuments is removed.
            DropTable("OpenDocuments");
        }

        public override void Down()
        {
            // Down rebuilds OpenDocuments with four columns, leaving out ProcessId, and then drops
            // DocumentSessions.
            AddTable("OpenDocuments", (string)null, new Field("Id", ModelDataType.Guid, false),
                new Field("UserIdentity", ModelDataType.String, false).WithSize(250),
                new Field("LastAccess", ModelDataType.DateTime, false),
                new Field("WpDocumentId", ModelDataType.Guid, true));
            DropTable("DocumentSessions");
        }
    }
    /// <summary>
    /// Narrows DocumentSessions.ProcessId from Int64 to Int32 and makes it NOT NULL; SQL Server
    /// rejects the change if any stored value is NULL or lies outside the Int32 range, for example
    /// 3000000000.
    /// </summary>
    [Migration("20100913091537")]
    [Description("ChangeColumnProcessIdToIn32")]
    public class ChangeColumnProcessIdToIn32 : Migration
    {
        public override void Up()
        {
            ChangeColumn("DocumentSessions", null, "ProcessId", ModelDataType.Int32, false);
        }

        public override void Down()
        {
            // Widening back to Int64 cannot overflow, since every Int32 value fits.
            ChangeColumn("DocumentSessions", null, "ProcessId", ModelDataType.Int64, false);
        }
    }
    /// <summary>
    /// Moves AuditStrategyItems from WpDocuments to their WpDefaultDocument and Jahresabschluss
    /// with the same add, backfill and drop steps as RefactoringTimeManagement, but ends with both
    /// new columns NOT NULL.
    /// </summary>
    [Migration("20100914070842")]
    [Description("LinkASIToWpDefaultDocument")]
    public class LinkASIToWpDefaultDocument : Migration
    {
        public override void Up()
        {
            

            // Added nullable first so existing rows can be backfilled before the NOT NULL change.
            AddForeignKeyColumn("AuditStrategyItems", null, "WpDefaultDocumentId", ModelDataType.Guid, true, "WpDefaultDocuments", null, "Id");

            // Copies WpDefaultDocumentId from the WpDocuments row whose Id equals the item's
            // WpDocumentId; an item with no match gets NULL.
            ExecuteNativeCommand(
                " UPDATE    AuditStrategyItems " +
                " SET       WpDefaultDocumentId = " +
                "               (SELECT  WpDefaultDocumentId " +
                "                FROM WpDocuments AS wpd " +
                "                WHERE (Id = AuditStrategyItems.WpDocumentId)) "
                );

            // The NOT NULL change needs the backfill to have filled every row. A single item with
            // no matching WpDocument, or one whose document has a NULL WpDefaultDocumentId, makes
            // it fail.
            ChangeColumn("AuditStrategyItems", null,"WpDefaultDocumentId", ModelDataType.Guid, false);

            AddForeignKeyColumn("AuditStrategyItems", null, "JahresabschlussId", ModelDataType.Guid, true, "Jahresabschluss", null, "JahresabschlussId");

            // Same correlated copy for JahresabschlussId, also read from WpDocuments through the
            // old WpDocumentId. Like the copy above, it must run before that column is dropped.
            ExecuteNativeCommand(
                " UPDATE    AuditStrategyItems " +
                " SET       JahresabschlussId = " +
                "               (SELECT  JahresabschlussId " +
                "                FROM WpDocuments AS wpd " +
                "                WHERE (Id = AuditStrategyItems.WpDocumentId)) "
                );

            ChangeColumn("AuditStrategyItems", null, "JahresabschlussId", ModelDataType.Guid, false);

            // Removes the index on WpDocumentId if present, because SQL Server will not drop an
            // indexed column.
            ExecuteNativeCommand(
" IF  EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[AuditStrategyItems]') AND name = N'idxWpDocumentId')" +
"  DROP INDEX [idxWpDocumentId] ON [dbo].[AuditStrategyItems] WITH ( ONLINE = OFF )");

            DropColumn("AuditStrategyItems", null, "WpDocumentId", true);
        }

        public override void Down()
        {
            // Down drops the two new columns before re-adding WpDocumentId as a non-nullable
            // foreign key to WpDocuments.
            DropColumn("AuditStrategyItems", null, "JahresabschlussId", true);
            DropColumn("AuditStrategyItems", null, "WpDefaultDocumentId", true);
            AddForeignKeyColumn("WpDefaultFolders", null, "WpDefaultDocumentId", ModelDataType.Guid, true, "WpDefaultDocuments", null, "Id");

            AddForeignKeyColumn("AuditStrategyItems", null, "WpDocumentId", ModelDataType.Guid, false, "WpDocuments", null, "Id");
        }
    }

    /// <summary>
    /// Rebuilds the keys and indexes of AuditStrategyItems and TimeManagementItems from SQL text
    /// produced by MsSqlHelpers and run through ExecuteNativeCommand.
    /// </summary>
    [Migration("20100914083941")]
    [Description("CreateClusteredIndices")]
    public class CreateClusteredIndices : Migration
    {
        public override void Up()
        {
            // For each table the primary key drop and the index drop come before any create, so
            // the create statements run after the old key and indexes are gone.
            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("AuditStrategyItems"));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropAllIndexesOfTable("AuditStrategyItems"));
            // The same helper is called for Id and for the lookup columns; only its two boolean
            // arguments change between calls. Id alone gets the first one set.
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("AuditStrategyItems", "Id", true, false));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("AuditStrategyItems", "JahresabschlussId", false, true));

            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropPrimaryKeyOfTable("TimeManagementItems"));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLDropAllIndexesOfTable("TimeManagementItems"));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("TimeManagementItems", "Id", true, false));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("TimeManagementItems", "PruefungsTeamMitgliedId", false, false));
            ExecuteNativeCommand(MsSqlHelpers.GetSQLCreatePrimaryKey("TimeManagementItems", "WpDefaultDocumentId", false, false));

        }

        public override void Down()
        {
			
        }
    }
    /// <summary>
    /// Reworks the seed rows for default documents and their folders. Documents and folders are
    /// inserted, updated or deleted by fixed Guid, and folder numbers are shifted to make room for
    /// the new entries.
    /// </summary>
    [Migration("20101011121920")]
    [Description("ChangeWpDefaultDocumentSettings")]
    public class ChangeWpDefaultDocumentSettings : Migration
    {
        public override void Up()
        {
            // add selbst geschaffene Schutzrechte
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("0EE6DB33-F2F2-4374-8833-BFB6477D9CC7"), "Selbst geschaffene gewerbliche Schutzrechte und ähnliche Rechte und Werte", "Selbst geschaffene gewerbliche Schutzrechte und ähnliche Rechte und Werte", "Selbst geschaffene gewerbliche Schutzrechte und ähnliche Rechte und Werte", "AP A.1", 50, "WpSoft.Documents.SelbstGeschaffeneSchutzrechte", "PrueffeldMainPage", true, true, true, new Guid("eba248e7-4f6b-44c2-81a2-764286270067"), true, ""));
            // The folder is inserted after its document and passes that document's Guid as its
            // last Guid argument, which ties the two rows together.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("C85C909B-EAC7-4b90-BBC0-AAB8C31BDD0E"), "", 50, "A.1", false, false, true, false, new Guid("9fe53e19-2581-4419-8b74-192194ea19dd"), new Guid("0EE6DB33-F2F2-4374-8833-BFB6477D9CC7"), "Selbst geschaffene gewerbliche Schutzrechte und ähnliche Rechte und Werte"));
                // update Konzessionen
                ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("2c00da8e-4b15-4f2f-ac41-7d9366e834c1"), "entgeltlich erworbene Konzessionen, gewerbliche Schutzrechte und ähnliche Rechte und Werte", "entgeltlich erworbene Konzessionen, gewerbliche Schutzrechte und ähnliche Rechte und Werte", "entgeltlich erworbene Konzessionen, gewerbliche Schutzrechte und ähnliche Rechte und Werte", "AP A.2", 100, "WpSoft.Documents.Konzessionen", "PrueffeldMainPage", true, true, true, new Guid("eba248e7-4f6b-44c2-81a2-764286270067"), true, ""));
                // With A.1 taken by the new folder, the folders of four existing documents are set
                // to A.2 through A.5; they are found by default document Guid rather than by
                // folder Guid.
                ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumberingByWpDefaultDocumentId(new Guid("2c00da8e-4b15-4f2f-ac41-7d9366e834c1"), "A.2"));
                ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumberingByWpDefaultDocumentId(new Guid("229d14b2-bbe1-47e8-aeb6-3e13bc0ac080"), "A.3"));
                ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumberingByWpDefaultDocumentId(new Guid("6d89f0a1-373c-4140-8517-d768e3ff206d"), "A.4"));
                ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumberingByWpDefaultDocumentId(new Guid("1eab94bc-f594-4c99-bce3-76f6eaeb20af"), "A.5"));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("fbaa4989-f1e2-45d5-8425-3993c0511ee5")));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultDocument(new Guid("575870ca-04e5-4ec7-b537-becfa4ccfe48")));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumberingByWpDefaultDocumentId(new Guid("fae46e1b-1311-4663-92d8-8319521998d6"), "F.2"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumberingByWpDefaultDocumentId(new Guid("9a1f0eeb-e9b0-4488-87e6-b77373717eec"), "F.3"));

            // This folder Guid is inserted again below as the O.1 folder, so the delete must run
            // first or the insert would reuse an Id still in the table.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("871ba7cf-328f-47d1-8c28-edc11f6273db")));            
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultDocument(new Guid("1e3fc715-3344-4b77-99c6-5882e8a2b169")));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("49260d7f-94c0-4c92-a87e-a83734803ac2")));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("57c54a1d-a95b-446a-ac9e-4cee69f3c732"), "Sonderposten mit Rücklageanteil (Altfälle)", "Sonderposten mit Rücklageanteil (Altfälle)", "Sonderposten mit Rücklageanteil (Altfälle)", "AP O.1", 100, "WpSoft.Documents.SoPoMitRLAnteil", "PrueffeldMainPage", true, true, true, new Guid("1efcbe59-2e88-4ad1-9e78-47fe441deac2"), true, ""));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("871ba7cf-328f-47d1-8c28-edc11f6273db"), "", 100, "O.1", false, false, true, false, new Guid("a9de4f4a-8a24-47ff-a4cb-89b026071221"), new Guid("57c54a1d-a95b-446a-ac9e-4cee69f3c732"), "Sonderposten mit Rücklageanteil (Altfälle)"));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("bd1725d9-241f-439b-ac3b-774ff9d7d75d"), "Ingangsetzungs- und Erweiterungsaufwendungen (Altfälle)", "Ingangsetzungs- und Erweiterungsaufwendungen (Altfälle)", "Ingangsetzungs- und Erweiterungsaufwendungen (Altfälle)", "AP O.2", 200, "WpSoft.Documents.Ingangsetzung", "PrueffeldMainPage", true, true, true, new Guid("1efcbe59-2e88-4ad1-9e78-47fe441deac2"), true, ""));
                
            // Moves the I/J folders to K so the new aktive latente Steuern folder can take the I/J
            // number.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("I/J", "K"));
         //aktive latente Steuern
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("E7D02E79-7793-47b4-9CEF-A3E60D527584"), "Aktive latente Steuern", "Aktive latente Steuern", "Aktive latente Steuern", "AP I/J", 950, "WpSoft.Documents.AktiveLatenteSteuern", "PrueffeldMainPage", true, true, true, new Guid("dcf5b37b-3a36-434d-9c63-147b1455745c"), true, "Aktive latente Steuern"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("4F7F194E-058B-4e0c-810A-7E781C1B817A"), "", 850, "I/J", false, false, true, false, null, new Guid("E7D02E79-7793-47b4-9CEF-A3E60D527584"), "Aktive latente Steuern"));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("855cdd37-af65-45c4-9f5d-bb913d84dcc5")));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("761b552d-a501-4da9-9da8-ff8a10471e80")));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("247a1515-8200-4e5a-9dd6-d1b04237bb45")));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("70767aad-b185-46b1-a433-a2a41cae3d62")));

            // The letter shifts run backwards from the end of the alphabet: Y to Z before X to Y,
            // and so on. Run forwards, O to P followed by P to R would carry the former O folders
            // on to R and merge two groups. Backwards, each target letter is emptied before
            // anything moves into it. Q is skipped, since P becomes R.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("Y", "Z"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("X", "Y"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("W", "X"));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("V", "W"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("U", "V"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("T", "U"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("S", "T"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("R", "S"));
            
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("P", "R"));
            // O to P frees the letter O, which the passive latente Steuern folder inserted below
            // takes.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("O", "P"));

            //passive latente Steuern
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("4EF9AEA9-A376-4201-9B7B-843FE374B842"), "Passive latente Steuern", "Passive latente Steuern", "Passive latente Steuern", "AP O.", 1450, "WpSoft.Documents.PassiveLatenteSteuern", "PrueffeldMainPage", true, true, true, new Guid("dcf5b37b-3a36-434d-9c63-147b1455745c"), true, "Passive latente Steuern"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("1BE9C755-1D57-4ea8-8D03-A3245A8E1BC8"), "", 1350, "O", false, false, true, false, null, new Guid("4EF9AEA9-A376-4201-9B7B-843FE374B842"), "Passive latente Steuern"));


            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering("K.", "K", true));
        }

        public override void Down()
        {

        }
    }
    /// <summary>
    /// Updates two existing default document rows in place, identified by Guid; no rows are added
    /// or removed.
    /// </summary>
    [Migration("20101126121851")]
    [Description("RenameReorganizeDocuments1")]
    public class RenameReorganizeDocuments1 : Migration
    {
        public override void Up()
        {
          ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("50be5d26-5a2e-4824-8a2d-c63dcb88f9cd"), "Wesentlichkeit, Toleranzwesentlichkeit und Nichtaufgriffsgrenze", "Wesentlichkeit, Toleranzwesentlichkeit und Nichtaufgriffsgrenze", "Wesentlichkeit, Toleranzwesentlichkeit und Nichtaufgriffsgrenze", "", 700, "WpSoft.Documents", "WesentlichkeitNichtaufgriffgrenzePage", true, false, false, new Guid("03b49fa3-423d-4c3c-98a1-1f426a30c17d"), true, ""));
          ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("e10d8f20-73d8-450a-a55d-1147c8f45d35"), "Erste Risikoeinschätzung", "Erste Risikoeinschätzung", "Erste Risikoeinschätzung", "HA 3.2", 200, "WpSoft.Documents", "BeauftragungPage", true, false, false, new Guid("3b58814d-62b8-4a5a-9b12-e7859e45a63a"), true, ""));
        }

        public override void Down()
        {

        }
    }
    /// <summary>
    /// Restructures folders: folder 10 and the two folders numbered 10.1 and 10.2 are updated, one
    /// folder is deleted, and six folders are renumbered 5.4 to 5.9.
    /// </summary>
    [Migration("20101204194100")]
    [Description("ChangeFolderStructure1")]
    public class ChangeFolderStructure1 : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("c09d87d4-282a-4020-bd8b-8c65e839157b"), "Reports", 1000, "10", false, true, false, false, null, null, string.Empty));
            // The Guid passed after the four flags is the Id of folder 10, updated just above,
            // which ties both child folders to it; their order values 100 and 200 set their
            // sequence there.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("18c4f7ec-4e9d-4668-a753-1485fd0096c7"), "Management-Letter", 100, "10.1", false, true, false, false, new Guid("c09d87d4-282a-4020-bd8b-8c65e839157b"), null, string.Empty));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("eaaccc63-a399-414a-b397-7fff63130a81"), "Hinweise für Folgeprüfungen", 200, "10.2", false, true, false, false, new Guid("c09d87d4-282a-4020-bd8b-8c65e839157b"), null, string.Empty));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("7f82bb01-5407-4a93-8632-9d3fa236fe0b")));

            // Renumbering here uses the overload that picks the row by Guid rather than by its old
            // number, so each call touches only the one row it names.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("ea561076-2f19-497a-9b29-d46a152d36d9"), "5.4"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("9ec8e375-cefe-47d9-b6d0-38cf7db9bf6e"), "5.5"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("baedc317-eb10-4061-9582-a43c24f1d1f4"), "5.6"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("1ba6c06a-fea2-4950-944d-bd2a02842c2c"), "5.7"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("e69cf521-2c44-40c1-9e39-23688e30a534"), "5.8"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("57cdebe2-3c7b-4cb4-ba0d-b1ddeece70b7"), "5.9"));

        }

        public override void Down()
        {

        }
    }
    /// <summary>
    /// Adds to Attachments a NOT NULL IsReadOnly flag and a nullable FilePath string limited by the
    /// trailing size argument to 1024.
    /// </summary>
    [Migration("20101210132901")]
    [Description("ExtendAttachment")]
    public class ExtendAttachment : Migration
    {
        public override void Up()
        {          
            AddColumn("Attachments", null, "IsReadOnly", ModelDataType.Boolean, false);
            AddColumn("Attachments", null, "FilePath", ModelDataType.String, true, 1024);
        }

        public override void Down()
        {

        }
    }

    /// <summary>
    /// Seeds one default document and its folder, numbered 10.3 with order 300. This places it
    /// after 10.1 and 10.2, with orders 100 and 200, under the folder 10 that
    /// ChangeFolderStructure1 set up.
    /// </summary>
    [Migration("20101212144341")]
    [Description("Zusammenfassung Prüfungsvorgehen")]
    public class AddZusammenfassungPruefungsvorgehen : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("CE9454B9-A7C4-4a66-AAD8-5B733E393286"),"Zusammenfassung Prüfungsvorgehen","Zusammenfassung Prüfungsvorgehen","Zusammenfassung Prüfungsvorgehen","HA 10.3", 300, "WpSoft.Documents", "ZusammenfassungPruefungsvorgehen", false, false, false, null, false, ""));
            // The document is inserted first because the folder carries its Guid as the last Guid
            // argument; the Guid before it ties the folder to folder 10.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("DB6A0492-EAAE-4faf-81AE-1B6F46625520"),"Zusammenfassung Prüfungsvorgehen", 300, "10.3", false, true, false, false,new Guid("c09d87d4-282a-4020-bd8b-8c65e839157b"),new Guid("CE9454B9-A7C4-4a66-AAD8-5B733E393286"),""));
        }

        public override void Down()
        {

        }
    }

    /// <summary>
    /// Position is added as a nullable Int32, so existing WpDocuments rows hold NULL there after
    /// the migration.
    /// </summary>
    [Migration("20120126141904")]
    [Description("AddPositionColumnToWpDocument")]
    public class AddPositionColumnToWpDocument : Migration
        {
            public override void Up()
            {
                AddColumn("WpDocuments", null, "Position", ModelDataType.Int32, true);
            }

            public override void Down()
            {

            }
        }
}
