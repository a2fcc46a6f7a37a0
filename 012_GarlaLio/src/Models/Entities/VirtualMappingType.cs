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
        BetweenAnlageUmlaufVermoegen

    }
}
