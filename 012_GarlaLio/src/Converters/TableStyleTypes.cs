namespace GarlaLio.Converters
{
    /// <summary>
    /// Table styles a table carries (WpProperties.TableStyle) for export; TableGrid is the default.
    /// </summary>
    public enum TableStyleTypes
    {
        TableGrid,
        HeaderRow,
        DefaultStyle,
        noshade,
        shade2,
        shadeBeforeLast,
        shade24,
        shade36
    }
}
