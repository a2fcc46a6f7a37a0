using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDocument
    {
        /// <summary>
        /// The root element name of the document's form (e.g. "vertmphvbb.WPVM") that
        /// VorabdurchfuehrungMPHPage looks for among the loaded documents of the year; no column
        /// holds it and nothing sets it.
        /// </summary>
        [NotColumn] public string RootElementName { get; set; }
    }
}
