namespace GarlaLio.MVVM.WpViz
{
    /// <summary>Names the Erlaeuterungsteil pages look up.</summary>
    public static class PropValue
    {
        /// <summary>The title TextBlock of an Erlaeuterungsteil page (x:Name in its XAML).</summary>
        public const string ErlBasicPageName = "TitleText";

        /// <summary>Setting that marks the report as an Erlaeuterungsbericht (as DruckauswahlZMPage reads it).</summary>
        public const string Erlaeuterungsbericht = "Wp.Zahlenmodul.Chapters.Erlaeuterungsbericht";
    }

    /// <summary>Messages of the Erlaeuterungsteil pages.</summary>
    public static class Msg
    {
        public const string dbNotSet = "Es ist keine Datenbank verbunden. Die Seite kann nicht geöffnet werden.";

        public const string FehlerHeader = "Fehler";
    }
}
