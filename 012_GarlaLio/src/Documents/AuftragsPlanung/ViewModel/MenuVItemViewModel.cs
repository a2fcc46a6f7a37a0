using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;
using System;
using System.Collections.Generic;


namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    public partial class MenuVItemViewModel : WpDocTreeItem
    {

        #region FieldMembers
        private AuftragsPlanungRepository _repository;

        /// <summary>The order-planning repository the item saves through (the checklist tab sets it after loading the tree).</summary>
        public AuftragsPlanungRepository Repository { get => _repository; set => _repository = value; }

        private AuditStrategyItem _audit;

        private bool _canBeFinished;

        private bool? _ZusatzHinweise1EnteredLoaded;

        private bool _ZusatzHinweise1EnteredEndable;

        private bool? _ZusatzHinweise2EnteredLoaded;

        private bool _ZusatzHinweise2EnteredEndable;

        #endregion
        
        #region Constructors

        public MenuVItemViewModel(WpTree tree, MenuVCategoryViewModel parent, WpDocument document) : base(tree, parent, document)
        {
            // This is captured once at construction, and CanBeFinished returns this snapshot
            // rather than re-reading the document.
            _canBeFinished = IstVorabeinschaetzungSet;

        }
        #endregion




        #region Properties


        public bool CanBeFinished { get   {  return _canBeFinished;}  }

        /// <summary>Whether the item's preliminary assessment is set; nothing sets it (default false).</summary>
        private bool IstVorabeinschaetzungSet { get; set; }

        // The item's checklist answer as the checklist tab checks it; nothing sets these yet (no
        // picture, no check, no answers, no comment).
        public bool HasPicture { get; set; }

        public bool? IsChecked { get; set; }

        public List<string> SelectedAnswers { get; set; }

        public string AnswerComment { get; set; }


        #endregion            
    }
}
