using System;
using System.Windows.Input;

namespace Cyterix.Wpf.Mvvm.Commands
{
    /// <summary>
    /// Command that runs an action without a parameter; it can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _Execute;

        public DelegateCommand(Action execute)
        {
            _Execute = execute;
        }

        // The command never changes its state, so there is nothing to raise.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute();
        }
    }

    /// <summary>
    /// Command that hands its parameter, cast to T, to an action; it can always execute.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _Execute;

        public DelegateCommand(Action<T> execute)
        {
            _Execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute((T)parameter);
        }
    }
}
