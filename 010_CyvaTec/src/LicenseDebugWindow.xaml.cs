/*
 * Debug window that passes each line typed into the command box to a CommandLine and shows the
 * text it prints. CommandLine receives callbacks that append a line to or clear the output box,
 * and it prints its menu when the window opens.
 */
using System.Windows;
using System.Windows.Input;

namespace CyvaTec
{
    /// <summary>
    /// Interaction logic for LicenseDebugWindow.xaml
    /// </summary>
    public partial class LicenseDebugWindow : Window
    {
        private CommandLine cmd;

        public LicenseDebugWindow()
        {
            InitializeComponent();
            // The two methods are passed as callbacks, so CommandLine writes to the box without
            // holding the window.
            cmd = new CommandLine(this.PrintOutputLine, this.ClearOutput);
            cmd.PrintMenu();
        }

        private void ClearOutput()
        {
            tbOutput.Text = "";
        }

        private void PrintOutputLine(string text)
        {
            tbOutput.Text += text + "\n";
        }

        private void tbCommand_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                cmd.ReadLine(tbCommand.Text);
                // The box is emptied after the command is handed over, ready for the next entry.
                tbCommand.Text = "";
            }
        }
    }
}
