/*
 * Declares code-behind for WPF user controls: a header for the single-test minimum requirements,
 * plus, for each of three control-risk sections (Ausweis, Bestand, Bewertung), a free-field
 * control derived from PrueffeldKontrollrisikoFreifelderBasic and a table-header UserControl. Each
 * constructor only calls InitializeComponent, so each control's content comes from its generated
 * partial part.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    // Mindestanforderungen der Einzelprüfung

    public partial class PrueffeldEinzelPruefungMindestHeader : UserControl
    {
        public PrueffeldEinzelPruefungMindestHeader()
        {
            // InitializeComponent loads the control's markup; named elements are unset until it
            // has run.
            InitializeComponent();
        }
    }
    
    /* Kontrollrisiko Ausweis */
    public partial class PrueffeldKontrollrisikoAusweisFreifelder : PrueffeldKontrollrisikoFreifelderBasic
    {
        public PrueffeldKontrollrisikoAusweisFreifelder()
        {
            // The PrueffeldKontrollrisikoFreifelderBasic constructor finishes before this body
            // runs, so the base is set up before the markup loads.
            InitializeComponent();
        }
    }
    
    public partial class PrueffeldKontrollrisikoAusweisTableHeader : UserControl
    {   
        public PrueffeldKontrollrisikoAusweisTableHeader()
        {
            InitializeComponent();
        }
    }
    /* Kontrollrisiko Bestand */
    public partial class PrueffeldKontrollrisikoBestandFreifelder : PrueffeldKontrollrisikoFreifelderBasic
    {
        public PrueffeldKontrollrisikoBestandFreifelder()
        {
            InitializeComponent();
        }
    }
    
    public partial class PrueffeldKontrollrisikoBestandTableHeader : UserControl
    {
        public PrueffeldKontrollrisikoBestandTableHeader()
        {
            InitializeComponent();
        }
    }
    /* Kontrollrisiko Bewertung */
    public partial class PrueffeldKontrollrisikoBewertungFreifelder : PrueffeldKontrollrisikoFreifelderBasic
    {
        public PrueffeldKontrollrisikoBewertungFreifelder()
        {
            InitializeComponent();
        }
    }
    
    public partial class PrueffeldKontrollrisikoBewertungTableHeader : UserControl
    {
        public PrueffeldKontrollrisikoBewertungTableHeader()
        {
            InitializeComponent();
        }
    }
}
