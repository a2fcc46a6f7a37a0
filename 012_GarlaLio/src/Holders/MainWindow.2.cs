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
        /// <summary>
        /// Entry point after the database connection attempt. On success the menus are built. On
        /// failure, the app shuts down if the marker instance is active; otherwise the user is sent
        /// to the database settings dialog to try again.
        /// </summary>
        public void RunStartupSequence(bool succeeded)
        {
            this.RefreshStatus();
            if (succeeded)
            {
                this.InitializeMenus();
                return;
            }
            if (SelfHolder088.IsActive(XylemMarker.GetInstance()))
            {
                SynMessageBoxResult synMessageBoxResult = InstanceHolder0927.ShowMessage(this, StringPool.ReadPackedString(28682), StringPool.ReadPackedString(28924), InstanceHolder03113.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10236));
                // This flag is set before Shutdown. WindowClosing skips the exit confirmation when
                // it is set, so the forced shutdown does not prompt the user.
                this.closeConfirmed = EmbeddedData.ReadInt32(10240) != 0;
                // The shutdown mode is changed before Shutdown is called. WindowClosing reads this
                // mode and can mark the close as confirmed on its own.
                ServiceHolder102.SetShutdownMode(StateHolder39.GetCurrentApplication(), (System.Windows.ShutdownMode)(byte)EmbeddedData.ReadInt32(10244));
                InstanceHolder10317.Shutdown(StateHolder39.GetCurrentApplication());
                return;
            }
            this.ShowDatabaseSettings();
        }
        /// <summary>
        /// Refuses to change the connection while a client is open, because the open client's work
        /// depends on the current database. If the dialog is confirmed, the connection type is
        /// stored and the startup sequence runs again with the stored settings.
        /// </summary>
        private void ShowDatabaseSettings()
        {
            if (SingletonHolder079.IsClientOpen(Holder0103.GetCurrentContext()))
            {
                InstanceHolder13715.ShowMessage(StringPool.ReadPackedString(29037), StringPool.ReadPackedString(29154), InstanceHolder03113.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10248));
                return;
            }
            ChangeSettingsWindow changeSettingsWindow = SharedHolder054.CreateSettingsWindow();
            bool? flag = DialogResultReader2.ShowDialog(changeSettingsWindow);
            // A dialog closed without any result (null) falls through, and nothing happens.
            if (Slot1252.HasValue(ref flag))
            {
                bool flag2 = HistoryStack.GetValue(ref flag);
                if (flag2)
                {
                    Holder0103.GetCurrentContext().StoreConnectionType();
                    // This re-enters RunStartupSequence. If the attempt fails, the user can come
                    // back to this dialog, so the method can recurse several times.
                    RunStartupSequence(EmbeddedData.ReadInt32(10252) != 0);
                    return;
                }
                SynMessageBoxResult synMessageBoxResult = InstanceHolder13715.ShowMessage(StringPool.ReadPackedString(29187), StringPool.ReadPackedString(29473), SingletonHolder0222.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10256));
                if (synMessageBoxResult == (SynMessageBoxResult)EmbeddedData.ReadInt32(10260))
                {
                    // The settings dialog can be retried recursively. After the retried dialog
                    // returns, execution still continues to the shutdown below.
                    this.ShowDatabaseSettings();
                }
                // The close is marked as confirmed so that the shutdown below does not trigger the
                // exit prompt in WindowClosing.
                this.closeConfirmed = EmbeddedData.ReadInt32(10264) != 0;
                InstanceHolder10317.Shutdown(StateHolder39.GetCurrentApplication());
            }
        }
        private void DatenbankeinstellungenClick(object sender, RoutedEventArgs e)
        {
            this.ShowDatabaseSettings();
        }
        /// <summary>
        /// Closing events bubbled from other senders are ignored. Only this window's own close runs
        /// the confirmation and the shutdown cleanup.
        /// </summary>
        private void WindowClosing(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            if (!SingletonHolder372.AreSame(sender, this))
            {
                return;
            }
            if ((byte)SingletonHolder1002.GetShutdownMode(StateHolder39.GetCurrentApplication()) == EmbeddedData.ReadInt32(10268))
            {
                this.closeConfirmed = EmbeddedData.ReadInt32(10272) != 0;
            }
            // The user is asked only when no earlier path has already confirmed the close. If
            // ConfirmExit returns true, the close is cancelled.
            if (!this.closeConfirmed)
            {
                StaticHolder1217.SetCancel(e, this.ConfirmExit());
            }
            // A cancelled close must leave the running service untouched. The cleanup below runs
            // only when the window really closes.
            if (SharedHolder022.GetCancel(e))
            {
                return;
            }
            if (SelfHolder088.IsActive(XylemMarker.GetInstance()))
            {
                if (StaticHolder048.IsRunning())
                {
                    // The running state is checked again after Stop. If it is still running, this
                    // is only logged and the close is not blocked, so the window can close while
                    // the service keeps running.
                    Jetty.Stop();
                    if (StaticHolder048.IsRunning())
                    {
                        InstanceHolder634.LogInfo(Logger, StringPool.ReadPackedString(29542));
                    }
                }
            }
        }
        /// <summary>
        /// The return value is written into CancelEventArgs.Cancel, so true means "keep the window
        /// open". The prompt appears only while a client is open. Choosing to leave runs the exit
        /// steps here, and the process ends with the exit code read from embedded data.
        /// </summary>
        private bool ConfirmExit()
        {
            SharedHolder0302.Refresh(XylemMarker.GetInstance());
            bool flag = EmbeddedData.ReadInt32(10276) != 0;
            if (SingletonHolder079.IsClientOpen(Holder0103.GetCurrentContext()))
            {
                flag = ((int)InstanceHolder13715.ShowMessage(StringPool.ReadPackedString(29611), StringPool.ReadPackedString(29861), SingletonHolder0222.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10280)) == EmbeddedData.ReadInt32(10284) ? 1 : 0) == EmbeddedData.ReadInt32(10288);
            }
            if (!flag)
            {
                // The refresh before and after this call keeps the marker state current around the
                // exit step, before the alert sound and the process exit.
                Holder109.Execute();
                SharedHolder0302.Refresh(XylemMarker.GetInstance());
                this.PlayAlertSound(EmbeddedData.ReadInt32(10292) != 0);
                // This ends the process directly. Code after ConfirmExit in WindowClosing
                // therefore does not run on this path.
                DepartmentTable.Exit(EmbeddedData.ReadInt32(10296));
            }
            return flag;
        }
        private void CloseProgrammExecuted(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            StaticHolder0726.Close(this);
        }
        private void FernwartungStartenClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A missing or unstartable remote support program throws here. The error is
                // logged, and the user gets a message instead of a crash.
                Process process = StaticHolder0635.Start(StaticHolder0667.GetRemoteSupportPath(this));
            }
            catch (Exception ex)
            {
                if (InstanceHolder03811.IsErrorEnabled(Logger))
                {
                    Holder0294.LogError(Logger, ex);
                }
                InstanceHolder13715.ShowMessage(StringPool.ReadPackedString(29916), StringPool.ReadPackedString(27008), InstanceHolder03113.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10300));
            }
        }
        /// <summary>
        /// The menu item's Tag holds the help file name, resolved against a folder next to the
        /// executing assembly. When the context flag is enabled, one specific file name is swapped
        /// for an alternative.
        /// </summary>
        private void HelpFilesClick(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = MenuItemCast.CastToMenuItem(SelfHolder0552.GetSource(e));
            if (menuItem != null)
            {
                string text = SharedHolder0192.ToText(StaticHolder0624.GetTag(menuItem));
                // The Tag text is checked first. A flagged Tag leaves the click without any
                // effect.
                if (!LabelSlotToken.ParseFlag(text))
                {
                    if (SingletonHolder493.IsEnabled(Holder0103.GetCurrentContext()) && SingletonHolder0432.AreStringsEqual(text, StringPool.ReadPackedString(30009)))
                    {
                        text = StringPool.ReadPackedString(30056);
                    }
                    try
                    {
                        string text2 = SharedHolder0012.GetDirectoryName(Singleton38.GetLocation(InstanceHolder02012.GetExecutingAssembly()));
                        text2 = InstanceHolder0797.Combine(text2, StringPool.ReadPackedString(30129), text);
                        Process process = StaticHolder0635.Start(text2);
                    }
                    catch (Exception ex)
                    {
                        if (InstanceHolder03811.IsErrorEnabled(Logger))
                        {
                            Holder0294.LogError(Logger, ex);
                        }
                        SynMessageBoxResult synMessageBoxResult = InstanceHolder13715.ShowMessage(StringPool.ReadPackedString(30152), StringPool.ReadPackedString(27008), InstanceHolder03113.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10304));
                    }
                }
            }
        }
        /// <summary>
        /// This reuses the settings window in a different visibility and flag setup, so it serves
        /// as the backup dialog instead of the connection editor.
        /// </summary>
        private void BackupDatabase_Executed(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ChangeSettingsWindow changeSettingsWindow = SharedHolder054.CreateSettingsWindow();
            PairHolder029.SetVisibility(changeSettingsWindow, (global::System.Windows.Visibility)(byte)EmbeddedData.ReadInt32(10308));
            Holder1294.SetFlag(changeSettingsWindow, EmbeddedData.ReadInt32(10312) != 0);
            StaticHolder0726.ShowDialog(changeSettingsWindow);
        }
        private void OpenWpPageExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string text = StringTryCast.TryCast(InstanceHolder0529.GetParameter(e));
            if (text != null)
            {
                this.OpenPage(text);
            }
        }
        /// <summary>
        /// If a page with the same key is already docked, it is activated instead of opened twice.
        /// A new page is created only when no match is found.
        /// </summary>
        public void OpenPage(string pageName)
        {
            bool flag = (byte)EmbeddedData.ReadInt32(10324) != 0;
            // Only pane items of type DocumentContent that are WpBasicPage are compared. Other
            // content in the pane is skipped.
            IEnumerator<DocumentContent> enumerator = StaticHolder0964.GetEnumerator(Enumerable.OfType<DocumentContent>(InstanceHolder020.GetItems(this.wpCustomerDocuments)));
            try
            {
                while (InstanceHolder1196.MoveNext(enumerator))
                {
                    DocumentContent current = InstanceHolder86.GetCurrent(enumerator);
                    WpBasicPage wpBasicPage = Holder21.AsBasicPage(current);
                    if (wpBasicPage != null)
                    {
                        if (SingletonHolder0432.AreStringsEqual(Slot04.GetKey(Holder72.GetPageInfo(wpBasicPage)), pageName))
                        {
                            ProtectedHolder64.Activate(current);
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
                    InstanceHolder10410.Dispose(enumerator);
                }
            }
            if (!flag)
            {
                Slot82.OpenNewPage(this.wpCustomerDocuments, pageName);
            }
        }
        /// <summary>
        /// Besides needing global access and an open client, the command's availability depends on
        /// whether the current page state requires the Mandant preset GUID.
        /// </summary>
        private void OpenWpPage_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            bool canExecute;
            if (GlobalAccessCheck.IsAvailable() && SingletonHolder079.IsClientOpen(Holder0103.GetCurrentContext()))
            {
                Guid mandant = WpPresetGuid.Mandant;
                canExecute = (StaticHolder103.AreEqual(ref mandant, SingletonHolder0242.GetRequiredGuid(SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()))) ? 1 : 0) == EmbeddedData.ReadInt32(10332);
            }
            else
            {
                canExecute = EmbeddedData.ReadInt32(10336) != 0;
            }
            InstanceHolder152.SetCanExecute(e, canExecute);
        }
        /// <summary>
        /// A fresh database connection is opened on every CanExecute query. WPF re-queries
        /// CanExecute often, so each evaluation costs one count query.
        /// </summary>
        private void Documentation60Tage_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            InstanceHolder152.SetCanExecute(e, SingletonHolder079.IsClientOpen(Holder0103.GetCurrentContext()));
            if (StaticHolder0842.GetCanExecute(e))
            {
                WpSoftDatabase wpSoftDB = ComponentHolder48.CreateDatabase(StaticHolder86.GetConnectionString(SingletonHolder0692.GetConnectionSettings(Holder0103.GetCurrentContext())));
                try
                {
                    ITable<DocumentVersion> versions = DocumentVersionQuery.GetDocumentVersions(wpSoftDB);
                    ParameterExpression parameterExpression = InstanceHolder0420.CreateParameter(ContentTypeHost.Create(DocumentVersionTypeHandle.TypeHandleOfDocumentVersion()), StringPool.ReadPackedString(30231));
                    // Builds the expression v => v.JahresabschlussId ==
                    // WpSingleton.Instance.CurrentJahresabschluss.Id with Guid equality. linq2db
                    // translates it to SQL, so it is counted on the server rather than in memory.
                    BinaryExpression binaryExpression = SingletonSlot29.MakeEqual(PrimaryCell.MakeProperty(parameterExpression, MethodInfoCast.CastToMethodInfo(InstanceHolder0702.GetMethod(typeof(DocumentVersion).GetMethod("get_JahresabschlussId", new Type[0]).MethodHandle))), PrimaryCell.MakeProperty(PrimaryCell.MakeProperty(PrimaryCell.MakeProperty(null, MethodInfoCast.CastToMethodInfo(InstanceHolder0702.GetMethod(typeof(GarlaLio.WpSingleton).GetMethod("get_Instance").MethodHandle))), MethodInfoCast.CastToMethodInfo(InstanceHolder0702.GetMethod(typeof(GarlaLio.WpSingleton).GetMethod("get_CurrentJahresabschluss").MethodHandle))), MethodInfoCast.CastToMethodInfo(InstanceHolder0702.GetMethod(typeof(GarlaLio.DataAccess.DataModels.Utils.Entity).GetMethod("get_Id", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new Type[0], null).MethodHandle))), EmbeddedData.ReadInt32(10348) != 0, MethodInfoCast.CastToMethodInfo(InstanceHolder0702.GetMethod(typeof(Guid).GetMethod("op_Equality", new Type[]
					{
						typeof(Guid),
						typeof(Guid)
					}).MethodHandle)));
                    ParameterExpression[] parameters = ParameterExpressionArrayHelper.CreateArray(EmbeddedData.ReadInt32(10352));
                    parameters[EmbeddedData.ReadInt32(10356)] = parameterExpression;
                    InstanceHolder152.SetCanExecute(e, (Queryable.Count<DocumentVersion>(versions, global::System.Linq.Expressions.Expression.Lambda<Func<DocumentVersion, bool>>(binaryExpression, parameters)) > EmbeddedData.ReadInt32(10360)));
                }
                finally
                {
                    // Disposing the database ends the connection, even when building or running
                    // the query throws.
                    if (wpSoftDB != null)
                    {
                        InstanceHolder10410.Dispose(wpSoftDB);
                    }
                }
            }
            MouseEventHandledSetter.SetHandled(e, EmbeddedData.ReadInt32(10364) != 0);
        }
        private void OpenWpDocument_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            bool canExecute;
            if (SingletonHolder079.IsClientOpen(Holder0103.GetCurrentContext()))
            {
                Guid mandant = WpPresetGuid.Mandant;
                canExecute = (StaticHolder103.AreEqual(ref mandant, SingletonHolder0242.GetRequiredGuid(SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()))) ? 1 : 0) == EmbeddedData.ReadInt32(10488);
            }
            else
            {
                canExecute = EmbeddedData.ReadInt32(10492) != 0;
            }
            InstanceHolder152.SetCanExecute(e, canExecute);
        }
        private void OpenGlobal_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            InstanceHolder152.SetCanExecute(e, GlobalAccessCheck.IsAvailable());
        }
        /// <summary>
        /// Iterates a list returned by GetOpenPages rather than the pane itself, so closing a page
        /// while looping does not invalidate this enumerator.
        /// </summary>
        private void CloseAllPages()
        {
            List<WpBasicPage> list = this.GetOpenPages();
            List<WpBasicPage>.Enumerator enumerator = PageListEnumerator.GetEnumerator(list);
            try
            {
                while (InstanceHolder07210.MoveNext(ref enumerator))
                {
                    WpBasicPage current = ServiceHolder090.GetCurrent(ref enumerator);
                    SingletonHolder0212.ClosePage(current);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        /// <summary>
        /// The order is menus, then status, then title, then scheduled cleanup.
        /// </summary>
        public void InitializeWindow()
        {
            this.RebuildMenus();
            this.RefreshStatus();
            this.UpdateTitle();
            this.RunScheduledCleanup();
        }
        private static void OpenDocumentFile(string filePath)
        {
            // The read-only attribute is set only when the file exists. Open is still attempted
            // for a path that does not exist.
            if (EmptyStringCheck.Exists(filePath))
            {
                Holder0912.SetReadOnly(filePath, EmbeddedData.ReadInt32(10528) != 0);
            }
            ListHolder.Open(filePath);
        }
    }
}
