/*
 * Free-question field for a GesamtU page that works a name suffix into the format strings before
 * the base class formats them. The constructor stores the parent page and suffix and registers a
 * logical-tree type only for KontrollenImITBereichPage parents.
 */
using System.Windows.Controls;
using System.Windows;
using System;
using GarlaLio.Documents.GesamtU;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Documents.Helpers;
/// <summary>
/// Interaktionslogik für GesamtUFreifragenJaNein.xaml
/// </summary>
public partial class GesamtUFreifragenJaNein : FreifelderBasic
{
    private GesamtU.WpGesamtUBasicPage parent;
    private string namensZusatz = "";
    public GesamtUFreifragenJaNein(GesamtU.WpGesamtUBasicPage parent, string namensZusatz = "")
    {
        this.parent = parent;
        if (parent is KontrollenImITBereichPage)
            this.SetInLogicalTree(typeof(GesamtUJaNein));

        this.namensZusatz = namensZusatz;
        InitializeComponent();
    }
    protected override string Format(string variableName, string format, params object[] values)
    {
        // With no values, the format string goes to the base unchanged.
        if (values.Length > 0)
        {
            // For the field's own variable the suffix is put in front, so a suffix "2" turns
            // format "X" into "2X".
            if (variableName == names.UFreifrageJaNein)
            {
                format = namensZusatz + format;
            }
            else
            {
                // Other formats must contain names.UFreifrageJaNein; otherwise IndexOf gives -1
                // and Insert throws.
                format = format.Insert(format.IndexOf(names.UFreifrageJaNein), namensZusatz);
            }
        }

        var result = base.Format(variableName, format, values);
        
        return result;
    }
}
