using System;

namespace GarlaLio.Commands
{
    public class DelegateCommand<T> : DelegateCommandBase
    {
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, o => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod((T)o), o => canExecuteMethod((T)o))
        {
        }

        /// <summary>
        /// The typed parameter reaches the predicate as object, so value types are boxed.
        /// </summary>
        public bool CanExecute(T parameter)
        {
            return base.CanExecute(parameter);
        }

        public void Execute(T parameter)
        {
            base.Execute(parameter);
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

        /// <summary>
        /// Both delegates receive null as their parameter.
        /// </summary>
        public void Execute()
        {
            //Executes the base class with a null object
            base.Execute(null);
        }


        public bool CanExecute()
        {
            //base.CanExecute is used to determine if the command can execute,
            //VM determines this based off a predicate.
            return base.CanExecute(null);
        }
    }
}
