/*
 * Builds report chapter 1 under the key Pruefungsauftrag, with attachments shown on export.
 */
using System.Windows;
using GarlaLio.Converters;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for PruefungsauftragPage.xaml
    /// </summary>
    public partial class PruefungsauftragPage
    {
        public PruefungsauftragPage() : base("Pruefungsauftrag")
        {
            InitializeComponent();
            ExportOptions.ShowAttachments = true;
            KapitelNummer = 1;
        }
    }
}
