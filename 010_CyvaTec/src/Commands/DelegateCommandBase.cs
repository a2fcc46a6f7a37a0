using System;
using System.Windows.Input;

namespace CyvaTec.Commands
{
    /// <summary>
    /// An ICommand over two delegates; RaiseCanExecuteChanged tells bound controls to ask CanExecute again.
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly Action<object> _executeMethod;
        private readonly Func<object, bool> _canExecuteMethod;

        protected DelegateCommandBase(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            // Both delegates are required, so an always-enabled command still needs a delegate
            // that returns true.
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            // Does nothing when nobody is subscribed. Handlers run synchronously on the calling
            // thread.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
            _executeMethod(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _canExecuteMethod(parameter);
        }
    }
}
