namespace GarlaLio.Helpers.IO
{
    /// <summary>
    /// Texts of the compression helpers.
    /// </summary>
    internal static class LocalizedText
    {
        internal static string SourceFilepathIsEmpty
        {
            // The first two texts are parameter names, not sentences, so they suit an argument
            // exception's paramName.
            get { return "sourceFilePath"; }
        }

        internal static string TargetFilepathIsEmpty
        {
            get { return "targetFilePath"; }
        }

        internal static string SourceAndTargetFilenamesAreSame
        {
            // The only sentence here, shown when both paths are the same.
            get { return "Quell- und Zieldatei dürfen nicht gleich sein."; }
        }
    }
}
