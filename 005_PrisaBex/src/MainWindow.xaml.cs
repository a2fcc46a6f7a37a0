using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace PrisaBex
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:System.Windows.Window"/> class.
		/// </summary>
		public MainWindow()
		{
			// The window is never shown: it installs pending files only when launched with the
			// UpdateRunUpdate argument, then always shuts the application down.
			if (Environment.GetCommandLineArgs().Contains("UpdateRunUpdate"))
				UpdateRunUpdate();
			Application.Current.Shutdown();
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

		private void UpdateRunUpdate()
		{
			var tempFolder = Path.GetTempPath() + "GarlaLio\\Update\\";
			// Spins until no process named RunUpdate is running, so the files are moved only after
			// that process has exited.
			while (Process.GetProcessesByName("RunUpdate").Length != 0)
			{
			}
			try
			{
				foreach (var file in Directory.GetFiles(tempFolder))
				{
					try
					{
						// Stripping the folder prefix leaves the bare file name, e.g.
						// "...\GarlaLio\Update\a.dll" becomes "a.dll".
						var move = file.Replace(tempFolder, string.Empty);
						if (File.Exists(Directory.GetCurrentDirectory() + "\\" + move))
							File.Delete(move);
						File.Move(file, Directory.GetCurrentDirectory() + "\\" + move);
					}
					catch (IOException ex)
					{
						// A failed move is reported and the loop goes on with the next file.
						MessageBox.Show(ex.Message);
					}
				}
			}
			catch (DirectoryNotFoundException)
			{
			} 
			finally
			{
				// Runs even when some moves failed, so any file that could not be moved is
				// discarded along with the folder.
				if (Directory.Exists(tempFolder))
					Directory.Delete(tempFolder, true);
			}

		}
	}
}
