namespace GarlaLio
{
    /// <summary>
    /// Small enumerations of the program.
    /// </summary>
    public static partial class Enums
    {
        /// <summary>
        /// Facts about the running program that WpSingleton reads from its assembly.
        /// </summary>
        public enum AssemblyInfos
        {
            AssemblyName,
            AssemblyVersion,
            ReleaseDate
        }

        /// <summary>
        /// Which database the program connects to; the name is stored in the DbType setting. File is
        /// a database file attached to the local instance.
        /// </summary>
        public enum ConnectionType
        {
            Server,
            Client,
            Local,
            File
        }
    }
}
