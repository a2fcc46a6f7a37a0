/*
 * Chapter 7 report page whose default paragraphs come from resources prefixed
 * AnalyseVermoegensErtragsFinanzlage and whose export includes attachments.
 */
using System.Windows.Markup;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for AnalyseVermoegensErtragsFinanzlagePage.xaml
    /// </summary>
    public partial class AnalyseVermoegensErtragsFinanzlagePage : MusterberichtSubBasicPage, IComponentConnector
    {
        public AnalyseVermoegensErtragsFinanzlagePage() : base("AnalyseVermoegensErtragsFinanzlage")
        {
            InitializeComponent();
            this.ExportOptions.ShowAttachments = true;
            // The parameterless SetzeNummerierungUeberschriften uses this value as the heading
            // prefix.
            this.KapitelNummer = 7;
        }
    }
}
