namespace GarlaLio.Windows
{
    public partial class ProgressInfoWindow
    {
        // Texts and the activation wish a caller hands the window; the window shows its message list only, so
        // nothing reads them.
        public bool DeactivateWindow { get; set; }

        public string InfoText { get; set; }

        public string DetailText { get; set; }
    }
}
