using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Commands;
using GarlaLio.Extensions;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{

    public partial class CategoryViewModel:WpDocTreeItem
    {
        //
        // private
        //
        private AuftragsPlanungRepository _uok;
        private IList<TeamMemberTimeViewModel> _teamMemberTimes;

        private DelegateCommand _deleteCommand;
        private ICommand _addCategory;


        //
        // .ctor
        //
        public CategoryViewModel(WpTree tree, CategoryViewModel parent, WpDocument root)
            : base(tree, parent, root)
        {

        }

        //
        // private methods
        //

        //
        // public methods
        //
        public bool CanResetName
        {
            get { return this.IsUserDefined?true:false; }
        }

        public IList<TeamMemberTimeViewModel> TeamMemberTimes
        {
            get
            {
                return _teamMemberTimes;
            }
        }

        public bool HasTeamMemberTimes
        {
            get
            {
                if (_teamMemberTimes != null)
                {
                    // False when the list has never been set as well as when it is empty.
                    return _teamMemberTimes.Count > 0;
                }
                return false;
            }
        }

        // The planning tab hands its repository to each category.
        public void SetRepository(AuftragsPlanungRepository repository)
        {
            _uok = repository;
        }

        // Nothing sets these yet: no category counts as holding documents, as marked for the
        // user's settings, or as finished.
        public bool HasDocuments { get; set; }

        public bool IsForyourSettings { get; set; }

        public bool IsFinished { get; set; }

        // Called by the planning tab after loading and saving; nothing in the build shows a help
        // text of a category, so there is nothing to update.
        public void UpdateCategoryHelpText()
        {
        }
    }
}
