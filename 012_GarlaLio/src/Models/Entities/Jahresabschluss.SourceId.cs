using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss
    {
        /// <summary>
        /// The year-end this one was taken from (read by the company page); no column holds it and
        /// nothing sets it.
        /// </summary>
        [NotColumn] public Guid? SourceId { get; set; }
    }
}
