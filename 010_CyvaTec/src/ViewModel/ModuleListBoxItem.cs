/*
 * Wraps one module as a bindable list box entry: each setter raises PropertyChanged only when the
 * value really changes, and the tooltip is computed from activation state and name rather than
 * stored.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using CyvaTec.Properties;

namespace CyvaTec.ViewModel
{

  public class ModuleListBoxItem : INotifyPropertyChanged
  {
    private bool _isActivated;
    private string _name;
    private bool _isPublic;
    private string _moduleId;

    public ModuleListBoxItem()
    {
    }

    public ModuleListBoxItem(string moduleId, bool isActivated, string name, bool isPublic)
      : this()
    {
      _moduleId = moduleId;
      _isActivated = isActivated;
      _name = name;
      _isPublic = isPublic;
    }

    public string ModuleId
    {
      get { return _moduleId; }
      set
      {
        if (value == _moduleId) return;
        _moduleId = value;
        OnPropertyChanged("ModuleId");
      }
    }

    public bool IsPublic
    {
      get { return _isPublic; }
      set
      {
        if (value.Equals(_isPublic)) return;
        _isPublic = value;
        OnPropertyChanged("IsPublic");
      }
    }

    public bool IsActivated
    {
      get { return _isActivated; }
      set
      {
        if (value.Equals(_isActivated)) return;
        _isActivated = value;
        OnPropertyChanged("IsActivated");
        // IsActivatedToolTip has no setter and is derived from IsActivated, so bound views are
        // told to re-read it here too.
        OnPropertyChanged("IsActivatedToolTip");
      }
    }

    
    public string IsActivatedToolTip
    {
      get
      {
        // Chooses one of two resource format strings by activation state and inserts Name;
        // changing Name alone raises no notice for this tooltip.
        if (IsActivated)
          return string.Format(Resources.ModuleListBoxItem_IsActivatedToolTip_Deactivate_module___0__, Name);
        return string.Format(Resources.ModuleListBoxItem_IsActivatedToolTip_Activate_module___0__, Name);
      }
    }
    
    public string Name
    {
      get { return _name; }
      set
      {
        if (value == _name) return;
        _name = value;
        OnPropertyChanged("Name");
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [Localizable(false)]
    [NotifyPropertyChangedInvocator]
    
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // Copying the delegate to a local keeps a handler that unsubscribes between the null check
      // and the call from causing a null invocation.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
