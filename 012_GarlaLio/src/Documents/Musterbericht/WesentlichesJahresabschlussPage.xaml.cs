/*
 * Page for chapter 6 of the Musterbericht, keyed "WesentlichesJahresabschluss" for the base page,
 * with attachments enabled in its export options.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using log4net;
using VisualTreeHelper = System.Windows.Media.VisualTreeHelper;

namespace GarlaLio.Documents.Musterbericht
{
    public partial class WesentlichesJahresabschlussPage : MusterberichtSubBasicPage
    {
        public WesentlichesJahresabschlussPage()
            : base("WesentlichesJahresabschluss")
        {
            InitializeComponent();

            ExportOptions.ShowAttachments = true;

            // Chapter number set after the export option; 6 places this page between chapters 5
            // and 7.
            this.KapitelNummer = 6;

        }


    }


}
