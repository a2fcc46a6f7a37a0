using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows.DeleteMandantJap.ViewModel
{
    /// <summary>
    /// Rows of the deletion list: a row wraps a client, a year-end or another entity (an activity
    /// type row). Each To... returns the wrapped entity of that kind, else null; with required set
    /// a row of another kind throws.
    /// </summary>
    internal static class CheckableEntityExtensions
    {
        public static CheckableEntity ToCheckableEntity(this GarlaLio.DataAccess.DataModels.Utils.Entity entity, string labelColumn)
        {
            return new CheckableEntity(entity, labelColumn);
        }

        public static Mandant ToMandant(this CheckableEntity item, bool required)
        {
            return As<Mandant>(item, required);
        }

        public static Jahresabschluss ToJahresabschluss(this CheckableEntity item, bool required)
        {
            return As<Jahresabschluss>(item, required);
        }

        /// <summary>The wrapped entity when it is neither a client nor a year-end.</summary>
        public static object ToTAC(this CheckableEntity item, bool required)
        {
            var entity = item.Entity;
            if (entity is Mandant || entity is Jahresabschluss)
            {
                if (required) throw new InvalidCastException("Der Eintrag ist keine Tätigkeitsart.");
                return null;
            }
            return entity;
        }

        private static T As<T>(CheckableEntity item, bool required) where T : class
        {
            var entity = item.Entity as T;
            if (entity == null && required)
                throw new InvalidCastException($"Der Eintrag ist kein {typeof(T).Name}.");
            return entity;
        }
    }
}
