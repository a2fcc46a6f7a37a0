namespace GarlaLio.Properties
{
    /// <summary>
    /// Texts and setting keys of the company page and the asset and income views.
    /// </summary>
    internal static class Strings
    {
        internal static string FirmaPage_Title
        {
            get { return "Firma"; }
        }

        internal static string FirmaPage_AlternativeTitle
        {
            get { return "Unternehmen"; }
        }

        internal static string WpSetting_Key_FirmaPage_ShowVorjahresstichtag
        {
            get { return "FirmaPage_ShowVorjahresstichtag"; }
        }

        internal static string WpSetting_Key_FirmaPage_HasOwnJahresabschlussInitialized
        {
            get { return "FirmaPage_HasOwnJahresabschlussInitialized"; }
        }

        internal static string WpSetting_Key_FirmaPage_HasOwnJahresabschluss
        {
            get { return "FirmaPage_HasOwnJahresabschluss"; }
        }

        internal static string InfoMessage_PageNotCompleted_FirmenbezeichnungIsRequired
        {
            get { return "Bitte geben Sie die Firmenbezeichnung ein."; }
        }

        internal static string InfoMessage_PageNotCompleted_CityIsRequired
        {
            get { return "Bitte geben Sie den Ort ein."; }
        }

        internal static string InfoMessage_PageNotCompleted_StreetIsRequired
        {
            get { return "Bitte geben Sie die Straße ein."; }
        }

        internal static string InfoMessage_PageNotCompleted_PostalCodeIsRequired
        {
            get { return "Bitte geben Sie die Postleitzahl ein."; }
        }

        internal static string InfoMessage_PageNotCompleted_AuditorNameIsRequired
        {
            get { return "Bitte geben Sie den Namen des Abschlussprüfers ein."; }
        }

        internal static string InfoMessage_PageNotCompleted_Uses_Other_Firmenname_IsNotChecked
        {
            get { return "Bitte geben Sie an, ob eine andere Firmenbezeichnung verwendet wird."; }
        }

        internal static string InfoMessage_PageNotCompleted_StichtagIsNotChecked
        {
            get { return "Bitte bestätigen Sie den Abschlussstichtag."; }
        }

        internal static string InfoMessage_PageNotCompleted_VorjahrestichtagIsNotChecked
        {
            get { return "Bitte bestätigen Sie den Vorjahresstichtag."; }
        }

        internal static string InfoMessage_PageNotCompleted_VorjahrestichtagIsNotChecked_Validation
        {
            get { return "Der Vorjahresstichtag ist nicht bestätigt."; }
        }

        internal static string InfoMessage_PageNotCompleted_HasOwnJahresabschlussIsNotChecked
        {
            get { return "Bitte geben Sie an, ob ein eigener Jahresabschluss aufgestellt wird."; }
        }

        internal static string InfoMessage_Missing_MandantLabel
        {
            get { return "Bitte geben Sie die Mandantenbezeichnung ein."; }
        }

        internal static string InfoMessage_Invalid_MandantLabel
        {
            get { return "Die Mandantenbezeichnung ist ungültig."; }
        }

        internal static string InfoMessage_DateStichtagIsInvalid
        {
            get { return "Der Abschlussstichtag ist ungültig."; }
        }

        internal static string InfoMessage_DateVorjahrstichtagIsInvalid
        {
            get { return "Der Vorjahresstichtag ist ungültig."; }
        }

        internal static string InfoMessage_Invalid_DateRange_Intersected
        {
            get { return "Der Zeitraum überschneidet sich mit einem anderen Geschäftsjahr."; }
        }

        internal static string InfoMessage_MissingMandantIncome
        {
            get { return "Bitte geben Sie die Umsatzerlöse des Mandanten ein."; }
        }

        internal static string InfoMessage_DatabaseErrorFormat
        {
            get { return "Fehler beim Zugriff auf die Datenbank: {0}"; }
        }

        internal static string MessageBoxWrapper_Title_WarningCaption
        {
            get { return "Warnung"; }
        }

        internal static string MessageBoxWrapper_Title_ErrorCaption
        {
            get { return "Fehler"; }
        }

        internal static string MessageBoxWrapper_WarningMessage_StichtagIsLocked
        {
            get { return "Der Abschlussstichtag kann nicht mehr geändert werden."; }
        }

        internal static string MessageBoxWrapper_Title_StichtagIsLockedCaption
        {
            get { return "Stichtag gesperrt"; }
        }

        internal static string AccountView_Box_Header_IncomeStatement_Result_Sign
        {
            get { return "Vorzeichen Ergebnis"; }
        }

        internal static string AccountView_Box_Header_IncomeStatement_Income_Sign
        {
            get { return "Vorzeichen Einkünfte"; }
        }

        internal static string AccountView_Box_Header_IncomeStatement_ChangeInEquity_Sign
        {
            get { return "Vorzeichen Veränderung Eigenkapital"; }
        }

        internal static string AccountView_Box_Header_IncomeStatement_BalanceSheetResult_Sign
        {
            get { return "Vorzeichen Bilanzergebnis"; }
        }

        internal static string Kosten_KreditAufnahme_Hoehe_jetzigesGeschaeftsjahr
        {
            get { return "_Hoehe_GJ"; }
        }

        internal static string Kosten_KreditAufnahme_Hoehe_letztesGeschaeftsjahr
        {
            get { return "_Hoehe_VJ"; }
        }

        internal static string Kosten_KreditAufnahme_Hoehe_Buchungsegner_Berichtsjahr
        {
            get { return "_Gegner_GJ"; }
        }

        internal static string Kosten_KreditAufnahme_Hoehe_Buchungsegner_Buchungsegner
        {
            get { return "_Gegner"; }
        }
    }
}
