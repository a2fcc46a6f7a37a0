namespace GarlaLio.Models.Entities;

public partial class WpDocument
{
    /// <summary>
    /// Takes the document a stored version was made of (its id, default document, name and year-end).
    /// </summary>
    public void FromVersion(DocumentVersion documentVersion)
    {
        Id = documentVersion.WpDocumentId;
        WpDefaultDocumentId = documentVersion.WpDefaultDocumentId;
        Name = documentVersion.DocumentName;
        JahresabschlussId = documentVersion.JahresabschlussId;
    }
}
