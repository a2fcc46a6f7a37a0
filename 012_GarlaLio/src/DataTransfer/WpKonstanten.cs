namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Keys and texts the value copy of the data transfer (DataTransferManager.CopyDocumentValue) compares and
    /// writes. No other code names them, so each key is its own name.
    /// </summary>
    public static class WpKonstanten
    {
        public const string HINWEIS = "Hinweis";

        public static class PersistenceIds
        {
            public const string EXCEL = nameof(EXCEL);
            public const string PATH = nameof(PATH);
            public const string CATALOGS = nameof(CATALOGS);
        }

        public static class ContextIds
        {
            public const string TREIBER_SAMMLUNG_LIST = nameof(TREIBER_SAMMLUNG_LIST);
        }

        public static class InvalidReasons
        {
            public const string TREIBERSYSTEM_GEAENDERT = nameof(TREIBERSYSTEM_GEAENDERT);
        }

        public static class TracingTreiberViewModels
        {
            public const string TREIBER_OHNE_AUSWAHL = nameof(TREIBER_OHNE_AUSWAHL);
        }
    }
}
