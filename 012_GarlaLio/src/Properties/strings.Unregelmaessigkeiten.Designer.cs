namespace GarlaLio.Properties
{
    /// <summary>
    /// Texts of the page on the detection of irregularities (Properties.strings).
    /// </summary>
    internal static class strings
    {
        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0001
        {
            get { return "Alle Angaben in die Dokumentationscheckliste übernehmen"; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0002
        {
            get { return "Ergebnis (offenlegungspflichtig)"; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0003
        {
            get { return "Ausgewählte Angaben in die Dokumentationscheckliste übernehmen"; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0004
        {
            get { return "Ergebnis"; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0005
        {
            get { return "Erläuterung"; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0006
        {
            get { return "Festgestellte Unregelmäßigkeiten: "; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0008
        {
            get { return "Die festgestellten Unregelmäßigkeiten werden offengelegt."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0009
        {
            get { return "Es wurden keine Unregelmäßigkeiten festgestellt."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0010
        {
            get { return "Bitte übernehmen Sie die Angaben in die Dokumentationscheckliste."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0011
        {
            get { return "Bei IFRS-Abschlüssen sind die Angaben zusätzlich zu dokumentieren."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0012
        {
            get { return "Bitte geben Sie die fehlenden Erläuterungen ein."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0013
        {
            get { return "Bitte begründen Sie die gewählte Option."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0014
        {
            get { return "Es sind keine Angaben zu übernehmen."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0015
        {
            get { return "Bitte wählen Sie eine der beiden Optionen."; }
        }

        internal static string AufdeckungVonUnregelmaessigkeitenPage_Text_0016
        {
            get { return "gruppe1"; }
        }

        internal static string LibraryBase_Text_0004
        {
            get { return "Es wurden keine Unregelmäßigkeiten festgestellt."; }
        }

        internal static string DatentransferWindow_Text_0007
        {
            get { return "Datentransfer.Belege"; }
        }

        internal static string WpDocument_6
        {
            get { return "WpDocument_6"; }
        }

        internal static string WpDocument_291
        {
            get { return "WpDocument_291"; }
        }
    }
}
