using System;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// The component auditor chosen last in a single-choice component auditor selector.
    /// </summary>
    internal static class Masterdata
    {
        public static Guid Component_AuditorSelectedID { get; set; }
    }

    internal static class Ui
    {
        /// <summary>
        /// Moves the entity with the given id to the top of the list.
        /// </summary>
        public static void SlideAnSelectById<T>(ObservableCollection<T> entities, Guid id) where T : Entity
        {
            var entity = entities.FirstOrDefault(e => e.Id == id);
            if (entity != null)
                entities.Move(entities.IndexOf(entity), 0);
        }
    }
}
