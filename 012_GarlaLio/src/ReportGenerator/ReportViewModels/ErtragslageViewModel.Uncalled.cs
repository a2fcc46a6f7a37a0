using Holders;
using LinqToDB;
using ReportGenerator.ReportModels;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;

namespace ReportGenerator.ReportViewModels
{
    // Kept out of the build: nothing calls LoadPositions (no base class declares it); it overrides and calls base.LoadPositions,
    // which exist nowhere.
    public partial class ErtragslageViewModel
    {
        /// <summary>
        /// Callers always get the load for the current annual statement; the parameter does not
        /// choose between the two branches.
        /// </summary>
        protected override void LoadPositions(bool _onlyVisibleDocuments)
        {
            // Account import loads straight from the database and returns, so the base load never
            // runs for it.
            if (IsAccountImport)
            {
                using (var db = new WpSoftDatabase(WpContext.Current.Configuration.ConnectionString))
                {
                    // The static list is replaced for all report view models, and it holds every
                    // document of the statement, not only report documents.
                    AbstractReportViewModel.AllCurrentWpDocuments = db.WpDocuments
                        .LoadWith(document => document.WpDefaultDocument)
                        .Where(document => document.JahresabschlussId == Jahresabschluss.Id)
                        .ToList();

                    // Report documents are a filtered subset of that list, sorted by Order.
                    CurrentWpDocuments = AbstractReportViewModel.AllCurrentWpDocuments
                        .Where(IsReportDocument)
                        .OrderBy(document => document.Order)
                        .ToList();

                    foreach (var currentDocument in CurrentWpDocuments)
                    {
                        // Values are appended to documentValues one document at a time, in the
                        // same order.
                        documentValues.AddRange(db.WpDocumentValues.Where(value => value.WpDocumentId == currentDocument.Id));
                    }
                }
                return;
            }

            // The flag for the base load comes from stored data.
            base.LoadPositions(EmbeddedData.ReadInt32(3848) != 0);
        }
    }
}
