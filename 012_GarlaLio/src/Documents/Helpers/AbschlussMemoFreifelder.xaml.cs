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

        /// <summary>
        /// Passes false to Init1 for this memo panel; the panel has no state of its own to keep.
        /// </summary>
        public void SetVisibilityFreieGroupBoxes()
        {
            Init1( this, false);
        }
    }  // end of public partial class AbschlussMemoFreifelder
}
