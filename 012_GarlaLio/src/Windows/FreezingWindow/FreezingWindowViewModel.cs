/*
 * Drives a modal dialog whose mode comes from the window's WindowMode. Depending on the mode, it
 * freezes or unfreezes a Jahresabschluss with a password, checks the password before opening it,
 * stores or checks a password held in a WpSettingsManager setting, or shows location text. The
 * constructor reads WindowMode once, sets the matching Is...Mode flag and swaps the contentHost
 * template taken from the window resources. WPF bindings read validation through the
 * IDataErrorInfo indexer and through IsValid, and both combine the four Get...Error helpers. OK is
 * enabled only while IsValid holds. OK and Cancel both go into ExecuteOkCmd, which applies the
 * mode's changes and closes the window only if its checks pass.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Controls;
using GarlaLio.Commands;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using MinoTia;

namespace GarlaLio.Windows.FreezingWindow
{
	public class FreezingWindowViewModel : INotifyPropertyChanged, IDataErrorInfo
	{
		#region CCTOR
		/// <summary>
		/// The flag setters only act on a change, so the false assignments before the mode
		/// comparisons do nothing on a new instance. The one flag that becomes true triggers
		/// RaiseCommandCanExecute, which lazily creates both commands. _window must already be
		/// assigned before the template switch that follows.
		/// </summary>
		public FreezingWindowViewModel(FreezingWindow freezingWindow, Jahresabschluss jap)
		{
			IsFreezeMode = false;
			IsUnFreezeMode = false;
			IsOpenMode = false;
			IsOpenSecuredMode = false;
			IsSetPasswordMode = false;
			IsAuthenticateMode = false;

			_japAbschluss = jap;
			_window = freezingWindow;

			IsFreezeMode = _window.WindowMode == WindowMode.Freeze;
			IsOpenMode = _window.WindowMode == WindowMode.Open;
			IsOpenSecuredMode = _window.WindowMode == WindowMode.OpenSecured;
			IsUnFreezeMode = _window.WindowMode == WindowMode.UnFreeze;
			IsSetPasswordMode = _window.WindowMode == WindowMode.SetPassword;
			IsAuthenticateMode = _window.WindowMode == WindowMode.Authenticate;
			IsLocationMode = _window.WindowMode == WindowMode.Location;

			// Each mode maps to a resource key; any other WindowMode value throws, after the flags
			// have already been set.
			switch (_window.WindowMode)
			{
				case WindowMode.Freeze:
					_window.contentHost.Template = _window.Resources["FreezeTemplate"] as ControlTemplate;
					break;
				case WindowMode.UnFreeze:
					_window.contentHost.Template = _window.Resources["UnFreezeTemplate"] as ControlTemplate;
					break;
				case WindowMode.Open:
					_window.contentHost.Template = _window.Resources["OpenTemplate"] as ControlTemplate;
					break;
				case WindowMode.OpenSecured:
					// FreezedPassword is set to empty here, and going from the null field to empty
					// raises FreezedPassword and IsValid changes. The user must then type the
					// password before OK is enabled.
					FreezedPassword = string.Empty;
					_window.contentHost.Template = _window.Resources["OpenSecuredTemplate"] as ControlTemplate;
					break;
				case WindowMode.SetPassword:
					_window.contentHost.Template = _window.Resources["SetPasswordTemplate"] as ControlTemplate;
					break;
				case WindowMode.Authenticate:
					_window.contentHost.Template = _window.Resources["AuthenticateTemplate"] as ControlTemplate;
					break;
				case WindowMode.Location:
					_window.contentHost.Template = _window.Resources["LocationTemplate"] as ControlTemplate;
					break;
				default:
					throw new ArgumentOutOfRangeException("Unbekannter freeze mode bei Freieze Window");
			}
		}

		/// <summary>
		/// Used with SetPassword or Authenticate mode. passwordSetting is the settings key read or
		/// written in ExecuteOkCmd, and action feeds the window title and the authentication error
		/// text.
		/// </summary>
		public FreezingWindowViewModel(FreezingWindow freezingWindow, Jahresabschluss jap, string passwordSetting, string action)
			: this(freezingWindow, jap)
		{
			PasswordSetting = passwordSetting;
			AuthenticatedAction = action;
		}

		/// <summary>
		/// Passes a null Jahresabschluss. The getters below use ?. and return null, but the
		/// MandantName, Stichtag and UserName setters dereference _japAbschluss, so they need the
		/// other constructors.
		/// </summary>
		public FreezingWindowViewModel(FreezingWindow freezingWindow, string locationCode, string location, string closingWords)
			: this(freezingWindow, (Jahresabschluss)null)
		{
			LocationCode = locationCode;
			Location = location;
			ClosingWords = closingWords;
		}
		#endregion CCTOR

		#region properties

		public bool IsLocationMode { get; }
		public string LocationCode { get; }
		public string Location { get; }
		public string ClosingWords { get; }

		public string MandantName
		{
			// Only _japAbschluss is null-checked here; Mandant itself must be non-null.
			get { return _japAbschluss?.Mandant.MandantName; }
			set 
			{
				_japAbschluss.Mandant.MandantName = value;
				OnPropertyChanged(nameof(MandantName));
			}
		}

		public DateTime? Stichtag 
		{
			get { return _japAbschluss?.Stichtag; }
			set 
			{
				_japAbschluss.Stichtag = value;
				OnPropertyChanged(nameof(Stichtag));
			}
		}

		private string _freezedPassword;
		public string FreezedPassword
		{
			// The getter never returns null, so comparisons and Length checks elsewhere can use it
			// directly.
			get { return _freezedPassword ?? string.Empty; }
			set
			{
				if (_freezedPassword != value)
				{
					_freezedPassword = value;
					OnPropertyChanged(nameof(FreezedPassword));
					OnPropertyChanged(nameof(IsValid));
				}

				// Called even when the value is unchanged, so the OK button re-queries IsValid on
				// every write from the binding.
				RaiseCommandCanExecute();
			}
		}

		private string _reason;
		public string Reason
		{
			get { return _reason ?? string.Empty; }
			set
			{
				if (_reason != value)
				{
					_reason = value;
					OnPropertyChanged(nameof(Reason));
					OnPropertyChanged(nameof(IsValid));
				}
			}
		}

		private string _userName;
		public string UserName
		{
			get
			{
				// A blank or whitespace name is refilled from FreezedBy on each read, so a name
				// the user clears shows the stored value again.
				if (string.IsNullOrWhiteSpace(_userName))
				{
					_userName = _japAbschluss?.FreezedBy ?? string.Empty;
				}
				return _userName;
			}
			set
			{
				if (_userName != value)
				{
					_userName = value;
					// Writes through to the Jahresabschluss at once, not only when OK is pressed.
					_japAbschluss.FreezedBy = value;
					OnPropertyChanged(nameof(UserName));
					OnPropertyChanged(nameof(IsValid));
				}
			}
		}

		private string _freezedPasswordConfirm;
		public string FreezedPasswordConfirm
		{
			get { return _freezedPasswordConfirm ?? string.Empty; }
			set
			{
				if (_freezedPasswordConfirm != value)
				{
					_freezedPasswordConfirm = value;
					OnPropertyChanged(nameof(FreezedPasswordConfirm));
					OnPropertyChanged(nameof(IsValid));
				}

				RaiseCommandCanExecute();
			}
		}


		private string _passwordSetting;
		public string PasswordSetting
		{
			get { return _passwordSetting; }
			set { _passwordSetting = value; }
		}


		private string _authenticatedAction;
		public string AuthenticatedAction
		{
			get { return _authenticatedAction; }
			set { _authenticatedAction = value; }
		}

		public bool NotReadonlyMode { get { return IsReadonlyMode != true; } }

		private bool _isReadonlyMode;
		/// <summary>
		/// In read-only mode the password length check is skipped, and so are the user name and
		/// reason checks in Open mode. In OpenSecured mode a wrong password is then accepted.
		/// </summary>
		public bool IsReadonlyMode
		{
			get { return _isReadonlyMode; }
			set
			{
				if (_isReadonlyMode != value)
				{
					_isReadonlyMode = value;
					OnPropertyChanged(nameof(IsReadonlyMode));
					OnPropertyChanged(nameof(NotReadonlyMode));
					// The field notifications make WPF re-query the error indexer, because the
					// error results depend on this flag.
					OnPropertyChanged(nameof(FreezedPassword));
					OnPropertyChanged(nameof(UserName));
					OnPropertyChanged(nameof(Reason));
				}
			}
		}

		private bool _isFreezeMode;
		/// <summary>
		/// The mode flags raise no PropertyChanged; they only refresh command state, since they
		/// change only in the constructor.
		/// </summary>
		public bool IsFreezeMode
		{
			get
			{
				return _isFreezeMode;
			}
			set
			{
				if (_isFreezeMode != value)
				{
					_isFreezeMode = value;
					RaiseCommandCanExecute();
				}
			}
		}

		private bool _isUnFreezeMode;
		public bool IsUnFreezeMode
		{
			get
			{
				return _isUnFreezeMode;
			}
			set
			{
				if (_isUnFreezeMode != value)
				{
					_isUnFreezeMode = value;
					RaiseCommandCanExecute();
				}
			}
		}

		private bool _isOpenMode;
		public bool IsOpenMode
		{
			get { return _isOpenMode; }
			set
			{
				if (_isOpenMode != value)
				{
					_isOpenMode = value;
					RaiseCommandCanExecute();
				}
			}
		}

		private bool _isOpenSecuredMode;
		public bool IsOpenSecuredMode
		{
			get { return _isOpenSecuredMode; }
			set
			{
				if (_isOpenSecuredMode != value)
				{
					_isOpenSecuredMode = value;
					RaiseCommandCanExecute();
				}
			}
		}

		private bool _isSetPasswordMode;
		public bool IsSetPasswordMode
		{
			get { return _isSetPasswordMode; }
			set
			{
				if (_isSetPasswordMode == value)
					return;

				_isSetPasswordMode = value;
				RaiseCommandCanExecute();
			}
		}

		private bool _isAuthenticateMode;
		public bool IsAuthenticateMode
		{
			get { return _isAuthenticateMode; }
			set
			{
				if (_isAuthenticateMode == value)
					return;

				_isAuthenticateMode = value;
				RaiseCommandCanExecute();
			}
		}

		private string _windowTitle;
		public string WindowTitle
		{
			// The title is computed from the mode in this order each time it is read; _windowTitle
			// is not consulted. For example, in SetPassword mode with AuthenticatedAction
			// "Export", the title is the prefix, then "Export", then the suffix.
			get
			{
				if (IsOpenSecuredMode || IsOpenMode)
				{
					return Process.GetCurrentProcess().ProcessName + MessageBoxStrings.StrOpenWindowTitle;
				}

				if (IsFreezeMode)
				{
					return Process.GetCurrentProcess().ProcessName + MessageBoxStrings.StrFreezeWindowTitle;
				}

				if (IsSetPasswordMode)
				{
					if (!string.IsNullOrWhiteSpace(AuthenticatedAction))
					{
						return MessageBoxStrings.StrSetPasswordWindowTitlePrefix + AuthenticatedAction + MessageBoxStrings.StrSetPasswordWindowTitleSuffix;
					}

					return MessageBoxStrings.StrSetPasswordWindowTitle;
				}

				if (IsLocationMode)
				{
					return Location;
				}

				if (IsAuthenticateMode)
				{
					if (!string.IsNullOrWhiteSpace(AuthenticatedAction))
					{
						return AuthenticatedAction;
					}

					return MessageBoxStrings.StrAuthenticateWindowTitle;
				}

				return Process.GetCurrentProcess().ProcessName + MessageBoxStrings.StrDefaultWindowTitle;
			}
			set
			{
				if (_windowTitle != value)
				{
					_windowTitle = value;
					OnPropertyChanged(nameof(WindowTitle));
					RaiseCommandCanExecute();
				}
			}
		}

		DelegateCommand _okCommand;
		public DelegateCommand OkCommand
		{
			get
			{
				// OK is created lazily with IsValid as its CanExecute, and Cancel with no
				// CanExecute.
				if (_okCommand == null)
					_okCommand = new DelegateCommand(OkCommand_Executed, OkCommand_CanExecute);
				return _okCommand;
			}
		}

		DelegateCommand _cancelCommand;
		public DelegateCommand CancelCommand
		{
			get
			{
				if (_cancelCommand == null)
					_cancelCommand = new DelegateCommand(CancelCommand_Executed);
				return _cancelCommand;
			}
		}
		#endregion properties

		#region methods
		/// <summary>
		/// isOk false skips every check and closes with DialogResult false. With isOk true, Open
		/// and Location modes close at once, and a failed check shows a message box and returns,
		/// leaving the dialog open.
		/// </summary>
		private void ExecuteOkCmd(bool isOk)
		{
			if (isOk)
			{
				if (IsOpenSecuredMode)
				{
					// A mismatch blocks closing only outside read-only mode.
					if (FreezedPassword != _japAbschluss.FreezedPassword)
					{
						if (!IsReadonlyMode)
						{
							SynMessageBox.Show(
								MessageBoxStrings.StrAuthenticationErrorCaption,
								MessageBoxStrings.ErrorInvalidPassword_PleaseChange + Process.GetCurrentProcess().ProcessName + MessageBoxStrings.StrAuthenticationErrorSuffix,
								MinoTia.SynMessageBoxButtons.OK,
								MinoTia.SynMessageBoxIcons.Error);
							return;
						}
					}
				}
				else if (!IsOpenMode && !IsLocationMode)
				{
					if (IsFreezeMode)
					{
						// Freezing stores the typed password, the local time and the user name on
						// the Jahresabschluss.
						_japAbschluss.IsFreezed = true;
						_japAbschluss.FreezedPassword = FreezedPassword;
						_japAbschluss.FreezedDate = DateTime.Now;
						_japAbschluss.FreezedBy = UserName;
					}
					else if (IsUnFreezeMode)
					{
						// Unfreezing requires an exact match with the stored password, then clears
						// all four freeze fields.
						if (FreezedPassword == _japAbschluss.FreezedPassword)
						{
							_japAbschluss.IsFreezed = false;
							_japAbschluss.FreezedPassword = string.Empty;
							_japAbschluss.FreezedDate = null;
							_japAbschluss.FreezedBy = string.Empty;
						}
						else
						{
							SynMessageBox.Show(
								MessageBoxStrings.StrAuthenticationErrorCaption,
								MessageBoxStrings.StrAuthenticationErrorUnfreeze + Process.GetCurrentProcess().ProcessName + MessageBoxStrings.StrAuthenticationErrorSuffix,
								MinoTia.SynMessageBoxButtons.OK,
								MinoTia.SynMessageBoxIcons.Error);
							return;
						}
					}
					else if (IsSetPasswordMode)
					{
						var settings = WpSettingsManager.Instance;
						// The typed password becomes the value of the setting named by
						// PasswordSetting, with an empty default, and SaveAll persists every
						// setting.
						settings.GetSetting(PasswordSetting, string.Empty).Value = FreezedPassword;
						settings.SaveAll();
					}
					else if (IsAuthenticateMode)
					{
						var msg = string.IsNullOrWhiteSpace(AuthenticatedAction) ? MessageBoxStrings.StrWrongAuthentication : AuthenticatedAction;
						// This is an ordinal, case-sensitive comparison against the stored setting
						// value. The action text, when present, doubles as the error message.
						if (!FreezedPassword.Equals(WpSettingsManager.Instance.GetSetting(PasswordSetting, string.Empty).Value))
						{
							SynMessageBox.Show(
								MessageBoxStrings.StrAuthenticationErrorCaption,
								msg,
								MinoTia.SynMessageBoxButtons.OK,
								MinoTia.SynMessageBoxIcons.Error);
							return;
						}
					}
					else
					{
						throw new InvalidOperationException("FreezeMode ist nicht definiert");
					}
				}
			}

			// Reached by Cancel and by every successful OK path.
			_window.DialogResult = isOk;
			_window.Close();
		}

		/// <summary>
		/// Called from property setters and from the error indexer, so the OK button follows
		/// validation state.
		/// </summary>
		public void RaiseCommandCanExecute()
		{
			OkCommand.RaiseCanExecuteChanged();
			CancelCommand.RaiseCanExecuteChanged();
		}

		private void OkCommand_Executed()
		{
			ExecuteOkCmd(true);
		}

		private bool OkCommand_CanExecute()
		{
			return IsValid;
		}

		private void CancelCommand_Executed()
		{
			ExecuteOkCmd(false);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			// Copying to a local keeps the null check and the invocation on the same delegate.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Applies only in Freeze and SetPassword modes, and an empty confirmation is reported
		/// before a mismatch. For example, "abcde" against "abcdf" gives StrPasswordMismatch.
		/// </summary>
		private string GetPasswordMatchError()
		{
			var msg = String.Empty;

			if (IsFreezeMode || IsSetPasswordMode)
			{
				if (string.IsNullOrWhiteSpace(FreezedPasswordConfirm))
				{
					msg = MessageBoxStrings.StrRepeatPasswordEmpty;
				}
				else if (FreezedPassword != FreezedPasswordConfirm)
				{
					msg = MessageBoxStrings.StrPasswordMismatch;
				}
			}

			return msg;
		}

		/// <summary>
		/// A user name is required only in Freeze and UnFreeze modes, and in Open mode outside
		/// read-only.
		/// </summary>
		private string GetUserNameError()
		{
			if (IsOpenSecuredMode)
			{
				return string.Empty;
			}

			if (IsOpenMode)
			{
				if (IsReadonlyMode)
				{
					return string.Empty;
				}
			}

			if (IsSetPasswordMode || IsAuthenticateMode || IsLocationMode)
			{
				return string.Empty;
			}

			if (string.IsNullOrWhiteSpace(UserName))
			{
				return MessageBoxStrings.StrUserNameIsEmpty;
			}

			return string.Empty;
		}

		/// <summary>
		/// Applies in Freeze, UnFreeze, OpenSecured, SetPassword and Authenticate modes outside
		/// read-only. "abcd" (length 4 &lt; 5) fails, and so does a whitespace-only value of any
		/// length.
		/// </summary>
		private string GetPasswordLengthError()
		{
			if (IsOpenMode || IsReadonlyMode || IsLocationMode)
			{
				return string.Empty;
			}

			var msg = String.Empty;

			if (string.IsNullOrWhiteSpace(FreezedPassword)
				|| FreezedPassword.Length < _MinPasswordLength)
			{
				msg = string.Format(MessageBoxStrings.ErrorPasswordLength, _MinPasswordLength);
			}

			return msg;
		}
		#endregion methods

		#region error handling
		/// <summary>
		/// True only when all four helpers return empty, and this is what enables OK.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return string.IsNullOrWhiteSpace(GetPasswordLengthError())
						&& string.IsNullOrWhiteSpace(GetPasswordMatchError())
						&& string.IsNullOrWhiteSpace(GetUserNameError())
						&& string.IsNullOrWhiteSpace(GetReasonError());
			}
		}

		#region IDataErrorInfo Members
		public string Error { get { return null; } }

		/// <summary>
		/// WPF calls this for each bound property that validates on data errors. Property names not
		/// listed here yield an empty string, meaning no error.
		/// </summary>
		public string this[string propertyName]
		{
			get
			{
				string result = string.Empty;
				if (propertyName == nameof(FreezedPassword))
				{
					result = GetPasswordLengthError();
				}

				if (propertyName == nameof(FreezedPasswordConfirm))
				{
					if (IsFreezeMode || IsSetPasswordMode)
					{
						result = GetPasswordMatchError();
					}
				}

				if (propertyName == nameof(UserName))
				{
					result = GetUserNameError();
				}

				if (propertyName == nameof(Reason))
				{
					result = GetReasonError();
				}

				// Refreshing command state on each validation query keeps the OK button in step
				// with the error markers.
				RaiseCommandCanExecute();
				return result;
			}
		}

		/// <summary>
		/// A reason is required only in Open mode outside read-only.
		/// </summary>
		private string GetReasonError()
		{
			if (IsOpenMode)
			{
				if (!IsReadonlyMode)
				{
					if (string.IsNullOrWhiteSpace(Reason))
					{
						return MessageBoxStrings.StrReasonEmpty;
					}
				}
			}
			return string.Empty;
		}
		#endregion // IDataErrorInfo Members
		#endregion error handling

		#region fields
		/// <summary>
		/// The minimum length is also passed into the length error message format.
		/// </summary>
		private const int _MinPasswordLength = 5;
		private readonly Jahresabschluss _japAbschluss;
		private readonly FreezingWindow _window;
		#endregion fields
	}
}
