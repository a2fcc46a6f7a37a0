#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Threading;

#endregion

namespace GarlaLio.MVVM.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Compiled in only for DEBUG builds; release callers skip the check entirely.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = string.Format(LocalText.CoreText(10070), propertyName);

                // When this is false, which is the default, a bad name only builds the message and
                // is otherwise ignored.
                if (ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is false.
        /// </summary>
        private bool _ThrowOnInvalidPropertyName { get; set; }

        protected virtual bool ThrowOnInvalidPropertyName
        {
            get => _ThrowOnInvalidPropertyName;
            private set => _ThrowOnInvalidPropertyName = value;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler ph = PropertyChanged;

            if (ph != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                ph(this, e);
            }
        }

        public virtual void OnAllPropertiesChanged()
        {
            // Non-public properties are included too, so bindings to any of them are refreshed as
            // well.
            PropertyInfo[] allProperties = GetType()
                .GetProperties(BindingFlags.Instance |
                               BindingFlags.Public |
                               BindingFlags.NonPublic);

            // Raise the PropertyChanged event,
            // passing the name of the property whose value has changed.
            foreach (var property in allProperties)
            {
                OnPropertyChanged(property.Name);
            }
        }

        #endregion // INotifyPropertyChanged Members

        public void OnDelayedPropertyChanged(string propertyName)
        {
            // Nothing is queued while no handler is attached at the time of the call.
            if (PropertyChanged != null)
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => OnPropertyChanged(propertyName)),
                    DispatcherPriority.Background);
        }

        public static void ExecuteDelayedAction(Action action)
        {
            // Uses the dispatcher of the calling thread, which only runs the action if that thread
            // pumps messages.
            Dispatcher.CurrentDispatcher.BeginInvoke(action, DispatcherPriority.Background);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event for the named property.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <typeparam name="TValue">The type of the property that changed.</typeparam>
        /// <param name="propertySelector">An expression identifying the property that changed.</param>
        public void RaisePropertyChanged<TValue>(Expression<Func<TValue>> propertySelector)
        {
            if (PropertyChanged != null)
            {
                // Only a plain member access such as () => Name yields a name; any other
                // expression is dropped silently.
                var body = propertySelector.Body as MemberExpression;

                if (body != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(body.Member.Name));
            }
        }
    }
}
