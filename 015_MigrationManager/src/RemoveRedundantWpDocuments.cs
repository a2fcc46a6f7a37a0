/*
 * Deletes every WpDocuments row created from one default document that has no parent and Mapping
 * 0. The WpDocumentValues, WpFormalfelder and WpFolders rows pointing at those documents are
 * deleted with them.
 */
namespace MigrationManager
{
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;

  [Migration("20121203111500")]
  [Description("Remove redundant WpDocuments")]
  public class RemoveRedundantWpDocuments : Migration
  {
    public override void Up()
    {
      // Referencing rows go first and the documents last. The subquery runs again in each
      // statement, and because the earlier deletes leave WpDocuments untouched, all four
      // statements select the same documents.
      this.ExecuteNativeCommand("DELETE WpDocumentValues WHERE WpDocumentId IN (SELECT Id FROM WpDocuments WHERE WpDefaultDocumentId = '36CE6C84-25E2-4324-8BA4-739FFB2CD60C' AND ParentWpDocumentId IS NULL AND Mapping = 0);");
      this.ExecuteNativeCommand("DELETE WpFormalfelder WHERE WpDocumentId IN (SELECT Id FROM WpDocuments WHERE WpDefaultDocumentId = '36CE6C84-25E2-4324-8BA4-739FFB2CD60C' AND ParentWpDocumentId IS NULL AND Mapping = 0);");
      this.ExecuteNativeCommand("DELETE WpFolders WHERE WpDocumentId IN (SELECT Id FROM WpDocuments WHERE WpDefaultDocumentId = '36CE6C84-25E2-4324-8BA4-739FFB2CD60C' AND ParentWpDocumentId IS NULL AND Mapping = 0);");
      this.ExecuteNativeCommand("DELETE WpDocuments WHERE Id IN (SELECT Id FROM WpDocuments WHERE WpDefaultDocumentId = '36CE6C84-25E2-4324-8BA4-739FFB2CD60C' AND ParentWpDocumentId IS NULL AND Mapping = 0);");
    }

    public override void Down()
    {
    }
  }
}
