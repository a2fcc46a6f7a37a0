// Stands in for Telerik.Windows.Controls.RadDatePicker (Telerik UI for WPF): a date picker whose SelectedDate the signature blocks read; the WPF DatePicker does the work.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadDatePicker : DatePicker
    {
    }
}
