namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss
    {
        /// <summary>
        /// A year-end the client lists offer: no initial import, not deleted, backed up at least
        /// once and not used as a template.
        /// </summary>
        public static bool IsJapVisible(Jahresabschluss jap)
        {
            return jap.IsInitialImport != true && !jap.IsDeleted && jap.BackupStatus != null && jap.IsUsedAsTemplate == false;
        }

        /// <summary>
        /// A year-end with no backup status yet (the template list offers only these).
        /// </summary>
        public static bool IsJapInvisible(Jahresabschluss jap)
        {
            return jap.BackupStatus == null;
        }
    }
}
