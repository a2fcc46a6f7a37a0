namespace GarlaLio
{
    /// <summary>
    /// Build-wide switches read by the constant classes.
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// True in a Debug build, false in a Release build.
        /// </summary>
#if DEBUG
        public const bool DEBUG_MODE = true;
#else
        public const bool DEBUG_MODE = false;
#endif
    }
}
