using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Printing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Accounting.Documents;
using GarlaLio.Accounting.Reports;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Documents;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using Type = System.Type;
using GarlaLio.Reports.WordReports;
using LinqToDB;

namespace GarlaLio
{
	internal partial class MainWindow : Window
	{
		/// <summary>
		/// Logger named after the declaring type, so log output from this window can be filtered by
		/// its full type name.
		/// </summary>
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Both lower- and upper-case spellings are listed because a plain ordinal lookup in this
		/// array would not match mixed case.
		/// </summary>
		private static readonly string[] AllowedTemplateExtensions = new[] { ".dot", ".DOT", ".dotx", ".DOTX", ".xlt", ".XLT", ".xltx", ".XLTX" };
		/// <summary>
		/// Matches names starting with exactly five digits followed by one underscore, for example
		/// "01234_Bericht.dotx"; only the prefix is checked.
		/// </summary>
		private static readonly Regex FileNameRegex = new Regex(@"^[0-9]{5}[_]{1}");
		/// <summary>
		/// One shared converter, so colour strings are parsed without creating a converter per use.
		/// </summary>
		private static readonly System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();

		#region Class members

		/// <summary>
		/// White for top-level menu items and black for submenu items; the brushes are static and
		/// shared by all windows.
		/// </summary>
		private static readonly System.Windows.Media.SolidColorBrush MenuItemForeground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
		private static readonly System.Windows.Media.SolidColorBrush SubMenuItemForeground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

		#endregion

		#region Start, title, menus and documents

		/// <summary>
		/// Set where the window closes on purpose, so WindowClosing does not ask again.
		/// </summary>
		private bool closeConfirmed;

		/// <summary>
		/// Set by the expert command; RefreshMenuVisibility does nothing before.
		/// </summary>
		private bool IsClicked;

		/// <summary>
		/// Whether the recent list of the user holds entries (LoadLastOpenedTemplates).
		/// </summary>
		private bool HasLastOpened;

		private bool IsConnected => WpSingleton.TestConnection(WpSingleton.Instance.DbContext);

		/// <summary>
		/// The main window of the running application (pages reach the window through it).
		/// </summary>
		internal static MainWindow Instance => Application.Current?.MainWindow as MainWindow;

		/// <summary>
		/// Tests the database (locally it may switch the connection or attach the database file) on
		/// a background thread; RunStartupSequence then follows on the UI thread with the result.
		/// </summary>
		private void ConntectToDb()
		{
			// Succeeded starts true: the paths on which the first test passes leave it unchanged.
			var connectionWorker = new ConnectionWorker { Owner = this, Succeeded = true };
			var worker = new BackgroundWorker();
			worker.DoWork += connectionWorker.RunConnectionCheck;
			worker.RunWorkerCompleted += connectionWorker.OnConnectionCheckCompleted;
			worker.RunWorkerAsync();
		}

		/// <summary>
		/// The product name of the current mode, followed by the open client.
		/// </summary>
		private void SetMainWindowTitle()
		{
			string title = WpSingleton.Instance.CurrentMode == Constants.Mode.Konzern ? WpSingleton.LongnameConsolidated : WpSingleton.Longname;
			if (WpSingleton.Instance.IsMandantOpened)
			{
				title = string.Concat(title, " - ", WpSingleton.Instance.CurrentMandant.MandantName);
			}
			this.Title = title;
		}

		/// <summary>
		/// The menus of licensed modules only: the numbers module needs its licence, and in group
		/// mode also the group-audit licence.
		/// </summary>
		public void EnableMainMenuItemsByPermissions()
		{
			AccountingMenuItem.IsEnabled = WpSingleton.IsLicenseOk && WpSingleton.IsDatevModuleActive &&
				(WpSingleton.Instance.CurrentMode != Constants.Mode.Konzern || WpSingleton.IsKonzernModuleActive);
		}

		/// <summary>
		/// The audit opinion is numbered and offered only while the setting "ShowBestätigungsvermerk" is on.
		/// </summary>
		private void RefreshZahlenmodulMenu()
		{
			var setting = WpSettingsManager.GetWpSettingsManager().GetSetting("ShowBestätigungsvermerk", true.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (setting.GetBoolValue().GetValueOrDefault())
			{
				EnableBestätigungsvermerk();
			}
			else
			{
				DisableBestätigungsvermerk();
			}
		}

		/// <summary>
		/// The menu entries bound to commands ask their CanExecute handlers again.
		/// </summary>
		private void RefreshWorkflowMenu()
		{
			CommandManager.InvalidateRequerySuggested();
		}

		private void RefreshAdditionalMenus()
		{
			RefreshZahlenmodulMenu();
			RefreshWorkflowMenu();
		}

		public void RefreshMenu()
		{
			EnableMainMenuItemsByPermissions();
			RefreshAdditionalMenus();
		}

		public void RefreshAll()
		{
			SetMainWindowTitle();
			RefreshStatus();
			RefreshMenu();
		}

		/// <summary>
		/// The status bar names the open client.
		/// </summary>
		public void RefreshStatus()
		{
			StatusText.Text = WpSingleton.Instance.IsMandantOpened ? WpSingleton.Instance.CurrentMandant.MandantName : string.Empty;
			RefreshStatusBarDataContext();
		}

		/// <summary>
		/// Bindings of the status bar read the program state again (licence, modules, client).
		/// </summary>
		public void RefreshStatusBarDataContext()
		{
			StatusText.DataContext = null;
			StatusText.DataContext = WpSingleton.Instance;
		}

		/// <summary>
		/// True, after telling the user, while a client is open.
		/// </summary>
		public bool ShowMessageIfMandantOpened()
		{
			if (!WpSingleton.Instance.IsMandantOpened)
			{
				return false;
			}
			SynMessageBox.Show("Sie müssen zuerst den Mandanten/Jahresabschluss schließen!", "Mandant geöffnet", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
			return true;
		}

		/// <summary>
		/// Fields may be ticked only on an open page of a client that is neither read-only nor frozen.
		/// </summary>
		private bool CheckEditMode()
		{
			return ActivePage != null && !WpSingleton.Instance.IsMandantReadonly && !WpSingleton.Instance.IsJapFreezed;
		}

		/// <summary>
		/// The window state follows the active document, also after it closed.
		/// </summary>
		private void DockManager_ActiveDocumentChanged(object sender, EventArgs e)
		{
			RefreshStatus();
			RefreshMenu();
		}

		/// <summary>
		/// One entry per Word or Excel template of the folder and one submenu per subfolder; a leading
		/// sorting prefix such as "01234_" is not shown. An entry opens its template.
		/// </summary>
		private void CreateMenuItemsFromFiles(MenuItem parentMenuItem, string folder)
		{
			if (!Directory.Exists(folder))
			{
				return;
			}
			foreach (var directory in Directory.GetDirectories(folder))
			{
				var subMenuItem = new MenuItem { Header = Path.GetFileName(directory), Foreground = SubMenuItemForeground };
				CreateMenuItemsFromFiles(subMenuItem, directory);
				parentMenuItem.Items.Add(subMenuItem);
			}
			foreach (var file in Directory.GetFiles(folder).Where(f => AllowedTemplateExtensions.Contains(Path.GetExtension(f))))
			{
				var menuItem = new MenuItem { Header = FileNameRegex.Replace(Path.GetFileNameWithoutExtension(file), string.Empty), Tag = new FileInfo(file), Foreground = SubMenuItemForeground };
				menuItem.Click += OpenExternalDocumentMenuItem_Click;
				parentMenuItem.Items.Add(menuItem);
			}
		}

		/// <summary>
		/// The user's recently opened year-ends as entries of the file menu, above "clear history".
		/// </summary>
		private void LoadLastOpenedTemplates()
		{
			foreach (var old in RootMenuItem.Items.OfType<MenuItem>().Where(item => item.Tag is Guid).ToList())
			{
				RootMenuItem.Items.Remove(old);
			}
			List<LastOpenedJahresabschluss> entries;
			using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
			{
				entries = LoadRecentEntries(db).ToList();
			}
			foreach (var entry in entries)
			{
				// Through the command, so an open client is closed first as from the open dialog.
				var menuItem = new MenuItem { Header = entry.MandantName + " (" + entry.Stichtag?.ToShortDateString() + ")", Tag = entry.JahresabschlussId, Command = GarlaLio.Commands.WpCommands.OpenJahresabschluss, CommandParameter = entry.JahresabschlussId };
				RootMenuItem.Items.Insert(RootMenuItem.Items.IndexOf(ClearHistoryMenuItem), menuItem);
			}
			HasLastOpened = entries.Count > 0;
		}

		/// <summary>
		/// The recent list is named after the mode: year-ends or group year-ends.
		/// </summary>
		private void UpdateMenuHeader()
		{
			LastOpenedMenuItem.Header = string.Concat("Zuletzt geöffnete ", WpSingleton.Instance.CurrentModeLabelPlural);
		}

		/// <summary>
		/// Makes the year-end and its client the open ones, loads the year-end's settings, notes it
		/// in the recent list and refreshes the window.
		/// </summary>
		private void OpenJahresabschluss(Jahresabschluss jahresabschluss)
		{
			using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
			{
				WpSingleton.Instance.CurrentMandant = db.GetTable<Mandant>().FirstOrDefault(mandant => mandant.Id == jahresabschluss.MandantId);
			}
			WpSingleton.Instance.CurrentJahresabschluss = jahresabschluss;
			WpSettingsManager.GetWpSettingsManager().LoadJAPSettings(jahresabschluss);
			SaveLastOpened(jahresabschluss);
			RefreshAll();
		}

		/// <summary>
		/// The command names the document itself or the id of its default document.
		/// </summary>
		private void OpenWpDocumentExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Parameter is WpDocument wpDocument)
			{
				LoadDocument(wpDocument);
			}
			else if (e.Parameter is Guid defaultDocumentId)
			{
				LoadDocument(defaultDocumentId);
			}
			else if (Guid.TryParse(e.Parameter as string, out var parsedDocumentId))
			{
				LoadDocument(parsedDocumentId);
			}
		}

		/// <summary>
		/// Presets are the documents of the preset client, so they open only while it is open.
		/// </summary>
		private void OpenPreset_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = WpSingleton.Instance.IsMandantOpened && WpPresetGuid.Mandant.Equals(WpSingleton.Instance.CurrentMandant.Id);
		}

		/// <summary>
		/// Database backups need a full licence.
		/// </summary>
		private void BackupDatabase_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = WpSingleton.IsLicenseOk && !WpSingleton.IsDemoLicense;
		}

		/// <summary>
		/// Shows the document's page in a tab of the document pane; a tab that shows it already is
		/// activated instead. Pages that refuse to open (CanPageBeOpened) are not shown.
		/// </summary>
		private void LoadDocument(WpDocument wpDocument)
		{
			if (TryActivatePage(wpDocument, true))
			{
				return;
			}
			var page = ActivatorHelper.CreateInstance<WpBasicPage>(wpDocument.WpDefaultDocument.FullClassName);
			if (page == null || !page.CanPageBeOpened())
			{
				return;
			}
			page.WpDocument = wpDocument;
			page.WpDefaultDocument = wpDocument.WpDefaultDocument;
			page.LoadWpFormalfeld();
			// The tab shows the document's name (Page.Title, see WpProperty); InitPage puts the
			// stored values into the fields and follows their changes, LoadPage loads the page.
			page.Title = wpDocument.Name;
			page.InitPage();
			page.LoadPage();
			WpPageLoader.CreateTab(wpCustomerDocuments, page);
			// The new (last) tab asks to save the page before it closes; a saved page refreshes the window.
			((AvalonDock.DocumentContent)wpCustomerDocuments.Items[wpCustomerDocuments.Items.Count - 1]).Closing += DockManagerDocumentClosing;
			page.PageSaved += PagePageSaved;
		}

		#endregion

		/// <summary>
		/// Pairs a page with the title to print it under; both fields stay public and writable
		/// after construction.
		/// </summary>
		public class MwPrintParam
		{
			public WpBasicPage Page;
			public string Title;

			public MwPrintParam(string title, WpBasicPage page)
			{
				this.Title = title;
				this.Page = page;
			}
		}
	}
}
