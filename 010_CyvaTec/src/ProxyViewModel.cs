/*
 * View model for the proxy dialog. The constructor copies the current proxy values from
 * LicenseCheck into four string properties, and each setter raises PropertyChanged for the bound
 * window. Save checks host and port, then Save or Reset writes through LicenseCheck.SetProxy and
 * re-runs LicenseCheck.Check. Whether the license file could be written decides which message box
 * appears. Close ends the dialog with a true result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using JetBrains.Annotations;
using CyvaTec.Commands;
using CyvaTec.Properties;
using MiteRio.License.Constant;
using ProxyType = MiteRio.License.ZalveTo.ProxyType;

namespace CyvaTec
{
	public class ProxyViewModel : INotifyPropertyChanged
	{
		private readonly Window _window;
		private DelegateCommand _closeCommand;

		private string _proxyHost;
		private string _proxyPassword;
		private string _proxyPort;
		private string _proxyUsername;

		private DelegateCommand _resetProxyCommand;
		private DelegateCommand _saveProxyCommand;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copies the handler first, so an unsubscribe between the null check and the call cannot
		/// leave a null to invoke.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		[Localizable(false)]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}

		public ProxyViewModel(Window window)
		{
			_window = window;
			UpdateProxy();
		}

		public DelegateCommand ResetProxyCommand
		{
			// Each command is created on first access and then reused.
			get { return _resetProxyCommand ?? (_resetProxyCommand = new DelegateCommand(ResetProxy)); }
		}

		public DelegateCommand SaveProxyCommand
		{
			get { return _saveProxyCommand ?? (_saveProxyCommand = new DelegateCommand(SaveProxy)); }
		}

		public DelegateCommand CloseCommand
		{
			get { return _closeCommand ?? (_closeCommand = new DelegateCommand(Close)); }
		}

		public string ProxyHost
		{
			get { return _proxyHost; }
			set
			{
				_proxyHost = value;
				OnPropertyChanged("ProxyHost");
			}
		}
		public string ProxyPort
		{
			get { return _proxyPort; }
			set
			{
				_proxyPort = value;
				OnPropertyChanged("ProxyPort");
			}
		}
		public string ProxyUsername
		{
			get { return _proxyUsername; }
			set
			{
				_proxyUsername = value;
				OnPropertyChanged("ProxyUsername");
			}
		}
		public string ProxyPassword
		{
			get { return _proxyPassword; }
			set
			{
				_proxyPassword = value;
				OnPropertyChanged("ProxyPassword");
			}
		}

		private void UpdateProxy()
		{
			ProxyHost = LicenseCheck.ProxyHost;
			// A stored port of 0 shows as an empty field; any other port shows as its digits.
			ProxyPort = LicenseCheck.ProxyPort == 0 ? "" : LicenseCheck.ProxyPort.ToString();
			ProxyUsername = LicenseCheck.ProxyUsername;
			ProxyPassword = LicenseCheck.ProxyPassword;
		}


		private void ResetProxy()
		{
			// Clears the proxy with a null host and port 0, then re-runs the check; the fields are
			// emptied whatever the result.
			LicenseCheck.SetProxy(null, 0, null, null, ProxyType.ProxyType_UseParametersAndSave);
			var status = LicenseCheck.Check(false, true, true);

			ProxyHost = "";
			ProxyPort = "";
			ProxyUsername = "";
			ProxyPassword = "";

			if (IsSavedSuccessfully(status))
				MessageBox.Show(Resources.ProxyViewModel_ResetProxy_The_proxy_settings_have_been_reset_, Resources.ProxyViewModel_ResetProxy_Reset_successful, MessageBoxButton.OK, MessageBoxImage.Information);
			else
				MessageBox.Show(Resources.ProxyViewModel_SaveProxy_The_proxy_settings_could_not_be_reset_, Resources.ProxyViewModel_SaveProxy_Reset_failed, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		private void SaveProxy()
		{
			int port;
			// The port must parse as an int, and 0 or a negative number passes. The host must be
			// non-empty, while username and password may be empty or null.
			if (int.TryParse(ProxyPort, out port) && !String.IsNullOrEmpty(ProxyHost))
			{
				LicenseCheck.SetProxy(ProxyHost, port, ProxyUsername, ProxyPassword, ProxyType.ProxyType_UseParametersAndSave);
				var status = LicenseCheck.Check(false, true, true);
				if (IsSavedSuccessfully(status))
					MessageBox.Show(Resources.ProxyViewModel_SaveProxy_The_proxy_settings_have_been_saved_, Resources.ProxyViewModel_SaveProxy_Save_successful, MessageBoxButton.OK, MessageBoxImage.Information);
				else
					MessageBox.Show(Resources.ProxyViewModel_SaveProxy_The_proxy_settings_could_not_be_saved_, Resources.ProxyViewModel_SaveProxy_Cannot_save, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			else
				MessageBox.Show(Resources.ProxyViewModel_SaveProxy_The_host_and_port_fields_must_have_valid_values_, Resources.ProxyViewModel_SaveProxy_Cannot_save, MessageBoxButton.OK, MessageBoxImage.Error);
		}
		/// <summary>
		/// Only these four license-file statuses count as failure; any other status, including an
		/// invalid license, counts as saved.
		/// </summary>
		private bool IsSavedSuccessfully(LicenseStatus status)
		{
			return !(status == LicenseStatus.LicenseStatus_LicenseFileCannotLock || status == LicenseStatus.LicenseStatus_LicenseFileCannotWrite || status == LicenseStatus.LicenseStatus_LicenseFileCorrupted || status == LicenseStatus.LicenseStatus_LicenseFileDoesntExist);
		}

		private void Close()
		{
			// Setting DialogResult also closes a window shown with ShowDialog; on a window not
			// shown as a dialog, WPF throws InvalidOperationException.
			if (_window != null)
			{
				_window.DialogResult = true;
				_window.Close();
			}
		}



	}
}
