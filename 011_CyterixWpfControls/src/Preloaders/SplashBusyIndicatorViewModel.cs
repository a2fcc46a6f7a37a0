using Cyterix.Wpf.Mvvm;

namespace Cyterix.Wpf.Controls.Preloaders
{
    /// <summary>
    /// Data context of SplashBusyIndicatorWindow. The window reads nothing from it yet.
    /// </summary>
    public class SplashBusyIndicatorViewModel : BindableBase
    {
    }
}
