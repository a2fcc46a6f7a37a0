using System.Windows;
using System.Windows.Controls;

namespace MinoTia
{
    /// <summary>
    /// Holds a part of a group box that stands for a placeholder value; PlaceholderAssign names
    /// the placeholder the content fills.
    /// </summary>
    public class SynValue : ContentControl
    {
        public static readonly DependencyProperty PlaceholderAssignProperty = DependencyProperty.Register(
            "PlaceholderAssign", typeof(string), typeof(SynValue), new PropertyMetadata(null));

        public string PlaceholderAssign
        {
            get { return (string)GetValue(PlaceholderAssignProperty); }
            set { SetValue(PlaceholderAssignProperty, value); }
        }
    }
}
