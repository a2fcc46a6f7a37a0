/*
 * Defines a Migration subclass whose parameterless constructor runs only the base constructor.
 */
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    public partial class AddKonzernFolders : Migration
    {
        #region Constructor

        public AddKonzernFolders()
        {
        }

        #endregion
    }
}
