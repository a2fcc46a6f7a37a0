using System.Xml.Serialization;

namespace GarlaLio.Konzern.Models
{
    public partial class Subsidiary
    {
        /// <summary>
        /// Plain flag: a component that gets no tab of its own on the component materiality page
        /// (TeilbereichsWesentlichkeitenMainPage); nothing in the program sets it, so it is not stored.
        /// </summary>
        [XmlIgnore]
        public bool IsDeactivated { get; set; }
    }
}
