namespace GarlaLio.Documents;

public partial class WpBasicPage
{
    /// <summary>
    /// The stored data of a document version this page prints (WpPrinter.PrintDocumentVersion).
    /// </summary>
    public string PageData { get; private set; }

    /// <summary>
    /// The sources of the page's stored version; nothing stores them.
    /// </summary>
    public object Sources { get; set; }

    public void SetPageData(string pageData)
    {
        PageData = pageData;
    }
}
