namespace GarlaLio.Documents.Konzern.NahestehendePersonen
{
    public partial class BeziehungenNahestehendenPersonenKonzernPage
    {
        /// <summary>
        /// Plain flag: whether the answers say there is no relationship; nothing in the program sets it.
        /// </summary>
        public bool NoBeziehung { get; set; }

        /// <summary>
        /// The option texts are fixed by setTexts and isKonzernData; nothing is left to fix here.
        /// </summary>
        private void fixOptions()
        {
        }
    }
}
