using System.Xml.Serialization;

namespace GarlaLio.Konzern.Models
{
    public partial class Subsidiary
    {
        /// <summary>
        /// Cash-flow mark of a component (copied by TeilbereichsprueferPage; nothing reads it). The stored
        /// subsidiaries carry no such mark, so it is not serialized and stays 0.
        /// </summary>
        [XmlIgnore]
        public int HasCashflow { get; set; }
    }
}
