using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace PrisaBex
{
	/// <summary>
	/// Interaction logic for SynStatusDialog.xaml
	/// </summary>
	public partial class SynStatusDialog : Window
	{
		#region CheckStatus DependenyProperty

		/// <summary>
		/// Is a dependency property that registers an CheckStatusList.
		/// </summary>
		public static readonly DependencyProperty CheckStatusListProperty =
			DependencyProperty.Register("CheckStatusList", typeof(bool),
			typeof(SynStatusDialog), new UIPropertyMetadata(true));

		#endregion CheckStatus DependenyProperty

		/// <summary>
		/// Set once a check has run, so Loaded does not download the list again after ShowIfUpdated
		/// has already checked it.
		/// </summary>
		private bool hasCheckedStatusList;

		/// <summary>
		/// Initializes a new instance of the <see cref="SynStatusDialog"/> class.
		/// </summary>
		public SynStatusDialog()
		{
			hasCheckedStatusList = false;
			InitializeComponent();

			IsNewStatusItemAvailable = false;

			Loaded += StatusListDialogLoaded;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is new status item available.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is new status item available; otherwise, <c>false</c>.
		/// </value>
		public bool IsNewStatusItemAvailable { get; set; }

		/// <summary>
		/// Gets or sets the URL to the xml file.
		/// </summary>
		/// <value>The URL.</value>
		public string StatusListUrl { get; set; }

		/// <summary>
		/// Gets or sets the name of the product.
		/// </summary>
		/// <value>The name of the product.</value>
		public string ProductName { get; set; }

		/// <summary>
		/// Gets or sets current assembly.
		/// </summary>
		/// <value>The current assembly.</value>
		public Assembly CurrentAssembly { get; set; }

		/// <summary>
		/// Gets or sets the last read date.
		/// </summary>
		/// <value>The last read date.</value>
		public DateTime LastReadDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether program should check the status list every time starting.
		/// </summary>
		/// <value><c>true</c> if [check status list]; otherwise, <c>false</c>.</value>
		public bool CheckStatusList
		{
			get { return (bool) GetValue(CheckStatusListProperty); }
			set { SetValue(CheckStatusListProperty, value); }
		}

		/// <summary>
		/// Handles the StatusListDialogLoaded event of the window.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void StatusListDialogLoaded(object sender, RoutedEventArgs e)
		{
			if (!hasCheckedStatusList)
				UpdateStatusList();

			// Stamped after the check, so items are judged new against the previous read date.
			// Callers persist this new value.
			LastReadDate = DateTime.Now;
		}

		/// <summary>
		/// Updates the status list. and shows only the new entries
		/// </summary>
		public void UpdateStatusList()
		{
			try
			{
				if (CurrentAssembly == null)
					CurrentAssembly = Assembly.GetEntryAssembly();

				var versionInfo = FileVersionInfo.GetVersionInfo(CurrentAssembly.Location);

				// A product name set by the caller takes precedence over the assembly's file
				// version info.
				if (ProductName == null)
				{
					ProductName = versionInfo.ProductName;
				}

				Title = string.Format("{0} status list", ProductName);
				BindStatusList();
				StatusListGroup.ToolTip = string.Format("Last read {0}", LastReadDate.ToString());
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			finally
			{
				// Set even when the check failed, so Loaded will not retry it.
				hasCheckedStatusList = true;
			}
		}
		/// <summary>
		/// Binds the status list to the given RSS.
		/// </summary>
		private void BindStatusList()
		{
			if (StatusListUrl == null)
				return;

			IsNewStatusItemAvailable = false;

			try
			{
				using (var client = new WebClient())
				{
					var proxy = WebRequest.DefaultWebProxy;
					proxy.Credentials = CredentialCache.DefaultCredentials;
					client.Proxy = proxy;
					var reader = new XmlTextReader(new StringReader(client.DownloadString(StatusListUrl)));
					// Parsing fetches no external DTDs or entities.
					reader.XmlResolver = null;
					var doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(reader);
					var xmlNodeList = doc.SelectNodes("/rss/channel/item");
					var nodeList = new List<XmlNode>();
					if (xmlNodeList == null) return;
					foreach (XmlNode node in xmlNodeList)
					{
						var nodePubDate = node.SelectSingleNode("pubDate");

						// Items without a pubDate are skipped and never listed.
						if (nodePubDate == null) continue;
						// An unparseable date throws FormatException. It is not caught here but is
						// logged by UpdateStatusList, and the list stays unbound.
						var pubDate = DateTime.Parse(nodePubDate.InnerText);
						var attributeNew = doc.CreateAttribute("isNew");
						var attributeNewTextColor = doc.CreateAttribute("textColor");
						// Items published after LastReadDate get isNew=Visible and no text colour.
						// Older ones are collapsed and shown in gray.
						if (pubDate > LastReadDate)
						{
							attributeNew.Value = "Visible";
							attributeNewTextColor.Value = "";
							IsNewStatusItemAvailable = true;
						}
						else
						{
							attributeNew.Value = "Collapsed";
							attributeNewTextColor.Value = "Gray";
						}
						if (node.Attributes != null)
						{
							node.Attributes.Append(attributeNew);
							node.Attributes.Append(attributeNewTextColor);
						}
						nodeList.Add(node);
					}
					// Newest first. Every node kept here has a pubDate, so this parse cannot hit a
					// missing node.
					var sortedList = nodeList.OrderByDescending(node => DateTime.Parse(node.SelectSingleNode("pubDate").InnerText)).ToList();
					StatusList.ItemsSource = sortedList;
				}
			}
			catch (WebException ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Handles the MouseDoubleClick event of the Items control.
		/// go to link.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void Items_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var element = ((System.Windows.Controls.ListBox) sender).SelectedItem as XmlElement;
			if (element == null) return;
			var link = element["link"] != null ? element["link"].InnerText : null;
			Uri uri;
			// Only absolute http or https links from the feed are launched.
			if (link != null && Uri.TryCreate(link, UriKind.Absolute, out uri)
			    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				Process.Start(link);
		}

		/// <summary>
		/// Handles the Click event of the Ok control.
		/// Close the dialog.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e"><see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		#region Show / IfNewStatus

		/// <summary>
		/// Shows the specified settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="url">The URL.</param>
		public static void Show(ApplicationSettingsBase settings, string url)
		{
			var dlg = new SynStatusDialog();

			if (settings != null)
			{
				// Settings must hold these keys with these types, or the casts throw.
				dlg.CheckStatusList = (bool) settings["CheckStatusList"];
				dlg.LastReadDate = (DateTime) settings["LastStatusCheck"];
			}

			dlg.StatusListUrl = url;

			dlg.ShowDialog();

			if (settings != null)
			{
				settings["LastStatusCheck"] = dlg.LastReadDate;
				settings["CheckStatusList"] = dlg.CheckStatusList;
			}
		}

		/// <summary>
		/// Shows if updated.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="url">The URL.</param>
		public static void ShowIfUpdated(ApplicationSettingsBase settings, string url)
		{
			var dlg = new SynStatusDialog();

			if (settings != null)
			{
				dlg.LastReadDate = (DateTime) settings["LastStatusCheck"];
				dlg.CheckStatusList = (bool) settings["CheckStatusList"];
			}

			dlg.StatusListUrl = url;
			// Checks before showing, so the dialog appears only when there are new items. If it is
			// not shown, Loaded never runs and LastReadDate is written back unchanged.
			dlg.UpdateStatusList();

			if (dlg.IsNewStatusItemAvailable)
			{
				dlg.ShowDialog();
			}

			if (settings != null)
			{
				settings["LastStatusCheck"] = dlg.LastReadDate;
				settings["CheckStatusList"] = dlg.CheckStatusList;
			}
			dlg.Close();
		}

		#endregion
	}
}
