/*
 * Keeps a running total of one team member's estimated hours from the time entries passed to
 * AddTime and RemoveTime, and derives the member's cost as hours times hour rate. Each added
 * entry's EstimatedHoursChanged event feeds deltas into the total, and every change to hours or
 * rate notifies TotalCostChanged listeners and bindings.
 */
using System;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    public class TeamMemberViewModel : ViewModelBase
    {
        public delegate void TotalCostChangedHandler(object sender);
        public event TotalCostChangedHandler TotalCostChanged;

        protected void RaiseTotalCostChanged()
        {
            if (TotalCostChanged != null)
                TotalCostChanged(this);

            // Cost is computed rather than stored, so its change notice must be raised here.
            RaisePropertyChanged("TotalTeamMemberCosts");
        }

        public TeamMemberViewModel(PruefungsTeamMitglied teamMember, WpDocumentValue hourRate)
        {
            Member = teamMember;
            _hourRate = hourRate;
            // An empty stored rate counts as 0.
            _hourRateValue = string.IsNullOrEmpty(hourRate.ControlValue) ? 0 : Convert.ToDouble(hourRate.ControlValue);
            TotalTeamMemberHours = 0;
        }        

        private void HoursChanged(object sender, double oldValue, double value)
        {
            // Applies only the difference; for example, an entry going from 3 to 5 hours adds 2.
            TotalTeamMemberHours = TotalTeamMemberHours + (value - oldValue);
            RaisePropertyChanged("TotalTeamMemberHours");
            RaiseTotalCostChanged();
        }

        public void RemoveTime(TeamMemberTimeViewModel time)
        {
            // Unsubscribing stops later edits of the removed entry from changing the total.
            time.EstimatedHoursChanged -= HoursChanged;
            TotalTeamMemberHours = TotalTeamMemberHours - time.EstimatedHours;
            RaiseTotalCostChanged();
        }

        public void AddTime(TeamMemberTimeViewModel time)
        {
            time.EstimatedHoursChanged += HoursChanged;
            TotalTeamMemberHours = TotalTeamMemberHours + time.EstimatedHours;
            RaiseTotalCostChanged();
        }

        public PruefungsTeamMitglied Member { get; protected set; }        
        public double TotalTeamMemberHours { get; protected set; }
        public double TotalTeamMemberCosts { get { return TotalTeamMemberHours * HourRate; } }

        public double HourRate { get { return _hourRateValue; } set {
                if(_hourRateValue != value)
                {
                    _hourRateValue = value;
                    // Writes the new rate back to the document value.
                    _hourRate.ControlValue = value.ToString();
                    RaisePropertyChanged("HourRate");
                    RaiseTotalCostChanged();
                }
            }
        }        

        private WpDocumentValue _hourRate;
        private double _hourRateValue;
    }
}
