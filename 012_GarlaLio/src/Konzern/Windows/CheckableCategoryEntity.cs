using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Windows
{
    /// <summary>
    /// A checkable entity shown under its category; the SelectorWindow groups such lists by Category.
    /// </summary>
    public class CheckableCategoryEntity : CheckableEntity
    {
        public CheckableCategoryEntity(Entity entity, string labelColumn, string category) : base(entity, labelColumn)
        {
            Category = category;
        }

        public string Category { get; }
    }
}
