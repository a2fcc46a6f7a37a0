/*
 * Modal dialog that renames a TargetViewModel. ShowWindow copies the current Name into the text
 * box and blocks until the dialog closes. OK writes the text back only when it is non-empty, while
 * Cancel, Escape or closing the window leave the view model untouched.
 */
using System.Windows;
using System.Windows.Input;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.View
{
    /// <summary>
    /// Interaction logic for EditDocumentWindow.xaml
    /// </summary>
    public partial class EditDocumentWindow : Window
    {
        /// <summary>
        /// Static and shared by every instance, and ShowWindow uses it as Owner, so it has to be
        /// assigned before the first call.
        /// </summary>
        public static Window OwnerWindow;
        TargetViewModel dataContext;

        public EditDocumentWindow()
        {
            InitializeComponent();
            KeyEventHandler KeyDownHandler = delegate (object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    Button_Ok(this,null);
                }
                else if (e.Key == Key.Escape)
                {
                    Button_Cancel(this, null);
                }
            };
            // With handledEventsToo, Return and Escape still act when the focused text box has
            // already handled the key.
            AddHandler(KeyDownEvent, KeyDownHandler, handledEventsToo: true);
        }

        public static void ShowWindow(TargetViewModel dataContext)
        {
            var win = new EditDocumentWindow();
            win.dataContext = dataContext;

            win.Owner = OwnerWindow;
            win.name.Text = dataContext.Name;

            win.ShowDialog();

        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            var newName = name.Text;
            if (!string.IsNullOrEmpty(newName))
            {
                dataContext.Name = name.Text;
                Close();
            }
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void name_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            buttonOk.IsEnabled = !string.IsNullOrEmpty(name.Text);
        }
    }
}
