namespace GarlaLio.Helpers.Xml
{
    /// <summary>
    /// A named piece of template markup produced by TemplateReader.Read.
    /// </summary>
    public class TextTemplate
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
