namespace GarlaLio.Documents
{
    public partial class GrundsaetzeOrdnungsmaessigerAbschlusspruefungPage
    {
        /// <summary>
        /// Called once in InitPage and after every tick change, before the page value is read.
        /// No file in the build shows what state it updates, so it does nothing here.
        /// </summary>
        private void UpdateState()
        {
        }
    }
}
