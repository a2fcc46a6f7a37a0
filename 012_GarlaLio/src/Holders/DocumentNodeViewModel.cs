/*
 * Tree-node view models that hold a WpDocument, a title and a HasChildren flag; the folder and
 * leaf subclasses add no members, so only their type tells them apart.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace Holders
{
    internal class DocumentNodeViewModel : ViewModelBase
    {
        public WpDocument WpDocument { get; set; }

        public string Title { get; set; }

        public bool HasChildren { get; set; }
    }

    internal class FolderNodeViewModel : DocumentNodeViewModel
    {
    }

    internal class LeafNodeViewModel : DocumentNodeViewModel
    {
    }
}
