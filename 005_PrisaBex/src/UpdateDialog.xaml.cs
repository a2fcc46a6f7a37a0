using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Xml;
using MinoTia;

namespace PrisaBex
{
	/// <summary>
	/// Interaction logic for UpdateDialog.xaml
	/// </summary>
	public partial class UpdateDialog : Window
	{
		#region CheckforUpdates DependendyProperty

		/// <summary>
		/// Is a dependency property that registers an CheckForUpdates.
		/// </summary>
		public static readonly DependencyProperty CheckForUpdatesProperty =
			DependencyProperty.Register("CheckForProgramUpdates", typeof(bool),
			typeof(UpdateDialog), new UIPropertyMetadata(true));

		#endregion CheckforUpdates DependendyProperty

		/// <summary>
		/// Internal property to access the the original settings
		/// </summary>
		private static ApplicationSettingsBase settings;

		private WebClient _webClient;

		/// <summary>
		/// Path for the downloaded file.
		/// </summary>
		private volatile string filePathToWriteFileTo;

		/// <summary>
		/// Bool if the Latest Version infos are received.
		/// </summary>
		private volatile bool hasCheckedVersion;

		/// <summary>
		/// Gets the web client.
		/// </summary>
		/// <value>The web client.</value>
		private WebClient WebClient
		{
			get
			{
				if (_webClient == null)
				{
					_webClient = new WebClient();

					// use the default proxy with the default credentials
					var proxy = WebRequest.DefaultWebProxy;
					proxy.Credentials = CredentialCache.DefaultCredentials;
					_webClient.Proxy = proxy;
				}

				return _webClient;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateDialog"/> class.
		/// </summary>
		public UpdateDialog()
		{
			hasCheckedVersion = false;
			InitializeComponent();
			IsUpdating = false;
			IsUpdateAvailable = false;

			Loaded += UpdateDialogLoaded;
		}

		/// <summary>
		/// Gets or sets a value indicating whether Program should check for updates every time starting.
		/// </summary>
		/// <value><c>true</c> if [check status list]; otherwise, <c>false</c>.</value>
		public bool CheckForProgramUpdates
		{
			get { return (bool) GetValue(CheckForUpdatesProperty); }
			set { SetValue(CheckForUpdatesProperty, value); }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is update available.
		/// </summary>
		/// <value><c>true</c> if this instance is update available; otherwise, <c>false</c>.</value>
		public bool IsUpdateAvailable { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance is updating.
		/// </summary>
		/// <value><c>true</c> if this instance is updating; otherwise, <c>false</c>.</value>
		public bool IsUpdating { get; private set; }

		/// <summary>
		/// The URL to Update.xml.
		/// </summary>
		///
		public string UpdateUrl { get; set; }

		/// <summary>
		/// Gets or sets the name of the product.
		/// </summary>
		/// <value>The name of the product.</value>
		public string ProductName { get; set; }

		/// <summary>
		/// The URL to the site with the new version.
		/// </summary>
		///
		public string DownloadUrl { get; set; }

		/// <summary>
		/// Gets or sets current assembly.
		/// </summary>
		/// <value>The current assembly.</value>
		public Assembly CurrentAssembly { get; set; }

		/// <summary>
		/// The version number of the current version of wpSoft.
		/// </summary>
		///
		public Version YourVersion { get; set; }

		/// <summary>
		/// The version number (as a string) of the current version of wpSoft.
		/// </summary>
		///
		public string YourVersionString { get; set; }

		/// <summary>
		/// The release date of the current version of wpSoft.
		/// </summary>
		///
		public string YourReleaseDate { get; set; }

		/// <summary>
		/// The latest (released) version.
		/// </summary>
		///
		public Version LatestVersion { get; set; }

		/// <summary>
		/// The version number (as a string) of the latest version of wpSoft.
		/// </summary>
		///
		public string LatestVersionString { get; set; }

		/// <summary>
		/// The release date of the latest version of wpSoft.
		/// </summary>
		///
		public string LatestReleaseDate { get; set; }

		/// <summary>
		/// Reasons to update to the latest version.
		/// </summary>
		///
		public string ReasonsToUpdate { get; set; }

		/// <summary>
		/// Handles the DownloadCompleted event of the webClient control.
		/// The new version has been downloaded. Asks whether to install it now
		/// and shuts the application down if so.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"></param>
		private void WebClient_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				Close();
				return;
			}

			if (e.Error != null)
			{
				TraceException(e.Error);
				Close();
				return;
			}

			const string strMessage = "Das Update wurde vollständig heruntergeladen. Aktualisierung jetzt durchführen?\n\r"
			                          + "Warnung die Anwendung wird geschlossen.";
			if (SynMessageBox.Show(strMessage, "Jetzt aktualisieren?", SynMessageBoxButtons.OKCancel,
			                       SynMessageBoxIcons.Question) == SynMessageBoxResult.OK)
			{
				if (DownloadUrl.EndsWith(".msi") || DownloadUrl.EndsWith(".exe"))
				{
					if (settings != null)
					{
						settings["UpdateRequired"] = true;
						settings.Save();
					}
					Process.Start(Path.GetTempPath() + "\\GarlaLio\\Update\\" + Path.GetFileName(DownloadUrl));
				}
				else
				{
					Process.Start(Directory.GetCurrentDirectory() + "\\RunUpdate.exe");
				}
				Close();
				Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
				Application.Current.Shutdown();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Handles the UpdateDialogLoaded event of the window.
		/// Check the latest version from the uri and display the result in the window.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void UpdateDialogLoaded(object sender, RoutedEventArgs e)
		{
			if (!hasCheckedVersion)
				UpdateVersionInfo();

			Title = ProductName;
			YourReleaseCaption.Text = "Ihre Version:";
			LatestReleaseCaption.Text = "Neueste Version:";
			ReasonsCaption.Text = "Gründe für ein Update:";

			YourVersionField.Text = YourVersion.ToString();
			YourReleaseField.Text = YourReleaseDate;

			LatestVersionField.Text = LatestVersion != null ? LatestVersion.ToString() : "n/a";
			LatestReleaseField.Text = LatestReleaseDate ?? "n/a";

			var question = string.Empty;

			if (LatestVersion == null)
			{
				question = "Die Download Informationen konnten nicht geladen werden.";
			}
			if (LatestVersion != null && YourVersion < LatestVersion)
			{
				question = "Die neue Version {0} ist verfügbar. Möchten Sie wp-soft aktualisieren?";
			}
			if (LatestVersion != null && YourVersion == LatestVersion)
			{
				question = "Sie benutzen die aktuellste offizielle Version.";
			}
			if (LatestVersion != null && YourVersion > LatestVersion)
			{
				question = "Sie haben eine neue inoffizielle Version.";
				UpdateButton.Content = "Offizielle Version laden";
			}

			UpdateQuestion.Text = string.Format(question, LatestVersion);
			if (DownloadUrl != null)
				UpdateButton.ToolTip = string.Format("Download der neuen Version auf {0}", DownloadUrl);

			ReasonsField.Text = ReasonsToUpdate;

			ReasonsField.Visibility = ReasonsCaption.Visibility = IsUpdateAvailable ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Updates the version.
		/// </summary>
		public void UpdateVersionInfo()
		{
			try
			{
				if (CurrentAssembly == null)
					CurrentAssembly = Assembly.GetEntryAssembly();

				var versionInfo = FileVersionInfo.GetVersionInfo(CurrentAssembly.Location);

				if (ProductName == null)
				{
					ProductName = versionInfo.ProductName;
				}

				var info = new FileInfo(CurrentAssembly.Location);

				YourVersion = CurrentAssembly.GetName().Version;
				YourVersionString = CurrentAssembly.GetName().Version.ToString();
				YourReleaseDate = info.CreationTime.ToShortDateString();

				DownloadLatestVersionInfo();
			}
			catch (Exception ex)
			{
				TraceException(ex);
			}
			finally
			{
				hasCheckedVersion = true;
			}
		}

		/// <summary>
		/// Downloads the latest version info. 
		/// and reads the release date, version and reasons.
		/// </summary>
		private void DownloadLatestVersionInfo()
		{
			if (UpdateUrl == null)
				return;

			try
			{
				using (WebClient)
				{
					var doc = new XmlDocument();
					doc.XmlResolver = null;

					using (var reader = new XmlTextReader(new StringReader(WebClient.DownloadString(UpdateUrl))))
					{
						reader.XmlResolver = null;
						doc.Load(reader);

						XmlNode nodeLatestVersion = null;
						var nodes = doc.SelectNodes("Product/Release");
						if (nodes != null)
							foreach (var node1 in nodes)
							{
								var node = node1 as XmlNode;
								if (node == null)
									continue;

								var versionstring = GetNodeText(node, "@Version");
								if (versionstring == null)
									continue;

								var version = new Version(versionstring);

								if (LatestVersion == null || version >= LatestVersion)
								{
									nodeLatestVersion = node;

									LatestReleaseDate = GetNodeText(nodeLatestVersion, "@ReleaseDate");
									LatestVersion = version;
								}
							}
						if (nodeLatestVersion == null)
							return;

						DateTime d;

						if (LatestReleaseDate != null && DateTime.TryParse(LatestReleaseDate, out d))
							LatestReleaseDate = d.ToShortDateString();

						var strStatusDescription = GetNodeText(nodeLatestVersion, "ReasonsToUpdate");
						if (strStatusDescription != null)
							ReasonsToUpdate = strStatusDescription;

						var strDownloadUrl = GetNodeText(nodeLatestVersion, "@Download");
						if (strDownloadUrl != null)
							DownloadUrl = strDownloadUrl;

						IsUpdateAvailable = YourVersion < LatestVersion;

						UpdateButton.IsEnabled = !(YourVersion.Equals(LatestVersion));
					}
				}
			}
			catch (Exception ex)
			{
				UpdateButton.IsEnabled = false;
				TraceException(ex);
			}
		}

		private static void TraceException(Exception e)
		{
			for (var x = e; x != null; x = x.InnerException)
			{
				Trace.WriteLine(x.Message);
				LogToFile(x.Message);
			}
		}

		/// <summary>
		/// Gets the node text.
		/// </summary>
		/// <param name="x">The XmlElement.</param>
		/// <param name="xpath">The XPath.</param>
		/// <returns></returns>
		private static string GetNodeText(XmlNode x, string xpath)
		{
			var node = x.SelectSingleNode(xpath);
			return node == null ? null : node.InnerText;
		}

		/// <summary>
		/// Handles the Click event of the Update control.
		/// Disables the update button and starts the update download via <see cref="WebClient"/>.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void Update_Click(object sender, RoutedEventArgs e)
		{
			if (DownloadUrl != null)
			{
				UpdateButton.IsEnabled = false;
				UpdateProgress.Value = 0;
				UpdateProgress.Visibility = Visibility.Visible;
				DownloadFile(DownloadUrl);
				IsUpdating = true;
			}
		}

		/// <summary>
		/// Downloads the new version of the program via async from the given URL.
		/// </summary>
		/// <param name="downloadUrl">The new download URL.</param>
		private void DownloadFile(string downloadUrl)
		{
			try
			{
				filePathToWriteFileTo = Path.GetTempPath() + "GarlaLio\\Update\\";
				if (!Directory.Exists(filePathToWriteFileTo))
				{
					Directory.CreateDirectory(filePathToWriteFileTo);
				}

				// The client stays open: the download runs on after this method returns.
				{
					WebClient.DownloadProgressChanged += WebClient_ProgressChanged;
					filePathToWriteFileTo += Path.GetFileName(downloadUrl);
					WebClient.DownloadFileAsync(new Uri(downloadUrl), filePathToWriteFileTo);
					WebClient.DownloadFileCompleted += WebClient_DownloadCompleted;
				}
			}
			catch (Exception ex)
			{
				TraceException(ex);

				SynMessageBox.Show(
					string.Format("Unable to connect to {0}.\nPlease check your internet connection and try again.", downloadUrl),
					"Error during version check", SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
			}
		}

		/// <summary>
		/// Handles the Click event of the DontUpdate control.
		/// If the updater is downloading the new Version, the download is cancelled
		/// via <see cref="WebClient.CancelAsync()"/>.
		/// Otherwise the dialog is closed.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void DontUpdate_Click(object sender, RoutedEventArgs e)
		{
			if (WebClient.IsBusy)
			{
				WebClient.CancelAsync();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Handles the WebClient_ProgressChanged event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="DownloadProgressChangedEventArgs"/> instance containing the event data.</param>
		private void WebClient_ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			var bytesIn = double.Parse(e.BytesReceived.ToString());
			var totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
			if (totalBytes <= 0)
				return;
			var percentage = (bytesIn/totalBytes)*100;

			UpdateProgress.Value = int.Parse(Math.Truncate(percentage).ToString());
		}

		#region Show / IfLatestVersion

		/// <summary>
		/// Shows the specified settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="url">The URL.</param>
		public static void Show(ApplicationSettingsBase settings, string url)
		{
			var dlg = new UpdateDialog();

			if (settings != null)
			{
				UpdateDialog.settings = settings;

				dlg.CheckForProgramUpdates = (bool) UpdateDialog.settings["CheckForProgramUpdates"];
			}

			dlg.UpdateUrl = url;

			dlg.ShowDialog();

			if (UpdateDialog.settings != null)
			{
				UpdateDialog.settings["CheckForProgramUpdates"] = dlg.CheckForProgramUpdates;
			}
		}

		/// <summary>
		/// Shows if update available.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="updateUrl">The URL.</param> ///
		public static void ShowIfUpdateAvailable(ApplicationSettingsBase settings, string updateUrl)
		{
			var dlg = new UpdateDialog();

			if (settings != null)
			{
				UpdateDialog.settings = settings;

				dlg.CheckForProgramUpdates = (bool) UpdateDialog.settings["CheckForProgramUpdates"];
			}

			dlg.UpdateUrl = updateUrl;
			dlg.UpdateVersionInfo();

			if (dlg.IsUpdateAvailable)
			{
				dlg.ShowDialog();
			}

			if (UpdateDialog.settings != null)
			{
				UpdateDialog.settings["CheckForProgramUpdates"] = dlg.CheckForProgramUpdates;
			}
			dlg.Close();
		}

		private static void LogToFile(string message)
		{
			try
			{
				using (
					var file = new StreamWriter(Directory.GetCurrentDirectory() + "\\connection.log", true))
				{
					file.WriteLine(message);
					file.Flush();
					file.Close();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Ein Fehler ist aufgetreten:\n" +
				                  ex.Message);
			}
		}

		#endregion Show / IfLatestVersion
	}
}
