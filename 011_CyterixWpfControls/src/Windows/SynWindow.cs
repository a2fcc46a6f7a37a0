using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;

namespace Cyterix.Wpf.Controls.Windows
{
    /// <summary>
    /// Window that notifies its own property changes, so it can serve as its own view model.
    /// </summary>
    public class SynWindow : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region IsBackground Property
        /// <summary>
        /// Set while a modal box owned by this window is open.
        /// </summary>
        bool _IsBackground;
        public bool IsBackground
        {
            get { return _IsBackground; }
            set
            {
                if (_IsBackground == value)
                    return;
                _IsBackground = value;
                RaisePropertyChanged(() => IsBackground);
            }
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged with the name of the property the expression reads, e.g.
        /// () => IsBackground gives "IsBackground".
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
