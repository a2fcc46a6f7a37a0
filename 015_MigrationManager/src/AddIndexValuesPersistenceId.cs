/*
 * Creates a nonclustered index on FK_INSTANCE_ID of the document-instance table, with the
 * tree-item and process-information keys included so that queries filtering on instance and
 * reading only those keys can be answered from the index.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("new index for WpDocumentValues on PersistenceId")]
    [Migration("20150522141100")]
    public class AddIndexValuesPersistenceId : Migration
    {   
        public override void Up()
        {
            ExecuteNativeCommand("CREATE NONCLUSTERED INDEX IXWpDocumentInstancePersistenceId ON ELS_WPSTATIC_COCKPIT_WP_DOCUMENT_INSTANCE (FK_INSTANCE_ID) INCLUDE (FK_TREEITEM_ID, FK_PROCESSINFORMATION_INSTANCE_ID)");
        }
        
        public override void Down()
        {}
    }
}
