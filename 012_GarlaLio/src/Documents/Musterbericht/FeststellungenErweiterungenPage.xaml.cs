/*
 * Code-behind for a Musterbericht page built like the previous one: it passes
 * "FeststellungenErweiterungen" to the base page, loads its XAML layout, turns on attachments in
 * ExportOptions and sets KapitelNummer to 8.
 */
using System.Windows;
using System.Windows.Controls;


namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaktionslogik für FeststellungenErweiterungenPage.xaml
    /// </summary>
    public partial class FeststellungenErweiterungenPage : MusterberichtSubBasicPage
    {
        public FeststellungenErweiterungenPage() : base("FeststellungenErweiterungen")
        {
            this.InitializeComponent();
            this.ExportOptions.ShowAttachments = true;
            KapitelNummer = 8;
        }
    }
}
