using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.Freifragen;



namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// DummyErgebnis page
    /// </summary>
    public partial class DummyErgebnis : UserControl
    {
        /// <summary>
        /// A placeholder holding only an empty ResultBox group box; there is no code-behind logic.
        /// </summary>
        public DummyErgebnis()
        {
            InitializeComponent( );
        }
    }  // end of public partial class DummyErgebnis 

}
