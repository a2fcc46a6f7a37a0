namespace GarlaLio.Konzern.Helpers
{
    public partial class SimpleSelectorViewModel
    {
        /// <summary>
        /// Shows the selector's texts again (the bound header and selection header are re-read).
        /// </summary>
        public void RefreshText()
        {
            OnPropertyChanged("Header");
            OnPropertyChanged("SelectionHeader");
        }
    }
}
