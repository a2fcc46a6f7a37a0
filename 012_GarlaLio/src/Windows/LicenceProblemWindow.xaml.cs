/*
 * A window that shows a supplied error message and closes when OK is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for LicenceProblemWindow.xaml
    /// </summary>
    public partial class LicenceProblemWindow : Window
    {
        public LicenceProblemWindow()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Replaces the block's text; call it after construction, before or while the window is
        /// shown.
        /// </summary>
        public void setzeFehlermeldung(string AFehlermeldung)
        {
            ErrorMessageTextBlock.Text = AFehlermeldung;
        }


        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
