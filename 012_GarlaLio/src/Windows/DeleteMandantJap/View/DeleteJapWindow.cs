/*
 * Window variant that reuses the client-deletion window layout but binds the year-end-statement
 * view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Windows.DeleteMandantJap.View
{
    public class DeleteJapWindow : DeleteMandantWindow
    {
        public DeleteJapWindow()
        {
        }

        protected override void SetViewModel()
        {
            // Passing true sets the view model's ShowProgress flag.
            this.DataContext = new ViewModel.DeleteJapViewModel(true);
        }
    }
}
