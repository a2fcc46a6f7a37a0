namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// None is first and so is the default value of this enum.
    /// </summary>
    public enum VirtualMappingType 
    {
        None,
        AnlageVermoegen,
        UmlaufVermoegen,
        BeforeAnlageUmlaufVermoegenBlock,
        AfterAnlageUmlaufVermoegenBlock,
        BetweenAnlageUmlaufVermoegen,
        // Stand-in for the statement engine: the header rows BilanzViewModel asks for; no stored mapping has this value.
        Header

    }
}
