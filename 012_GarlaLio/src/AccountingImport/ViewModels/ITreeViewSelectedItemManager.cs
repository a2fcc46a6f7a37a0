/*
 * Exposes a readable and writable currently selected item of a tree view.
 */
namespace GarlaLio.AccountingImport.ViewModels
{
    public interface ITreeViewSelectedItemManager
    {
        object TreeViewSelectedItem
        {
            get;
            set;
        }
    }
}
