/*
 * Adds one column through DefaultConfigHelpers.AddColumn and then runs a fixed statement read
 * whole from StringPool.
 */
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20250729120000)]
    public class AddContextIdTeilbereichspruefer : Migration
    {
        public AddContextIdTeilbereichspruefer()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            // Shares its second and last two arguments with the AddColumn calls in the
            // Jahresabschluss and Folder migrations; only the first and third arguments differ.
            db.Execute(DefaultConfigHelpers.AddColumn(StringPool.ReadPackedString(120259), StringPool.ReadPackedString(129621), StringPool.ReadPackedString(130209), StringPool.ReadPackedString(129667), StringPool.ReadPackedString(129667)));
            string statement = StringPool.ReadPackedString(130236);
            db.Execute(statement);
        }
    }
}
