namespace GarlaLio.Converters
{
    /// <summary>
    /// How an element's content is laid out when printed or exported (WpProperties.PrintFormat,
    /// default Normal): as text, table, check box, line, or left out when empty.
    /// </summary>
    public enum PrintFormat
    {
        Normal,
        Text,
        RichText,
        Label,
        Inline,
        Table,
        RowOnly,
        SimpleLine,
        CheckBox,
        CheckBoxTemplate,
        Checked,
        CheckedOnly,
        BarCode,
        Landscape,
        All,
        Not,
        IgnoreEmpty,
        HiddenIfEmpty,
        HiddenIfNoRows,
    }
}
