/*
 * Builds the group box for this test field from its XAML layout and adds no behaviour of its own.
 */
using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaction logic for PrueffeldKontrollrisiko.xaml
    /// </summary>
    public partial class PrueffeldKontrollrisiko : SynGroupBox
    {
        public PrueffeldKontrollrisiko()
        {
            InitializeComponent();
        }
    }
}
