using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210226131400)]
    public class UpdateMissingWpDefaultDocumentIds : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var sqlUpdate = string.Format("UPDATE[WpMANAGEMENT] SET ParentUserDefinedId='{0}' WHERE (TableName = 'WpDefaultDocument.WpDefaultDocumentId')", WpDefaultDocumentGuid.UserDefined);

            var result = db.Execute(sqlUpdate);
        }
    }
}
