/*
 * WPF code-behind for a control that extends PrueffeldKontrollrisikoFreifelderBasic; its
 * constructor only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PrueffeldUserdefinedKontrollrisikoBestandFreifelder.xaml
    /// </summary>
    public partial class PrueffeldUserdefinedKontrollrisikoBestandFreifelder : PrueffeldKontrollrisikoFreifelderBasic
    {
        public PrueffeldUserdefinedKontrollrisikoBestandFreifelder()
        {
            // The generated InitializeComponent loads the compiled XAML and sets its named element
            // fields, so those elements are null until this call runs.
            InitializeComponent();
        }
    }
}
