/*
 * Moves the Davon Vermerke documents into the regular document tree. Up first renames the menu
 * entries and document names of the remaining tree documents, and inserts two new default
 * documents with their documents. It then calls MoveAndDelete for each obsolete-to-parent pair in
 * ObsoleteDavonVermerke to move positions into the parent. Finally it deletes four further tree
 * documents with Delete. MoveAndDelete ends in Delete, so each obsolete document is deleted only
 * after its positions were moved.
 */
using System;
using System.Linq;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
	[Migration("20160226143600")]
	[Description("Move all Davon Vermerke to the regular tree")]
	public class MoveDavonVermerkeToRegularDocuments : Migration
	{
		public override void Up()
		{
			// ChangeMenuName and ChangeDocumentName receive the new name and the document guid, in
			// that order. The menu and the document are renamed by separate commands.
			string updateMenuName = string.Format(Resources.ChangeMenuName, "Davon Vermerke innerhalb Bilanz", Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeInnerhalb);
			ExecuteNativeCommand(updateMenuName);

			string updateDocumentName = string.Format(Resources.ChangeDocumentName, "Davon Vermerke innerhalb Bilanz", Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeInnerhalb);
			ExecuteNativeCommand(updateDocumentName);

			updateMenuName = string.Format(Resources.ChangeMenuName, Resources.BilanzAktivDavon, Constants.WpDefaultDocumentDavonGuid.Tree.BilanzAktiv);
			ExecuteNativeCommand(updateMenuName);

			updateDocumentName = string.Format(Resources.ChangeDocumentName, Resources.BilanzAktivDavon, Constants.WpDefaultDocumentDavonGuid.Tree.BilanzAktiv);
			ExecuteNativeCommand(updateDocumentName);

            // Create Document Tree for the other document BilanzPassiv with davon.
            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    Constants.WpDefaultDocumentDavonGuid.Tree.BilanzPassiv
                    , Resources.BilanzPassivDavon
                    , Resources.BilanzPassivDavon
                    , Resources.BilanzPassivDavon
                    , Resources.NoValue
                    , 762920
                    , ""
                    , ""
                    , false
                    , false
                    , false
                    , Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeInnerhalb
                    , false
                    , string.Empty
                    , true
                    , -222
                )
            );

            // Create the menu item for this document
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(Constants.WpDefaultDocumentDavonGuid.Tree.BilanzPassiv.ToString()));

			// These GuV-specific format strings take only the document guid.
			updateMenuName = string.Format(Resources.ChangeMenuNameGuVDavon, Constants.WpDefaultDocumentDavonGuid.Tree.GuV);
			ExecuteNativeCommand(updateMenuName);

			updateDocumentName = string.Format(Resources.ChangeDocumentNameGuVDavon, Constants.WpDefaultDocumentDavonGuid.Tree.GuV);
			ExecuteNativeCommand(updateDocumentName);

            // Create Document Tree for the other document GuV with davon.
            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeAusserhalb
                    , Resources.GuVDavon
                    , Resources.GuVDavon
                    , Resources.GuVDavon
                    , Resources.NoValue
                    , 877640
                    , ""
                    , ""
                    , false
                    , false
                    , false
                    , Constants.WpDefaultDocumentGuid.MenuV
                    , false
                    , string.Empty
                    , true
                    , 222
                )
            );

            // Create the menu item for this document
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeAusserhalb.ToString()));

			// Each entry's Key is the obsolete document and its Value is the document its
			// positions move to, matching MoveAndDelete's parameter order.
			foreach (var obsoleteGuid in Constants.WpDefaultDocumentDavonGuid.ObsoleteDavonVermerke)
			{
				MoveAndDelete(obsoleteGuid.Key, obsoleteGuid.Value);
			}

			// These four tree documents are removed without first moving their positions anywhere.
			Delete(Constants.WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
			Delete(Constants.WpDefaultDocumentDavonGuid.Tree.Eigenkapital);
			Delete(Constants.WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
			Delete(Constants.WpDefaultDocumentDavonGuid.Tree.Personalaufwand);
		}

		public override void Down()
		{
		}

		/// <summary>
		/// Runs two SQL steps and then Delete. The first step moves the obsolete document's rows
		/// with position = 1 to newParentGuid. The second rewires the rows that were attached to
		/// those moved rows.
		/// </summary>
		private void MoveAndDelete(Guid obsoleteDavonGuid, Guid newParentGuid)
		{
			// Section 1. Move all positions of the obsolete davon vermerk into the positions list of the new matching parent document.
			var updateObsoleteDocuments = string.Format(
                @"update " + Resources.MsTableDefaultPosition + @" set DocId = '{0}' where DocId = '{1}' and position = 1;"
				, newParentGuid, obsoleteDavonGuid
			);
			// This must run before the second step, whose join looks for the moved rows under
			// newParentGuid. Run the other way round, that join would not see the moved rows.
			ExecuteNativeCommand(updateObsoleteDocuments);

			// Section 2. Move all davon vermerk positions from the obsolete document into the position list of the new matching vermerk document.
			updateObsoleteDocuments = string.Format(@"
update p set p.DocId = pp.DocId, p.Sort = pp.Sort, p.ParentId = pp.ParentId, p.Numbering = pp.Numbering
from " + Resources.MsTableDefaultPosition + @" as p
join " + Resources.MsTableDefaultPosition + @" as pp on p.DocId = pp.Id and pp.DocId = '{1}'

update " + Resources.MsTableDefaultPosition + @" set ParentId = null
where ParentId in (SELECT distinct(Id) FROM " + Resources.MsTableDefaultPosition + @" WHERE DocId = '{1}' AND Position = 1)
"
				, obsoleteDavonGuid, newParentGuid);

			// Only {1}, the new parent, appears in this SQL. Example: row X with Position 1 moved
			// from obsolete O to parent P. A row Y whose DocId equals X.Id takes X's DocId P,
			// Sort, ParentId and Numbering. Afterwards, any row whose ParentId is a Position 1 row
			// of P, such as X, has its ParentId cleared.
			ExecuteNativeCommand(updateObsoleteDocuments);

			// Deletion comes last, so no row is removed before it was moved.
			Delete(obsoleteDavonGuid);
		}

		/// <summary>
		/// Shared by MoveAndDelete and the four direct deletions in Up. The SQL comes entirely from
		/// DefaultConfigHelpers.GetSQLDeleteDefaultDocument.
		/// </summary>
		private void Delete(Guid obsoleteDavonGuid)
		{
			// Section 3. Delete positions and document of the obsolete document.
			var deleteOrphandObsoleteDocuments = DefaultConfigHelpers.GetSQLDeleteDefaultDocument(obsoleteDavonGuid);
			ExecuteNativeCommand(deleteOrphandObsoleteDocuments);
		}
	}
}
