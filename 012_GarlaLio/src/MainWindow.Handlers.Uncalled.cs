// Members of MainWindow that nothing calls (no XAML, command binding or other code names them) and that
// name classes, members or encoded constants existing nowhere; moved verbatim from the pieces named below.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AvalonDock;
using MinoTia;
using GarlaLio;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.WordReports;
using GarlaLio.Windows;
using Holders;
using System.Linq.Expressions;
using System.Reflection;
using log4net;
using LinqToDB;
using GarlaLio.Models;
using System.ComponentModel;
using System.Windows.Interop;
using System.Xml.Schema;
using System.Windows.Threading;
using GarlaLio.DataTransfer;
using GarlaLio.Windows.DeleteMandantJap.View;
using GarlaLio.Windows.FreezingWindow;
using GarlaLio.WpSettings;
using System.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Collections;
using System.IO.Packaging;
using System.Windows.Media.TextFormatting;
using System.Windows.Media.Effects;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Net.Mail;
using Microsoft.Win32;
using GarlaLio.Commands;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using GalaSoft.MvvmLight.Messaging;
using Cyterix.Wpf.Controls;
using GarlaLio.Controls;
using GarlaLio.Reports;
using GarlaLio.Constants;
using System.Text;
using System.Threading;
using System.Media;
using GarlaLio.DataBackup.Services;
using GarlaLio.Helpers;

namespace GarlaLio
{
    internal partial class MainWindow
    {
        // ---- from MainWindow.PagesAndMandant.xaml.cs ----

        private void MiMustervorlagenPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stored before the template is opened so the mouse-move handler can measure drag
            // distance from the point where the press started.
            this._dragStartPoint = e.GetPosition(null);

            if (sender is MenuItem item)
            {
                var dName = AppMappingEtikett.TEMPLATES_FOLDERNAME;
                var path  = item.Tag?.ToString();

                // Relative to the templates folder; throws when the menu item carries no Tag,
                // because the combined path then contains a null part.
                Process.Start(Path.Combine(dName, path));
            }
        }

        private void MiMustervorlagenPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;

            var diff = this._dragStartPoint - e.GetPosition(null);

            // The drag starts only when the pointer has moved past the system threshold on both
            // axes, so short or single-axis movements stay clicks.
            if (Math.Abs(diff.X) <= SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(diff.Y) <= SystemParameters.MinimumVerticalDragDistance) return;

            var item   = sender as MenuItem;
            // The drag needs a FileInfo in the Tag; items that carry a plain path string are
            // ignored here.
            var mFileI = item?.Tag as FileInfo;

            if (mFileI is null) return;

            // The data format name is the templates folder constant, so a drop target has to ask
            // for that same format to read the FileInfo.
            var dataObject = new DataObject(AppMappingEtikett.TEMPLATES_FOLDERNAME, mFileI);

            DragDrop.DoDragDrop(item!, dataObject, DragDropEffects.Copy);
        }
        // ---- from MainWindow.StartupAndPages.cs ----
        /// <summary>
        /// Closing events bubbled from other senders are ignored. Only this window's own close runs
        /// the confirmation and the shutdown cleanup.
        /// </summary>
        private void WindowClosing(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            if (!object.Equals(sender, this))
            {
                return;
            }
            if ((byte)ShutdownModeReader.GetShutdownMode(CurrentApplication.Get()) == EmbeddedData.ReadInt32(10268))
            {
                this.closeConfirmed = EmbeddedData.ReadInt32(10272) != 0;
            }
            // The user is asked only when no earlier path has already confirmed the close. If
            // ConfirmExit returns true, the close is cancelled.
            if (!this.closeConfirmed)
            {
                CancelSetter.SetCancel(e, this.ConfirmExit());
            }
            // A cancelled close must leave the running service untouched. The cleanup below runs
            // only when the window really closes.
            if (CancelReader.GetCancel(e))
            {
                return;
            }
            if (TerminalServerSetting.IsTerminalServer(SettingsAccess.GetSettings()))
            {
                if (StaticHolder048.IsRunning())
                {
                    // The running state is checked again after Stop. If it is still running, this
                    // is only logged and the close is not blocked, so the window can close while
                    // the service keeps running.
                    Jetty.Stop();
                    if (StaticHolder048.IsRunning())
                    {
                        WarningLogWriter.Write(Logger, StringPool.ReadPackedString(29542));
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
            SettingsPersistence.Refresh(SettingsAccess.GetSettings());
            bool flag = EmbeddedData.ReadInt32(10276) != 0;
            if (MandantOpenCheck.IsMandantOpened(ProgramContext.GetCurrentContext()))
            {
                flag = ((int)MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(29611), StringPool.ReadPackedString(29861), YesNoButtons.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(10280)) == EmbeddedData.ReadInt32(10284) ? 1 : 0) == EmbeddedData.ReadInt32(10288);
            }
            if (!flag)
            {
                // The refresh before and after this call keeps the marker state current around the
                // exit step, before the alert sound and the process exit.
                Holder109.Execute();
                SettingsPersistence.Refresh(SettingsAccess.GetSettings());
                this.PlayAlertSound(EmbeddedData.ReadInt32(10292) != 0);
                // This ends the process directly. Code after ConfirmExit in WindowClosing
                // therefore does not run on this path.
                DepartmentTable.Exit(EmbeddedData.ReadInt32(10296));
            }
            return flag;
        }
        /// <summary>
        /// A fresh database connection is opened on every CanExecute query. WPF re-queries
        /// CanExecute often, so each evaluation costs one count query.
        /// </summary>
        private void Documentation60Tage_CanExecute(object sender, global::System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            CanExecuteSetter.SetCanExecute(e, MandantOpenCheck.IsMandantOpened(ProgramContext.GetCurrentContext()));
            if (CanExecuteReader.GetCanExecute(e))
            {
                WpSoftDatabase wpSoftDB = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext())));
                try
                {
                    ITable<DocumentVersion> versions = DocumentVersionQuery.GetDocumentVersions(wpSoftDB);
                    ParameterExpression parameterExpression = Expression.Parameter(Type.GetTypeFromHandle(DocumentVersionTypeHandle.TypeHandleOfDocumentVersion()), StringPool.ReadPackedString(30231));
                    // Builds the expression v => v.JahresabschlussId ==
                    // WpSingleton.Instance.CurrentJahresabschluss.Id with Guid equality. linq2db
                    // translates it to SQL, so it is counted on the server rather than in memory.
                    BinaryExpression binaryExpression = Expression.Equal(PropertyExpressionFactory.MakeProperty(parameterExpression, MethodInfoCast.CastToMethodInfo(MethodBase.GetMethodFromHandle(typeof(DocumentVersion).GetMethod("get_JahresabschlussId", new Type[0]).MethodHandle))), PropertyExpressionFactory.MakeProperty(PropertyExpressionFactory.MakeProperty(PropertyExpressionFactory.MakeProperty(null, MethodInfoCast.CastToMethodInfo(MethodBase.GetMethodFromHandle(typeof(GarlaLio.WpSingleton).GetMethod("get_Instance").MethodHandle))), MethodInfoCast.CastToMethodInfo(MethodBase.GetMethodFromHandle(typeof(GarlaLio.WpSingleton).GetMethod("get_CurrentJahresabschluss").MethodHandle))), MethodInfoCast.CastToMethodInfo(MethodBase.GetMethodFromHandle(typeof(GarlaLio.DataAccess.DataModels.Utils.Entity).GetMethod("get_Id", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new Type[0], null).MethodHandle))), EmbeddedData.ReadInt32(10348) != 0, MethodInfoCast.CastToMethodInfo(MethodBase.GetMethodFromHandle(typeof(Guid).GetMethod("op_Equality", new Type[]
					{
						typeof(Guid),
						typeof(Guid)
					}).MethodHandle)));
                    ParameterExpression[] parameters = ParameterExpressionArrayHelper.CreateArray(EmbeddedData.ReadInt32(10352));
                    parameters[EmbeddedData.ReadInt32(10356)] = parameterExpression;
                    CanExecuteSetter.SetCanExecute(e, (Queryable.Count<DocumentVersion>(versions, global::System.Linq.Expressions.Expression.Lambda<Func<DocumentVersion, bool>>(binaryExpression, parameters)) > EmbeddedData.ReadInt32(10360)));
                }
                finally
                {
                    // Disposing the database ends the connection, even when building or running
                    // the query throws.
                    if (wpSoftDB != null)
                    {
                        Disposer.Dispose(wpSoftDB);
                    }
                }
            }
            MouseEventHandledSetter.SetHandled(e, EmbeddedData.ReadInt32(10364) != 0);
        }
        // ---- from MainWindow.TemplatesAndUpdates.cs ----

        /// <summary>
        /// The context menu for the position list
        /// </summary>
        private System.Windows.Controls.ContextMenu PositionContextMenu
        {
            get
            {
                // The context menu is looked up once from the window resources and cached for
                // later calls.
                if (contextMenu == null)
                {
                    contextMenu = ContextMenuTryCastHelper.TryCast(ResourceFinder.TryFindResource(this, StringPool.ReadPackedString(32334)));
                }

                return contextMenu;
            }
        }

        /// <summary>
        /// Runs the command to delete a WpDocument entry.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteWpDocument_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            var menuItem = MenuItemConverter.TryAsMenuItem(sender);

            if (menuItem != null)
            {
                // Only menu items whose data context holds a document trigger a delete; anything
                // else is ignored.
                if (TagReader.GetTag(menuItem) != null)
                {
                    var document = WpDocumentCast.AsWpDocument(TagReader.GetTag(menuItem));
                    if (document != null)
                    {
                        using (var database = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext()))))
                        {
                            InstanceHolder09.Get(database, document, EmbeddedData.ReadInt32(10672) != 0, NoText.Value);

                            // Menus are rebuilt so the deleted document no longer appears.
                            RebuildMenus();
                        }
                    }
                }
            }
        }
        // ---- from MainWindow.ClosingAndToolbar.cs ----
        /// <summary>
        /// Closes only the listed documents whose state is Unsaved; listed documents in any other
        /// state stay open. Documents are matched by IdDocument, not by reference.
        /// </summary>
        public void CloseDocumentsExcept(IList<WpDocument> documents)
        {
            try
            {
                // The ids are taken once here, so each pane item is checked against the id list
                // and not against the WpDocument objects.
                List<Guid> guids = documents.Select(item => item.IdDocument).ToList();
                Mouse.OverrideCursor = Cursors.Wait;
                List<DocumentContent> documentsToClose = new List<DocumentContent>();

                // Targets are first gathered into a separate list, because closing a
                // DocumentContent inside this loop would change wpCustomerDocuments.Items while it is
                // being enumerated.
                foreach (object obj in wpCustomerDocuments.Items)
                {
                    if (obj as DocumentContent != null)
                    {
                        DocumentContent activeDocument = (DocumentContent)(obj);
                        if (activeDocument.Content as WpBasicPage != null)
                        {
                            WpBasicPage activePage = activeDocument.Content as WpBasicPage;
                            if (activePage?.WpDocument?.DocumentState == WpDocumentState.Unsaved)
                            {
                                if (guids.Contains(activePage.WpDocument.IdDocument))
                                {
                                    documentsToClose.Add(activeDocument);
                                }
                            }
                        }
                    }
                }
                foreach (DocumentContent tmp in documentsToClose)
                {
                    // The result of Close is ignored, so a close that is refused leaves that
                    // document open without any notice.
                    bool nr = tmp.Close();
                }
            }
            finally
            {
                // Resets the wait cursor even when an exception is thrown, so the cursor is never
                // left as Wait.
                Mouse.OverrideCursor = null;
            }
        }
        // ---- from MainWindow.ConnectionCheck.xaml.cs ----
        /// <summary>
        /// Builds menu entries that all share one Command. Command and Owner must be set before
        /// either Create method is called.
        /// </summary>
        private sealed class MenuItemFactory
        {
            public System.Windows.Input.ICommand Command;
            public MainWindow Owner;

            public MenuItemFactory()
            {
            }

            /// <summary>
            /// Returns the shared NullMenuItem.Item when no entry applies. So callers can
            /// get the same instance back for several tabs.
            /// </summary>
            internal System.Windows.Controls.MenuItem CreateDocumentMenuItem(System.Windows.Controls.TabItem tabItem, GarlaLio.Documents.WpBasicPage page)
            {
                System.Windows.Controls.MenuItem result = NullMenuItem.Item;

                GarlaLio.Documents.WpBasicPage resolvedPage = SharedHolder056.ResolvePage(page, tabItem);
                // An entry is built whenever Command is not the owner's special command. For that
                // command, it is built only if a page resolves and is applicable.
                if (Command != StaticHolder0746.GetCommand(Owner) || resolvedPage != null && Aperture.IsApplicable(resolvedPage))
                {
                    object header = HeaderReader.GetHeader(tabItem);
                    string headerText;
                    if (header == null)
                    {
                        headerText = null;
                    }
                    else
                    {
                        headerText = ObjectText.Get(header);
                    }
                    // A null or unconvertible header becomes "" so PageRequest never gets a null
                    // title. The menu header itself still shows the raw header object.
                    if (headerText == null)
                    {
                        headerText = "";
                    }
                    MainWindow.PageRequest request = new MainWindow.PageRequest(headerText, resolvedPage);
                    System.Windows.Controls.MenuItem item = MenuItemCreator.CreateMenuItem();
                    HeaderSetter.SetHeader(item, HeaderReader.GetHeader(tabItem));
                    MenuItemCommandSetter.SetCommand(item, Command);
                    MenuItemCommandParameterSetter.SetCommandParameter(item, request);
                    result = item;
                }
                return result;
            }

            /// <summary>
            /// The label is chosen in this order: document name if it is not empty, else template
            /// name when both document and template exist, else the page title, else the default
            /// label when page is null.
            /// </summary>
            internal System.Windows.Controls.MenuItem CreateFileMenuItem(GarlaLio.Documents.WpBasicPage page)
            {
                string label = NoText.Value;
                if (page != null
                    && !object.Equals(null, SingletonHolder57.GetDocument(page))
                    && !object.Equals(null, StaticHolder0433.GetTemplate(page)))
                {
                    // An empty document name falls back to the template name. For example,
                    // document "" with template "Balance" gives the label "Balance".
                    label = string.IsNullOrEmpty(SharedHolder1003.GetDocumentName(SingletonHolder57.GetDocument(page))) ? SharedHolder0564.GetTemplateName(StaticHolder0433.GetTemplate(page)) : SharedHolder1003.GetDocumentName(SingletonHolder57.GetDocument(page));
                }
                else if (page != null)
                {
                    label = InstanceHolder05012.GetTitle(page);
                }
                System.Windows.Controls.MenuItem item = MenuItemCreator.CreateMenuItem();
                HeaderSetter.SetHeader(item, label);
                MenuItemCommandSetter.SetCommand(item, Command);
                // The request carries the same label shown in the menu, so the command handler
                // sees the text the user clicked.
                MenuItemCommandParameterSetter.SetCommandParameter(item, new MainWindow.PageRequest(label, page));
                return item;
            }
        }

        /// <summary>
        /// Matches settings to one numbered menu item by comparing the setting name with the menu
        /// item's name.
        /// </summary>
        private sealed class MenuItemFilter
        {
            public MinoTia.SynMenuItemNumbered MenuItem;

            public MenuItemFilter()
            {
            }

            internal bool IsMatchingSetting(GarlaLio.Models.Entities.WpSetting setting)
            {
                return object.Equals(RosemaryMarker.GetSettingName(setting), SingletonHolder63.GetMenuItemName(MenuItem));
            }
        }

        private sealed class AttachmentFilter
        {
            public GarlaLio.Models.Entities.WpDocument Document;
            public string FileName;

            public AttachmentFilter()
            {
            }

            /// <summary>
            /// An attachment with no file name returns a fixed result. An exact name match also
            /// returns a fixed result. Anything else goes to MatchesFileName for a looser
            /// comparison.
            /// </summary>
            internal bool IsAttachmentMatch(GarlaLio.Models.Entities.Attachment attachment)
            {
                if (SingletonHolder1036.GetFileName(attachment) != null)
                {
                    if (!object.Equals(SingletonHolder1036.GetFileName(attachment), FileName))
                    {
                        return StringEquality.AreEqual(SingletonHolder1036.GetFileName(attachment), FileName);
                    }
                    return EmbeddedData.GetInt(120336) != 0;
                }
                return EmbeddedData.GetInt(120340) != 0;
            }
        }
        // ---- from MainWindow.DocumentMenus.cs ----
		
		private void CheckForUpdateClick(object sender, RoutedEventArgs e)
		{
			InstanceHolder1345.Call(SettingsAccess.GetSettings(), InstanceHolder1045.Call(this));
		}
		
		
		public DelegateCommand<PageRequest> PrintEmptyPageCommand
		{
			get
			{
				if ((this._printEmptyPageCommand == null))
				{
					// The action delegate is kept in a static DelegateCache field and shared by
					// every window. The command itself is built lazily, once per window. This
					// command is bound to SaveRequestedPage.
					this._printEmptyPageCommand = InstanceHolder06410.Call(DelegateCache.SavePageAction ?? (DelegateCache.SavePageAction = new System.Action<PageRequest>(DelegateCache.Instance.SaveRequestedPage)));
				}
				return this._printEmptyPageCommand;
			}
		}
		
		public DelegateCommand<PageRequest> PrintAllPagesCommand
		{
			get
			{
				if ((this._printAllPagesCommand == null))
				{
					// Bound to PrintPage, cached under ClosePageAction.
					this._printAllPagesCommand = InstanceHolder06410.Call(DelegateCache.ClosePageAction ?? (DelegateCache.ClosePageAction = new System.Action<PageRequest>(DelegateCache.Instance.PrintPage)));
				}
				return this._printAllPagesCommand;
			}
		}
		
		/// <summary>
		/// Gets the basic page of the active document and adds menu entries for it to the menu item.
		/// </summary>
		/// <param name="miMenuItem">The MenuItem to which the entries are added.</param>
		/// <param name="addPagesToMenuItemAction">Creates the menu entry for a tab of the page.</param>
		/// <param name="addSinglePageMenuAction">Creates the single menu entry otherwise.</param>
		/// <returns>The basic page of the active document.</returns>
		private GarlaLio.Documents.WpBasicPage ResolveDocumentPage( MenuItem miMenuItem, Func<TabItem, GarlaLio.Documents.WpBasicPage, MenuItem> addPagesToMenuItemAction, Func<GarlaLio.Documents.WpBasicPage, MenuItem> addSinglePageMenuAction )
		{
			// Starts from BasicPageHolder.BasicPage, which is returned unchanged when miMenuItem
			// is null or no DocumentContent is active. If there is active content that is not a
			// WpBasicPage, null is returned instead.
			GarlaLio.Documents.WpBasicPage _tmpWpDocument = BasicPageHolder.BasicPage;
			if ((miMenuItem != null))
			{
				AvalonDock.DocumentContent _tmpDocContent = DocumentContentTryCastHelper.TryCast(GlobalShell.Invoke(Holder065.Invoke(wpCustomerDocuments)));
				if ((_tmpDocContent != null))
				{
					_tmpWpDocument = WpBasicPageTryCasts.TryCastToWpBasicPage(TagReader.GetTag(_tmpDocContent));
					if ((_tmpWpDocument != null))
					{
						// The existing entries are cleared before new ones are added, so reopening
						// the menu does not duplicate them.
						ItemsClearer.Clear(ItemsControlItems.GetItems(miMenuItem));
						if (InstanceHolder147.Invoke(_tmpWpDocument))
						{
							System.Collections.Generic.IEnumerable<System.Windows.Controls.TabItem> _tmpViewCollection = Enumerable.OfType<TabItem>(ItemsControlItems.GetItems(InstanceHolder262.Invoke(_tmpWpDocument)));
							System.Collections.Generic.IEnumerator<System.Windows.Controls.TabItem> e1 = DiscountRules.Invoke(_tmpViewCollection);
							try
							{
								while (EnumeratorStep.MoveNext(e1))
								{
									System.Windows.Controls.TabItem item = EnumeratorReader.GetCurrent(e1);
									MenuItem _tmpDocumentViewMenuItem = BinaryFuncInvoker.Invoke(addPagesToMenuItemAction, item, _tmpWpDocument);
									// A callback may return null to skip a tab. Only non-null
									// entries are added.
									if ((_tmpDocumentViewMenuItem != null))
									{
										ItemsAdder.Add(ItemsControlItems.GetItems(miMenuItem), _tmpDocumentViewMenuItem);
									}
								}
							}
							finally
							{
								// The enumerator is disposed even when a callback throws partway
								// through the tabs.
								if ((e1 != null))
								{
									Disposer.Dispose(e1);
								}
							}
						}
						else
						{
							// A page without tabs gets at most one entry, from the single-page
							// callback.
							MenuItem _tmpDocumentViewMenuItem = UnaryFuncInvoker.Invoke(addSinglePageMenuAction, _tmpWpDocument);
							if ((_tmpDocumentViewMenuItem != null))
							{
								int item = ItemsAdder.Add(ItemsControlItems.GetItems(miMenuItem), _tmpDocumentViewMenuItem);
							}
						}
					}
				}
			}
			return _tmpWpDocument;
		}
		
		private void FastPrint_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			if (object.Equals(DependencyPropertyNewValue.GetNewValue(ref e), EmbeddedData.ReadInt32(11356) != 0))
			{
				SingletonHolder1108.Call(this, sender, RoutedEventArgsHolder.RoutedEvent);
			}
		}
        // ---- from MainWindow.CommandStates.cs ----

        private void PreviousJap_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          bool canExecute = false;
          if (GarlaLio.WpSingleton.Instance.IsMandantOpened)
          {
            if (GarlaLio.WpSingleton.Instance.CurrentJahresabschluss != null)
            {
              if (GarlaLio.WpSingleton.Instance.CurrentJahresabschluss.BilanzVersionId.HasValue)
                canExecute = GarlaLio.WpSingleton.Instance.PreviousJapAvailable;
            }
          }
          e.CanExecute = canExecute;
          e.Handled = true;
        }
        public bool HasAbkuerzungsverzeichnisErlaeuterungsbericht => CurrentBilanzVersionAbkuerzungsverzeichnis is not null;
        // ---- from MainWindow.DelegateCache.cs ----

        /// <summary>
        /// The window is initialized before the menus, and the shared setup call comes last, after
        /// both.
        /// </summary>
        private void InitializeLayout()
        {
            InitializeWindow();
            InitializeMenus();
            SharedHolder0763.Invoke(this, null, SingletonHolder302.Invoke());
        }

        /// <summary>
        /// Unlike InitializeLayout, this skips InitializeWindow and only rebuilds the menus and
        /// runs the shared setup call.
        /// </summary>
        private void LoadLayout()
        {
            InitializeMenus();
            SharedHolder0763.Invoke(this, null, SingletonHolder302.Invoke());
        }
        // ---- from MainWindow.ExportFile.cs ----

        /// <summary>
        /// Prints the report with the given title into the given file.
        /// </summary>
        private bool ExportReport(string title, string path, string[] args = null, bool csv = false)
        {
            // The result starts as true and is never set to false, so callers get true even after
            // a failed export or when the title or path is blank.
            var res = true;

            if (!string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    // The report implementation is resolved by its title string, so the title must
                    // match a registration name exactly.
                    var reportPrinter = DiFactory.Instance().ResolveType<GarlaLio.Reports.IReport>(title);
                    reportPrinter.PrintReport(path, args, csv);
                    res = true;
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not ShowSZL(" + title + ")", ex);

                    SynMessageBox.Show(
                        "Die Datei \"" + title + "\" konnte nicht als csv Datei gespeichert werden." +
                        "\r\nMöglicherweise haben Sie die Berechtigung nicht oder die Datei wird von einem anderen Programm verwendet." +
                        "\r\n\r\nException\r\n" + (ex.InnerException == null ? string.Empty : ex.InnerException.ToString())
                        , "Fehler", SynMessageBoxButton.OK, SynMessageBoxIcons.Error);
                }
                finally
                {
                    // A full collection runs after every attempt, successful or not.
                    GC.Collect();
                }
            }

            return res;
        }

        /// <summary>
        /// Analyse Entwicklung export.
        /// </summary>
        private void AnalyseEntwicklungExportClick(object sender, RoutedEventArgs e)
        {
            var path = CommonExports;
            var res = true;

            path = ChooseExportFile(path, 6);
            if (!string.IsNullOrWhiteSpace(path))
            {
                var reportTitle = "Analyse Entwicklung";
                var exportFilePath = path;
                var args = new string[14];
                args[0] = string.Empty;
                args[1] = string.Empty;
                args[2] = string.Empty;
                args[3] = "SESSIONFLAG=";
                args[4] = "";
                args[5] = "IGNORETITLE=TRUE";
                args[6] = "IGNORELOGO=TRUE";
                args[7] = "IGNOREZEILENHEIGHT=TRUE";
                args[8] = "IGNORECLEANUP=TRUE";
                args[9] = "IGNOREFIRSTCOLNUMBER=TRUE";
                args[10] = "ISEXCELEXPORT=TRUE";
                args[11] = "EXTENDEDLAYOUT=TRUE";
                args[12] = "SILENT=TRUE";
                args[13] = "EXCELLAYOUT=TRUE";
                res = ExportReport(reportTitle, exportFilePath, args);
            }
            if (res)
            {
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }
        // ---- from MainWindow.cs ----
		private void ExpertModeWindowClick(object sender, RoutedEventArgs e)
		{
			if (CurrentUser.IsAdministrator)
			{
				if (ExpertModeWindow.OpenInstance == null)
				{
					var window = new ExpertModeWindow();

					window.Show();
				}
				else
				{
					bool success = ExpertModeWindow.OpenInstance.Activate();
				}
			}
			else
			{
				Logger.Debug("Accessright missing: Execute expert mode command");
			}
		}
		private void StartBackgroundLoad()
		{
			var caller = new CheckWpSoftStatusMethodWorkerArguments();

			StatusText.Text = AccountingText.WpSoftStatusCheck;
			// The status check is asked to report a missing license; the result is handled in the
			// completed handler.
			caller.ShowMissingLicenseInformation = true;

			BackgroundWorker bw = MethodWorker.MethodWorker.CreateBackgroundWorker();
			bw.DoWork += CheckWpSoftStatus_DoWork;
			bw.RunWorkerCompleted += CheckWpSoftStatus_RunWorkerCompleted;
			bw.RunWorkerAsync(caller);
		}
        // ---- from MainWindow.EmptyRegions.xaml.cs ----
		private void PlayAlertSound(bool error)
		{
			var settings = AppSettings.GetSettingsManager();
			var propertyName = Business.Settings.PlaySounds;
			// A missing setting counts as sounds off; the cast assumes the stored value is a bool.
			var playSounds = settings.SettingExists(propertyName) && (bool)settings.GetSetting(propertyName);
			if (!playSounds)
				return;

			SoundPlayer player;
			if (error) {
				player = new SoundPlayer();
				player.Stream = GarlaLio.Properties.Resources.ErrorSound;
			}
			else {
				player = new SoundPlayer();
				player.Stream = GarlaLio.Properties.Resources.AllRoundMessage;
			}
			// A missing sound resource is silently skipped.
			if (player.Stream == null)
				return;
			player.Stop();
			player.Play();
		}



		private void SaveMandantAndAttachmentsAsPdfExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (WpTabHandler.Instance.IsWizardActive)
			{
				SynMessageBox.Show("This feature cannot be started by the analyse wizard!", "Warning!",
				                   MessageBoxButton.OK, SynMessageBoxIcons.Warning);
				return;
			}

			var dlg = new DialogPrintPdf();
			dlg.SetMandant(cmbMandant.SelectedItem as Mandant);
			dlg.PrintFinancials = true;
			dlg.ShowDialog();
		}






		/// <summary>
		/// Adds the log entry to the selected mandant
		/// </summary>
		private void SaveLogEntry(Logging log)
		{
			if (cmbMandant.SelectedItem is Mandant mandAnt)
			{
				var dbContext = EntityFrameworkHelper.GetContext();
				try
				{
					dbContext.Mandants.Attach(mandAnt);

					if (log != null)
						mandAnt.Loggings.Add(log);
					dbContext.SaveChanges();
				}
				finally
				{
					dbContext?.Dispose();
				}
				// Menus are rebuilt after saving because freeze and unfreeze state decides which
				// commands are available.
				InitializeMenus();
			}
		}
        // ---- from MainWindow.DelegateCache.cs (members of the nested DelegateCache that nothing calls) ----
        internal sealed partial class DelegateCache
        {
            internal bool IsSettingVisible(GarlaLio.Models.Entities.WpSetting setting)
            {
                return TextStartsWith.StartsWith(RosemaryMarker.GetSettingName(setting), StringPool.ReadPackedString(534143));
            }

            internal string GetSettingText(GarlaLio.Models.Entities.WpSetting setting)
            {
                return SingletonHolder772.GetSettingValue(setting);
            }

            internal bool IsWorkflowItemReady(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder1072.Invoke(item);
            }

            internal bool IsWorkflowItemLocked(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder12219.Invoke(item);
            }

            internal bool IsWorkflowItemHidden(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return Holder085.Invoke(item);
            }

            /// <summary>
            /// If ThemeSwitcher matches, GraniteMarker decides. Otherwise a fixed flag from
            /// embedded data is returned, so every page that fails the first check gets the same
            /// answer.
            /// </summary>
            internal bool CanSavePage(GarlaLio.Documents.WpBasicPage page)
            {
                if (ThemeSwitcher.Invoke(page))
                    return GraniteMarker.Invoke(page);
                return EmbeddedData.ReadInt32(120276) != 0;
            }

            /// <summary>
            /// Same shape as CanSavePage, but the fallback flag is read from a separate embedded
            /// entry, so save and close can differ for pages that fail the first check.
            /// </summary>
            internal bool CanClosePage(GarlaLio.Documents.WpBasicPage page)
            {
                if (ThemeSwitcher.Invoke(page))
                    return GraniteMarker.Invoke(page);
                return EmbeddedData.ReadInt32(120280) != 0;
            }

            /// <summary>
            /// Compares the page's document with NullEntity.Entity using the same lookup that
            /// GetPageDocument uses.
            /// </summary>
            internal bool HasEmptyDocumentId(GarlaLio.Documents.WpBasicPage page)
            {
                return !object.Equals(SingletonHolder57.Invoke(page), NullEntity.Entity);
            }

            internal GarlaLio.Models.Entities.WpDocument GetPageDocument(GarlaLio.Documents.WpBasicPage page)
            {
                return SingletonHolder57.Invoke(page);
            }

            /// <summary>
            /// Uses the try-cast helper on the content. GetDocumentPage below uses the plain cast
            /// helper instead, so the two are not interchangeable for content that is not a page.
            /// </summary>
            internal GarlaLio.Documents.WpBasicPage GetContentPage(AvalonDock.DocumentContent content)
            {
                return WpBasicPageTryCasts.TryCastToWpBasicPage(TagReader.GetTag(content));
            }

            /// <summary>
            /// The checks run in the opposite order to CanSavePage and CanClosePage. Here
            /// GraniteMarker decides whether ThemeSwitcher's result is used. The results agree when
            /// both checks are true, but differ when only one is true, because that case falls back
            /// to a different embedded flag.
            /// </summary>
            internal bool CanPrintPage(GarlaLio.Documents.WpBasicPage page)
            {
                if (GraniteMarker.Invoke(page))
                    return ThemeSwitcher.Invoke(page);
                return EmbeddedData.ReadInt32(120284) != 0;
            }

            /// <summary>
            /// Non-controls, and controls for which SessionState is true, return fixed embedded
            /// flags. Only the remaining controls are decided by SingletonHolder074.
            /// </summary>
            internal bool ShouldConfirm(MinoTia.IConfirmable confirmable)
            {
                if (ControlCast.TryCast(confirmable) != null)
                {
                    if (!SessionState.Invoke(ControlExplicitCast.CastToControl(confirmable)))
                        return SingletonHolder074.Invoke(ControlExplicitCast.CastToControl(confirmable));
                    return EmbeddedData.ReadInt32(120296) != 0;
                }
                return EmbeddedData.ReadInt32(120300) != 0;
            }

            internal void SetConfirmed(MinoTia.IConfirmable confirmable)
            {
                SingletonHolder1178.Invoke(confirmable, EmbeddedData.ReadInt32(120304) != 0);
            }

            internal GarlaLio.Documents.WpBasicPage GetDocumentPage(AvalonDock.DocumentContent content)
            {
                return WpBasicPageCasts.CastToWpBasicPage(TagReader.GetTag(content));
            }

            /// <summary>
            /// Saves the page returned by InstanceHolder10013 for the requested page, not the
            /// requested page itself. Any change that passes request.Page straight through would
            /// skip that lookup.
            /// </summary>
            internal void SaveRequestedPage(MainWindow.PageRequest request)
            {
                GarlaLio.Documents.WpBasicPage page = request.Page;
                GarlaLio.Documents.WpBasicPage target = InstanceHolder10013.Invoke(page);
                PagePreview.PrintPreview(target);
            }

            /// <summary>
            /// The finally block runs CursorOverrideClearer on every path: the early return for the
            /// four special page types, the normal print path, and an exception. WaitCursorSetter sits
            /// inside the try, so the closing call still runs even if WaitCursorSetter itself throws.
            /// Keep the two calls paired.
            /// </summary>
            internal void PrintPage(MainWindow.PageRequest request)
            {
                try
                {
                    GarlaLio.Documents.WpBasicPage page = request.Page;
                    WaitCursorSetter.SetWaitCursor();
                    // These four page types are handed to SingletonHolder692 together with the
                    // printer. Every other page is first turned into a string by StaticHolder202
                    // and then sent to the printer. A new special type must be added to this
                    // chain, or it will take the string path.
                    if (TypeEquality.AreEqual(RuntimeTypeReader.GetRuntimeType(page), Type.GetTypeFromHandle(MusterberichtMainPageTypeHelper.GetTypeHandle()))
                        || TypeEquality.AreEqual(RuntimeTypeReader.GetRuntimeType(page), Type.GetTypeFromHandle(ZugeordneteKontenMainPageHandles.GetZugeordneteKontenMainPageTypeHandle()))
                        || TypeEquality.AreEqual(RuntimeTypeReader.GetRuntimeType(page), Type.GetTypeFromHandle(ZugeordneteKontenEndgueltigAccess.GetZugeordneteKontenEndgueltigMainPageHandle()))
                        || TypeEquality.AreEqual(RuntimeTypeReader.GetRuntimeType(page), Type.GetTypeFromHandle(AnlagenspiegelPageHandles.GetAnlagenspiegelPageTypeHandle())))
                    {
                        SingletonHolder692.Invoke(page, StaticHolder1015.Invoke());
                        return;
                    }
                    GarlaLio.Reports.WpPrinter printer = StaticHolder1015.Invoke();
                    string document = StaticHolder202.Invoke(printer, page, EmbeddedData.ReadInt32(120316) != 0);
                    Holder1342.Invoke(printer, document);
                }
                finally
                {
                    CursorOverrideClearer.ClearOverride();
                }
            }

            internal bool IsDocumentLocked(GarlaLio.Models.Entities.WpDocument document)
            {
                return Holder0202.Invoke(MainHub.Invoke(document));
            }

            /// <summary>
            /// Same call as IsWorkflowItemReady. The filters in each pair share one underlying
            /// check, so changing one changes the meaning of both.
            /// </summary>
            internal bool IsWorkflowItemRunning(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder1072.Invoke(item);
            }

            internal bool IsWorkflowItemSelected(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder12219.Invoke(item);
            }

            internal bool IsWorkflowItemAvailable(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return Holder085.Invoke(item);
            }

            internal string GetDirectoryName(System.IO.DirectoryInfo directory)
            {
                return ViewportScroller.Invoke(directory);
            }

            internal string GetFileName(System.IO.FileInfo file)
            {
                return ViewportScroller.Invoke(file);
            }

        }
        // ---- from MainWindow.EmptyRegions.xaml.cs ----
		public void ShowWarning(string text)
		{
			// The warning is shown only while more than 256 MB (268435456 bytes) of working set is
			// available.
			if (Helper.GetAvailableWorkingSet() > 268435456)
			{
				var result = SynMessageBox.ShowCancel(text);
			}
		}
        // ---- from MainWindow.cs (RefreshMenuVisibility: its only callers are in Accounting/Reports/Musterbericht/RechtlicheWirtschaftlicheVerhaeltnissePage, a page nothing creates; OpenAccountingReportCommand_Executed: nothing raises WpCommands.OpenAccountingReportCommand) ----
		/// <summary>
		/// Does nothing until IsClicked is set, which the expert command does, or when no valid
		/// license is present. Items with a matching "Tool." setting are enabled and shown; the
		/// rest are disabled when they are leaf items that are neither checked nor enabled-exempt,
		/// and hidden when their name has the tool prefix.
		/// </summary>
		public void RefreshMenuVisibility()
		{
			bool? showMe;
			int buchungsjahr;

			if (IsClicked == false)
			{
				return;
			}

			UpdatePageNumberItemState();
			var menuItems = UIHelper.FindLogicalChildren<SynMenuItemNumbered>(RootMenuItem).ToList();

			var wpSettingsManager = WpSettingsManager.Manager;
			// Ordered by name; only the first setting with an exactly equal name is used for each
			// item.
			var wpSettings = wpSettingsManager.Settings.Where(x => x.Name.StartsWith("Tool.")).OrderBy(x => x.Name).ToList();

			if (PingController.HasValidLicense() == false)
			{
				return;
			}

			showMe = null;

			if (wpSettingsManager.GetBoolSettingValue("ToolsShowHilfsmittelMenu",
				    CurrentUser.IsAdministrator) == true)
			{
				showMe = wpSettingsManager.GetBoolSettingValue("ToolsShowHilfsmittelMenu",
					CurrentUser.IsAdministrator);
			}

			foreach (var menuItem in menuItems)
			{
				WpSetting wpSetting = wpSettings.FirstOrDefault(x => x.Name == menuItem.Name);
				// A checked item without a "Tool." setting is disabled here but may still get its
				// setting by direct lookup, and it is enabled again below if that lookup succeeds.
				if (wpSetting == null)
				{
					if (menuItem.IsChecked == true)
					{
						menuItem.IsEnabled = false;

						wpSetting = wpSettingsManager.GetWpSetting(menuItem.Name);
					}
				}

				if (wpSetting != null)
				{
					WpDocument wpDoc = wpSettingsManager.GetIndividualMenuWpDocument(wpSetting);
					if (wpDoc != null)
					{
						if (string.IsNullOrEmpty(wpDoc.Name) == false)
						{
							try
							{
								// A failing header assignment is swallowed so one item cannot stop
								// the whole refresh.
								menuItem.Header = wpDoc.Name;
							}
							catch
							{
							}
						}
					}

					menuItem.IsEnabled = true;

					SynMenuItemNumbered parent =
						UIHelper.TryFindParent<SynMenuItemNumbered>(menuItem);
					// An enabled child re-enables its direct parent so it can be reached.
					if (parent != null && parent.IsEnabled == false)
					{
						parent.IsEnabled = true;
					}

					if (Equals(menuItem.Name, AccountingMenuItem.Name))
					{
						if (menuItem.IsEnabled == false)
						{
							UpdateMenuState();
						}
						else if (wpSettingsManager.GetBoolSettingValue("ToolsShowRoot", CurrentUser.IsAdministrator) == true)
						{
							bool? am = wpSettingsManager.GetBoolSettingValue("ToolsShowRoot", CurrentUser.IsAdministrator);
							if (am.HasValue == true)
							{
								if (am.Value == false)
								{
									UpdateMenuState();
								}
							}
						}
						else
						{
							UpdatePageNumberItemState();
						}
					}

					if (menuItem.IsVisible == true && (menuItem.IsEnabled == true || menuItem.IsChecked == true))
					{
						// A numeric setting value becomes the item id, for example "2023" gives
						// 2023; a non-numeric value leaves the id as it was.
						if (int.TryParse(wpSetting.ValueString, out buchungsjahr))
						{
							menuItem.MenuItemId = buchungsjahr;
						}

						// When the helper menu setting is true, these three tool items always end
						// up with a null id, overriding the parsed number.
						if (showMe.HasValue == true && showMe.Value == true)
						{
							if (wpSetting.Name == WpSettingsManager.ToolsMenuItemCreateMissingBankCharges ||
							    wpSetting.Name == WpSettingsManager.ToolsMenuItemFillAccountingActivities ||
							    wpSetting.Name == WpSettingsManager.ToolsMenuItemFillHistoricalDataAccounts)
							{
								menuItem.MenuItemId = null;
							}
						}

						if (menuItem.Visibility == Visibility.Collapsed)
						{
							menuItem.Visibility = Visibility.Visible;
						}
					}
				}
				else
				{
					if (menuItem.HasItems == false && menuItem.IsChecked == false && menuItem.IsEnabled == true)
					{
						menuItem.IsEnabled = false;
					}

					if (string.IsNullOrEmpty(menuItem.Name) == false &&
					    menuItem.Name.StartsWith(WpSettingsManager.ToolsMenuItemIdNamePrefix))
					{
						menuItem.Visibility = Visibility.Collapsed;
					}
				}
			}


			UpdateMenuStates();

			// The logo only shows for a non-full version and only when ShowLogo is set.
			logoImage.Visibility = PingController.IsFullVersion() == false && GlobalFilterData.ShowLogo
				? Visibility.Visible
				: Visibility.Collapsed;
		}
		private static bool OpenAttachment(bool saveAttachment, string importFileName)
		{
			var retValue = false;

			// Non-administrators always get false and nothing is looked up.
			if (DatabaseHelper.IsWpSoftUserAdministrator(Thread.CurrentPrincipal as CustomIdentityAndRolePrincipal) == true)
			{
				Attachment attachment = FindAttachment(importFileName);
				retValue = attachment != null;

				if (retValue == true && saveAttachment == true)
				{
					GenericAttachmentManager gam1 = GenericAttachmentManager.Manager;
					var r = gam1.DetachAttachment(attachment, true);
				}
			}

			return retValue;
		}
		private void OpenAccountingReportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (DatabaseHelper.IsWpSoftUserAdministrator(Thread.CurrentPrincipal as CustomIdentityAndRolePrincipal) == true)
			{
				if (e != null)
				{
					string script = e.Parameter as string;
					// A script name ending with the setup-script extension, compared ignoring
					// case, runs the setup import instead of opening an attachment.
					if (script.IsNotEmpty() == true)
					{
						if (script.EndsWith(WpSettingsManager.FileNameSetupScriptExtension,
							    StringComparison.OrdinalIgnoreCase) == true)
						{
							ExecuteSetupScriptImportFile(sender, e);

							return;
						}
					}

					// A null parameter is passed on as an empty file name.
					OpenAttachment(false, script ?? "");
				}
			}
			else if (Logger.IsDebugEnabled == true)
			{
				var strBld =
					new StringBuilder(
						"Executed routed event args data Source is no Minotia.SynMenuItemNumbered object: '");
				if (e != null)
				{
					if (e.Parameter != null)
					{
						strBld.Append("', Source object '").Append(e.Parameter as string);
					}
				}

				Logger.Debug(strBld.ToString());
			}
		}
        // ---- from MainWindow.CommandStates.cs (nothing calls MainWindow.IsErlaeuterungsbericht; CurrentBilanzVersion exists nowhere) ----
        #region BilanzExport
        public bool IsErlaeuterungsbericht => CurrentBilanzVersion?.BilanzExtern ?? false;

        #endregion BilanzExport
        // ---- from MainWindow.CommandStates.cs (only the moved RefreshMenuVisibility called UpdateMenuStates; IsJapModeActive/IsCurrentJapModeActive exist nowhere) ----
        private void UpdateMenuStates()
        {
          // Each pair of items is switched by one flag, so exactly one of the accounting entry and
          // the previous-statement entry shows, and likewise for the report and report-body
          // entries.
          AccountingModuleMenuItem.Visibility = !IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          PreviousJapMenuItem.Visibility = IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          CurrentJapMenuItem.Visibility = IsCurrentJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          ReportBodyMenuItem.IsEnabled = GarlaLio.WpSingleton.Instance.IsAccoountingModuleEnabled;
          ReportMenuItem.Visibility = !IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          ReportBodyMenuItem.Visibility = IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          QuickStartMenuItem.Visibility = IsCurrentJapModeActive ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
