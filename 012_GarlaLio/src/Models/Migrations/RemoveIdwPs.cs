/*
 * Renames eleven default documents, marks five as job-relevant and removes the link rows that
 * point to BeziehungenNahestendePersonen. Migrate does this work through two public static
 * helpers: UpdateDocumentTitle writes one new title across three tables, and SetJobRelevant sets
 * one flag. Each document is addressed by a Guid constant from WpDefaultDocumentGuid, and each
 * statement is a separate Execute call.
 */
using Holders;
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
	[Migration(20241114163500)]
	public class RemoveIdwPs : Migration
	{
		public RemoveIdwPs()
		{
		}

		public override void Migrate(WpSoftDatabase db)
		{
			// Titles come from StringPool.ReadPackedString by numeric key. Following the parameter
			// order, the first key gives the new name and the second gives the old name still
			// expected on file rows.
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.BestaetigungenDritter, StringPool.ReadPackedString(123826), StringPool.ReadPackedString(123869));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.KmuKriterien, StringPool.ReadPackedString(123912), StringPool.ReadPackedString(123957));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.IDWVeroeffentlichung, StringPool.ReadPackedString(124034), StringPool.ReadPackedString(124107));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.KommunikationAufsichtsorgan, StringPool.ReadPackedString(124152), StringPool.ReadPackedString(124269));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.Unregelmaessigkeiten, StringPool.ReadPackedString(124342), StringPool.ReadPackedString(124377));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.BesonderheitenErstpruefung, StringPool.ReadPackedString(124414), StringPool.ReadPackedString(117901));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.KontrollRisikoKontrollenImRechnungswesen, StringPool.ReadPackedString(124495), StringPool.ReadPackedString(124594));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.KontrollenImITBereich, StringPool.ReadPackedString(124651), StringPool.ReadPackedString(124742));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.InhRisikoGeschaeftstaetigkeit, StringPool.ReadPackedString(124791), StringPool.ReadPackedString(124854));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.InhRisikoRechnungslegungspolitik, StringPool.ReadPackedString(124891), StringPool.ReadPackedString(125002));
			UpdateDocumentTitle(db, WpDefaultDocumentGuid.EreignisseBilanzstichtag, StringPool.ReadPackedString(125049), StringPool.ReadPackedString(125098));
			// Setting the flag to 1 can be repeated; a document that is already marked stays
			// marked.
			SetJobRelevant(db, WpDefaultDocumentGuid.BeachtungWichtigerZiele);
			SetJobRelevant(db, WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer);
			SetJobRelevant(db, WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement);
			SetJobRelevant(db, WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister);
			SetJobRelevant(db, WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision);

			// Only link rows that name BeziehungenNahestendePersonen as their linked target are
			// deleted; the document's own WpDefaultDocument row is left in place.
			int plDocXDocAffected = db.Execute(Sql.FmtSql($@"
DELETE FROM [dbo].[WpDefaultDocXDoc] WHERE [LinkedWpDefaultDocumentGuid] = {WpDefaultDocumentGuid.BeziehungenNahestendePersonen}"));

			// The same removal for factory links, matched on LinkedFactoryGuid.
			int plDocXFactAffected = db.Execute(Sql.FmtSql($@"
DELETE FROM [dbo].[WpDefaultDocXFactory] WHERE [LinkedFactoryGuid] = {WpDefaultDocumentGuid.BeziehungenNahestendePersonen}"));
		}

		public static void UpdateDocumentTitle(
			WpSoftDatabase db,
			Guid wpDefaultDocumentId,
			string newName,
			string oldName
		)
		{
			// All three name columns, including the English title, take newName whatever they held
			// before.
			int docTreeAffected = db.Execute(Sql.FmtSql(
				$@"UPDATE [dbo].[WpDefaultDocument]
SET [DocumentName] = {newName},
[DocumentTitleEn] = {newName},
[LinkedDocumentName] = {newName}
WHERE [WpDefaultDocumentId] = {wpDefaultDocumentId}"));

			// File rows are renamed only while they still carry oldName, so a file row with any
			// other name keeps it. Once newName is in place, a second run matches nothing here
			// unless the two names are equal.
			int fileTreeAffected = db.Execute(Sql.FmtSql($@"
UPDATE [dbo].[WpDefaultDocumentFile]
SET [DocumentName] = {newName}
WHERE [WpDefaultDocumentId] = {wpDefaultDocumentId}
AND [DocumentName] = {oldName}"));

			// Folder entries for the document are renamed without any oldName check.
			int wpFileTreeAffected = db.Execute(Sql.FmtSql($@"
UPDATE [dbo].[WpFolderStructure]
SET [Name] = {newName}
WHERE [WpDefaultDocumentId] = {wpDefaultDocumentId}"));
		}

		public static void SetJobRelevant(
			WpSoftDatabase db,
			Guid wpDefaultDocumentId
		)
		{
			int plDocXFactAffected = db.Execute(Sql.FmtSql($@"
UPDATE [dbo].[WpDefaultDocument]
SET [IsJobRelevant] = 1
WHERE [WpDefaultDocumentId] = {wpDefaultDocumentId}"));
		}
	}
}
