/*
 * A bindable entry for an autocomplete list, holding a display name and a highlight flag; both
 * setters pass SetProperty the property name as a literal string, which has to be renamed along
 * with the property.
 */
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Cyterix.Wpf.Mvvm;
using Cyterix.Wpf.Mvvm.Commands;
using Cyterix.Wpf.Controls.Lists;

namespace Cyterix.Wpf.Controls.Editors
{
    public class SynAutoCompleteItem : BindableBase
    {
        #region Public Properties
        #region Name Property
        string _Name;
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, "Name"); }
        }
        #endregion

        #region IsHighlighted Property
        bool _IsHighlighted;
        public bool IsHighlighted
        {
            get { return _IsHighlighted; }
            set { SetProperty(ref _IsHighlighted, value, "IsHighlighted"); }
        }
        #endregion
        #endregion
    }
}
