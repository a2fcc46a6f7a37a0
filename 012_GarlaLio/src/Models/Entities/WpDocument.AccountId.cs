using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDocument
    {
        /// <summary>
        /// The account a document stands for in an account tree (read by WpTreeRepository.IsDirty);
        /// no column holds it and nothing sets it, since accounts are Account rows here.
        /// </summary>
        [NotColumn] public Guid? AccountId { get; set; }
    }
}
