/*
 * Runs a bound ICommand when its interaction trigger fires, letting an event on the attached
 * element drive a command. Command and CommandParameter are dependency properties, so they can be
 * set by binding. Invoke reads both when the trigger fires and calls Execute only after CanExecute
 * agrees for the same argument.
 */
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows;

namespace MinoTia.Helpers
{
    public sealed class CustomCommandAction : TriggerAction<DependencyObject>
    {
        public CustomCommandAction() { }

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter",
                                                                                typeof(object),
                                                                                typeof(CustomCommandAction),
                                                                                null);

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
                                                                        typeof(ICommand),
                                                                        typeof(CustomCommandAction),
                                                                        null);

        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        public object CommandParameter
        {
            get
            {
                return GetValue(CommandParameterProperty);
            }
            set
            {
                SetValue(CommandParameterProperty, value);
            }
        }

        protected override void Invoke(object parameter)
        {
            // Nothing runs while the action is not attached to an element, even if a command is
            // bound.
            if (AssociatedObject == null)
                return;
            ICommand command = Command;
            if (command == null)
                return;
            // An explicit CommandParameter wins. The trigger's own parameter, such as event args,
            // is passed only when CommandParameter is null, so a binding that yields null falls
            // back to it.
            if (CommandParameter != null)
            {
                if (command.CanExecute(CommandParameter))
                    command.Execute(CommandParameter);
            }
            else if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
