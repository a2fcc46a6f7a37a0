namespace GarlaLio.Properties
{
    /// <summary>
    /// Texts of the program that its pages read as Properties.Resources.
    /// </summary>
    internal static partial class Resources
    {
        /// <summary>
        /// The sound file is not part of this project, so there is no stream; callers then play
        /// nothing.
        /// </summary>
        internal static global::System.IO.UnmanagedMemoryStream wp_soft_start
        {
            get { return null; }
        }

        /// <summary>
        /// The sound file is not part of this project, so there is no stream; callers then play
        /// nothing.
        /// </summary>
        internal static global::System.IO.UnmanagedMemoryStream wp_soft_ende
        {
            get { return null; }
        }

        /// <summary>
        /// The sound file is not part of this project, so there is no stream; callers then play
        /// nothing.
        /// </summary>
        internal static global::System.IO.UnmanagedMemoryStream ErrorSound
        {
            get { return null; }
        }

        /// <summary>
        /// The sound file is not part of this project, so there is no stream; callers then play
        /// nothing.
        /// </summary>
        internal static global::System.IO.UnmanagedMemoryStream AllRoundMessage
        {
            get { return null; }
        }

        internal static string TemplateConfigSynchronized
        {
            get { return "Die eigenen Vorlagen wurden abgeglichen.{0}Die Vorlagenkonfiguration ist auf dem neuesten Stand."; }
        }

        internal static string NoteInformationTitle
        {
            get { return "Hinweis"; }
        }

        internal static string MSG_INVALID_WPNORMATIVE_SYNTAX
        {
            get { return "Die Angabe der angewandten Prüfungsnormen ist ungültig."; }
        }

        internal static string MSG_INVALID_OPINION_SPECIFIED
        {
            get { return "Das angegebene Prüfungsurteil ist ungültig."; }
        }

        internal static string MSG_INVALID_ABSCHLUSSMEMO_RESTRICTION
        {
            get { return "Die Einschränkung im Abschluss-Memo ist ungültig."; }
        }

        internal static string MissingSignatureText
        {
            get { return "Die Unterschrift fehlt."; }
        }

        internal static string DeadlineNotSelected
        {
            get { return "Bitte wählen Sie einen Termin aus."; }
        }

        internal static string LogDebug_BeginNavigation
        {
            get { return "Beginn {0} in {1}"; }
        }

        internal static string LogDebug_EndNavigation
        {
            get { return "Ende {0} in {1}"; }
        }

        internal static string DocumentMessageLossText_Titel
        {
            get { return "Datenverlust"; }
        }

        internal static string DocumentMessageLossText
        {
            get { return "Bereits erfasste Angaben dieses Abschnitts gehen verloren. Möchten Sie fortfahren?"; }
        }

        internal static string Exception_Exception
        {
            get { return "Es ist ein Fehler aufgetreten."; }
        }

        internal static string PercentText
        {
            get { return "0.00' %'"; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_GroupHeader
        {
            get { return "Teilnahme an den Sitzungen des Aufsichtsrats"; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_GroupAllPresent
        {
            get { return "Alle Mitglieder waren anwesend."; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_GroupDoubleBurden
        {
            get { return "Mitglieder mit Doppelfunktion"; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_GroupDocumentName
        {
            get { return "Teilnahme an Aufsichtsratssitzungen (Gruppe)"; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_CombinedDocumentName
        {
            get { return "Teilnahme an Aufsichtsrats- und Ausschusssitzungen"; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_DocumentName
        {
            get { return "Teilnahme an Aufsichtsratssitzungen"; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_ParticipationMissing
        {
            get { return "Die Angaben zur Teilnahme fehlen."; }
        }

        internal static string TeilnahmeAufsichtsratssitzung_AnswerMissing
        {
            get { return "Bitte beantworten Sie alle Fragen."; }
        }

        internal static string X_EnterReasonOfMateriality
        {
            get { return "Bitte begründen Sie die Wesentlichkeit."; }
        }

        internal static string X_SelectReasonOfMateriality
        {
            get { return "Bitte wählen Sie eine Begründung der Wesentlichkeit aus."; }
        }

        internal static string X_EnterWithdrawalReason
        {
            get { return "Bitte geben Sie den Grund für den Verzicht an."; }
        }

        internal static string WpBasicPage_AttachmentWindowPageDescription
        {
            get { return "Anlagen zu dieser Seite"; }
        }

        internal static string WpBasicPage_AttachmentWindowQuestionDescription
        {
            get { return "Anlagen zu dieser Frage"; }
        }

        internal static string Page21Heading
        {
            get { return "Einschätzung von Unregelmäßigkeiten"; }
        }

        internal static string Page65Heading
        {
            get { return "Einschätzung von Unregelmäßigkeiten im Rahmen der Prüfung"; }
        }

        internal static string Page21Allgemein
        {
            get { return "Schätzen Sie ein, ob Risiken aus Unregelmäßigkeiten bestehen."; }
        }

        internal static string Page65Allgemein
        {
            get { return "Schätzen Sie ein, ob Risiken wesentlicher falscher Angaben aufgrund von Unregelmäßigkeiten bestehen."; }
        }

        internal static string Page21AnswerRisiko
        {
            get { return "Risiko vorhanden"; }
        }

        internal static string Page21AnswerKeinRiskiko
        {
            get { return "Kein Risiko vorhanden"; }
        }

        internal static string Page65AnswerRisiko
        {
            get { return "Risiko wesentlicher falscher Angaben vorhanden"; }
        }

        internal static string Page65AnswerKeinRiskiko
        {
            get { return "Kein Risiko wesentlicher falscher Angaben vorhanden"; }
        }

        internal static string ShowZuordnungVonPlankostenarten
        {
            get { return "Bitte prüfen Sie die Zuordnung der Plankostenarten."; }
        }

        internal static string NotAllQuestionsAnswered
        {
            get { return "Es sind noch nicht alle Fragen beantwortet."; }
        }

        internal static string Page2Risiken
        {
            get { return "Risiken"; }
        }

        internal static string InformationPage21
        {
            get { return "Hinweise zur Einschätzung von Unregelmäßigkeiten."; }
        }

        internal static string InformationPage65
        {
            get { return "Hinweise zur Einschätzung von Unregelmäßigkeiten im Rahmen der Prüfung."; }
        }

        internal static string Informationen
        {
            get { return "Informationen"; }
        }

        internal static string STR_AttachmentWindowPageDescriptionText15
        {
            get { return "Anlagen zur Umbuchungsliste"; }
        }

        internal static string STR_AttachmentWindowQuestionDescriptionText2
        {
            get { return "Anlagen zu dieser Umbuchung"; }
        }

        internal static string STR_MessageToUser_ErrorAccountErrorText1
        {
            get { return "Für diesen Jahresabschluss sind keine Konten zugeordnet."; }
        }

        internal static string STR_MessageToUser_ErrorText
        {
            get { return "Fehler"; }
        }

        internal static string STR_AppliesTo5
        {
            get { return "Umbuchung Nr. "; }
        }

        internal static string STR_PageText_EndUmbuchungslistePage15
        {
            get { return "Folgende Umbuchungen sind nicht vollständig:\r\n"; }
        }

        internal static string STR_PageText_SetupPage52
        {
            get { return "\r\nSoll und Haben stimmen nicht überein."; }
        }

        internal static string STR_PageText_EndUmbuchungslistePage5
        {
            get { return "\r\nZu einer Anlage fehlt die Umbuchung."; }
        }

        internal static string STR_PageText_EndUmbuchungslistePage
        {
            get { return "Die Umbuchungsliste ist nicht vollständig."; }
        }

        internal static string STR_MessageToUser65
        {
            get { return "Zu mindestens einer Umbuchung fehlt die Anlage."; }
        }

        internal static string STR_ContinueAnywaysActionCaption
        {
            get { return "Umbuchungsliste"; }
        }

        internal static string STR_LogErrorText48
        {
            get { return "Die Umbuchung konnte nicht gespeichert werden."; }
        }

        internal static string STR_LogErrorText49
        {
            get { return "Die Kontenzuordnung konnte nicht gespeichert werden."; }
        }

        internal static string STR_LogErrorText50
        {
            get { return "Die Kontenzuordnung konnte nicht gelöscht werden."; }
        }

        internal static string CouldNotOpenPageBecauseOfColor
        {
            get { return "Die Seite kann wegen ihres Bearbeitungsstands nicht geöffnet werden."; }
        }

        internal static string ValidationCaptionTitle
        {
            get { return "Prüfung der Eingaben"; }
        }

        internal static string MandatoryText_Anhang_17
        {
            get { return "Bitte machen Sie die Angabe zu Punkt 17 des Anhangs."; }
        }

        internal static string MandatoryText_Anhang_18
        {
            get { return "Bitte machen Sie die Angabe zu Punkt 18 des Anhangs."; }
        }

        internal static string MandatoryText_Anhang_21
        {
            get { return "Bitte machen Sie die Angabe zu Punkt 21 des Anhangs."; }
        }

        internal static string Folgeblatt_Anhang_27
        {
            get { return "Folgeblatt_Anhang_27"; }
        }

        internal static string wBORLEmpty_AKS_001
        {
            get { return "AKS_001"; }
        }

        internal static string wBORLEmpty_AKS_002
        {
            get { return "AKS_002"; }
        }

        internal static string wBORLEmpty_AKS_003
        {
            get { return "AKS_003"; }
        }

        internal static string wBORLEmpty_AKS_004
        {
            get { return "AKS_004"; }
        }

        internal static string wBORLEmpty_AKS_005
        {
            get { return "AKS_005"; }
        }

        internal static string wBORLEmpty_AKS_006
        {
            get { return "AKS_006"; }
        }

        internal static string wARNINGPlease_fill_out_the_table_
        {
            get { return "Bitte füllen Sie die Tabelle aus."; }
        }

        internal static string wARNINGInformation
        {
            get { return "Information"; }
        }

        internal static string AIGE23_0110_E
        {
            get { return "Geprüfte Teilbereiche: Seite wird geöffnet."; }
        }

        internal static string AIGE23_0111_X
        {
            get { return "Geprüfte Teilbereiche: Seite wurde geöffnet."; }
        }

        internal static string AIGE23_0086_E
        {
            get { return "Geprüfte Teilbereiche: Seite wird gespeichert."; }
        }

        internal static string AIGE23_0090_X
        {
            get { return "Geprüfte Teilbereiche: Seite wurde gespeichert."; }
        }

        internal static string NotationMussAngegebenWerden
        {
            get { return "Die Bezeichnung muss angegeben werden."; }
        }

        internal static string BereichAlsKeineRelevanzEingestuft
        {
            get { return "Der Bereich wurde als nicht relevant eingestuft."; }
        }

        internal static string ChoosePrefillOrTakeOver
        {
            get { return "Bitte wählen Sie Vorbelegung oder Übernahme."; }
        }

        internal static string IsNoTeilbereich
        {
            get { return "Bitte geben Sie an, ob ein Teilbereich vorliegt."; }
        }

        internal static string ERLAEUTERUNGSFORMULAR_REPORT_FILENAME
        {
            get { return "Erlaeuterungsteil"; }
        }

        internal static string ERLAEUTERUNGSTEIL_REPORT_NAME
        {
            get { return "Erläuterungsteil"; }
        }

        internal static string OFFICIAL_USE_ONLY
        {
            get { return "Nur für den Dienstgebrauch"; }
        }

        internal static string ERLAEUTERUNGSTEIL_UNIT_TEXT
        {
            get { return "EUR"; }
        }

        internal static string ERLAEUTERUNGSTEIL_NUMBER_FORMAT
        {
            get { return "#,##0.00"; }
        }

        internal static string ERLAEUTERUNGSTEIL_SPECIAL_WORKSHEET_NAME
        {
            get { return "Rumpfgeschäftsjahr"; }
        }

        internal static string ERLAEUTERUNGSTEIL_DATE_FORMAT
        {
            get { return "dd.MM.yyyy"; }
        }

        internal static string ERLAEUTERUNGSTEIL_DATE_HEADER_SUFFIX
        {
            get { return "\r\nEUR"; }
        }

        internal static string ERLAEUTERUNGSTEIL_COMPARISON_HEADER
        {
            get { return "Vorjahr\r\nEUR"; }
        }
    }
}
