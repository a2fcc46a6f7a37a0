namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Texts of the input helpers (read as DemoLanguage.X).
    /// </summary>
    internal static class DemoLanguage
    {
        public const string cNumericalValueInvalid = "Bitte geben Sie einen gültigen Zahlenwert ein.";
        public const string cInputError = "Eingabefehler";
    }
}
