namespace GarlaLio.Interface
{
    /// <summary>
    /// Display level of a default position. Davon is the level WpDefaultDocumentDavonGuid.GetLevel
    /// gives a davon note.
    /// </summary>
    public enum WpDefaultPositionLevel
    {
        Informalistic = 0,
        Davon = 4
    }

    public static class WpDefaultPositionLevelExtensions
    {
        /// <summary>
        /// The number stored for the level in the database.
        /// </summary>
        public static int EvaluateConstantValue(this WpDefaultPositionLevel level)
        {
            return (int)level;
        }
    }
}
