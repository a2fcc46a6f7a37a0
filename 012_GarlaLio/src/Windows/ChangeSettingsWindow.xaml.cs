/*
 * Lets the user choose how the program reaches its SQL Server database and runs admin maintenance
 * on it. There are two choices: a data file attached on the local instance built from
 * WpSingleton.SQL_EXPRESS, or a database on a chosen server instance. On initialization the window
 * starts a background search for server instances, snapshots the current Settings and fills its
 * controls from them. The radio handlers open the SMO Server objects that attach, detach, shrink,
 * backup and restore use. Ok writes the controls into Settings and saves them only if the new
 * connection works, while Cancel and a declined closing prompt put the snapshot back. Backup and
 * restore report progress through one shared ProgressInfoWindow that is replaced whenever it
 * closes.
 */
using log4net;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MinoTia;
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Sql;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Properties;
using ConnectionType = GarlaLio.Enums.ConnectionType;
using Settings = GarlaLio.Properties.Settings;

namespace GarlaLio.Windows
{
	/// <summary>
	/// Interaction logic for ChangeSettingsWindow.xaml
	/// </summary>
	public partial class ChangeSettingsWindow
	{
		/// <summary>
		/// _clientDataFile through _databaseName, plus the two _saved fields, are the snapshot
		/// taken by LoadConnectionSetting; RestoreConnectionSetting writes them back on Cancel or
		/// on a declined closing prompt.
		/// </summary>
		private string _clientDataFile;
		private ConnectionType _connectionType;
		private string _connectionString;
		private string _connectionTypeName;
		private string _databaseName;
		private string _savedClientDataFile;
		private string _savedServerInstance;
		/// <summary>
		/// Set in Ok_Click before the connection test, so Window_Closing asks its question whether
		/// or not that test passed.
		/// </summary>
		private bool _okPressed = false;
		/// <summary>
		/// The connection type the user has currently chosen; it drives PrepareOkCancel, Ok_Click,
		/// TryBackupDatabase and the attach button, independently of the saved _connectionType.
		/// </summary>
		private ConnectionType _selectedConnectionType;
		private string _serverInstanceName = "";
		private readonly string _localServerInstanceName = string.Concat(@".\", WpSingleton.SQL_EXPRESS);
		/// <summary>
		/// Server object for the local instance, opened by rbClient_Checked; attach, shrink and
		/// restore work on it whatever type is selected.
		/// </summary>
		private Server _clientDatabase;
		private ProgressInfoWindow _progressInfoWindow;
		/// <summary>
		/// Server object for the chosen server instance, set by rbServer_Checked and by
		/// ReconnectToDatabaseEngine when the instance selection changes.
		/// </summary>
		private Server _serverDatabase;
		private string _serverInstance = string.Concat(@".\", WpSingleton.SQL_EXPRESS);
		/// <summary>
		/// When true, Window_Closing skips its save prompt; PrepareBackupDatabase sets it from its
		/// silence argument.
		/// </summary>
		private bool _appClosingEventHappened;

		public ChangeSettingsWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Per-class log4net logger; every catch block in this window logs through it, mostly as
		/// warnings.
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region EVT

		#region Window_Initialized

		/// <summary>
		/// The instance search is started first so it can run in the background while the settings
		/// are loaded and the radio buttons set.
		/// </summary>
		private void Window_Initialized(object sender, EventArgs e)
		{
			// Returns at once; the combo box list is filled later, when the worker completes.
			LoadServerInstances();

			PrepareInitializeDatabaseServerInstance();

			#region Client db

			// Only an admin may type or browse a different client data file.
			txtClientDataFile.IsReadOnly = !Settings.IsAdmin;
			btnOpenClientDatafile.IsEnabled = Settings.IsAdmin;

			#endregion Client db

			#region Service buttons

			// Only for admin
			btnAttachDatabase.Visibility = Settings.IsAdmin ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			btnDetachDatabase.Visibility = Settings.IsAdmin ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			btnShrinkDatabase.Visibility = Settings.IsAdmin ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			btnRestoreDatabase.Visibility = Settings.IsAdmin ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			btnRestoreTempBackup.Visibility = Settings.IsAdmin ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			// A closed progress window cannot be shown again, so each backup or restore that closes
			// it creates the next one.
			_progressInfoWindow = new ProgressInfoWindow { Topmost = true };

			#endregion Service buttons
		}

		/// <summary>
		/// Snapshots the saved settings and the current DbContext connection string so
		/// RestoreConnectionSetting can undo whatever Ok or the controls change. Any stored type
		/// other than the exact text of ConnectionType.Server is treated as File.
		/// </summary>
		private void LoadConnectionSetting()
		{
			_connectionTypeName = Settings.Default.ConnectionType;

			if (_connectionTypeName == ConnectionType.Server.ToString())
			{
				_connectionType = ConnectionType.Server;
			}
			else
			{
				_connectionType = ConnectionType.File;
			}

			_connectionString = WpSingleton.Instance.DbContext.ConnectionString;

			_clientDataFile = Settings.Default.ClientDataFile;

			_savedClientDataFile = Settings.Default.ClientDataFile;

			_savedServerInstance = Settings.Default.ServerInstance;

			_databaseName = Settings.Default.DatabaseName;
		}

		#endregion Window_Initialized

		/// <summary>
		/// Puts the snapshot back into the DbContext and Settings, resets the selected type and
		/// saves, so the next connection test runs against the previous configuration.
		/// </summary>
		private void RestoreConnectionSetting()
		{
			WpSingleton.Instance.DbContext.SetConnectionString(_connectionString);

			Settings.Default.ConnectionType = _connectionTypeName;
			Settings.Default.ClientDataFile = _clientDataFile;
			Settings.Default.ClientDataFile = _savedClientDataFile;
			Settings.Default.ServerInstance = _savedServerInstance;
			Settings.Default.DatabaseName = _databaseName;

			_selectedConnectionType = _connectionType;

			Settings.Default.Save();
		}

		/// <summary>
		/// Persists what the controls currently show, together with the selected type; Ok_Click
		/// calls it only after a successful connection test, and btnAttachDatabase_Click calls it
		/// after a successful attach.
		/// </summary>
		private void StoreControls()
		{
			Settings.Default.ConnectionType = _selectedConnectionType.ToString();

			Settings.Default.ClientDataFile = txtClientDataFile.Text;

			Settings.Default.ServerInstance = cbxServerInstances.Text;
			Settings.Default.DatabaseName = cbxDatabases.Text;

			Settings.Default.Save();
		}

		#endregion EVT

		#region Methods

		#region PrepareInitializeDatabaseServerInstance

		/// <summary>
		/// Must run before the radio buttons are set, because the snapshot and the controls are
		/// both read from Settings here.
		/// </summary>
		private void PrepareInitializeDatabaseServerInstance()
		{
			try
			{
				// A blank setting becomes the working directory, a backslash, DatabaseDefaultName
				// and ".mdf", and is saved before LoadConnectionSetting, so the snapshot holds
				// this default too.
				if (string.IsNullOrWhiteSpace(Settings.Default.ClientDataFile))
				{
					Settings.Default.ClientDataFile = string.Concat(Environment.CurrentDirectory, @"\", WpSingleton.DatabaseDefaultName, ".mdf");
					Settings.Default.Save();
				}

				LoadConnectionSetting();

				txtClientDataFile.Text = Settings.Default.ClientDataFile;
				txtClientDataFile.ToolTip = Settings.Default.ClientDataFile;

				cbxServerInstances.Text = Settings.Default.ServerInstance;
				_serverInstance = Settings.Default.ServerInstance;

				cbxDatabases.Text = Settings.Default.DatabaseName;

				// Checking a radio button runs rbServer_Checked or rbClient_Checked, which open
				// the Server object for that type.
				if (Settings.Default.ConnectionType == ConnectionType.Server.ToString())
				{
					_selectedConnectionType = ConnectionType.Server;
					rbServer.IsChecked = true;
				}
				else
				{
					_selectedConnectionType = ConnectionType.File;
					rbClient.IsChecked = true;
				}
			}
			catch (Exception ex)
			{
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show(string.Concat("Nelze otevřit připojení k databázi - exception1: ", ex.Message), MessageBoxText.Warning, MessageBoxButton.OK, SynMessageBoxIcons.Error);
			}
		}

		#endregion PrepareInitializeDatabaseServerInstance

		#region PrepareOkCancel

		/// <summary>
		/// Copies the control values into Settings without saving them, then points the DbContext
		/// at a connection string built for the selected type, so TestDefaultDatabaseConnection
		/// checks the new choice.
		/// </summary>
		private void PrepareOkCancel()
		{
			Settings.Default.ServerInstance = cbxServerInstances.Text;
			Settings.Default.DatabaseName = cbxDatabases.Text;
			Settings.Default.ClientDataFile = txtClientDataFile.Text;
			WpSingleton.Instance.DbContext.SetConnectionString(WpSingleton.Instance.BuildConnectionStringFor(_selectedConnectionType));
		}

		#endregion PrepareOkCancel

		#region GetSqlServerInstances

		/// <summary>
		/// Gets the SQL server instances.
		/// </summary>
		public static ArrayList GetSqlServerInstances()
		{
			var servers = new ArrayList();
			try
			{
				var dataSource = SqlDataSourceEnumerator.Instance;

				var table = dataSource.GetDataSources();

				foreach (DataRow row in table.Rows)
				{
					var serverString = row["ServerName"].ToString();
					// Upper-casing lets the Contains test below match regardless of how the
					// instance name is reported.
					var instanceName = row["InstanceName"].ToString().ToUpper();

					// For example, ServerName PC1 with InstanceName abc gives PC1\ABC; an empty
					// instance name leaves a trailing backslash.
					serverString = string.Concat(serverString, @"\", instanceName);

					if (instanceName.Contains(WpSingleton.SQL_EXPRESS) || serverString == WpSingleton.InstanceDefaultName)
					{
						int index = servers.Add(serverString);
					}
				}
				return servers;
			}
			catch (Exception ex)
			{
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show(string.Concat("??? - exception2:", ex.Message), MessageBoxText.Error, MessageBoxButton.OK, SynMessageBoxIcons.Error);
				return null;
			}
		}

		#endregion GetSqlServerInstances

		#region LoadServerInstances

		/// <summary>
		/// Runs the network enumeration on a BackgroundWorker so the window does not block while it
		/// searches. The completed handler runs back on the thread that started the worker, where
		/// the combo box may be set; a null result leaves it with no items.
		/// </summary>
		private void LoadServerInstances()
		{
			ArrayList instances = null;
			// Only creating and starting the worker is covered here; errors inside
			// GetSqlServerInstances are handled there.
			try
			{
				var worker = new BackgroundWorker();
				worker.DoWork += (s, args) => instances = GetSqlServerInstances();
				worker.RunWorkerCompleted += (s, args) => cbxServerInstances.ItemsSource = instances;
				worker.RunWorkerAsync(null);
			}
			catch (Exception ex)
			{
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show(string.Concat("Nelze načíst seznam serverů: ", ex.Message), MessageBoxText.Error, MessageBoxButton.OK, SynMessageBoxIcons.Error);
			}
		}

		#endregion LoadServerInstances

		#region Ok_Click

		/// <summary>
		/// Applies the chosen settings, checks that the file-based database is usable, then tests
		/// the connection. On success it saves and closes with DialogResult true; on failure it
		/// clears the DbContext connection string and stays open.
		/// </summary>
		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			PrepareOkCancel();

			#region Asi nemusí být zde

			switch (_selectedConnectionType)
			{
				case ConnectionType.File:
					// Attaching is tried only when the database is not already present on the
					// local instance; it uses the file path PrepareOkCancel just copied from the
					// text box.
					if (!WpSingleton.DatabaseExists(_clientDatabase, WpSingleton.DatabaseDefaultName) &&
						!WpSingleton.AttachDatabase(_clientDatabase, WpSingleton.DatabaseDefaultName, Settings.Default.ClientDataFile))
					{
						SynMessageBox.Show("Nelze otevřit připojení k databázi!", string.Empty, MessageBoxButton.OK,
							SynMessageBoxIcons.Warning);
						return;
					}

					if (!File.Exists(txtClientDataFile.Text))
					{
						SynMessageBox.Show("Neexistující path: " + txtClientDataFile.Text + "!",
							string.Empty, MessageBoxButton.OK, SynMessageBoxIcons.Warning);
						return;
					}

					break;

				case ConnectionType.Server:
					break;

				default:
					throw new Exception("Neznámý typ připojení!");
			}
			#endregion

			_okPressed = true;

			// The connection string set by PrepareOkCancel is tested here, so Settings are saved
			// only for a configuration that actually connects.
			if (WpSingleton.Instance.TestDefaultDatabaseConnection())
			{
				StoreControls();

				DialogResult = true;

				Close();
				return;
			}

			WpSingleton.Instance.DbContext.SetConnectionString(string.Empty);
			SynMessageBox.Show("Nelze propojit novou databazi!", "Připojení k databázi", MessageBoxButton.OK,
				SynMessageBoxIcons.Warning);
		}

		/// <summary>
		/// Restores and saves the snapshot, then reports through DialogResult whether the restored
		/// connection works, so a caller can tell whether a database is usable.
		/// </summary>
		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			_okPressed = false;

			RestoreConnectionSetting();

			DialogResult = WpSingleton.Instance.TestDefaultDatabaseConnection();

			Close();
		}

		#endregion Ok_Click

		#region btnOpenClientDatafile_Click

		private void btnOpenClientDatafile_Click(object sender, RoutedEventArgs e)
		{
			OpenDatabaseFile(txtClientDataFile);
		}

		/// <summary>
		/// Lets the user pick an .mdf file and writes it into the text box. An empty box starts the
		/// dialog in the Data folder beside the executing assembly, with a file name taken from
		/// ServerDbType; otherwise the dialog starts from the current path, e.g. C:\db\x.mdf opens
		/// C:\db with x.mdf selected. The box is left as it was if the dialog is cancelled.
		/// </summary>
		private static void OpenDatabaseFile(System.Windows.Controls.TextBox tb_clientDBname)
		{
			var ofd = new Microsoft.Win32.OpenFileDialog
			{
				DefaultExt = ".mdf",
				Multiselect = false,
				CheckFileExists = true,
				CheckPathExists = true,
				Filter = @"database file (*.mdf)|*.mdf"
			};

			string initialDirectory;
			if (tb_clientDBname.Text == string.Empty)
			{
				initialDirectory = string.Concat(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"\Data");
				ofd.FileName = string.Concat(WpSingleton.Instance.ServerDbType.ToString(), ".mdf");
			}
			else
			{
				initialDirectory = Path.GetDirectoryName(tb_clientDBname.Text);
				ofd.FileName = Path.GetFileName(tb_clientDBname.Text);
			}

			ofd.InitialDirectory = initialDirectory;

			var success = ofd.ShowDialog();

			if (success == true)
			{
				tb_clientDBname.Text = ofd.FileName;
			}
		}

		#endregion btnOpenClientDatafile_Click

		#region cbxServerInstances_SelectionChanged

		/// <summary>
		/// A new instance selection reconnects, so the database list always belongs to the selected
		/// instance.
		/// </summary>
		private void cbxServerInstances_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			_serverInstanceName = (string)cbxServerInstances.SelectedItem;
			ReconnectToDatabaseEngine();
		}

		/// <summary>
		/// Connects to _serverInstanceName without a login and lists its databases whose names
		/// contain DatabaseDefaultName anywhere, so names with extra text around it are listed too.
		/// If the listing throws, the list is left empty.
		/// </summary>
		private void ReconnectToDatabaseEngine()
		{
			_serverDatabase = WpSingleton.ConnectToServer(_serverInstanceName);
			try
			{
				cbxDatabases.Items.Clear();

				foreach (Database db in _serverDatabase.Databases)
				{
					if (db.Name.Contains(WpSingleton.DatabaseDefaultName))
					{
						cbxDatabases.Items.Add(db.Name);
					}
				}
			}
			catch (Exception ex)
			{
				cbxDatabases.Items.Clear();
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show(string.Concat("??? - exception4:", ex.Message), MessageBoxText.Error, MessageBoxButton.OK, SynMessageBoxIcons.Error);
			}
		}

		#endregion cbxServerInstances_SelectionChanged

		#region rbServer_Checked

		/// <summary>
		/// Uses the instance text in the combo box, which may have been typed rather than picked
		/// from the list, and connects with the default login.
		/// </summary>
		private void rbServer_Checked(object sender, RoutedEventArgs e)
		{
			_selectedConnectionType = ConnectionType.Server;
			_serverInstance = cbxServerInstances.Text;
			_serverInstanceName = _serverInstance;
			_serverDatabase = WpSingleton.ConnectToServerWithLogin(WpSingleton.DatabaseDefaultUser, WpSingleton.DatabaseDefaultPassword, _serverInstanceName);
		}

		#endregion rbServer_Checked

		#region rbClient_Checked

		/// <summary>
		/// File mode always works on the local instance built from SQL_EXPRESS, whatever is chosen
		/// in the combo box.
		/// </summary>
		private void rbClient_Checked(object sender, RoutedEventArgs e)
		{
			_selectedConnectionType = ConnectionType.File;

			_serverInstanceName = _localServerInstanceName;

			_clientDatabase = WpSingleton.ConnectToServerWithLogin(WpSingleton.DatabaseDefaultUser, WpSingleton.DatabaseDefaultPassword, _serverInstanceName);
		}

		#endregion rbClient_Checked

		#region btnShrinkDatabase_Click

		/// <summary>
		/// Shrinks the database named after the data file: C:\Data\abc.mdf gives abc. It needs a
		/// working connection and the user's confirmation, and the shrink runs on _clientDatabase.
		/// </summary>
		private void btnShrinkDatabase_Click(object sender, RoutedEventArgs e)
		{
			if (WpSingleton.Instance.TestDefaultDatabaseConnection())
			{
				if (SynMessageBox.Show("Smaže staré log files a zkomprimuje databázi. Pokračovat?", "Komprimace souboru klient.mdf",
					MessageBoxButton.YesNo, SynMessageBoxIcons.Question) == SynMessageBoxResult.Yes)
				{
					if (TryShrinkDatabase(Path.GetFileNameWithoutExtension(txtClientDataFile.Text)))
					{
						SynMessageBox.Show("Uvnitř navazujícího modálního okna:\n" +
							"Smaže nejstarší literu,\n" +
							"povolí shrink ošetřovatelů nad 45 dní,\n" +
							"povolí shrink cen a technologií nad 180 dní.\n" +
							"Pro postup použij tlačítka s vykřičníkem",
							"Run admin system functions", MessageBoxButton.OK, SynMessageBoxIcons.Information);
						return;
					}

					SynMessageBox.Show("Neproběhl shrink databáze, ale zkus to znovu?",
						"Shrink DB", MessageBoxButton.OK, SynMessageBoxIcons.Warning);
					return;
				}
			}
			else
			{
				var odpoved = SynMessageBox.Show("Vyber vyplněnou databázi",
							"Shrink DB", MessageBoxButton.OK, SynMessageBoxIcons.Warning);
			}
		}

		/// <summary>
		/// Returns false only when ShrinkDatabase throws; the error is logged and shown before
		/// returning.
		/// </summary>
		private bool TryShrinkDatabase(string dbName)
		{
			bool result = true;
			try
			{
				WpSingleton.ShrinkDatabase(_clientDatabase, dbName);
			}
			catch (Exception ex)
			{
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show(@"Došlo k chybě v procesu: " + ex.Message, @"Chyba", MessageBoxButton.OK, SynMessageBoxIcons.Error);
				result = false;
			}
			return result;
		}

		#endregion btnShrinkDatabase_Click

		#region GarlaLio.Windows.ChangeSettingsWindow

		/// <summary>
		/// Runs on every close, including the one from Ok_Click and Cancel_Click. It only acts once
		/// Ok has been pressed and no backup has asked to suppress the prompt. Yes restarts the
		/// application through AppSingleton; No restores the snapshot and sets DialogResult from a
		/// fresh connection test.
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			if (_okPressed)
			{
				if (!_appClosingEventHappened)
				{
					if (SynMessageBox.Show(@"Uložit aktuální nastavení databáze?", "Closing modal window", MessageBoxButton.YesNo, SynMessageBoxIcons.Warning) == SynMessageBoxResult.Yes)
					{
						AppSingleton.CloseApplication(this, null, ApplicationCloseOptionEnum.Restart);
						return;
					}

					RestoreConnectionSetting();
					DialogResult = WpSingleton.Instance.TestDefaultDatabaseConnection();
				}
			}
		}

		#endregion GarlaLio.Windows.ChangeSettingsWindow

		#region btnBackupDatabase_Click

		private void btnBackupDatabase_Click(object sender, RoutedEventArgs e)
		{
			PrepareBackupDatabase(false);
		}

		/// <summary>
		/// Probíhá zálohování databáze
		/// </summary>
		/// <param name="silence">Zasílá se false</param>
		public void PrepareBackupDatabase(bool silence)
		{
			if (WpSingleton.Instance.TestDefaultDatabaseConnection())
			{
				var sfd = new Microsoft.Win32.SaveFileDialog();
				{
					sfd.Filter = @"backup file (*.bak)|*.bak";
					sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				}

				bool? saveFileDialogResult = sfd.ShowDialog();
				if (saveFileDialogResult == true)
				{
					if (TryBackupDatabase(WpSingleton.DatabaseDefaultName, sfd.FileName))
					{
						SynMessageBox.Show(@"Potvrďte zálohování", @"Ok", MessageBoxButton.OK, SynMessageBoxIcons.Question);
					}
					else
					{
						SynMessageBox.Show(@"Nepodařilo se zálohovat databázi.", "Backup DB", MessageBoxButton.OK, SynMessageBoxIcons.Error);
					}
				}
			}
			else
			{
				var result = SynMessageBox.Show(@"Vyber vyplněnou databázi", @"Backup DB", MessageBoxButton.OK, SynMessageBoxIcons.Warning);
			}

			_appClosingEventHappened = silence;
		}

		/// <summary>
		/// Backs up to a file of the same name under the configured backup folder, then replaces
		/// the user's chosen file with it. Returns false on empty arguments, a missing Server
		/// object or any exception.
		/// </summary>
		private bool TryBackupDatabase(string sqlServerDatabaseName, string dataBackupFile)
		{
			bool result = false;
			// The Server object follows the selected connection type, so a backup in File mode
			// goes through the local instance.
			var server = _selectedConnectionType == ConnectionType.Server ? _serverDatabase : _clientDatabase;

			if (string.IsNullOrEmpty(sqlServerDatabaseName) || string.IsNullOrEmpty(dataBackupFile) || server == null)
			{
				return false;
			}

			try
			{
				// GetBackupPath can return null when neither key is set; Path.Combine then throws
				// ArgumentNullException, which the catch below turns into a false result.
				var backupPath = GetBackupPath();
				var backupFileInfo = new FileInfo(dataBackupFile);
				var backupFileName = backupFileInfo.Name;
				var tempBackupFile = Path.Combine(backupPath, backupFileName);

				if (string.IsNullOrEmpty(backupFileName) || string.IsNullOrEmpty(tempBackupFile))
				{
					return false;
				}

				// The database is shrunk before every backup.
				WpSingleton.ShrinkDatabase(server, sqlServerDatabaseName);

				var backUp = new Backup();
				backUp.Database = sqlServerDatabaseName;
				backUp.Action = BackupActionType.Database;
				Backup source = backUp;
				// Checksum adds page checks to the backup; Initialize false appends to an existing
				// backup set in that file rather than overwriting it.
				source.Devices.Add(new BackupDeviceItem(tempBackupFile, DeviceType.File));
				source.Checksum = true;
				source.FormatMedia = false;
				source.Initialize = false;
				source.CopyOnly = false;
				source.LogTruncation = BackupTruncateLogType.Truncate;
				source.PercentComplete += new PercentCompleteEventHandler(ProgressbarPercentCompleteEventHandler);
				source.Complete += new ServerMessageEventHandler(ProgressbarCompleteEventHandler);
				_progressInfoWindow.Reset(0, 100);
				_progressInfoWindow.Show();
				// SqlBackup blocks until the backup finishes; progress arrives meanwhile through
				// the two handlers attached above.
				source.SqlBackup(server);
				if (File.Exists(backupFileInfo.FullName))
				{
					// File.Move cannot overwrite, so an existing target is deleted first.
					File.Delete(backupFileInfo.FullName);
				}

				File.Move(tempBackupFile, backupFileInfo.FullName);
				result = true;
			}
			catch (Exception ex)
			{
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show("Došlo k chybě v procesu: " + ex.Message, "Chyba", MessageBoxButton.OK, SynMessageBoxIcons.Error);
				// The progress window may still be open after a failure, so it is closed and
				// replaced to be ready for the next operation.
				_progressInfoWindow.Close();
				_progressInfoWindow = new ProgressInfoWindow { Topmost = true };
			}

			return result;
		}

		/// <summary>
		/// Reads the DatabaseBackupPath app setting and falls back to BackupPath when the first is
		/// missing or blank. The result may be null or empty, and read errors are only logged.
		/// </summary>
		private string GetBackupPath()
		{
			string databaseBackupPath = string.Empty;
			try
			{
				databaseBackupPath = ConfigurationManager.AppSettings["DatabaseBackupPath"];
			}
			catch (Exception ex1)
			{
				if (Logger.IsErrorEnabled)
				{
					Logger.Error(ex1);
				}
			}
			if (string.IsNullOrWhiteSpace(databaseBackupPath))
			{
				try
				{
					databaseBackupPath = ConfigurationManager.AppSettings["BackupPath"];
				}
				catch (Exception ex2)
				{
					if (Logger.IsErrorEnabled)
					{
						Logger.Error(ex2);
					}
				}
			}

			return databaseBackupPath;
		}

		#endregion btnBackupDatabase_Click

		#region btnRestoreDatabase_Click

		/// <summary>
		/// After confirmation, restores the default database from a chosen .bak file. A successful
		/// restore ends the process with Environment.Exit(0), so the program restarts against the
		/// restored data; a failure only shows an error.
		/// </summary>
		private void btnRestoreDatabase_Click(object sender, RoutedEventArgs e)
		{
			var ofd = new Microsoft.Win32.OpenFileDialog();
			{
				ofd.Filter = @"backup file (*.bak)|*.bak";
				ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			}

			bool? openFileDialogResult = ofd.ShowDialog();
			if (openFileDialogResult == true)
			{
				if (SynMessageBox.Show(@"Potvrďte načtení databáze. VAROVÁNÍ!!! Dojde k přepsání současné databáze! ", "Ok", MessageBoxButton.YesNo, SynMessageBoxIcons.Question) == SynMessageBoxResult.Yes)
				{
					if (TryRestoreDatabase(WpSingleton.DatabaseDefaultName, ofd.FileName))
					{
						SynMessageBox.Show(@"Databáze byla obnovena z přiložené zálohy.", "Ok", MessageBoxButton.OK, SynMessageBoxIcons.Information);
						Environment.Exit(0);
						return;
					}

					SynMessageBox.Show(@"Nepodařilo se obnovit databázi ze zálohy.", "Chyba", MessageBoxButton.OK, SynMessageBoxIcons.Error);
				}
			}
		}

		/// <summary>
		/// Restores over the database on the local instance through _clientDatabase. When the
		/// database exists and a connection test passes, its connections are killed and it is
		/// detached first, so the restore can replace it.
		/// </summary>
		private bool TryRestoreDatabase(string sqlServerDatabaseName, string dataBackupFile)
		{
			bool result = true;
			bool detached = false;

			try
			{
				System.Windows.Forms.Application.DoEvents();

				if (WpSingleton.DatabaseExists(_clientDatabase, sqlServerDatabaseName))
				{
					if (WpSingleton.Instance.TestDefaultDatabaseConnection())
					{
						// KillAllProcesses ends the other sessions on the database so the detach
						// can complete.
						_clientDatabase.KillAllProcesses(sqlServerDatabaseName);
						_clientDatabase.DetachDatabase(sqlServerDatabaseName, false, false);
						detached = true;
					}
				}

				Restore source = new Restore();
				{
					source.Database = sqlServerDatabaseName;
					source.Action = RestoreActionType.Database;
					source.Devices.AddDevice(dataBackupFile, DeviceType.File);
					// ReplaceDatabase lets the restore overwrite a database of the same name
					// instead of failing.
					source.ReplaceDatabase = true;
					source.PercentComplete += new PercentCompleteEventHandler(ProgressbarPercentCompleteEventHandler);
					source.Complete += new ServerMessageEventHandler(ProgressbarCompleteEventHandler);
					_progressInfoWindow.Reset(0, 100);
					_progressInfoWindow.Show();
				};

				source.SqlRestore(_clientDatabase);
				System.Windows.Forms.Application.DoEvents();
			}
			catch (Exception ex)
			{
				if (Logger.IsWarnEnabled)
				{
					Logger.Warn(ex);
				}
				SynMessageBox.Show("Došlo k chybě v procesu: " + ex.Message, "Chyba", MessageBoxButton.OK, SynMessageBoxIcons.Error);
				_progressInfoWindow.Close();
				_progressInfoWindow = new ProgressInfoWindow { Topmost = true };
				// If the restore failed after a detach and the database is still absent, the data
				// file from Settings is attached again, so the previous database comes back.
				if (detached && !WpSingleton.DatabaseExists(_clientDatabase, sqlServerDatabaseName))
				{
					WpSingleton.AttachDatabase(_clientDatabase, sqlServerDatabaseName, Settings.Default.ClientDataFile);
				}
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Runs while SqlBackup or SqlRestore blocks the UI thread; DoEvents pumps messages before
		/// and after the update so the progress window repaints.
		/// </summary>
		private void ProgressbarPercentCompleteEventHandler(object sender,
			PercentCompleteEventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
			_progressInfoWindow.ProgressValue = e.Percent;
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// The window is closed only when the last reported percent reached Maximum, which Reset
		/// sets to 100: after a final event of 100 it stays visible for 500 ms, then closes and is
		/// replaced. A run that ends below 100 leaves it open.
		/// </summary>
		private void ProgressbarCompleteEventHandler(object sender,
			Microsoft.SqlServer.Management.Common.ServerMessageEventArgs e)
		{
			if (_progressInfoWindow.ProgressValue >= _progressInfoWindow.Maximum)
			{
				System.Threading.Thread.Sleep(500);
				_progressInfoWindow.Close();
				_progressInfoWindow = new ProgressInfoWindow { Topmost = true };
			}
		}

		#endregion btnRestoreDatabase_Click

		/// <summary>
		/// Opens the temporary-backup restore window modally; its result is not used.
		/// </summary>
		private void btnRestoreTempBackup_Click(object sender, RoutedEventArgs e)
		{
			RestoreTempBackupJap okno = new RestoreTempBackupJap();
			var ok = okno.ShowDialog();
		}

		#region btnDetachDatabase_Click

		/// <summary>
		/// Calls ReplaceDatabase on the server-side Server object and confirms on success. The
		/// database list is reloaded either way, so it shows the current state of the instance.
		/// </summary>
		private void btnDetachDatabase_Click(object sender, RoutedEventArgs e)
		{
			if (WpSingleton.ReplaceDatabase(_serverDatabase, WpSingleton.DatabaseDefaultName))
			{
				SynMessageBox.Show("Ok. Databaze je odpojena", string.Empty, MessageBoxButton.OK, SynMessageBoxIcons.Information);
			}
			ReconnectToDatabaseEngine();
		}

		#endregion btnDetachDatabase_Click

		#region btnAttachDatabase_Click

		/// <summary>
		/// Attaches the data file from the text box as DatabaseDefaultName on the local instance.
		/// It does nothing when that instance is not connected, and only reports when the database
		/// already exists. Only File mode attaches, and a successful attach persists the controls
		/// through StoreControls.
		/// </summary>
		private void btnAttachDatabase_Click(object sender, RoutedEventArgs e)
		{
			#region Pokud DB uz existuje

			if (!WpSingleton.IsServerConnected(_clientDatabase))
			{
				return;
			}

			if (WpSingleton.DatabaseExists(_clientDatabase, WpSingleton.DatabaseDefaultName))
			{
				SynMessageBox.Show("Jiz existuje", string.Empty, MessageBoxButton.OK, SynMessageBoxIcons.Information);
				return;
			}
			#endregion

			if (_selectedConnectionType == ConnectionType.File)
			{
				if (!File.Exists(txtClientDataFile.Text))
				{
					SynMessageBox.Show("Neexistující path: " + txtClientDataFile.Text + "!",
						string.Empty, MessageBoxButton.OK, SynMessageBoxIcons.Information);
					return;
				}

				if (WpSingleton.AttachDatabase(_clientDatabase, WpSingleton.DatabaseDefaultName, txtClientDataFile.Text))
				{
					SynMessageBox.Show("Ok, databáze je připojena", string.Empty, MessageBoxButton.OK, SynMessageBoxIcons.Information);
					StoreControls();
				}
			}
		}

		#endregion btnAttachDatabase_Click

		#endregion Methods
	}
}
