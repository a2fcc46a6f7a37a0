/*
 * Code-behind for a report page that loads its XAML content, turns on attachments in its export
 * options and sets its chapter number to 5.
 */
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for OrdnungsmaessigkeitRechnungslegungPage.xaml
    /// </summary>
    public partial class OrdnungsmaessigkeitRechnungslegungPage 
    {
        public OrdnungsmaessigkeitRechnungslegungPage() : base("OrdnungsmaessigkeitRechnungslegung")
        {
            InitializeComponent();
            this.ExportOptions.ShowAttachments = true;
            this.KapitelNummer = 5;
        }

    }
}
