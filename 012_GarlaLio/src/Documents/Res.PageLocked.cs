namespace GarlaLio.Documents
{
    internal static partial class Res
    {
        /// <summary>
        /// Another part of the partial class Res; it holds the message for a locked
        /// Jahresabschluss.
        /// </summary>
        internal static string Documents_PageLocked
        {
            get { return "Der Jahresabschluss ist gesperrt; die Seite kann nicht gedruckt werden."; }
        }
    }
}
