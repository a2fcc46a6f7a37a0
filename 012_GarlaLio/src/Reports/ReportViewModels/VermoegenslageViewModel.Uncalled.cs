using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using ReportGenerator.Reports;
using ReportGenerator.ReportViewModels;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    // Kept out of the build: nothing calls LoadPositions (no base class declares it); it overrides and calls base.LoadPositions,
    // which exist nowhere.
    public partial class VermoegenslageViewModel
    {
        protected override void LoadPositions(bool _onlyVisibleDocuments)
        {
            if (IsIndividual)
            {
                using (var db = new WpSoftDatabase(ConfigurationManager.WpConnection))
                {
                    // The defaults are loaded with the documents so that the visibility filter can
                    // read them without another query.
                    AllCurrentWpDocuments = db.WpDocuments
                        .LoadWith(d => d.WpDefaultDocument)
                        .Where(d => d.JahresabschlussId == Jahresabschluss.Id)
                        .ToList();

                    CurrentWpDocuments = AllCurrentWpDocuments
                        .Where(IsVisibleDocument)
                        .OrderBy(d => d.PositionNo)
                        .ToList();

                    foreach (var document in CurrentWpDocuments)
                    {
                        // This runs one query per visible document and appends the values, so
                        // calling it again adds the same values twice.
                        var values = db.WpDocumentValues.Where(v => v.WpDocumentId == document.Id);
                        documentValues.AddRange(values);
                    }
                }
                return;
            }

            // Statements that are not individual use the base loading and always pass false.
            base.LoadPositions(false);
        }
    }
}
