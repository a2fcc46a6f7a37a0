namespace GarlaLio.Properties
{
    internal static partial class Resources
    {
        /// <summary>Template key of the asset schedule page (AnlagenspiegelPage.DefaultTemplate).</summary>
        internal static string RLA
        {
            get { return "RLA"; }
        }

        /// <summary>The text of this message exists nowhere in the code; none is invented here, the read throws.</summary>
        internal static string ExcHtmlMittelwerteAnlagenspiegel
        {
            get { throw new global::System.NotSupportedException("The text ExcHtmlMittelwerteAnlagenspiegel is not part of this build"); }
        }

        internal static string Zahlenmodul
        {
            get { return "Zahlenmodul"; }
        }
    }
}
