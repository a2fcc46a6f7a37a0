using System;
using System.Windows;
using System.ComponentModel;

namespace GarlaLio.Commands
{
    /// <summary>
    /// A specialized Command Parameter class to allow the EventArgs of 
    /// PreviewMouseLeftButtonDown to be received. Also adds a 
    /// CommandParam property that allows optional command parameters.
    /// </summary>
    public class BindingExtensionCommandParameter
    {
        private EventArgs _args;
        private object _commandParam;

        /// <summary>
        /// Constructor for the Binding Extension Command Parameters
        /// </summary>
        /// <param name="eventArg">PreviewMouseLeftButtonDown event argument being wraped</param>
        /// <param name="commandParam">Command Parameter</param>
        public BindingExtensionCommandParameter(EventArgs eventArg, object commandParam)
        {
            this.EventArg = eventArg;
            this.CommandParam = commandParam;
        }

        /// <summary>
        /// Setters are private, so the wrapped event and parameter are fixed once constructed.
        /// </summary>
        public EventArgs EventArg
        {
            get { return _args; }
            private set { _args = value; }
        }

        public object CommandParam
        {
            get { return _commandParam; }
            private set { _commandParam = value; }
        }

        /// <summary>
        /// Tries to set the Handled property of the event if the event exists
        /// and also derives from RoutedEventArgs.
        /// </summary>
        /// <param name="handledValue">The value to set Handled property to</param>
        /// <returns>True if the property is set, otherwise false</returns>
        public bool TrySetEventHandled(bool handledValue)
        {
            // MouseButtonEventArgs derives from RoutedEventArgs, so this succeeds for mouse
            // presses; a null EventArg fails the cast and returns false without throwing.
            var routedEvent = (this.EventArg as RoutedEventArgs);
            if (routedEvent != null)
            {
                // Marking a Preview event handled keeps the matching bubbling event from reaching
                // ordinary handlers.
                routedEvent.Handled = handledValue;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to set the Cancel property of the event if the event exists
        /// and also derives from CancelEventArgs
        /// </summary>
        /// <param name="cancelValue">The value to set Cancel property to</param>
        /// <returns>True if the property is set, otherwise false</returns>
        public bool TrySetEventCancel(bool cancelValue)
        {
            // Mouse button events are not CancelEventArgs, so for presses this returns false and
            // changes nothing.
            var cancelEvent = (this.EventArg as CancelEventArgs);
            if (cancelEvent != null)
            {
                cancelEvent.Cancel = cancelValue;

                return true;
            }

            return false;
        }
    }
}
