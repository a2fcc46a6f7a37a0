using System;
using System.Windows.Markup;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente
{
    /// <summary>
    /// XAML text read by its key from a named text dictionary ({r:Loc Key=..., Dict=...}). The
    /// dictionaries are not part of this build, so every read fails.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class LocExtension : MarkupExtension
    {
        public string Key { get; set; }

        public string Dict { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            throw new NotSupportedException("The text dictionary " + Dict + " is not part of this build.");
        }
    }
}
