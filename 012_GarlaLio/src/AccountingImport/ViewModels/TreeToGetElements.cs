/*
 * Categories of tree elements; BilanzAktiv is 0 and each following member counts up by one.
 */
namespace GarlaLio.AccountingImport.ViewModels
{
    public enum TreeToGetElements
    {
        BilanzAktiv = 0,
        BilanzPassiv,
        GuV,
        Debitor,
        Kreditor,
        NotAssigned,
        VirtualSum,
        DavonVermerke
    }
}
