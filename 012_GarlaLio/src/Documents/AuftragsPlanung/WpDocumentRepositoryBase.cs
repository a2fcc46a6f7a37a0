namespace GarlaLio.MVVM
{
    /// <summary>
    /// Base of the document repositories (AuftragsPlanungRepository, the Umbuchungsliste pages' repository);
    /// it holds no member the built code calls yet. Partial, so other pages can add the members they call.
    /// </summary>
    public partial class WpDocumentRepositoryBase
    {
    }
}
