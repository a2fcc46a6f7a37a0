using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Windows.FreezingWindow
{
    /// <summary>
    /// Interaction logic for FreezingWindow.xaml
    /// </summary>
    public partial class FreezingWindow : Window
    {
        private WindowMode _windowMode;

        /// <summary>
        /// The mode is stored after InitializeComponent, so nothing that runs while the XAML loads
        /// can see it yet.
        /// </summary>
        public FreezingWindow(WindowMode windowMode)
        {
            InitializeComponent();
            WindowMode = windowMode;
        }

        /// <summary>
        /// Plain backing field with no change notification; setting it later does not refresh the
        /// window.
        /// </summary>
        public WindowMode WindowMode
        {
            get { return _windowMode; }
            set { _windowMode = value; }
        }

        // A PasswordBox's Password cannot be bound, so the template boxes hand it to the view model.
        private void FreezedPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((FreezingWindowViewModel)DataContext).FreezedPassword = ((PasswordBox)sender).Password;
        }

        private void FreezedPasswordConfirmChanged(object sender, RoutedEventArgs e)
        {
            ((FreezingWindowViewModel)DataContext).FreezedPasswordConfirm = ((PasswordBox)sender).Password;
        }
    }
}
