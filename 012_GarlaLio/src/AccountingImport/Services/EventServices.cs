/*
 * Handler signature and a shared static delegate field through which tree entity deletions are
 * raised.
 */
namespace GarlaLio.AccountingImport.Services
{
    public delegate void TreeViewItemViewModelEvenHandler(object sender, TreeViewItemViewModelEventsArgs e);

    public static class EventServices
    {
        public static TreeViewItemViewModelEvenHandler DeleteEntityFromTree;
    }
}
