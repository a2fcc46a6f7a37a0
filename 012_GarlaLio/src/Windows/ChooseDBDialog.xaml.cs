/*
 * Dialog that reports the user's choice through DialogResult, true from Ok_Click and false from
 * Cancle_Click, with IsNeeded readable by the caller afterwards.
 */
using System.Windows;
using Holders;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für ChooseDBDialog.xaml
    /// </summary>
    public partial class ChooseDBDialog : Window
    {
        public bool IsNeeded = EmbeddedData.ReadInt32(14484) != 0;

        public ChooseDBDialog()
        {
            InitializeComponent();
            // When the context-derived value exceeds the stored limit, IsNeeded is reassigned and
            // the window closes inside its constructor, before it is ever shown.
            if (StaticHolder0182.Invoke(ServiceHolder094.Invoke(ProgramContext.GetCurrentContext())) > EmbeddedData.ReadInt32(14488))
            {
                IsNeeded = EmbeddedData.ReadInt32(14492) != 0;
                Close();
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancle_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
