/*
 * Code-behind for a Musterbericht page whose constructor passes "DurchfuehrungPruefung" to the
 * base page, loads the XAML layout, turns on attachments in ExportOptions and sets KapitelNummer
 * to 4.
 */
using Mindscape.LightSpeed;
using MinoTia;
using System.Windows;
using System.Windows.Controls;


namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaktionslogik für DurchfuehrungPruefungPage.xaml
    /// </summary>
    public partial class DurchfuehrungPruefungPage : MusterberichtSubBasicPage
    {
        public DurchfuehrungPruefungPage() : base("DurchfuehrungPruefung")
        {
            this.InitializeComponent();
            this.ExportOptions.ShowAttachments = true;
            // This runs after the base constructor, so it replaces any KapitelNummer value the
            // base assigns.
            KapitelNummer = 4;            
        }
    }
}
