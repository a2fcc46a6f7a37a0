/*
 * Code-behind page whose constructor only builds its XAML-defined content; everything else is
 * inherited from its base page.
 */
using log4net;
using System.Windows.Controls;
namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public partial class ZugeordneteKontenSubPage : ZugeordneteKontenSubBasicPage
    {
        public ZugeordneteKontenSubPage()
        {
            InitializeComponent();
        }
    }
}
