namespace GarlaLio.Models.Entities
{
    using LinqToDB.Mapping;

    public partial class WpFormalfeld
    {
        /// <summary>
        /// The form field is locked against changes (the order plan locks the checklist's field while
        /// the checklist is switched off); no column holds it.
        /// </summary>
        [NotColumn]
        public bool IsNotChangable { get; set; }
    }
}
