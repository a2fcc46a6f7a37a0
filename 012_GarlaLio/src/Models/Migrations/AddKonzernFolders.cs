using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210910162000L)]
    public partial class AddKonzernFolders : Migration
    {
        #region Constructor

        /// <summary>
        /// Empty parameterless constructor; only the implicit base Migration constructor runs.
        /// </summary>
        public AddKonzernFolders()
        {
        }

        #endregion
    }
}
