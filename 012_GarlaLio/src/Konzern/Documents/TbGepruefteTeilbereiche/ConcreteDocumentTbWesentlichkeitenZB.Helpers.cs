namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// The value a materiality entry cannot take as a number: the lowest double, so every parsed
    /// amount is accepted and only a failed read yields it.
    /// </summary>
    internal static class ErrorLibrary
    {
        public const double NotSupportedAsDouble = double.MinValue;
    }

    /// <summary>
    /// The program never runs its pages under a unit-test sniffer, so the refresh buttons are
    /// always shown.
    /// </summary>
    internal static class LogonSettingsRepository
    {
        public static bool IsUnitTestSniff() => false;
    }
}
