namespace GarlaLio.Accounting.Properties
{
    /// <summary>
    /// Texts that the accounting pages read as Properties.Resources.
    /// </summary>
    internal static class Resources
    {
        internal static string Argument_Cannot_Be_Null
        {
            get { return "Das Argument darf nicht null sein."; }
        }

        internal static string Argument_Collection_Cannot_Be_Empty
        {
            get { return "Die Auflistung darf nicht leer sein."; }
        }

        internal static string Excel_Value_ColumnIndex
        {
            get { return "Wert{0}"; }
        }

        internal static string ShareLocation
        {
            get { return "Sitz"; }
        }

        internal static string Shareholder
        {
            get { return "Gesellschafter "; }
        }

        internal static string BilanzAktiva
        {
            get { return "Aktiva"; }
        }

        internal static string BilanzPassiva
        {
            get { return "Passiva"; }
        }

        internal static string NichtZugewiesen
        {
            get { return "Nicht zugewiesen"; }
        }

        internal static string Davon
        {
            get { return "davon"; }
        }

        internal static string CurrencyStringCabinet
        {
            get { return "#,##0"; }
        }

        internal static string CurrencyStringMetropolitan
        {
            get { return "EUR"; }
        }

        internal static string CurrencyStringRegional
        {
            get { return "#,##0.00"; }
        }

        internal static string TeurCurrencyStringCabinet
        {
            get { return "T€"; }
        }

        internal static string TeurCurrencyStringMetropolitan
        {
            get { return "TEUR"; }
        }

        internal static string TeurCurrencyStringRegional
        {
            get { return "TEUR"; }
        }

        internal static string PruefungsbericheVorschau
        {
            get { return "Prüfungsbericht Vorschau"; }
        }

        internal static string PruefungsberichteDruckvorlage
        {
            get { return "Prüfungsbericht Druckvorlage"; }
        }

        internal static string Pruefungsbericht2HGBAnsichtsFassung
        {
            get { return "Prüfungsbericht HGB Ansichtsfassung 2"; }
        }

        internal static string Pruefungsbericht3HGBAnsichtsFassung
        {
            get { return "Prüfungsbericht HGB Ansichtsfassung 3"; }
        }

        internal static string ModuleConst
        {
            get { return "Module werden aufgebaut"; }
        }

        internal static string StartingToInitializeModule
        {
            get { return "Initialisierung des Moduls {0} beginnt"; }
        }

        internal static string ModuleDeckblattWasInitialized
        {
            get { return "Modul {0} wurde initialisiert"; }
        }

        internal static string Vorschau
        {
            get { return "Vorschau"; }
        }
    }
}
