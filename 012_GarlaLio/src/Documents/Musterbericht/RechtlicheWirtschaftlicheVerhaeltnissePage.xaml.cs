/*
 * Builds report chapter 3 under the key RechtlicheWirtschaftlicheVerhaeltnisse. It shows one text
 * block chosen by the size class the current annual statement was audited under, and it puts the
 * salutation into the two previous-year checkbox texts.
 */
using System.Windows;
using GarlaLio.Converters;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for RechtlicheWirtschaftlicheVerhaeltnissePage.xaml
    /// </summary>
    public partial class RechtlicheWirtschaftlicheVerhaeltnissePage
    {
        public RechtlicheWirtschaftlicheVerhaeltnissePage() : base("RechtlicheWirtschaftlicheVerhaeltnisse")
        {
            InitializeComponent();
            ExportOptions.ShowAttachments = true;
            // Only klein, mittel or gross makes a block visible; any other value leaves all three
            // as the markup sets them.
            switch (WpSingleton.Instance.CurrentJahresabschluss.GroessenKlasseGeprueftNach)
            {
                case "klein": sRTB_GL_03_04.Visibility = Visibility.Visible; break;
                case "mittel": sRTB_GL_03_05.Visibility = Visibility.Visible; break;
                case "gross": sRTB_GL_03_06.Visibility = Visibility.Visible; break;
            }
            KapitelNummer = 3;
        }

        public override void InitPage()
        {
            base.InitPage();
            cbVorjahrSelbstGeprueft.Text = ErsetzeAnrede(cbVorjahrSelbstGeprueft.Text);
            cbVorjahrFremdGeprueft.Text = ErsetzeAnrede(cbVorjahrFremdGeprueft.Text);
        }
    }
}
