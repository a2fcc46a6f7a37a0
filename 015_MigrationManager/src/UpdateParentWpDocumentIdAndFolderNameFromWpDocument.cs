/*
 * Copies FolderName from each document's default onto every WpDocuments row. It then sets each
 * document's parent to the document in the same Jahresabschluss created from its default's parent
 * default.
 */
namespace MigrationManager
{
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20120206085522")]
  [Description("UpdateParentWpDocumentIdAndFolderNameFromWpDocument")]
  public class UpdateParentWpDocumentIdAndFolderNameFromWpDocument : Migration
  {
    public override void Up()
    {
      // With no WHERE clause every row is updated, and a document whose default row is missing
      // gets NULL.
      ExecuteNativeCommand("UPDATE WpDocuments SET FolderName=(SELECT FolderName FROM WpDefaultDocuments WHERE Id = WpDocuments.WpDefaultDocumentId)");

      // The inner joins skip documents whose default has no parent, so their ParentWpDocumentId is
      // left as it was.
      ExecuteNativeCommand(@"UPDATE d SET d.ParentWpDocumentId = pd.Id " +
                            "FROM WpDocuments d " +
                            "INNER JOIN WpDefaultDocuments dd ON d.WpDefaultDocumentId = dd.Id " +
                            "INNER JOIN WpDefaultDocuments pdd ON dd.ParentDefaultDocumentId = pdd.Id " +
                            "INNER JOIN WpDocuments pd ON pd.WpDefaultDocumentId = pdd.Id " +
                            "WHERE d.JahresabschlussId = pd.JahresabschlussId");
    }

    public override void Down()
    {
    }
  }
}
