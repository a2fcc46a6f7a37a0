namespace GarlaLio.Properties
{
    internal static partial class Resources
    {
        /// <summary>Template key of the asset schedule page (AnlagenspiegelPage.DefaultTemplate).</summary>
        internal static string RLA
        {
            get { return "RLA"; }
        }

        internal static string ExcHtmlMittelwerteAnlagenspiegel
        {
            get { return "Die Summe der Abschreibungen im Anlagenspiegel ({0:N2}) weicht vom Wert des Dokuments ({1:N2}) ab."; }
        }

        internal static string Zahlenmodul
        {
            get { return "Zahlenmodul"; }
        }
    }
}
