namespace GarlaLio.Documents
{
    /// <summary>
    /// Open-task texts a page hands to its signature control.
    /// </summary>
    public static class Messages
    {
        public static string Signatures_AngabenFehlen => "Es fehlen noch Angaben.";
    }
}
