/*
 * A borderless dialog window that is its own DataContext. ShowMessageBox runs on the application
 * dispatcher, takes the active SynWindow as owner, and marks that window IsBackground while
 * ShowCore fills in a new box and blocks in ShowDialog. Each button command stores a
 * MessageResponse in Result and closes the window, Escape stores None, and ShowCore returns Result
 * once the dialog ends. The checkbox state travels back to the caller through IsCheckedStatic, and
 * Buttons decides which buttons the computed visibility properties show.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyterix.Wpf.Mvvm.Commands;
using System.ComponentModel;
using System.Linq.Expressions;
using Cyterix.Wpf.Controls.Windows;

namespace Cyterix.Wpf.Controls.MessageBox
{
    public class SynMessageBox : SynWindow, INotifyPropertyChanged
    {
        #region Public Properties
        #region Public Static Properties
        /// <summary>
        /// Kept per thread by ThreadStatic; ShowMessageBox copies the UI thread's value back to the
        /// calling thread, so read it on the thread that called ShowMessageBox, right after the
        /// call.
        /// </summary>
        [ThreadStatic]
        public static bool IsCheckedStatic;
        #endregion

        #region Public Notifying Properties
        #region Buttons Property
        MessageButtons _Buttons;
        public MessageButtons Buttons
        {
            get { return _Buttons; }
            set
            {
                // Each setter returns early on an equal value, so assigning the same value raises
                // no change notification.
                if (_Buttons == value)
                    return;
                _Buttons = value;
                RaisePropertyChanged(() => Buttons);
            }
        }
        #endregion

        #region Type Property
        MessageType _Type;
        public MessageType Type
        {
            get { return _Type; }
            set
            {
                if (_Type == value)
                    return;
                _Type = value;
                RaisePropertyChanged(() => Type);
            }
        }
        #endregion

        #region Result Property
        MessageResponse _Result;
        public MessageResponse Result
        {
            get { return _Result; }
            set
            {
                if (_Result == value)
                    return;
                _Result = value;
                RaisePropertyChanged(() => Result);
            }
        }
        #endregion

        #region Message Property
        string _Message;
        public string Message
        {
            get { return _Message; }
            set
            {
                if (_Message == value)
                    return;
                _Message = value;
                RaisePropertyChanged(() => Message);
            }
        }
        #endregion

        #region CheckTitle Property
        string _CheckTitle;
        public string CheckTitle
        {
            get { return _CheckTitle; }
            set
            {
                if (_CheckTitle == value)
                    return;
                _CheckTitle = value;
                RaisePropertyChanged(() => CheckTitle);
                // IsCheckVisible is derived from CheckTitle, so it is announced here as well.
                RaisePropertyChanged(() => IsCheckVisible);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// False for a null, empty or whitespace-only title.
        /// </summary>
        public bool IsCheckVisible { get { return !string.IsNullOrWhiteSpace(CheckTitle); } }

        #region IsChecked Property
        bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value)
                    return;
                _IsChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }
        #endregion

        #region YesVisibility Property
        /// <summary>
        /// The visibility properties are computed from Buttons on each read; the Buttons setter
        /// announces only Buttons, so these are not re-announced when it changes. YesNo shows Yes
        /// and No, YesNoCancel adds Cancel, RetryCancel shows Retry and Cancel, and Ok shows Ok.
        /// </summary>
        public Visibility YesVisibility
        {
            get
            {
                return Buttons == MessageButtons.YesNo
                    || Buttons == MessageButtons.YesNoCancel
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
        #endregion

        #region OkVisibility Property
        public Visibility OkVisibility
        {
            get { return Buttons == MessageButtons.Ok ? Visibility.Visible : Visibility.Collapsed; }
        }
        #endregion

        #region NoVisibility Property
        public Visibility NoVisibility
        {
            get 
            {
                return Buttons == MessageButtons.YesNo
                    || Buttons == MessageButtons.YesNoCancel
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
        #endregion

        #region CancelVisibility Property
        public Visibility CancelVisibility
        {
            get
            {
                return Buttons == MessageButtons.RetryCancel
                    || Buttons == MessageButtons.YesNoCancel
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
        #endregion

        #region RetryVisibility Property
        public Visibility RetryVisibility
        {
            get
            {
                return Buttons == MessageButtons.RetryCancel
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
        #endregion
        #endregion

        #region Commands
        /// <summary>
        /// Each command is built anew on each read and stores its response before Close, so
        /// ShowCore can read Result once ShowDialog returns.
        /// </summary>
        public ICommand YesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Result = MessageResponse.Yes;
                    Close();
                });
            }
        }

        public ICommand NoCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Result = MessageResponse.No;
                    Close();
                });
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Result = MessageResponse.Ok;
                    Close();
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Result = MessageResponse.Cancel;
                    Close();
                });
            }
        }

        public ICommand RetryCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Result = MessageResponse.Retry;
                    Close();
                });
            }
        }
        #endregion

        public SynMessageBox()
        {
            // WPF accepts AllowsTransparency only with WindowStyle None, so these two settings go
            // together.
            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            // Bindings on the window resolve against its own properties.
            DataContext = this;
        }

        #region Public Static Methods
        public static MessageResponse ShowMessageBox(string message, string title, MessageButtons buttons, MessageType type, bool checkDefault = false, string checkTitle = null)
        {
            // Reset so the calling thread sees false if showing the dialog fails.
            IsCheckedStatic = false;
            MessageResponse result = MessageResponse.None;
            bool isChecked = false;
            // Invoke is synchronous, so the caller blocks until the dialog closes; the window
            // lookup and display run on the UI thread, which WPF requires.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Only an active SynWindow becomes the owner; with none, the box centres on
                // screen.
                var parent = Application.Current.Windows.OfType<SynWindow>().FirstOrDefault(x => x.IsActive);
                try
                {
                    if(parent != null)
                        parent.IsBackground = true;
                    result = ShowCore(parent, message, title, type, buttons, checkDefault, checkTitle);
                    // Read inside the lambda because ShowCore writes the UI thread's copy of the
                    // ThreadStatic field.
                    isChecked = IsCheckedStatic;
                }
                finally
                {
                    // Restores the owner even if ShowCore throws.
                    if(parent != null)
                        parent.IsBackground = false;
                }
                    
            });
            IsCheckedStatic = isChecked;
            return result;
        }
        #endregion

        #region Private Static Methods
        private static MessageResponse ShowCore(Window parent, string message, string title, MessageType type, MessageButtons buttons, bool checkDefault = false, string checkTitle = null)
        {
            var msgBox = new SynMessageBox();
            if (parent != null)
            {
                msgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                msgBox.Owner = parent;
            }
            else
                msgBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            
            // A null or blank title falls back to 'Notification'.
            msgBox.Title = !string.IsNullOrWhiteSpace(title) ? title : "Notification";
            msgBox.Message = message;
            msgBox.Type = type;
            msgBox.Buttons = buttons;
            msgBox.CheckTitle = checkTitle;
            msgBox.IsChecked = checkDefault;
            // Blocks until a command or Escape closes the window.
            msgBox.ShowDialog();
            IsCheckedStatic = msgBox.IsChecked;
            return msgBox.Result;
        }
        #endregion

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Escape closes with None; other keys are left alone, and the event is not marked
            // handled.
            if (e.Key == Key.Escape)
            {
                Result = MessageResponse.None;
                Close();
            }
                
            
        }
    }
}
