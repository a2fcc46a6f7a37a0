using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210215170000)]
    public class ReintegrateSonderPostenderBilanz : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var rForm = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.SonderpostenBilanz,
                "WpEoCf_SonderpostenBilanz_Form", "EoCfSonderpostenBilanz", "WpKonzernFchart", string.Empty, 0, null, null,
                false, false, false, WpDefaultDocumentGuid.MenuV, false, string.Empty, false, 0));

            var rSub = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.SonderpostenRuecklageanteil,
                "WpEoCf_SonderpostenBilanz_Form", "EoCfSonderpostenBilanz", "WpKonzernFchart", "EoCfSonderpostenBilanzItem", 0,
                "WpEoCf_SonderpostenBilanzItem", Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.SonderpostenBilanz, false, string.Empty, false, 0));

            var rSub2 = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.IngangsetzungsAufwand,
                "WpEoCf_SonderpostenBilanz_Form", "EoCfSonderpostenBilanz", "WpKonzernFchart", "EoCfSonderpostenBilanzItem", 0,
                "WpEoCf_SonderpostenBilanzItem", Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.SonderpostenBilanz, false, string.Empty, false, 0));

            var result = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentGuid.SonderpostenBilanz.ToString());
            var result2 = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentGuid.SonderpostenRuecklageanteil.ToString());
            var result3 = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentGuid.IngangsetzungsAufwand.ToString());

            var rSubmenu = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderGuid.SonderpostenBilanz,
                "WpEoCf_SonderpostenBilanz_Form", 0, string.Empty, false, false, false, false, null, WpDefaultDocumentGuid.SonderpostenBilanz, string.Empty));

            var rSubmenuSub = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderGuid.SonderpostenRuecklageanteil,
                string.Empty, 0, string.Empty, false, false, false, false, WpDefaultFolderGuid.SonderpostenBilanz, WpDefaultDocumentGuid.SonderpostenRuecklageanteil, "WpEoCf_SonderpostenBilanz_Form"));

            var rSubmenuSub2 = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderGuid.IngangsetzungsAufwand,
                string.Empty, 0, string.Empty, false, false, false, false, WpDefaultFolderGuid.SonderpostenBilanz, WpDefaultDocumentGuid.IngangsetzungsAufwand, "WpEoCf_SonderpostenBilanz_Form"));

        }
    }
}
