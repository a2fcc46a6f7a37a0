using System.Windows;
using CyvaTec.ClientSettings;

namespace CyvaTec
{
  /// <summary>
  /// Interaction logic for ProxyView.xaml
  /// </summary>
  public partial class ProxyView : Window
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyView"/> class.
    /// </summary>
    public ProxyView()
      : this(null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyView"/> class.
    /// </summary>
    /// <param name="settings">settings for window</param>
    public ProxyView(Settings settings)
    {
      // Runs before the override so the brush from the settings wins over any XAML value.
      InitializeComponent();
      // Without settings, or with a null brush, the background from the XAML stays.
      if (settings != null && settings.WindowBackground != null)
        Background = settings.WindowBackground;
    }
  }
}
