/*
 * Links one default folder to one default document. It then points every folder made from that
 * default folder at the document in the same Jahresabschluss made from that default document.
 */
namespace MigrationManager
{
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;

  [Migration("20121129130600")]
  [Description("Add missing WpDefaultFolder entries")]
  public class AddMissingDefaultFolders : Migration
  {
    public override void Up()
    {
      // The IS NULL test leaves an already set link untouched.
      this.ExecuteNativeCommand("UPDATE WpDefaultFolders SET WpDefaultDocumentId = '2DC28034-A0CF-42DD-85AD-70491AE39214' WHERE Id = '5B5949C2-F3E1-4DA2-B401-494F1FFDE0F2' AND WpDefaultDocumentId IS NULL");
      this.ExecuteNativeCommand("UPDATE WpFolders SET WpDocumentId = wd.Id FROM WpFolders wf INNER JOIN WpDocuments wd ON wf.JahresabschlussId = wd.JahresabschlussId WHERE wf.WpDefaultFolderId = '5B5949C2-F3E1-4DA2-B401-494F1FFDE0F2' AND WpDefaultDocumentId = '2DC28034-A0CF-42DD-85AD-70491AE39214'");
    }

    public override void Down()
    {
    }
  }
}
