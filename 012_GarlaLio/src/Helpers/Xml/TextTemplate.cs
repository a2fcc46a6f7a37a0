/*
 * Plain holder pairing a template's name with its content text, as filled by TemplateReader.
 */
namespace GarlaLio.Helpers.Xml
{
    public partial class TextTemplate
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
