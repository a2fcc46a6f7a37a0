/*
 * Code-behind for a report page that loads its XAML content, turns on attachments in its export
 * options and sets its chapter number to 2.
 */
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for GrundsaetzlicheFeststellungenPage.xaml
    /// </summary>
    public partial class GrundsaetzlicheFeststellungenPage 
    {
        public GrundsaetzlicheFeststellungenPage() : base("GrundsaetzlicheFeststellungen")
        {
            InitializeComponent();
            this.ExportOptions.ShowAttachments = true;
            this.KapitelNummer = 2;
        }

    }
}
