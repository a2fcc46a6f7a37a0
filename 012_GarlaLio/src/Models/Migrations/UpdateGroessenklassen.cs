/*
 * Flips the Dmode of the Groessenklassen default documents between 0 and 1 in a single UPDATE,
 * covering both the Konzern and the plain variant.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20240502151100)]
    public class UpdateGroessenklassen : Migration
    {
        public UpdateGroessenklassen() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {

            // (Dmode + 1) % 2 maps 0 to 1 and 1 to 0, while a 2 would become 1. Running the
            // statement twice restores the original 0 and 1 values.
            var query = $"UPDATE {nameof(WpDefaultDocument)} SET {nameof(WpDefaultDocument.Dmode)} = ({nameof(WpDefaultDocument.Dmode)} + 1) % 2" +
                $" WHERE {nameof(WpDefaultDocument.WpBaseClassGuid)} = '{WpDefaultDocumentKonzernGuid.Groessenklassen}' OR {nameof(WpDefaultDocument.WpBaseClassGuid)} = '{WpDefaultDocumentGuid.Groessenklassen}'";

            db.Execute(query);
        }
    }
}
