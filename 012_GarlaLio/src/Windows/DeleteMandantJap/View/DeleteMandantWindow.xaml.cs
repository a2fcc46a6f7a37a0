/*
 * Code-behind for the client-deletion window: the constructor loads the XAML, then calls the
 * overridable SetViewModel so a subclass can set its own DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Windows.DeleteMandantJap.View
{
    public partial class DeleteMandantWindow : Window
    {
        public DeleteMandantWindow()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so the view model is attached once the XAML elements
            // exist.
            this.SetViewModel();
        }

        protected virtual void SetViewModel()
        {
            this.DataContext = new ViewModel.DeleteMandantViewModel();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the event handled stops the default vertical scroll. Wheel up then scrolls
            // the content left and wheel down scrolls it right.
            e.Handled = true;
            if (e.Delta > 0)
            {
                this.ContentScroller.LineLeft();
            }
            else
            {
                this.ContentScroller.LineRight();
            }
        }
    }
}
