using System.Windows;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;

namespace GarlaLio.Documents.Ruecklagen
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        /// <summary>
        /// Create a new data entry page
        /// </summary>
        public KontrollRisikoPage()
        {
            // Named elements such as Signature and the group boxes stay null until this call runs.
            InitializeComponent();
        }
    }
}
