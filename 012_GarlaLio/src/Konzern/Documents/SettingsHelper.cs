namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Signature settings the group pages read.
    /// </summary>
    internal static class SettingsHelper
    {
        /// <summary>The pages ask for a signature; nothing sets it, so it is false.</summary>
        internal static bool AskForSignature { get; set; }
    }
}
