using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System;
using System.Windows.Markup;

namespace GarlaLio.Commands
{
    /// <summary>
    /// A CommandGroup can contain child commands, this CommandGroup's ExecuteCommand
    /// will cause all child commands' ExecuteCommand to execute also.
    /// </summary>
    /// <remarks>
    /// The CanExecuteChanged event fired on the group even if some of the child commands 
    /// are still disabled.
    /// </remarks>
    [ContentProperty("Commands")]
    public class CommandGroup : ICommand
    {
        //Observable Collection for holding child commands
        private ObservableCollection<ICommand> _commands;

        //On ICommand CanExecuteChanged event
        private EventHandler _canExecuteChangedHandler;

        /// <summary>
        /// Constructor for CommandGroup
        /// </summary>
        public CommandGroup()
        {
        }
        
        /// <summary>
        /// Using a ObservableCollection allows attaching a system notification
        /// to monitor the additions and removals
        /// </summary>
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                if (_commands == null)
                {
                    //Lazy instantiation of the _commands Collection
                    _commands = new ObservableCollection<ICommand>();
                    // Subscribed once, when the collection is created, so every later add or
                    // remove goes through OncommandsCollectionChanged.
                    _commands.CollectionChanged += this.OncommandsCollectionChanged;
                }
                return _commands;
            }
        }

        /// <summary>
        /// Handling adding/removing of ICommands, when a command is added
        /// the group subscribes to its CanExecuteChanged, when a command is removed
        /// the group unsubscribes again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OncommandsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Raised on every collection change, before new children are hooked, so listeners
            // re-query CanExecute after adds and removes.
            this.OnCanExecuteChanged();

            if (e.NewItems != null)
            {
                if (e.NewItems.Count > 0)
                {
                    // Each added child forwards its CanExecuteChanged to the group; adding the
                    // same command twice hooks it twice, and one removal unhooks only one of
                    // those.
                    foreach (var notifiedCommand in e.NewItems)
                    {
                        var command = (ICommand)notifiedCommand;
                        command.CanExecuteChanged += this.OnCommandCanExecuteChanged;
                    }
                }
            }

            if (e.OldItems != null)
            {
                if (e.OldItems.Count > 0)
                {
                    foreach (var notifiedCommand in e.OldItems)
                    {
                        var command = (ICommand)notifiedCommand;
                        command.CanExecuteChanged -= this.OnCommandCanExecuteChanged;
                    }
                }
            }
        }

        /// <summary>
        /// If a child command's CanExecuteChanged event fires then the CommandGroup's
        /// CanExecuteChanged event will fire also.
        /// </summary>
        /// <param name="sender">
        /// The sender is the child command that is firing the event
        /// </param>
        /// <param name="e"></param>
        void OnCommandCanExecuteChanged(object sender, EventArgs e)
        {
            this.OnCanExecuteChanged();
        }


        /// <summary>
        /// Returns true only if every child command can execute.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // An empty group returns true; the first child that refuses ends the loop, so later
            // children are not asked.
            foreach (var command in this.Commands)
            {
                if (command.CanExecute(parameter) == false)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Raised when the group or one of its child commands changes its ability to execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Compare-and-swap loop: if another thread replaced the delegate between the read
                // and the exchange, CompareExchange returns that newer value and the combine is
                // retried on it, so no subscription is lost and no lock is needed.
                var handler = _canExecuteChangedHandler;
                EventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    var newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _canExecuteChangedHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            remove
            {
                // Same retry loop; removing a handler that was never added leaves the delegate
                // unchanged and ends on the first pass.
                var handler = _canExecuteChangedHandler;
                EventHandler oldHandler;

                do
                {
                    oldHandler = handler;
                    var newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _canExecuteChangedHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Raises the CanExecuteChanged event of the group.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            // Copying to a local means a concurrent remove that sets the field to null cannot
            // cause a null call between the check and the invoke.
            var handler = _canExecuteChangedHandler;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Default behavior of the command group is to go through each command in the 
        /// Command collection and invoke the Command Execute method.
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // Children run in collection order with the same parameter; CanExecute is not checked
            // per child here, and an exception from one skips the rest.
            foreach (ICommand command in this.Commands)
            {
                command.Execute(parameter);
            }
        }
    }
}
