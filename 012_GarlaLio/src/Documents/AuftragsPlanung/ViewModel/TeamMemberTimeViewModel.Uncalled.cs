using System;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    public partial class TeamMemberTimeViewModel
    {
        /// <summary>
        /// Raises <see cref="PropertyChanged"/> event to notify, that the <see cref="IsRelevant"/> property changed.
        /// </summary>
        public void NotifyIsRelevantChanged()
        {
            RaisePropertyChanged($"DataLoc_006438");

            if (!IsRelevant)
            {
                // Goes through the setter, so EstimatedHoursChanged fires with the old value
                // unless the hours are already exactly zero. The relevance notification is raised
                // before this reset.
                EstimatedHours = 0.0d;
            }
        }
                
        /// <summary>
        /// Gibt an, ob <see cref="TimeManagementItem"/> nicht den Defaultwert hat. Wenn TimeTolerance nicht überschritten wird, gibt false zurück
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if(_item.ItemType == TimeManagementItemType.UserSupportRequest) 
                {
                    // Support requests count as changed only through their estimate; magnitudes
                    // within TimeTolerance are treated as the default, so rounding noise does not
                    // mark the entry dirty.
                    return System.Math.Abs(_item.EstimatedHours) > WpSoftDatabase.TimeTolerance;
                }
                // Every other type is dirty once its type is not the enum's zero value, whatever
                // its hours.
                return (int)_item.ItemType != 0;
            }
        }

        /// <summary>
        /// Gibt an, ob Eintrag relevant für das Netzplangenerierung ist
        /// </summary>
        public bool IsRelevant
        {
            get
            {                
                // Depends only on document flags, so every entry of one document gets the same
                // answer.
                if (_document.IsCostCenterOnly)
                {
                    return _document.IncludeNonBillableTasks;
                }
                return _document.IncludeNetworkPlanRelevantTasks;
            }
        }



    }
}
