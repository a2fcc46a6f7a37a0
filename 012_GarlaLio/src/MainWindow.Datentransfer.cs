// DatentransferClick, moved verbatim from MainWindow.Handlers.Uncalled.cs (first in MainWindow.ClosingAndToolbar.cs): the Datentransfer menu item calls it.
using System.Windows;
using MinoTia;
using GarlaLio.Windows;
using GarlaLio.Windows.FreezingWindow;
using GarlaLio.WpSettings;
using Holders;

namespace GarlaLio
{
    internal partial class MainWindow
    {
        private void DatentransferClick(object sender, RoutedEventArgs e)
        {
            // A true result from the confirmation cancels the transfer; a false result lets it go
            // on.
            if (ConfirmMandantSwitch()) return;

            WpSettingsManager settingsManager = WpSettingsManager.GetWpSettingsManager();

            if (!new EmailManagementSettings(settingsManager.GetSetting(GlobalStrings.Setting_EmailProgram,
                GlobalStrings.Setting_Procedure)).IsManagementManual)
            {
                FreezingWindow freezingWindow = new FreezingWindow(WindowMode.Location);
                FreezingWindowViewModel freezingWindowVM =
                    new FreezingWindowViewModel(freezingWindow, WpOutlookOps.Current.LocationCode, GlobalStrings.Location_Outlook_Import,
                        GlobalStrings.Message_ClosingWords_OutlookImport);
                freezingWindow.DataContext = freezingWindowVM;
                bool? boolDialog = freezingWindow.ShowDialog();
                // Closing the dialog without a result (null) is treated the same as declining, so
                // only an explicit true continues.
                if (boolDialog == null || boolDialog == false) return;
            }

            // The import is blocked while Outlook is running, and this check runs even when email
            // management is manual.
            if (WpOutlookOps.Current.CheckIsOutlookRunning())
            {
                SynMessageBox.Show(GlobalStrings.Message_UnableToImportDataDueToRunningOutlook,
                    GlobalStrings.MessageTitle_UnableToImport, MessageBoxButton.OK, SynMessageBoxIcons.Warning);
                return;
            }

            DatentransferWindow datenTransferWindow = new DatentransferWindow();
            bool? dialog = datenTransferWindow.ShowDialog();
        }
    }
}
