using System.Windows;

using GarlaLio.Windows;

namespace GarlaLio
{
    // Members of MainWindow (Holders/FormViewWP.xaml.cs) that nothing calls and that name code written against another
    // settings API (Windows/EigeneVorlagenWindow); moved here verbatim, kept out of the build (*.Uncalled.cs).
    internal partial class MainWindow : Window
    {
        #region Vorlagenübersicht

        private void CreateOwnTemplateClick(object             sender, RoutedEventArgs e)
        {
            var eVorlWindow = new EigeneVorlagenWindow();

            eVorlWindow.ShowDialog();
        }

        #endregion
    }
}
