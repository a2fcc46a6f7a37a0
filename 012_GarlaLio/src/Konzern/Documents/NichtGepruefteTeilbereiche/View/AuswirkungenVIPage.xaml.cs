 using System.Windows.Controls;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.View
{
    public partial class AuswirkungenVIPage : BaseAuswirkungenPage
    {

		#region Fields

        /// <summary>
        /// Null until LoadPage runs; IsPageDirty and SavePage read it without a check, so both
        /// require LoadPage to have been called first.
        /// </summary>
        private AuswirkungenViewModel<AuswirkungenVIItemViewModel> viewModel;

		#endregion
		#region Constructors

        public AuswirkungenVIPage()
        {
            InitializeComponent();
            InitializeScrollArea("scrollViewer");
        }
		
		#endregion
        #region Public Properties

        public override bool IsPageDirty
        {
            get
            {
                return viewModel.IsDirty;
            }
        }
		
		#endregion

        #region Public Methods

        public override void LoadPage()
        {
            InitializePage();
            // A fresh view model on every load drops any unsaved edits from the previous one;
            // the documents are reloaded first so the trees follow the stored state.
            viewModel = new AuswirkungenViewModel<AuswirkungenVIItemViewModel>(WpDocument.ContextId, WpDocument, _currentDocuments);
            viewModel.LoadTrees();
            // DataContext is set only after LoadTrees so bindings see loaded data, not an empty
            // model.
            this.DataContext = viewModel;
        }

        public override void SavePage()
        {
            viewModel.SavePage();
            base.SavePage();
        }

        #endregion
    }
}
