using System;
using System.Windows.Input;

namespace CyvaTec.Commands
{
    /// <summary>
    /// Base class for an implementation of the ICommand Interface
    /// that is backed by delegates
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        /// <summary>
        /// Set once by the constructor, which throws if either delegate is null.
        /// </summary>
        private readonly Func<object, bool> _canExecuteMethod;
        private readonly Action<object> _executeMethod;
        private EventHandler _canExecuteChangedHandler;

        /// <summary>
        /// Constructor for DelegateCommandBase
        /// </summary>
        /// <param name="executeMethod"> Functionality of Command</param>
        /// <param name="canExecuteMethod">Predicate to determine whether command is enabled/disabled</param>
        protected DelegateCommandBase(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {

            //both delegates are required

            if (executeMethod == null || canExecuteMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        #region Implementation of ICommand

        //required method by ICommand
        void ICommand.Execute(object parameter)
        {
            // Explicit implementations send ICommand callers to the protected members, which
            // derived classes expose through typed or parameterless overloads.
            this.Execute(parameter);
        }

        //required method by ICommand
        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute(parameter);
        }

        /// <summary>
        /// Raised when the ability of the command to execute changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                EventHandler handler = _canExecuteChangedHandler;
                EventHandler oldHandler;

                //Lock free swap to attach event handler
                do
                {
                    oldHandler = handler;
                    var newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                    // If another thread changed the field since it was read, CompareExchange
                    // returns the newer value and the combine is retried against it.
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _canExecuteChangedHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            remove
            {
                EventHandler handler = _canExecuteChangedHandler;
                EventHandler oldHandler;

                //Lock free swap remove the event handler
                do
                {
                    oldHandler = handler;
                    var newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                    // Removing a handler that is not attached leaves the delegate unchanged, so
                    // the loop ends on the first pass.
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _canExecuteChangedHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Raises CanExecuteChanged event.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            // The local copy keeps a concurrent unsubscribe from nulling the field between the
            // check and the call.
            var handler = _canExecuteChangedHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Wrapper for Raising CanExecuteChanged event
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // Nothing else in this class raises the event, so callers invoke this after state the
            // predicate reads has changed.
            OnCanExecuteChanged();
        }

        protected void Execute(object parameter)
        {
            // An exception from the delegate reaches the caller unchanged.
            _executeMethod(parameter);
        }

        protected bool CanExecute(object parameter)
        {
            if (_canExecuteMethod != null)
            {
                //invokes the Lambda expression for CanExecute from invoking Command
                return _canExecuteMethod(parameter);
            }

            return true;
        }
    }

}
