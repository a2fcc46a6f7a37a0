namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the top-level Documents pages: messages added to a page's signature.
    /// </summary>
    internal static partial class Res
    {
        internal static string MsgProtokollNichtFertig
        {
            get { return "Das Protokoll ist noch nicht fertiggestellt."; }
        }

        internal static string MsgFehlendeAngaben
        {
            get { return "Es fehlen Angaben."; }
        }
    }
}
