/*
 * Code-behind for a read-only account-differences view; the constructor only loads the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.InhaerentesRisikoPageSub.View
{
    /// <summary>
    /// Interaction logic for ReadOnlyAccountDifferences.xaml
    /// </summary>
    public partial class ReadOnlyAccountDifferences : UserControl
    {
        public ReadOnlyAccountDifferences()
        {
            InitializeComponent();
        }
    }
}
