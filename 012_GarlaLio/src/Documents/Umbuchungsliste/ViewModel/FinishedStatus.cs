namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    /// <summary>
    /// Result of the finish check of one reclassification record. The item view model returns the
    /// first failing check (SourceTarget, Description, BookingValueMissing, BookingValueSum); the
    /// pages read the other members.
    /// </summary>
    public enum FinishedStatus
    {
        Ok,
        None,
        SourceTarget,
        Description,
        BookingValueMissing,
        BookingValueSum,
        AccountingsNotEqual,
        AccountingRecordWithoutAttachment,
        AttachmentWithoutAccountingRecord,
        FinishedNoAccount,
        FinishedSingleAccount,
        FinishedMoreAccounts
    }
}
