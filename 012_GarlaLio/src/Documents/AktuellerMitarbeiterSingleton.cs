namespace GarlaLio.Documents
{
    /// <summary>
    /// The staff member working in the program. IsInitial (an initial, not yet set-up member) is a flag
    /// nothing in this build sets.
    /// </summary>
    public sealed class AktuellerMitarbeiterSingleton
    {
        public static AktuellerMitarbeiterSingleton Instance { get; } = new AktuellerMitarbeiterSingleton();

        public bool IsInitial { get; set; }
    }
}
