/*
 * Code-behind for a WPF page whose only logic is loading the controls declared in its XAML.
 */
namespace GarlaLio.Documents.Helpers
{
    using System.Windows.Controls;


    /// <summary>
    /// Interaction logic for DocumentDetailsSimple.xaml
    /// </summary>
    public partial class DocumentDetailsSimple : Page
    {
        public DocumentDetailsSimple()
        {
            // Builds the controls declared in the XAML; without this call the page would show
            // nothing.
            this.InitializeComponent();
        }
    }
}
