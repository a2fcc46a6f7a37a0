namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// The balance-sheet scheme the current annual statement requires. microBilGSchema is non-zero
    /// while the micro-entity scheme (MicroBilG) applies; it is read on each call of
    /// LegalForms.GetDocumentNameLegalFormSpecific.
    /// </summary>
    public static class RequiredBilGSchemes
    {
        public static int microBilGSchema;
    }
}
