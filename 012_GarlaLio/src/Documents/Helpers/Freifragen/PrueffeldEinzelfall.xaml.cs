using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaction logic for PrueffeldEinzelfall.xaml
    /// </summary>
    public partial class PrueffeldEinzelfall : SynGroupBox
    {
        /// <summary>
        /// Audit-field panel holding four section borders, a question field and an answer field.
        /// </summary>
        public PrueffeldEinzelfall()
        {
            InitializeComponent();
        }
    }
}
