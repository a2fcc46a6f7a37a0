using System;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of BeziehungenNahestehendenPersonenPage: its title, radio labels and signature messages.
    /// </summary>
    internal static partial class Res
    {
        /// <summary>
        /// Each read returns the same literal; the class holds no state.
        /// </summary>
        internal static string DocumentUIKonzernHinweis => "Hinweis";

        internal static string DocumentUIKonzernAssoziiertesUnternehmen => "Assoziiertes Unternehmen";

        internal static string DocumentUIKonzernInformationsvermerk => "Informationsvermerk";

        internal static string DocumentUIKonzernRadiobuttonJa => "Ja";

        internal static string DocumentUIKonzernRadiobuttonNein => "Nein";

        /// <summary>
        /// Same wording as DocumentUIKonzernAssoziiertesUnternehmen but a separate property, so the
        /// radio label can change alone.
        /// </summary>
        internal static string DocumentUIKonzernRadiobuttonAssoziiertesUnternehmen => "Assoziiertes Unternehmen";

        internal static string DocumentUIKonzernRadiobuttonKeinAssoziiertesUnternehmen => "Kein assoziiertes Unternehmen";

        /// <summary>
        /// Both positive-list messages are plain sentences without placeholders.
        /// </summary>
        internal static string DocumentUIFehlerPositivListenBeziehungenAsSubarea => "Die Positivlisten der Beziehungen zu nahestehenden Personen werden nur im Hauptbereich bearbeitet.";

        internal static string DocumentUIFehlerPositivListenBeziehungenNotBeingCompleted => "Die Positivlisten der Beziehungen zu nahestehenden Personen sind noch nicht vervollständigt.";

        // Open tasks of the Konzern related-party page (BeziehungenNahestehendenPersonenKonzernPage).
        internal static string DarstellungenADHAuftragsuebernahmeHinweislink => "Bitte beachten Sie die Hinweise zur Darstellung bei der Auftragsübernahme.";

        internal static string GeringeUmfaengePositivesVotum => "Bitte begründen Sie das positive Votum bei geringem Umfang.";

        // The transfer targets of the positive lists: DataTransferTarget(persistence id, context id, value)
        // of the target page. Those ids and texts are stored nowhere in this build.
        internal static string DocumentUIDatentransferHauptbereichBeziehungenRegionTitleAnJapKonzern => throw TargetNotInBuild();

        /// <summary>
        /// Like the property above, every read throws NotSupportedException, so a binding or call
        /// that reads it fails at that point.
        /// </summary>
        internal static string DocumentUIDatentransferHauptbereichBeziehungenRegionTitleVomJapKonzern => throw TargetNotInBuild();

        internal static string DocumentUIDatentransferHauptbereichBeziehungenRuecklauf => throw TargetNotInBuild();

        internal static string DocumentUIDatentransferHauptbereichBeziehungenErklaerungAnJapKonzern => throw TargetNotInBuild();

        internal static string DocumentUIDatentransferHauptbereichBeziehungenErklaerungVonJapKonzern => throw TargetNotInBuild();

        /// <summary>
        /// Builds the exception but does not throw it, so the properties can use it in a throw
        /// expression. Each read gets a new instance.
        /// </summary>
        private static NotSupportedException TargetNotInBuild()
        {
            return new NotSupportedException("The transfer target ids of the related-party positive lists are not part of this build.");
        }
    }
}
