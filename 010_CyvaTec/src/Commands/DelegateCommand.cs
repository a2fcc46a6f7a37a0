using System;

namespace CyvaTec.Commands
{
    public class DelegateCommand<T> : DelegateCommandBase
    {
        /// <summary>
        /// The command parameter is passed on as T; the command can always execute.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod)
            : base(o => executeMethod((T)o), o => true)
        {
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod())
        {
        }
    }
}
