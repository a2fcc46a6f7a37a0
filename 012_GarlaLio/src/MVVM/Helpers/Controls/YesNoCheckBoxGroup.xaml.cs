/*
 * Exposes two bool dependency properties, with IsYes defaulting to true and IsNo to false. Both
 * change callbacks are registered but empty, so nothing in this code links one value to the other.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.MVVM.Helpers.Controls
{

  /// <summary>
  /// Interaction logic for YesNoCheckBoxGroup.xaml
  /// </summary>
  public partial class YesNoCheckBoxGroup
  {
    public static readonly DependencyProperty IsYesProperty = DependencyProperty.Register(
      "IsYes", typeof(bool), typeof(YesNoCheckBoxGroup), new PropertyMetadata(true, IsYesPropertyChanged)
    );

    public static readonly DependencyProperty IsNoProperty = DependencyProperty.Register(
      "IsNo", typeof(bool), typeof(YesNoCheckBoxGroup), new PropertyMetadata(false, IsNoPropertyChanged)
    );

    public YesNoCheckBoxGroup()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Does nothing, so setting IsYes leaves IsNo unchanged.
    /// </summary>
    private static void IsYesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {

    }

    private static void IsNoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {

    }

    public bool IsYes { get => (bool)GetValue(IsYesProperty); set => SetValue(IsYesProperty, value); }

    public bool IsNo { get => (bool)GetValue(IsNoProperty); set => SetValue(IsNoProperty, value); }
  }
}
