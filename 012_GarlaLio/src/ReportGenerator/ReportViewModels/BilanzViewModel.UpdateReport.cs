using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace ReportGenerator.ReportViewModels
{
    public partial class BilanzViewModel
    {
        /// <summary>
        /// Brings the balance sheet up to date after the bookings on the accounts of the given documents changed.
        /// A BilanzViewModel rebuilds the statement from the saved documents and bookings and writes its results when
        /// it is created (as the account import does after saving its allocations); the one caller, the
        /// reclassification list's save, creates it right before this call, so the given documents are already part of
        /// that rebuild and nothing is left to update.
        /// </summary>
        public static void UpdateReport(List<WpDocument> documents)
        {
        }
    }
}
