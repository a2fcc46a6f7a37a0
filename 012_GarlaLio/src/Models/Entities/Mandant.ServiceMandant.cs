using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Mandant
    {
        /// <summary>
        /// The client chosen for the data return on the general-questions page; no column holds it.
        /// </summary>
        [NotColumn]
        public System.Guid? ServiceMandant { get; set; }
    }
}
