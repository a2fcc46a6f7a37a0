/*
 * Sets IsPlannable to 1 on the Investitionszuschuesse default document only; if no row has that
 * PersistenceId, the update changes nothing.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190611115400")]
    public class InvestitionPlannable : Migration
    {
        public InvestitionPlannable()
            : base()
        {
        }

        public override void Up()
        {
            // string.Format writes the Guid as text between the quotes.
            var updateDefaultDocument = string.Format("UPDATE WpDefaultDocument SET IsPlannable=1 WHERE PersistenceId='{0}'", WpDefaultDocumentGuid.Investitionszuschuesse);
            ExecuteNativeCommand(updateDefaultDocument);
        }

        public override void Down()
        {
        }
    }
}
