/*
 * Builds, rebuilds and strips the main window's document menus and handles several menu actions.
 * RebuildMenus first refreshes the about and fast-print menus from folders beside the executing
 * assembly, but only when a current Jahresabschluss is set. It then detaches every top-level
 * MainMenu item through the same routine that AddDocumentMenuItems applies recursively, and
 * empties MainMenu. InitializeDocumentsMenu uses AddDocumentMenuItems to empty insertMenuItem
 * before refilling it. The other handlers open a file, export a report to a file and open it, or
 * show the settings dialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AvalonDock;
using log4net;
using System.IO;
using System.Net.Mail;
using System.Windows.Documents;
using Microsoft.Win32;
using MinoTia;
using System.Windows.Interop;
using GarlaLio.Commands;

using Holders;

namespace GarlaLio
{
	internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		
		
		private void OpenExternalDocumentMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// Nothing happens unless the sender is a MenuItem whose Tag is a FileInfo; any other
			// sender or tag is silently ignored.
			if ((MenuItemConverter.TryAsMenuItem(sender) != null))
			{
				MenuItem senderMenuItem = MenuItemConverter.TryAsMenuItem(sender);
				if ((TagReader.GetTag(senderMenuItem) != null))
				{
					if ((FileInfoAsCast.AsFileInfo(TagReader.GetTag(senderMenuItem)) != null))
					{
						FileInfo pdfFileInfo = FileInfoAsCast.AsFileInfo(TagReader.GetTag(senderMenuItem));
						try
						{
							// The file's full path goes to ProcessStarter as is, so opening relies
							// on whatever that helper does with a document path.
							ProcessStarter.Start(FileSystemInfoFullName.GetFullName(pdfFileInfo));
						}
						catch (System.Exception ex)
						{
							if (LogErrorLevel.IsErrorEnabled(Logger))
							{
								ErrorLogWriter.Write(Logger, ex);
							}
							// Every exception from the start attempt ends here: it is logged only
							// when error logging is enabled, but the message box is always shown.
							MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(30152), StringPool.ReadPackedString(27008), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(11320));
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Created on first access and then reused, so every binding to this property shares one
		/// command instance.
		/// </summary>
		public DelegateCommand<PageRequest> PrintPdfPageCommand
		{
			get
			{
				if ((this._printPdfPageCommand == null))
				{
					// The action delegate is cached in a static field of DelegateCache, so later
					// command instances reuse it; execution goes to PrintOrSavePage on
					// DelegateCache.Instance.
					this._printPdfPageCommand = new DelegateCommand<PageRequest>(DelegateCache.PrintPageAction ?? (DelegateCache.PrintPageAction = new System.Action<PageRequest>(DelegateCache.Instance.PrintOrSavePage)));
				}
				return this._printPdfPageCommand;
			}
		}
		
		public void PrintReport(string reportName)
		{
			// An unknown report name yields null from the factory, and the method then does
			// nothing.
			GarlaLio.Reports.IReport _tmpReport = GarlaLio.Reports.ReportFactory.CreateReport(reportName);
			if ((_tmpReport != null))
			{
				// The target folder is a system special folder combined with a subfolder name
				// taken from the string pool.
				string _tmpPath = System.IO.Path.Combine(System.Environment.GetFolderPath((System.Environment.SpecialFolder)EmbeddedData.ReadInt32(11360)), StringPool.ReadPackedString(24198));
				// The file name is a pooled prefix followed by the report's own file name.
				string _tmpFilename = System.IO.Path.Combine(_tmpPath, TwoStringConcat.Concat(StringPool.ReadPackedString(39250), _tmpReport.ReportFilename));
				if (File.Exists(_tmpFilename))
				{
					// A leftover file from an earlier run is removed first; this delete sits
					// outside the try, so an IOException here reaches the caller.
					File.Delete(_tmpFilename);
				}
				try
				{
					// The second argument is passed as null, and the third is a flag read from
					// embedded data.
					_tmpReport.Export(_tmpFilename, null, EmbeddedData.ReadInt32(11364) != 0);
					ProcessStarter.Start(_tmpFilename);
				}
				catch (IOException ex1)
				{
					if (LogErrorLevel.IsErrorEnabled(Logger))
					{
						ErrorLogWriter.Write(Logger, ex1);
					}
				}
			}
		}
		
		/// <summary>
		/// Works depth-first: children with their own sub-items are stripped before their parent,
		/// and each parent's collection is emptied last.
		/// </summary>
		private void AddDocumentMenuItems(MenuItem parentMenuItem)
		{
			System.Collections.IEnumerator e2 = UntypedEnumerableReader.GetEnumerator(ItemsControlItems.GetItems(parentMenuItem));
			try
			{
				while (EnumeratorStep.MoveNext(e2))
				{
					object item = UntypedEnumeratorReader.GetCurrent(e2);
					MenuItem subItem = MenuItemConverter.TryAsMenuItem(item);
					if ((subItem != null))
					{
						// Recursion happens only when the sub-item has more children than the
						// threshold read from embedded data.
						if ((ItemCollectionCounter.GetCount(ItemsControlItems.GetItems(subItem)) > EmbeddedData.ReadInt32(11368)))
						{
							AddDocumentMenuItems(subItem);
						}
						MenuItemBindingsClearer.ClearAllBindings(subItem);
						MenuItemClickSubscriber.AddClickHandler(subItem, OpenWpDocumentClick);
						MenuItemIconSetter.SetIcon(subItem, NullMenuIcon.Icon);
						MenuItemCommandSetter.SetCommand(subItem, NullMenuCommand.Command);
						MenuItemCommandParameterSetter.SetCommandParameter(subItem, NullValue.Value);
						MenuItemTagSetter.SetTag(subItem, NullValue.Value);
						CommandBindingsClearer.Clear(CommandBindingsReader.GetCommandBindings(subItem));
						// This only resets the local variable; the item itself stays in the
						// collection until the clear below.
						subItem = NullMenuItem.Item;
					}
				}
			}
			finally
			{
				// The untyped enumerator is disposed only if it implements IDisposable.
				System.IDisposable e1 = DisposableAsCast.AsDisposable(e2);
				if ((e1 != null))
				{
					Disposer.Dispose(e1);
				}
			}
			// The clear waits until the loop has finished, because changing an ItemCollection
			// while it is being enumerated would break the enumeration.
			ItemsClearer.Clear(ItemsControlItems.GetItems(parentMenuItem));
		}
		
		private void InitializeDocumentsMenu()
		{
			// insertMenuItem must be emptied before its header is set and the new entries are
			// added, or they would be stripped along with the old ones.
			AddDocumentMenuItems(insertMenuItem);
			HeaderSetter.SetHeader(insertMenuItem, InsertMenuHeader.GetHeader());
			//
			// Hier wird der SynchronizeMenuItem hinzugefügt.
			// 
			System.Windows.Controls.MenuItem _tmpSynchronizeMenuItem = MenuItemCreator.CreateMenuItem();
			HeaderSetter.SetHeader(_tmpSynchronizeMenuItem, StringPool.ReadPackedString(39261));
			_tmpSynchronizeMenuItem.Click += SynchronizeMenuItemClick;
			int _tempAddIndex = ItemsAdder.Add(ItemsControlItems.GetItems(insertMenuItem), _tmpSynchronizeMenuItem);
			System.Windows.Controls.Separator _tmpSeparator = SeparatorFactory.Create();
			int _tempAddIndex2 = ItemsAdder.Add(ItemsControlItems.GetItems(insertMenuItem), _tmpSeparator);
			// Template folder items are added only when this check on _templateDir passes.
			if (System.IO.Directory.Exists(this._templateDir))
			{
				// When the template directory does not exist, the menu holds only the synchronize
				// item and the separator.
				CreateMenuItemsFromFiles(insertMenuItem, this._templateDir);
			}
		}
		
		public void RebuildMenus()
		{
			// All about-menu and fast-print work is skipped when the current Jahresabschluss
			// equals NullEntity.
			if (!object.Equals(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()), NullEntity.Entity))
			{
				// Takes the first child of the about menu that passes the cached enabled filter.
				MenuItem _tmpSermonsMenuItem = Enumerable.FirstOrDefault(Enumerable.OfType<MenuItem>(ItemsControlItems.GetItems(aboutMenuItem)), DelegateCache.MenuItemEnabledFilter ?? (DelegateCache.MenuItemEnabledFilter = new System.Func<MenuItem, bool>(DelegateCache.Instance.IsMenuItemEnabled)));
				if ((_tmpSermonsMenuItem != null))
				{
					System.Collections.Generic.List<MenuItem> _tmpReportsMenutItem = Enumerable.ToList(Enumerable.Where(Enumerable.OfType<MenuItem>(ItemsControlItems.GetItems(_tmpSermonsMenuItem)), DelegateCache.MenuItemVisibleFilter ?? (DelegateCache.MenuItemVisibleFilter = new System.Func<MenuItem, bool>(DelegateCache.Instance.IsMenuItemVisible))));
					System.Collections.Generic.List<System.Windows.Controls.MenuItem>.Enumerator e4 = ListEnumeratorFactory.GetEnumerator(_tmpReportsMenutItem);
					try
					{
						while (ListEnumeratorStepper.MoveNext(ref e4))
						{
							MenuItem item = ListEnumeratorCurrent.GetCurrent(ref e4);
							// Each sub-item that passes the visibility filter is shown or
							// collapsed according to whether group mode is active.
							VisibilitySetter.SetVisibility(item, VisibleOrCollapsed.ToVisibility(GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext())));
						}
					}
					finally
					{
						e4.Dispose();
					}
				}
				// The menu folders are located relative to the directory of the executing
				// assembly.
				string _tmpPath = System.IO.Path.GetDirectoryName(AssemblyLocationReader.GetLocation(System.Reflection.Assembly.GetExecutingAssembly()));
				// The about menu is emptied and then refilled from files, so only the current
				// folder contents appear.
				ItemsClearer.Clear(ItemsControlItems.GetItems(aboutMenuItem));
				CreateMenuItemsFromFiles(aboutMenuItem, TwoStringConcat.Concat(_tmpPath, StringPool.ReadPackedString(39292)));
				// The fast-print menu is rebuilt only when its switch is on; otherwise its items
				// stay as they are.
				if (FastPrintMenuSwitch.IsOn())
				{
					ItemsClearer.Clear(ItemsControlItems.GetItems(fastPrintMenuItem));
					CreateMenuItemsFromFiles(fastPrintMenuItem, TwoStringConcat.Concat(_tmpPath, StringPool.ReadPackedString(39341)));
				}
			}
			System.Collections.IEnumerator e3 = UntypedEnumerableReader.GetEnumerator(ItemsControlItems.GetItems(MainMenu));
			try
			{
				while (EnumeratorStep.MoveNext(e3))
				{
					object item = UntypedEnumeratorReader.GetCurrent(e3);
					MenuItem subItem = MenuItemCast.CastToMenuItem(item);
					// This repeats AddDocumentMenuItems' per-item steps for the top level,
					// recursing into items with enough children.
					if ((ItemCollectionCounter.GetCount(ItemsControlItems.GetItems(subItem)) > EmbeddedData.ReadInt32(11372)))
					{
						AddDocumentMenuItems(subItem);
					}
					MenuItemBindingsClearer.ClearAllBindings(subItem);
					MenuItemTagSetter.SetTag(subItem, NullValue.Value);
					MenuItemClickSubscriber.AddClickHandler(subItem, OpenWpDocumentClick);
					MenuItemIconSetter.SetIcon(subItem, NullMenuIcon.Icon);
					MenuItemCommandSetter.SetCommand(subItem, NullMenuCommand.Command);
					MenuItemCommandParameterSetter.SetCommandParameter(subItem, NullValue.Value);
					CommandBindingsClearer.Clear(CommandBindingsReader.GetCommandBindings(subItem));
					subItem = NullMenuItem.Item;
				}
			}
			finally
			{
				System.IDisposable e2 = DisposableAsCast.AsDisposable(e3);
				if ((e2 != null))
				{
					Disposer.Dispose(e2);
				}
			}
			// MainMenu is emptied after its items have been detached, and the additional menus and
			// scheduled cleanup run after that, in this order.
			ItemsClearer.Clear(ItemsControlItems.GetItems(MainMenu));
			RefreshAdditionalMenus();
			RunScheduledCleanup();
		}
		private void EinstellungenMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// Settings cannot be opened while a mandant is open; the user gets a message and the
			// method returns.
			if (MandantOpenCheck.IsMandantOpened(ProgramContext.GetCurrentContext()))
			{
				MinoTia.SynMessageBoxResult _tmpUserAction = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(29037), StringPool.ReadPackedString(29154), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)EmbeddedData.ReadInt32(11324));
				return;
			}
			GarlaLio.Windows.SettingsWindow.SettingsWindow _tmpView = new GarlaLio.Windows.SettingsWindow.SettingsWindow();
			GarlaLio.Windows.SettingsWindow.SettingsWindowViewModel _tmpViewModel = new GarlaLio.Windows.SettingsWindow.SettingsWindowViewModel(_tmpView);
			// The view model receives the view and becomes its data context before the modal
			// dialog is shown.
			ElementDataContext.Set(_tmpView, _tmpViewModel);
			DialogRunner.ShowDialog(_tmpView);
		}
	}
}
