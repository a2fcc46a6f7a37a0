using System;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.Konzern.Models;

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
        /// Moves the subsidiary with the given id to the top of the list.
        /// </summary>
        public static void SlideAnSelectById(ObservableCollection<Subsidiary> subsidiaries, Guid id)
        {
            var subsidiary = subsidiaries.FirstOrDefault(s => s.Id == id);
            if (subsidiary != null)
                subsidiaries.Move(subsidiaries.IndexOf(subsidiary), 0);
        }
    }
}
