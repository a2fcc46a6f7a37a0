namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// String constants of the principles page.
    /// </summary>
    internal static class StringConsts
    {
        internal static string STRING_EMPTY
        {
            get { return ""; }
        }
    }
}
