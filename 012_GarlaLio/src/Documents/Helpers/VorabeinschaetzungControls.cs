using MinoTia;
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Header text of the pre-assessment group of the Prueffeld sub-pages
    /// (AusleihungenAnGesellschafter/EinzelfallPruefungPage, AusleihungenAnVerbUnternehmen/KontrollRisikoPage).
    /// </summary>
    public class VorabeinschaetzungNameKorrektur : TextBlock
    {
    }

    /// <summary>
    /// Comment box of the pre-assessment group (first column).
    /// </summary>
    public class VorabeinschaetzungKommentar2Far : SynRichTextBox
    {
    }

    /// <summary>
    /// Comment box of the pre-assessment group (second column).
    /// </summary>
    public class Vorabeinschaetzung2FaIrRr : SynRichTextBox
    {
    }
}
