/*
 * Updates two folders by formatting one pooled statement with a pooled text and a folder Guid,
 * once per folder.
 */
using System;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20251001124300)]
    public class UpdateNewKonzernPages : Migration
    {
        public UpdateNewKonzernPages()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            UpdateFolder(db, new Guid("e8b0181c-a982-426c-85e7-e5ffcd6e8b89"), StringPool.ReadPackedString(131330));
            UpdateFolder(db, new Guid("6465456d-9498-4763-9f79-d615d9e2b0ea"), StringPool.ReadPackedString(131447));
        }

        private void UpdateFolder(WpSoftDatabase db, Guid guidSuchstring, string konzernGuid)
        {
            // {0} receives konzernGuid as given, and {1} receives the Guid in lowercase hyphenated
            // form, e.g. e8b0181c-a982-426c-85e7-e5ffcd6e8b89 for the first call. Any literal
            // brace in the pooled format must be doubled, or string.Format throws.
            string statement = string.Format(StringPool.ReadPackedString(131621), konzernGuid, guidSuchstring);
            db.Execute(statement);
        }
    }
}
