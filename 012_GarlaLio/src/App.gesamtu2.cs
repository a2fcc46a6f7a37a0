namespace GarlaLio
{
    public partial class App
    {
        /// <summary>
        /// The edition key the program runs as (KontrollRisikoKontrollumfeldPage shows its approval box only
        /// for the edition KeyAccessData.VersionTp). This build carries no edition keys, so it is empty and
        /// matches no edition.
        /// </summary>
        public static string Version => string.Empty;
    }
}
