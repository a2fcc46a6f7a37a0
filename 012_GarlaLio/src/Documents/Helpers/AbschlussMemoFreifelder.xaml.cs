using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.Freifragen;



namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for AbschlussMemoFreifelder.xaml
    /// </summary>
    public partial class AbschlussMemoFreifelder : FreifelderBasic
    {
        public AbschlussMemoFreifelder()
        {
            InitializeComponent( );
        }
    }  // end of public partial class AbschlussMemoFreifelder
}
