/*
 * Runs the main window's startup after a connection check, and handles the commands that open
 * settings, pages, remote support and help. RunStartupSequence either loads global settings and
 * menus, shuts the application down when the terminal-server check on the settings is true, or
 * falls into ShowDatabaseSettings. An accepted settings dialog calls RunStartupSequence again, so
 * the two methods can alternate until a branch ends the cycle. OpenPage reuses an open document
 * tab whose page type name matches before it asks WpPageLoader to create one. The CanExecute
 * handlers enable commands based on whether a mandant is open and how its id compares with
 * WpPresetGuid.Mandant.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AvalonDock;
using log4net;
using LinqToDB;
using MinoTia;
using GarlaLio.Interface.Constants;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Windows;
using GarlaLio.Models.Entities;
using Holders;

namespace GarlaLio
{
    internal partial class MainWindow
    {
        public void RunStartupSequence(bool succeeded)
        {
            // Status is refreshed before any branch, so it is current even when the method then
            // shuts down or opens the settings dialog.
            this.RefreshStatus();
            if (succeeded)
            {
                // Globale Einstellungen laden: only once the connection check has a database.
                GarlaLio.WpSettings.WpSettingsManager.GetWpSettingsManager().LoadGlobalSettings();
                // On success the menus are initialized and the method returns; the terminal-server
                // and settings branches run only after a failed check.
                this.InitializeMenus();
                return;
            }
            if (TerminalServerSetting.IsTerminalServer(SettingsAccess.GetSettings()))
            {
                SynMessageBoxResult synMessageBoxResult = OwnedMessageBoxDisplay.ShowMessage(this, StringPool.ReadPackedString(28682), StringPool.ReadPackedString(28924), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10236));
                // The answer from the message box is not used; closeConfirmed and the shutdown
                // mode are set from stored values before Shutdown is requested, so both are in
                // place when it runs.
                this.closeConfirmed = EmbeddedData.ReadInt32(10240) != 0;
                ApplicationShutdownMode.SetShutdownMode(CurrentApplication.Get(), (System.Windows.ShutdownMode)(byte)EmbeddedData.ReadInt32(10244));
                ApplicationShutdown.Shutdown(CurrentApplication.Get());
                return;
            }
            this.ShowDatabaseSettings();
        }
        private void ShowDatabaseSettings()
        {
            // While a mandant is open, only a message is shown and no settings can be changed.
            if (MandantOpenCheck.IsMandantOpened(ProgramContext.GetCurrentContext()))
            {
                MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(29037), StringPool.ReadPackedString(29154), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10248));
                return;
            }
            ChangeSettingsWindow changeSettingsWindow = new ChangeSettingsWindow();
            bool? flag = DialogRunner.ShowDialog(changeSettingsWindow);
            // A null dialog result skips both branches, so the method returns without retrying and
            // without shutting down.
            if (NullableHasValue.HasValue(ref flag))
            {
                bool flag2 = NullableBoolReader.GetValueOrDefault(ref flag);
                if (flag2)
                {
                    // After acceptance the connection type is stored and startup runs again with a
                    // flag read from embedded data; that flag decides which branch
                    // RunStartupSequence takes.
                    ProgramContext.GetCurrentContext().StoreConnectionType();
                    RunStartupSequence(EmbeddedData.ReadInt32(10252) != 0);
                    return;
                }
                SynMessageBoxResult synMessageBoxResult = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(29187), StringPool.ReadPackedString(29473), YesNoButtons.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10256));
                // Only the one stored answer value reopens the dialog; any other answer ends in
                // shutdown.
                if (synMessageBoxResult == (SynMessageBoxResult)EmbeddedData.ReadInt32(10260))
                {
                    // The settings dialog can be retried recursively. After the retried dialog
                    // returns, this call ends without reaching the shutdown below.
                    this.ShowDatabaseSettings();
                    return;
                }
                this.closeConfirmed = EmbeddedData.ReadInt32(10264) != 0;
                ApplicationShutdown.Shutdown(CurrentApplication.Get());
            }
        }
        private void DatenbankeinstellungenClick(object sender, RoutedEventArgs e)
        {
            this.ShowDatabaseSettings();
        }
        private void CloseProgrammExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            WindowCloser.Close(this);
        }
        private void BackupDatabase_Executed(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The window gets a stored visibility and is used only to run PrepareBackupDatabase
            // with a stored flag, then closed again without ever being shown as a dialog.
            ChangeSettingsWindow changeSettingsWindow = new ChangeSettingsWindow();
            VisibilitySetter.SetVisibility(changeSettingsWindow, (global::System.Windows.Visibility)(byte)EmbeddedData.ReadInt32(10308));
            changeSettingsWindow.PrepareBackupDatabase(EmbeddedData.ReadInt32(10312) != 0);
            WindowCloser.Close(changeSettingsWindow);
        }
        private void OpenWpPageExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string text = StringTryCast.TryCast(ExecutedParameterReader.GetParameter(e));
            if (text != null)
            {
                this.OpenPage(text);
            }
        }
        public void OpenPage(string pageName)
        {
            // flag records whether a matching tab was found: it starts from one stored value, is
            // set from another on a match, and a new tab is created only if it ends false.
            bool flag = (byte)EmbeddedData.ReadInt32(10324) != 0;
            IEnumerator<DocumentContent> enumerator = EnumerableReader.GetEnumerator(Enumerable.OfType<DocumentContent>(ItemsControlItems.GetItems(this.wpCustomerDocuments)));
            try
            {
                while (EnumeratorStep.MoveNext(enumerator))
                {
                    DocumentContent current = EnumeratorReader.GetCurrent(enumerator);
                    WpBasicPage wpBasicPage = current.Content as WpBasicPage;
                    if (wpBasicPage != null)
                    {
                        // Matching uses the short runtime type name and ordinal, case-sensitive
                        // string equality; e.g. pageName "X" matches pages of types A.X and B.X
                        // alike, and the first such tab in item order wins.
                        if (object.Equals(TypeNameReader.GetName(RuntimeTypeReader.GetRuntimeType(wpBasicPage)), pageName))
                        {
                            DocumentActivator.Activate(current);
                            flag = (byte)EmbeddedData.ReadInt32(10328) != 0;
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    // Disposing in finally releases the enumerator even when the loop breaks early
                    // or Activate throws.
                    Disposer.Dispose(enumerator);
                }
            }
            if (!flag)
            {
                GarlaLio.Helpers.Reflection.WpPageLoader.CreateTab(this.wpCustomerDocuments, pageName);
            }
        }
        private void OpenWpPage_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            bool canExecute;
            if (GlobalAccessCheck.IsAvailable() && MandantOpenCheck.IsMandantOpened(ProgramContext.GetCurrentContext()))
            {
                Guid mandant = WpPresetGuid.Mandant;
                // The Guid comparison becomes 1 or 0 and is compared with a stored int; e.g. if
                // the current mandant's id equals WpPresetGuid.Mandant the left side is 1, and the
                // command is enabled only if the stored int is also 1.
                canExecute = (GuidEquality.AreEqual(ref mandant, EntityIdReader.GetRequiredGuid(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()))) ? 1 : 0) == EmbeddedData.ReadInt32(10332);
            }
            else
            {
                // Without global access or an open mandant, the state comes from a stored value
                // rather than a fixed false.
                canExecute = EmbeddedData.ReadInt32(10336) != 0;
            }
            CanExecuteSetter.SetCanExecute(e, canExecute);
        }
        private void OpenWpDocument_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            bool canExecute;
            // Same rule as OpenWpPage_CanExecute, but without the global access check.
            if (MandantOpenCheck.IsMandantOpened(ProgramContext.GetCurrentContext()))
            {
                Guid mandant = WpPresetGuid.Mandant;
                canExecute = (GuidEquality.AreEqual(ref mandant, EntityIdReader.GetRequiredGuid(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()))) ? 1 : 0) == EmbeddedData.ReadInt32(10488);
            }
            else
            {
                canExecute = EmbeddedData.ReadInt32(10492) != 0;
            }
            CanExecuteSetter.SetCanExecute(e, canExecute);
        }
        private void OpenGlobal_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            CanExecuteSetter.SetCanExecute(e, GlobalAccessCheck.IsAvailable());
        }
        private void CloseAllPages()
        {
            List<WpBasicPage> list = this.GetOpenPages();
            List<WpBasicPage>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (ListEnumeratorStepper.MoveNext(ref enumerator))
                {
                    WpBasicPage current = ListEnumeratorCurrent.GetCurrent(ref enumerator);
                    // Pages are closed one at a time in the order GetOpenPages returns them.
                    current.ClosePage();
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        public void InitializeWindow()
        {
            // Menus are rebuilt before status and title are updated, and the scheduled cleanup
            // runs last.
            this.RebuildMenus();
            this.RefreshStatus();
            this.UpdateTitle();
            RunScheduledCleanup();
        }
        private static void OpenDocumentFile(string filePath)
        {
            // An existing folder is removed with its content, then created anew (empty).
            if (System.IO.Directory.Exists(filePath))
            {
                // Whether the deletion is recursive comes from embedded data; CreateDirectory then
                // also creates any missing parent folders.
                System.IO.Directory.Delete(filePath, EmbeddedData.ReadInt32(10528) != 0);
            }
            System.IO.Directory.CreateDirectory(filePath);
        }
        private void FernwartungStartenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The returned process is not used; a failure of any kind to start RemoteTool is
                // caught below.
                Process process = ProcessStarter.Start(this.RemoteTool);
            }
            catch (Exception ex)
            {
                // The error is logged only when the logger's error level is enabled, but the
                // message box is shown on every failure.
                if (LogErrorLevel.IsErrorEnabled(Logger))
                {
                    ErrorLogWriter.Write(Logger, ex);
                }
                MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(29916), StringPool.ReadPackedString(27008), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10300));
            }
        }
        private void HelpFilesClick(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = MenuItemCast.CastToMenuItem(RoutedEventSource.GetSource(e));
            if (menuItem != null)
            {
                // The menu item's Tag supplies the file name; a missing source item or an empty
                // Tag text makes the click do nothing.
                string text = ObjectText.Get(TagReader.GetTag(menuItem));
                if (!NullOrEmptyCheck.IsNullOrEmpty(text))
                {
                    // In group mode one specific Tag value is swapped for a different file name
                    // before the path is built.
                    if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()) && object.Equals(text, StringPool.ReadPackedString(30009)))
                    {
                        text = StringPool.ReadPackedString(30056);
                    }
                    try
                    {
                        // The path is built from the executing assembly's folder, a stored string
                        // and the file name, so the file is found relative to the program rather
                        // than the working directory.
                        string text2 = System.IO.Path.GetDirectoryName(AssemblyLocationReader.GetLocation(System.Reflection.Assembly.GetExecutingAssembly()));
                        text2 = ThreeValueConcat.Concat(text2, StringPool.ReadPackedString(30129), text);
                        Process process = ProcessStarter.Start(text2);
                    }
                    catch (Exception ex)
                    {
                        if (LogErrorLevel.IsErrorEnabled(Logger))
                        {
                            ErrorLogWriter.Write(Logger, ex);
                        }
                        // Any failure while building the path or starting the process ends here,
                        // so the click never throws to the caller.
                        SynMessageBoxResult synMessageBoxResult = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(30152), StringPool.ReadPackedString(27008), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10304));
                    }
                }
            }
        }
    }
}
