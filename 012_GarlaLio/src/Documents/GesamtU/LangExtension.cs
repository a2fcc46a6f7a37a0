using System;
using System.Windows.Markup;

namespace WpCore.Language
{
    /// <summary>
    /// XAML text of a page read by its number from the encoded text table ({res:LangExtension 185462}).
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class LangExtension : MarkupExtension
    {
        public LangExtension(int id)
        {
            Id = id;
        }

        public int Id { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            throw new NotSupportedException("The encoded table is not part of this build.");
        }
    }
}
