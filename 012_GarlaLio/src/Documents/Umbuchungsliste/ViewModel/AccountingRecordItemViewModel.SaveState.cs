namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    /// <summary>
    /// Members NichtNachvollzogeneBuchungenPage.SavePage calls on a record line.
    /// </summary>
    public partial class AccountingRecordItemViewModel
    {
        /// <summary>
        /// Marks the line's record for deletion; a line the list removes goes to DeletedRecords instead, so nothing sets it.
        /// </summary>
        public bool IsMarkedForDelete { get; set; }

        /// <summary>
        /// Set by the page when a new record of the line was written.
        /// </summary>
        public bool IsSaved { get; set; }

        /// <summary>
        /// The line writes its edits into its AccountingRecord and target rows at once (the setters),
        /// so nothing is left to hand over before the page writes them.
        /// </summary>
        public void Save(bool force)
        {
        }
    }
}
