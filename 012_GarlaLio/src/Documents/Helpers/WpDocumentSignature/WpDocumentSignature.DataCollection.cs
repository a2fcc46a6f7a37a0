namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    public partial class WpDocumentSignature
    {
        /// <summary>The data the page hands the signature box (the general-questions page after a margin change).</summary>
        public object DataCollection { get; private set; }

        public void SetDataCollection(object data)
        {
            DataCollection = data;
        }
    }
}
