namespace GarlaLio.Constants
{
    /// <summary>
    /// Whether the program works on a single year-end audit or on a group audit; None until a
    /// year-end is open.
    /// </summary>
    public enum Mode
    {
        None,
        Einzel,
        Konzern
    }
}
