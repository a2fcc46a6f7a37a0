using System.Windows.Controls.Primitives;

namespace Cyterix.Wpf.Controls.Windows
{
    /// <summary>
    /// Popup that templates can target; its child is a SynPopupTemplate.
    /// </summary>
    public class SynPopup : Popup
    {
    }
}
