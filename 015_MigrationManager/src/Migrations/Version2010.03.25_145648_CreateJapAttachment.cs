/*
 * Creates the JapAttachments table, then adds non-clustered indexes on id columns of it and eleven
 * other tables through CreateNonClusteredIndex. Each index statement is guarded by a sysindexes
 * lookup, so an index that already exists is skipped. An error inside the helper is printed and
 * rethrown, which ends Up at that index. Down drops only the new table.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;


namespace MigrationManager.Migrations
{
    [Migration("20100325145648")] 
    [Description("CreateJapAttachment")]
    public class CreateJapAttachment : Migration
    {
        public override void Up()
        {
            // FileTimeStamp is the only field passed true for nullability. TempFilename allows
            // 1024 characters, while FileName and Context are sized 250.
            AddTable("JapAttachments", (string)null, new Field("Id", ModelDataType.Guid),
                        new Field("FileName", ModelDataType.String).WithSize(250),
                        new Field("FileContent", ModelDataType.Blob),
                        new Field("IsOpened", ModelDataType.Boolean),
                        new Field("TempFilename", ModelDataType.String).WithSize(1024),
                        new Field("FileTimeStamp", ModelDataType.DateTime, true),
                        new Field("Context", ModelDataType.String).WithSize(250),
                        new ForeignKeyField("JahresabschlussId", ModelDataType.Guid, "Jahresabschluss"));


            // This call must come after AddTable, because it targets the table created just above.
            CreateNonClusteredIndex("JapAttachments",
                                    "idxJahresabschlussId",
                                    "JahresabschlussId");

            CreateNonClusteredIndex("WpDocumentValues",
                                    "idxWpDocumentId",
                                    "WpDocumentId");
            CreateNonClusteredIndex("WpDocumentValues",
                                    "idxContextId",
                                    "ContextId");
        
            // The name idxJahresabschlussId is reused across several tables. The existence check
            // matches on both table and name, so each table gets its own index.
            CreateNonClusteredIndex("WpDocuments",
                                    "idxJahresabschlussId",
                                    "JahresabschlussId");
            CreateNonClusteredIndex("WpDocuments",
                                    "idxWpDefaultDocumentId",
                                    "WpDefaultDocumentId");
        
            
            CreateNonClusteredIndex("WpFolders", 
                                    "idxJahresabschlussId",
                                    "JahresabschlussId");
            CreateNonClusteredIndex("WpFolders", 
                                    "idxWpDefaultFolderId" ,
                                    "WpDefaultFolderId");

            CreateNonClusteredIndex("WpFormalfelder",
                                    "idxJahresabschlussId" ,
                                   "JahresabschlussId");
            CreateNonClusteredIndex("WpFormalfelder",
                                    "idxWpDocumentId",
                                   "WpDocumentId");

            CreateNonClusteredIndex("TimeManagementItems",
                                             "idxPruefungsTeamMitgliedId",
                                             "PruefungsTeamMitgliedId");
            CreateNonClusteredIndex("TimeManagementItems",
                                    "idxWpDocumentId",
                                    "WpDocumentId");

            CreateNonClusteredIndex("PruefungsTeamMitglieder",
                                    "idxJahresabschlussId",
                                    "JahresabschlussId");

            CreateNonClusteredIndex("LastOpenedJahresabschlusses",
                                    "idxJahresabschlussId",
                                    "JahresabschlussId");

            CreateNonClusteredIndex("Jahresabschluss",
                                    "idxMandantId",
                                    "MandantId");

            CreateNonClusteredIndex("AuditStrategyItems",
                                    "idxWpDocumentId",
                                    "WpDocumentId");

            CreateNonClusteredIndex("Attachments",
                                    "idxWpDocumentId",
                                    "WpDocumentId");

            CreateNonClusteredIndex("AnsprechpartnerMitglieder",
                                    "idxJahresabschlussId",
                                    "JahresabschlussId");
        }

        public override void Down()
        {
            DropTable("JapAttachments");
        }


        /// <summary>
        /// Builds and runs one guarded CREATE NONCLUSTERED INDEX statement on a single ascending
        /// column. A null argument is treated as an empty string.
        /// </summary>
        public void CreateNonClusteredIndex(string tableName, string indexName, string indexColumnName)
        {            
                 try
            {
            // Text placed inside quoted SQL literals has each single quote doubled, so a'b becomes
            // 'a''b' and cannot end the literal early.
            string tableLiteral = (tableName ?? string.Empty).Replace("'", "''");
            string indexLiteral = (indexName ?? string.Empty).Replace("'", "''");
            // Text placed inside bracketed identifiers has each closing bracket doubled instead,
            // so a]b becomes [a]]b].
            string tableIdentifier = (tableName ?? string.Empty).Replace("]", "]]");
            string indexIdentifier = (indexName ?? string.Empty).Replace("]", "]]");
            string columnIdentifier = (indexColumnName ?? string.Empty).Replace("]", "]]");
            // IF NOT EXISTS looks the index up by the table's object id and the index name, so
            // running the statement again when the index exists does nothing.
            string sql = " IF NOT EXISTS (SELECT * FROM sysindexes WHERE id=object_id('"+tableLiteral+"') and name='"+indexLiteral+"') "+
            " CREATE NONCLUSTERED INDEX "+
            " [" + indexIdentifier + "] ON [" + tableIdentifier +"] " +
            " ( " +
            " [" + columnIdentifier + "] ASC " +
            " )" + 
            " WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";
            ExecuteNativeCommand(sql);
            }
            catch (Exception e)
            {
                Console.WriteLine("An Error ocurred while migrating: " + e.Message);
                // Rethrowing stops Up at this index, and the original exception is kept as
                // InnerException.
                throw new Exception("An Error ocurred while migrating: " + e.Message, e);
            }

        }

    }
}
