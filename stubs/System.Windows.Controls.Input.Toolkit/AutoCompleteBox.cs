// Stands in for System.Windows.Controls.AutoCompleteBox (WPF Toolkit, System.Windows.Controls.Input.Toolkit): a text box that completes from ItemsSource; an editable ComboBox does the work.
namespace System.Windows.Controls
{
    public class AutoCompleteBox : ComboBox
    {
        public AutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = true;
        }
    }
}
