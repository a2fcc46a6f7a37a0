/*
 * Deletes every QualityFrameworkEntryXWpDefaultDocument row that links the KmuKriterien document,
 * and leaves that document itself in place, which RemoveIdwPs retitles.
 */
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
	[Migration(20241114163600)]
	public class RemoveIdwPs2 : Migration
	{
		public RemoveIdwPs2()
		{
		}

		public override void Migrate(WpSoftDatabase db)
		{
			int plQualityFrameworkEntryXWpDefaultDocumentAffected = db.Execute(Sql.FmtSql($@"
DELETE FROM [dbo].[QualityFrameworkEntryXWpDefaultDocument] WHERE [WpDefaultDocumentId] = {WpDefaultDocumentGuid.KmuKriterien}"));
		}
	}
}
