namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Plausibility messages of the debt consolidation page.
    /// </summary>
    internal static class StringsKo
    {
        /// <summary>
        /// Every text here is a fixed German literal returned by a getter, with no culture lookup.
        /// These messages stay German whatever the UI language is, and the resource keys used
        /// elsewhere never reach them.
        /// </summary>
        internal static string PlausiKeineBilanzIAS27
        {
            get { return "Es liegt keine Bilanz nach IAS 27 vor."; }
        }

        internal static string PlausiK4NichtPruefpflichtigK6GegenseitigeBeteiligung
        {
            get { return "Nicht prüfungspflichtig, aber gegenseitige Beteiligung angegeben."; }
        }

        internal static string AnleitungNurBeiErgebnisNein
        {
            // The quotes around Nein are escaped and show up in the displayed text.
            get { return "Die Anleitung des Teilbereichsprüfers ist nur bei dem Ergebnis \"Nein\" auszufüllen."; }
        }

        internal static string TeilbereichNichtRelevant
        {
            get { return "Der Teilbereich ist nicht als relevant eingestuft."; }
        }

        internal static string MsgValTeilbereichenUmsatzIstWesentlich
        {
            get { return "Der Umsatz des Teilbereichs ist wesentlich; die Anmerkung zu den Auswirkungen ist zu prüfen."; }
        }

        internal static string MsgValSonstigeDokuAktiv
        {
            get { return "Die sonstige Dokumentation ist aktiv."; }
        }

        internal static string MsgValTeilbereicheNichtWesentlich
        {
            get { return "Die Teilbereiche sind nicht wesentlich."; }
        }

        internal static string messageAkteNichtGefunden
        {
            get { return "Es ist kein Mandant geöffnet."; }
        }

        internal static string messageJahresabschlussNichtGefunden
        {
            get { return "Es ist kein Jahresabschluss geöffnet."; }
        }

        /// <summary>
        /// The value starts with a space, and that space is part of the returned text. Any
        /// comparison or concatenation sees it.
        /// </summary>
        internal static string ZuVieleKommentare
        {
            get { return " Die Seite kann nicht geöffnet werden."; }
        }

        internal static string messageFehler
        {
            get { return "Fehler"; }
        }

        internal static string messageKeineAenderungHelpdocger
        {
            get { return "Diese Angaben können hier nicht geändert werden."; }
        }

        internal static string messageKeineTochtergesellschaft
        {
            get { return "Es ist keine Tochtergesellschaft erfasst."; }
        }

        /// <summary>
        /// Caption and content are paired only by the shared name suffix. Change both together.
        /// </summary>
        internal static string ErrorCaption_MUST_CONTAIN_OPINION
        {
            get { return "Urteil fehlt"; }
        }

        internal static string ErrorContent_MUST_CONTAIN_OPINION
        {
            get { return "Die Angaben müssen ein Prüfungsurteil enthalten."; }
        }

        internal static string IstUngueltig
        {
            get { return "Die Angabe ist ungültig."; }
        }

        internal static string WarnPostenaenderung
        {
            get { return "Postenänderungen sind angegeben, aber keine der Varianten I und III ist gewählt."; }
        }
    }
}
