namespace GarlaLio.Documents
{
    /// <summary>
    /// The position cover sheet ("Positionsdeckblatt"), the last sub-page each Prueffeld main page
    /// puts on its tabs (typeof(ApDeckblattPage)); PrueffeldMainBasicPage finds it by the context
    /// AP_Deckblatt. Its values come from the document like every WpBasicPage's.
    /// </summary>
    public class ApDeckblattPage : WpBasicPage
    {
    }
}
