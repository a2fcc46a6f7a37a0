namespace GarlaLio.MVVM.Trees
{
    /// <summary>
    /// Node kinds of a tree document (WpDocument.NodeType) that WpTree sorts by: the debtor and
    /// creditor account documents.
    /// </summary>
    public enum WpTreeDocumentType
    {
        Debitor,
        Kreditor,
    }
}
