/*
 * Shows an attachment's tags through a view model handed the window's Close, and turns the mouse
 * wheel into horizontal scrolling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows.TagWindow
{
    /// <summary>
    /// Interaktionslogik für TagWindow.xaml
    /// </summary>
    public partial class TagWindow : Window
    {
        public TagWindow(Attachment attachment)
        {
            this.InitializeComponent();
            this.DataContext = new TagWindowViewModel(attachment, new System.Action(this.Close));
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Handling it stops the default vertical scroll; a positive Delta (wheel up) steps
            // right, anything else, including zero, steps left.
            e.Handled = true;

            if (e.Delta > 0)
            {
                this.ContentScrollViewer.LineRight();
            }
            else
            {
                this.ContentScrollViewer.LineLeft();
            }
        }
    }
}
