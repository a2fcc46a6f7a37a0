namespace GarlaLio.Models.Entities
{
    public partial class WpDocumentValue
    {
        /// <summary>
        /// Validity mark and reason the data transfer sets on a copied value (DataTransferManager.CopyDocumentValue);
        /// no column holds them.
        /// </summary>
        [LinqToDB.Mapping.NotColumn] public bool IsValid { get; set; }

        [LinqToDB.Mapping.NotColumn] public string InvalidReason { get; set; }
    }
}
