namespace GarlaLio.Models.Entities
{
    using LinqToDB.Mapping;

    public partial class WpFormalfeld
    {
        /// <summary>
        /// The value chosen in the form field (the general-questions page asks it of the size-class
        /// document's field before it opens); no column holds it, so it reads null.
        /// </summary>
        [NotColumn]
        public System.Guid? ValueId { get; set; }
    }
}
