/*
 * Gives subclasses a shared PropertyChanged event, a virtual raise method, and a DEBUG-only check
 * that a name matches a real property of the instance.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

namespace MinoTia.Algorithm
{ 
    /// <summary>Base implementation of INotifyPropertyChanged</summary>
    public abstract class PropertyChangedImpl : INotifyPropertyChanged
    {
        protected PropertyChangedImpl() { }

        #region INotifyPropertyChanged Members

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.Conditional("DEBUG")]
        public void VerifyPropertyName(string propertyName)
        {
            // Looks the name up among the runtime properties of the actual subclass instance, and
            // calls to this method are dropped from non-DEBUG builds.
            if (System.ComponentModel.TypeDescriptor.GetProperties(this)[propertyName] == null)
                Debug.Assert(false, String.Format("Invalid property name: {0}", propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion
    }
}
