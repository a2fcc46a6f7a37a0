/*
 * Shows a modal dialog for editing free text. ShowWindow fills the text box, waits for the dialog
 * to close, and returns the edited text only if OK was pressed.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage
{
    /// <summary>
    /// Interaction logic for EditFreeTextWindow.xaml
    /// </summary>
    public partial class EditFreeTextWindow : Window
    {
        public EditFreeTextWindow()
        {
            InitializeComponent();

            // Runs only once the window is shown, so typing at once replaces the preset text.
            Loaded += (sender, e) => 
            {
                freeTextBox.Focus();
                freeTextBox.SelectAll();
            };

            this.okButton.Click += btnOk_Click;
        }

        public string FreeText
        { 
            get { return freeTextBox.Text; } 
            set { freeTextBox.Text = value; } 
        }

        public static string ShowWindow(string text)
        {
            var win = new EditFreeTextWindow();
            win.FreeText = text;
            var result = win.ShowDialog();
            // A dialog closed any other way yields an empty string, not the original text.
            return result.HasValue && result.Value
                ? win.FreeText
                : string.Empty;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window, and ShowDialog then returns true.
            this.DialogResult = true;
            this.Activate();
        }
    }
}
