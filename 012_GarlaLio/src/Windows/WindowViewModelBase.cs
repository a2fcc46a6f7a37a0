/*
 * Gives window view models property-change notification and shared OK and Cancel commands. Both
 * commands close the parent window, setting DialogResult to true or false; a view model built
 * without a window gets commands that do nothing.
 */
using System.ComponentModel;
using System.Windows;
using GarlaLio.Commands;

namespace GarlaLio.Windows
{
    public abstract class WindowViewModelBase : INotifyPropertyChanged
    {
        private Window parentWindow;

        public Window ParentWindow
        {
            get
            {
                return this.parentWindow;
            }

            private set
            {
                this.parentWindow = value;
            }
        }

        protected WindowViewModelBase()
        {
        }

        protected WindowViewModelBase(Window parentWindow)
        {
            this.ParentWindow = parentWindow;
        }

        /// <summary>
        /// Created on first read and then reused, so bindings and RaiseCanExecuteChanged act on the
        /// same instance.
        /// </summary>
        private DelegateCommand okCommand;
        public virtual DelegateCommand OkCommand
        {
            get
            {
                return this.okCommand ?? (this.okCommand = new DelegateCommand(ExecuteOkCommand));
            }
        }

        private DelegateCommand cancelCommand;
        public virtual DelegateCommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new DelegateCommand(ExecuteCancelCommand));
            }
        }

        /// <summary>
        /// Lets derived view models tell bound controls to re-query both commands' enabled state.
        /// </summary>
        protected virtual void RaiseCommandCanExecute()
        {
            this.OkCommand.RaiseCanExecuteChanged();
            this.CancelCommand.RaiseCanExecuteChanged();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Setting DialogResult needs the window to have been opened with ShowDialog; derived
        /// classes may override to change how closing works.
        /// </summary>
        protected virtual void CloseWindow(bool result)
        {
            if (this.ParentWindow != null)
            {
                this.ParentWindow.DialogResult = result;
                this.ParentWindow.Close();
            }
        }

        private void ExecuteOkCommand()
        {
            this.CloseWindow(true);
        }

        private void ExecuteCancelCommand()
        {
            this.CloseWindow(false);
        }
    }
}
