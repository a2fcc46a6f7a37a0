namespace Cyterix.Wpf.Controls.SplashScreen
{
    /// <summary>
    /// Explicit: the splash stays until Close. MaxProgress: it closes when SetProgress reaches
    /// MaxProgress.
    /// </summary>
    public enum SplashClosingMode
    {
        Explicit,
        MaxProgress
    }
}
