/*
 * Declares four view classes that derive from PrueffeldEinzelfallPruefungFreifelderBasic and whose
 * code-behind differs only in the class name and the XAML markup each one loads in its
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PrueffeldEinzelfallPruefungFreifelder.xaml
    /// </summary>
    public partial class PrueffeldEinzelfallPruefungFreifelder : PrueffeldEinzelfallPruefungFreifelderBasic
    {
        public PrueffeldEinzelfallPruefungFreifelder()
        {
            // InitializeComponent is generated from the matching XAML file; without this call the
            // elements declared there are never created.
            this.InitializeComponent();
        }
    }


    /// <summary>
    /// Interaction logic for PrueffeldEinzelfallPruefungFreifelder2.xaml
    /// </summary>
    public partial class PrueffeldEinzelfallPruefungFreifelder2 : PrueffeldEinzelfallPruefungFreifelderBasic
    {
        public PrueffeldEinzelfallPruefungFreifelder2()
        {
            // Loads the Freifelder2 markup, as the first class does for its own.
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for PrueffeldEinzelfallPruefungFreifelder3.xaml
    /// </summary>
    public partial class PrueffeldEinzelfallPruefungFreifelder3 : PrueffeldEinzelfallPruefungFreifelderBasic
    {
        public PrueffeldEinzelfallPruefungFreifelder3()
        {
            // Loads the Freifelder3 markup.
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for PrueffeldEinzelfallPruefungFreifelder4.xaml
    /// </summary>
    public partial class PrueffeldEinzelfallPruefungFreifelder4 : PrueffeldEinzelfallPruefungFreifelderBasic
    {
        public PrueffeldEinzelfallPruefungFreifelder4()
        {
            // Loads the Freifelder4 markup.
            this.InitializeComponent();
        }
    }
}
