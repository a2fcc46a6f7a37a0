using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        // A page opened under the demo licence.
        protected bool IsDemoPage => WpSingleton.IsDemoLicense;

        // Attaches the demo background to a page opened under the demo licence; other pages keep theirs.
        internal void AttachBackground(bool attach)
        {
            if (attach && IsDemoPage)
                Background = new VisualBrush(new TextBlock { Text = "Demoversion", FontSize = 48, Foreground = Brushes.LightGray }) { Stretch = Stretch.None, Opacity = 0.5 };
        }
    }
}
