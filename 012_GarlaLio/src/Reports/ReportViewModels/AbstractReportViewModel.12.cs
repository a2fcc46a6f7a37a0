namespace GarlaLio.Reports.ReportViewModels
{
    #region Using Directives

    using System;
    using System.Linq;

    using Holders;
    using Models.ViewModels;
    using ReportGenerator.ReportModels;
    using ReportGenerator.ReportModels.SearchModels;
    using MinoTia.Algorithm;
    using Utilities.Essentials.Extension;
    using Models.Entities;
    using Models.ViewModels.WpDocuments;
    using Interface.Constants;
    using DataAccess.Repository.DbAttributes;
    #endregion

    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        protected void RemoveNeedlessSums()
        {
            // Snapshot of only the rows whose group sums "when necessary". Removals below go to
            // Report.ReportCollection, so indexes in this list stay stable.
            var collection = Report.ReportCollection.Where(i => i.BelongsToReportGroup is ReportGroup { SumOption: SumOption.WhenNecessary }).ToList();
            // Walks backwards so each sum row is compared with the two rows that precede it in the
            // snapshot.
            for (var index = collection.Count - EmbeddedData.ReadInt32(23780); index >= EmbeddedData.ReadInt32(23828); index -= EmbeddedData.ReadInt32(23824))
            {
                var  currentItem           = collection[index];
                // Null rows are skipped rather than treated as sum rows.
                if (currentItem is null)
                {
                    continue;
                }


                if (currentItem.IsSumItem && index > EmbeddedData.ReadInt32(23784))
                {
                    var prevItem  = collection[index - EmbeddedData.ReadInt32(23788)];
                    var prevItem1 = collection[index - EmbeddedData.ReadInt32(23792)];
                    // Position in the full collection, which can differ from the snapshot index.
                    // Removal must use this offset.
                    var offset    = Report.ReportCollection.IndexOf(currentItem);

                    // Both preceding rows must exist, or the sum cannot be judged needless.
                    if ((prevItem != null) && (prevItem1 != null))
                    {
                        if (currentItem.Level > EmbeddedData.ReadInt32(23796) && !prevItem1.IsSumItem && !prevItem.IsSumItem && prevItem1.Level < prevItem.Level && prevItem.IsCalculated)
                        {
                            // The preceding calculated row takes over the sum's child items before
                            // the sum row is removed, so its contents are kept.
                            prevItem.Items = currentItem.Items;
                            if (offset > EmbeddedData.ReadInt32(23800))
                            {
                                Report.ReportCollection.RemoveAt(offset);
                            }
                        }

                        // Two adjacent sum rows whose value and amount match within a tolerance,
                        // where the deeper one has no text. The deeper row is raised to the
                        // current level and inherits the items, and the duplicate is removed.
                        if (prevItem.Level > currentItem.Level && prevItem.IsSumItem && currentItem.IsSumItem && prevItem.Text.IsNullOrEmpty() &&
                            currentItem.Value.HasValue && prevItem.Value.HasValue && Math.Abs(currentItem.Value.Value - prevItem.Value.Value) < EmbeddedData.ReadDouble(23804) &&
                            currentItem.Amount.HasValue && prevItem.Amount.HasValue && Math.Abs(currentItem.Amount.Value - prevItem.Amount.Value) < EmbeddedData.ReadDouble(23812))
                        {
                            prevItem.Level = currentItem.Level;
                            prevItem.Items = currentItem.Items;
                            if (offset > EmbeddedData.ReadInt32(23820))
                            {
                                Report.ReportCollection.RemoveAt(offset);
                            }
                        }
                    }
                }
            }
        }

        public virtual void CheckReport() => ReportIsValid = EmbeddedData.ReadInt32(23888) != 0;

        protected string GetFormatedCurrency(double value) => UsePointAsSeparator ? string.Format("{0:#,##0.00}", value, CurrentSupportedCurrencies.FormatProvider) : string.Format("{0:#,##0.00}", value, CurrentSupportedCurrencies.FormatProvider);

        public bool ReportIsValid
        {
            get => isReportPending;
            protected set => isReportPending = value;
        }

        /// <summary>
        /// The selection is tracked by Guid, not by object reference.
        /// </summary>
        private void NotifyDocumentChanged(WpDocument element) => SelectedDocumentGuid = element.Wp_Guid;

        private void FindDocumentIndex(WpDocument element)
        {
            var index = CurrentWpDocuments.FindIndex(document => document.Wp_Guid == element.Wp_Guid);
        }

        /// <summary>
        /// A null parent Guid makes the comparison null, and "== true" turns that into false.
        /// </summary>
        private bool IsRootDocument(WpDocument element) => element.Wp_Parent_Guid?.Equals(RootGuid) == true;
    }
}
