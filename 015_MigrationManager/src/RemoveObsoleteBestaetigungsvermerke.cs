/*
 * Deletes document values and moveable item info rows for a fixed set of ids, all in context "nb".
 * Up calls two private helpers, and each builds one DELETE by string concatenation and runs it at
 * once. Document values are deleted in pairs, first the plain id and then the same id with
 * "SeparateReport" appended, and some pairs are followed by a moveable item info delete.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20180613170000")]
    public class RemoveObsoleteBestaetigungsvermerke : Migration
    {
        public RemoveObsoleteBestaetigungsvermerke()
            : base()
        {
        }

        public override void Up()
        {
            // For each id, rows owned by that id and rows owned by the id plus "SeparateReport"
            // are removed; an id with no matching rows deletes nothing and raises no error.
            DeleteDocumentValues("9AC073F8-E004-468C-B6D3-1267FC84C7E4", "nb");
            DeleteDocumentValues("9AC073F8-E004-468C-B6D3-1267FC84C7E4SeparateReport", "nb");

            DeleteDocumentValues("9E2050C6-B382-409C-AA3C-88D3E8E526CE", "nb");
            DeleteDocumentValues("9E2050C6-B382-409C-AA3C-88D3E8E526CESeparateReport", "nb");

            DeleteDocumentValues("11A83252-E301-4703-A58D-1DA64F95BB62", "nb");
            DeleteDocumentValues("11A83252-E301-4703-A58D-1DA64F95BB62SeparateReport", "nb");

            // Matches MoveableItemInfo by ReferenceGuid, which is a separate id from the document
            // value pairs around it.
            DeleteMoveableItemInfo("ba7f4233-5323-42ac-891b-b07b4d0b94ee", "nb");

            DeleteDocumentValues("0CB76C00-6508-4249-A5E5-D9C60836021D", "nb");
            DeleteDocumentValues("0CB76C00-6508-4249-A5E5-D9C60836021DSeparateReport", "nb");

            DeleteMoveableItemInfo("00000000-0000-0000-0000-000000000001", "nb");

            DeleteDocumentValues("A2C237BA-662C-4995-ACE9-2FFA04F322EC", "nb");
            DeleteDocumentValues("A2C237BA-662C-4995-ACE9-2FFA04F322ECSeparateReport", "nb");

            DeleteMoveableItemInfo("24d7d56f-bf62-406c-8f26-8867ee454ac6", "nb");

            DeleteDocumentValues("9EBBA5DF-63F6-4AC9-BD59-96DB4D33ED5F", "nb");
            DeleteDocumentValues("9EBBA5DF-63F6-4AC9-BD59-96DB4D33ED5FSeparateReport", "nb");

            DeleteMoveableItemInfo("00000000-0000-0000-0000-000000000002", "nb");

            DeleteDocumentValues("35A2CE1B-C966-476B-9AF1-D56204DB7748", "nb");
            DeleteDocumentValues("35A2CE1B-C966-476B-9AF1-D56204DB7748SeparateReport", "nb");

            DeleteMoveableItemInfo("fa090dab-3f9f-435a-8950-b7931974b377", "nb");

            DeleteDocumentValues("1FD7DB3E-80E5-4964-A05F-D348EBEC33A0", "nb");
            DeleteDocumentValues("1FD7DB3E-80E5-4964-A05F-D348EBEC33A0SeparateReport", "nb");

            DeleteMoveableItemInfo("73d2c792-fbe4-49c2-bb7c-212a6ededff6", "nb");
        }

        /// <summary>
        /// Builds the SQL by string concatenation, so the id must hold no quote. The statement is
        /// sent as one batch, so it carries no GO separator.
        /// </summary>
        private void DeleteDocumentValues(string persistenceId, string contextId)
        {
            // Both conditions have to hold, so only values owned by the given document and in the
            // given context are removed, and other contexts of the same document stay.
            string sql = @"DELETE FROM [WpDocumentValue]
WHERE OwningDocumentPersistenceId = " + "'" + persistenceId + "'" + " AND WpDocumentValueContextId = " + "'" + contextId + "'";
            ExecuteNativeCommand(sql);
        }

        private void DeleteMoveableItemInfo(string itemId, string contextId)
        {
            // Filters on ReferenceGuid and on a column also named WpDocumentValueContextId, each
            // compared as quoted text.
            string sql = @"DELETE FROM [MoveableItemInfo]
WHERE ReferenceGuid = " + "'" + itemId + "'" + " AND WpDocumentValueContextId = " + "'" + contextId + "'";
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
        }
    }
}
