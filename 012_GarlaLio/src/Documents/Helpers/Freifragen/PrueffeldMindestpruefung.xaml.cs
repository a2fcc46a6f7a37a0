/*
 * Loads this test field's group box from its XAML layout; all its content and behaviour come from
 * that markup.
 */
using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaction logic for PrueffeldMindestpruefung.xaml
    /// </summary>
    public partial class PrueffeldMindestpruefung : SynGroupBox
    {
        public PrueffeldMindestpruefung()
        {
            InitializeComponent();
        }
    }
}
