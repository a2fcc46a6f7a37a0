/*
 * Page for the closing-remarks chapter: it passes "Schlussbemerkung" to the base page, turns on
 * attachments in the export options, and sets chapter number 10.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MinoTia;

namespace GarlaLio.Documents.Musterbericht
{
    public partial class SchlussbemerkungPage : MusterberichtSubBasicPage
    {
        public SchlussbemerkungPage()
            : base("Schlussbemerkung")
        {
            InitializeComponent();

            ExportOptions.ShowAttachments = true;

            this.KapitelNummer = 10;

        }
    }
}
