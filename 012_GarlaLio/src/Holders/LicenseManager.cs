/*
 * Wraps the static licensing client for the main window. The static constructor configures
 * logging, the data directory, the product code, the file name and the version once. Instance
 * members read validity, remaining days and expiry. Refresh, CheckExpiry, CheckRenewal and
 * ResetLicense reload or reinstall the license and then push the new state to the window.
 * CheckExpiry and CheckRenewal both end up in Refresh(true), and CheckRenewal is throttled through
 * lastDateCheck.
 */
namespace Holders
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using log4net;
	using MinoTia;
	using MiteRio;
	using MiteRio.License;
	using MiteRio.License.Client;
	using CyvaTec;

	internal partial class LicenseManager
    {
        private const int RenewalCheckMinutes = 10;
		private const string PrimaryProductCode = "WPM001";
		private const string SecondaryProductCode = "WPM004";
        private static readonly ILog logger = LogManager.GetLogger
            (MethodBase.GetCurrentMethod().DeclaringType);
        
		/// <summary>
		/// Routes licensing client events to log4net by severity; event types other than Error,
		/// Trace and Info are dropped.
		/// </summary>
		private static LogLicenseEvent logLicenseEvent = 
			delegate(string message, LogLicenseEventType eventType, Exception exception)
			{
				switch (eventType)
				{
					case LogLicenseEventType.Error:
						logger.Error(message, exception);
						break;
					case LogLicenseEventType.Trace:
						logger.Debug(message, exception);
						break;
					case LogLicenseEventType.Info:
						logger.Info(message, exception);
						break;
				}
			};

		private readonly MainWindow mainWindow;
		/// <summary>
		/// Time of the last renewal check; CheckRenewal measures elapsed minutes from it.
		/// </summary>
		private DateTime lastDateCheck;

		static LicenseManager()
		{
			Client.LogLicenseEvent += logLicenseEvent;
			var activations = new List<String>();
			activations.Add("");
			
			Client.Activations = activations;
			
			License.DataDir =
				Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
					"Cyterix");
			License.ProductCode = "WPM003";
			License.LicenseFileName = "WpSoft.lic";
			License.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// Automatic activation is enabled only if a license is already installed when the type
			// is initialised.
			License.AutomaticActivation = License.Instance.LicenseInstalled;
			Client.Instance.Settings.SynHardwareChangeAllowed = ZalveTo.VelvoBex.Current;
		}

		public LicenseManager(MainWindow mainWindow)
		{
			// Starting ten minutes ahead delays the first renewal: at construction plus 15 minutes
			// the span is only 5 minutes, so CheckRenewal first acts about 20 minutes after
			// construction.
			lastDateCheck = DateTime.Now.AddMinutes(10);
			this.mainWindow = mainWindow;
		}
	
		public bool IsValid
		{
			get
			{
				// Failures reading the license are logged and reported as invalid instead of
				// reaching the caller.
				try
				{
					return License.Instance.LicenseValid;
				}
				catch (Exception err)
				{
					logger.Error(err);
					return false;
				}
			}
		}

		public int DaysRemaining
		{
			get
			{
				try
				{
					return License.Instance.LicenseDaysBeforeExpiry;
				}
				catch (Exception err)
				{
					logger.Error(err);
					// Failures yield zero days after logging.
					return 0;
				}
			}
		}

		public string ActivationId
		{
			get { return License.LicenseName; }
		}

		public DateTime? ExpiryDate
		{
			get { return License.LicenseExpiryDate; }
		}

		/// <summary>
		/// Offline, an installed license is removed, and ResetLicense reloads it if still offline;
		/// online, a reinstall happens only when forceReinstall is set. Activations and the window
		/// are updated in every case.
		/// </summary>
		public void Refresh(bool forceReinstall = false)
		{
			if (!License.IsOnline)
			{
				if (License.Instance.LicenseInstalled) 
				{
					License.RemoveLicense(false);
				}
                if (!License.IsOnline)
                {
                    ResetLicense();
                }
            }
			else if (forceReinstall) 
            {
			    License.ReinstallLicense(true);
            }

			UpdateActivations();

			UpdateMainWindow();
		}

        private void UpdateMainWindow()
		{
			mainWindow.UpdateLicenseState();
		}
		
		public void CheckExpiry()
		{
			try
			{
				if (!IsValid) { return; }
				if (!string.IsNullOrEmpty(License.LicenseName))
				{
					if (License.LicenseExpiryDate != null)
					{
						// Example: expiry 5.5 days away with DaysRemaining 6 gives 5.5 < 6, so the
						// prompt appears and a Yes answer forces a reinstall through
						// Refresh(true).
						var SpanUntilExpiry = (DateTime) License.LicenseExpiryDate - DateTime.Now;
						if (SpanUntilExpiry.TotalDays < DaysRemaining)
						{
							var AskForRenew = SynMessageBox.Show(mainWindow,
								string.Format("Your licence for this computer expires on {0}.\nWould you like to apply for a renewed licence?", License.LicenseExpiryDate),
								"Licence renewal",
								SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
							if (AskForRenew == SynMessageBoxResult.Yes)
							{
								Refresh(true);
							}
						}
						mainWindow.RefreshLicenseInfo();
					}
				}
			}
			catch (Exception E)
			{
				// Exceptions are logged and swallowed, so a failed check never reaches the caller.
				if (logger.IsErrorEnabled)
				{
					logger.Error(E);
				}
			}
		}

		public void CheckRenewal()
		{
			TimeSpan SpanSinceLastDateChecked = DateTime.Now - lastDateCheck;
			if (SpanSinceLastDateChecked.TotalMinutes >= 10)
			{
				// When ConfirmMandantSwitch returns true the check is skipped and lastDateCheck
				// stays unchanged, so the next call retries.
				if (!mainWindow.ConfirmMandantSwitch())
				{
					try
					{
						// The timestamp is set before processing, so even a throwing
						// ProcessLicense waits another ten minutes before the next attempt.
						lastDateCheck = DateTime.Now;
						License.ProcessLicense();
						Refresh(true);
					}
					finally
					{
						// Runs even if processing throws; the exception still propagates after the
						// local time is reset and the window refreshed.
						License.ResetLocalDateTime();
						mainWindow.RefreshLicenseInfo();
						if (License.LastDialogResult == System.Windows.Forms.DialogResult.OK)
						{
							SynMessageBox.Show(mainWindow, "Your licence has been renewed.", "Licence renewal", SynMessageBoxButtons.OK,
								SynMessageBoxIcons.Information);
						}
					}
				}
			}
		}

		public void ResetLicense()
		{
			// Same guard as CheckRenewal: nothing is reloaded when ConfirmMandantSwitch returns
			// true.
			if (!mainWindow.ConfirmMandantSwitch())
			{
				License.LoadLicense();
				UpdateActivations();
				UpdateMainWindow();
			}
		}

		private static void StartProcess(string fileName,
            string errorMessage)
        {
            try
            {
                Process.Start(fileName);
            }
            catch (Exception E)
            {
                if (logger.IsWarnEnabled)
                {
                    logger.Warn(E);
                }

                var ErrMessage = "The hardware could not be identified correctly.\nThe machine may need to be restarted,\nor please contact CyterixSoftware Support.";
                // A null errorMessage keeps the built-in hardware message; any other value
                // replaces it.
                if (errorMessage != null) { ErrMessage = errorMessage; }
                var box = SynMessageBox.Show(ErrMessage, "Error", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
            }
        }
    }
}
