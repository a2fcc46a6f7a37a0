using System.Windows.Controls;

namespace Cyterix.Wpf.Controls.Windows
{
    /// <summary>
    /// Content of a SynPopup; its logical Parent is that popup, which items inside close through
    /// it.
    /// </summary>
    public class SynPopupTemplate : ContentControl
    {
    }
}
