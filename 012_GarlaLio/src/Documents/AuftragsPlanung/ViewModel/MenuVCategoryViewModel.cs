using System.Linq;
using GarlaLio.Documents.AuftragsPlanung;
using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    public class MenuVCategoryViewModel : WpDocTreeItem
    {
        private AuftragsPlanungRepository _repository;

        public MenuVCategoryViewModel(WpTree tree, MenuVCategoryViewModel parent, WpDocument root) : base(tree, parent, root)
        {
        }

        /// <summary>
        /// Initializes the ViewModel with a repository instance.
        /// </summary>
        /// <param name="repository">The repository instance to be used.</param>
        public void Init(AuftragsPlanungRepository repository)
        {
            // Overwrites any repository set earlier.
            _repository = repository;
        }

        /// <summary>
        /// Gets a value indicating whether this category can be finished.
        /// Checks if all direct children (categories or items) can be finished.
        /// </summary>
        public bool CanBeFinished
        {
            get
            {
                // Items.All returns true for an empty collection, so a category with no children
                // counts as finishable. A child that is neither a category nor a menu item makes
                // the whole result false. Nested categories recurse, so depth follows the tree.
                return Children.All(i => ((i as MenuVCategoryViewModel) != null && ((MenuVCategoryViewModel)i).CanBeFinished)
                                      || ((i as MenuVItemViewModel) != null && ((MenuVItemViewModel)i).CanBeFinished));
            }
        }
    }
}
