namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Texts of the presentation converters.
    /// </summary>
    internal static class MainResources
    {
        internal static string constValTrue
        {
            get { return "ja"; }
        }

        internal static string constValFalse
        {
            get { return "false"; }
        }

        internal static string constTrue_Engl
        {
            get { return "true"; }
        }

        internal static string constTrue_Ge_Schl
        {
            get { return "nein"; }
        }

        internal static string rsconc_cvfail
        {
            // Ends with an open parenthesis and quote, so the text needs the value and the closing
            // characters appended after it.
            get { return "Der Wert kann nicht umgewandelt werden ('"; }
        }

        internal static string rsconv_Infinity
        {
            // A single non-ASCII character; the file encoding must keep it intact.
            get { return "∞"; }
        }

        internal static string ComputerDetails
        {
            get { return "Details"; }
        }

        internal static string NoSWP_ForManager
        {
            get { return "Keine Schwerpunktposition"; }
        }
    }
}
