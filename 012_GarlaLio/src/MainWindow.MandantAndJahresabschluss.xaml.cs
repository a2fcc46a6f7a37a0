/*
 * Handles the main window's commands for Mandant and Jahresabschluss records: creating, opening
 * and removing them, enabling those commands, building the window title and testing database
 * connections. Each execute handler asks ConfirmMandantSwitch first and stops when it answers
 * true. Removing a Mandant is gated by a FreezingWindow or a password check depending on a
 * setting, removing a Jahresabschluss always by the password check, and after a delete dialog
 * closes, menus and recently opened templates are reloaded. Opening by Guid reads the record
 * through its own database object and hands it to the record overload.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MinoTia;
using GarlaLio.DataTransfer;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.Windows.DeleteMandantJap.View;
using GarlaLio.Windows.FreezingWindow;
using GarlaLio.WpSettings;

using Holders;

namespace GarlaLio
{

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    
    internal partial class MainWindow : Window
    {
        private void RemoveMandantExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A true answer from ConfirmMandantSwitch ends the command before any dialog opens.
            if (ConfirmMandantSwitch())
                return;

            bool result;

            var settings = WpSettingsManager.Instance;

            // The setting's value goes through Convert.ToBoolean, which turns null into false. So
            // a false or missing value sends the user to the FreezingWindow for the current
            // Jahresabschluss, and a true value falls back to the password prompt.
            if (!Convert.ToBoolean(settings.GetSetting(StringPool.ReadPackedString(35343), null).Value))
            {
                var window = new FreezingWindow((WindowMode)EmbeddedData.ReadInt32(11052));
                var freezedVm = new FreezingWindowViewModel(window, ProgramContext.GetCurrentContext().CurrentJahresabschluss, StringPool.ReadPackedString(35343), StringPool.ReadPackedString(35388));
                window.DataContext = freezedVm; 
                bool? dialogResult = window.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true counts. Closing
                // the dialog any other way leaves result false.
                result = dialogResult == true;
            }
            else
            {
                result = ConfirmPassword();
            }

            if (result)
            {
                var window = new DeleteMandantWindow();
                window.ShowDialog();
                // Menus and the last-opened template list are rebuilt after the dialog closes, so
                // they reflect whatever it removed.
                this.InitializeMenus();
                this.LoadLastOpenedTemplates();
            }
        }

        private void CreateMandant_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Creating a Mandant is enabled only while App.IsEditingAllowed is true.
            e.CanExecute = App.IsEditingAllowed;
        }

        private void CreateJahresabschluss_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = App.IsEditingAllowed;
        }

        private void RemoveMandant_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when IsMandantOpened equals the bool made from a stored integer, where
            // any nonzero value means true.
            e.CanExecute = ProgramContext.GetCurrentContext().IsMandantOpened == (EmbeddedData.ReadInt32(11060) != 0);
        }

        private void UpdateTitle()
        {
            // The base title is one of two pooled strings, chosen by IsEbpMode. The Mandant name
            // is appended when a Mandant is current, and the formatted Stichtag between two pooled
            // pieces when a Jahresabschluss is current. A Jahresabschluss without a Stichtag adds
            // nothing.
            string title = StringPool.ReadPackedString(35419);
            var context = ProgramContext.GetCurrentContext();
            if (context.IsEbpMode)
            {
                title = StringPool.ReadPackedString(35494);
            }
            if (context.CurrentMandant != null)
            {
                title = string.Concat(title, StringPool.ReadPackedString(35571), context.CurrentMandant.MandantName);
            }
            if (context.CurrentJahresabschluss != null)
            {
                DateTime? stichtag = context.CurrentJahresabschluss.Stichtag;
                if (stichtag.HasValue)
                {
                    DateTime date = stichtag.Value;
                    title = string.Concat(title, StringPool.ReadPackedString(35578), date.ToString(StringPool.ReadPackedString(30243)), StringPool.ReadPackedString(5014));
                }
            }
            this.Title = title;
        }

        private bool CheckConnection()
        {
            var context = ProgramContext.GetCurrentContext();
            // The two connections are tested in order. The first failure shows its own message
            // under a shared caption and returns false without testing the second, so true means
            // both passed.
            if (!WpSingleton.TestConnection(context.GetDbContext((Enums.ConnectionType)EmbeddedData.ReadInt32(11092))))
            {
                SynMessageBox.Show(Application.Current.MainWindow, StringPool.ReadPackedString(35583), StringPool.ReadPackedString(35731), SynMessageBoxButtons.OK, (SynMessageBoxIcons)EmbeddedData.ReadInt32(11096));
                return false;
            }
            if (!WpSingleton.TestConnection(context.GetDbContext((Enums.ConnectionType)EmbeddedData.ReadInt32(11104))))
            {
                SynMessageBox.Show(Application.Current.MainWindow, StringPool.ReadPackedString(35788), StringPool.ReadPackedString(35731), SynMessageBoxButtons.OK, (SynMessageBoxIcons)EmbeddedData.ReadInt32(11108));
                return false;
            }
            return true;
        }

        private void CreateJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.ConfirmMandantSwitch())
                return;

            var window = new CreateJahresabschlussWindow();
            var result = window.ShowDialog();
            // The window answers true even when the factory refused the year-end; then nothing was saved.
            if (result == true && window.SelectedJahresabschluss != null)
            {
                var context = ProgramContext.GetCurrentContext();
                // Both current selections are written to the shared context before the last-opened
                // entry is saved and the menus and window are rebuilt, so those steps see the new
                // Jahresabschluss and Mandant.
                context.CurrentJahresabschluss = window.SelectedJahresabschluss;
                context.CurrentMandant = window.SelectedMandant;
                this.SaveLastOpened(window.SelectedJahresabschluss);
                this.InitializeMenus();
                this.OpenJahresabschluss(context.CurrentJahresabschluss);
                this.InitializeWindow();
            }
        }

        private void OpenJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null parameter returns before ConfirmMandantSwitch, so no confirmation is shown.
            if (e.Parameter == null)
                return;

            if (this.ConfirmMandantSwitch())
                return;

            // The parameter may be a Jahresabschluss or its Guid. Any other type leaves the
            // command doing nothing.
            var jahresabschluss = e.Parameter as Jahresabschluss;
            if (jahresabschluss != null)
            {
                this.OpenJahresabschluss(jahresabschluss);
                return;
            }

            if (e.Parameter is Guid)
            {
                this.OpenJahresabschluss((Guid)e.Parameter);
            }
        }

        private void OpenJahresabschluss(Guid jahresabschlussId)
        {
            WpSoftDatabase db = new WpSoftDatabase(ProgramContext.GetCurrentContext().DbContext.ConnectionString);
            try
            {
                // FirstOrDefault yields null when no row has this id, and that null is passed on
                // to the record overload as is.
                var jahresabschlussFromProd = db.Jahresabschlusses
                    .FirstOrDefault(x => x.Id == jahresabschlussId);
                OpenJahresabschluss(jahresabschlussFromProd);
            }
            finally
            {
                // The finally block disposes the database object even when opening the record
                // throws.
                db?.Dispose();
            }
        }

        /// <summary>
        /// Read anew from embedded data on every access.
        /// </summary>
        private static double Tolerance => EmbeddedData.ReadDouble(11308);

        private void RemoveJahresabschlussExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.ConfirmMandantSwitch())
                return;

            // Unlike Mandant removal, this path ignores the setting and always requires the
            // password check.
            if (this.ConfirmPassword())
            {
                var window = new DeleteJapWindow();
                window.ShowDialog();
                this.InitializeMenus();
                this.LoadLastOpenedTemplates();
            }
        }

        private void RemoveJahresabschluss_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same rule as RemoveMandant_CanExecute, but compared against a separately stored
            // integer.
            e.CanExecute = ProgramContext.GetCurrentContext().IsMandantOpened == (EmbeddedData.ReadInt32(11316) != 0);
        }
    }
}
