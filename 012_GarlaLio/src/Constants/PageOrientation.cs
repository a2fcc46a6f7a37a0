namespace GarlaLio.Documents
{
    /// <summary>
    /// The orientation a page is printed in. PORTRAIT and LANDSCAPE are the spellings the print
    /// settings use for the same two values.
    /// </summary>
    public enum PageOrientation
    {
        Undefined,
        Portrait,
        Landscape,
        Landscape_Vertical_Horizontal,
        PORTRAIT = Portrait,
        LANDSCAPE = Landscape,
    }
}
