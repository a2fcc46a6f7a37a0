/*
 * Holds a search title and a single list of Position entities for a view; the title is only set
 * within this class, and the list instance is never replaced.
 */
using System.Collections.ObjectModel;

using System.Windows;
using GarlaLio.Models.Entities;
using GarlaLio.Documents.Reports.Positionssuche;

namespace Holders
{
    class PositionSearchViewModel : GarlaLio.MVVM.ViewModel.ViewModelBase
    {
        #region Properties

        private string _fullTitle;
        public string FullTitle
        {
            get { return _fullTitle; }
            private set
            {
                _fullTitle = value;
            }
        }

        /// <summary>
        /// Created once and readonly, so bound views follow additions and removals through the
        /// collection's own change events rather than through a new reference.
        /// </summary>
        private readonly ObservableCollection<Position> _positions = new ObservableCollection<Position>();
        public ObservableCollection<Position> Positions
        {
            get { return _positions; }
        }
        #endregion
    }
}
