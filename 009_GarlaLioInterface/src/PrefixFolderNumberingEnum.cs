namespace GarlaLio.Interface
{
    /// <summary>
    /// How a document's folder number is prefixed. The migrations write the value into the Mapping
    /// column of the davon documents, where 7 is the davon mapping (MappingSchema.DavonVermerke).
    /// </summary>
    public enum PrefixFolderNumberingEnum
    {
        AspartStyleWithParentIndex = 7
    }
}
