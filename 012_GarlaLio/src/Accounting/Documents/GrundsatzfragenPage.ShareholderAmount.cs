/*
 * Adds up the positive shareholder percentages from both shareholder lists and compares the total
 * with the value ShareHolderDataGrid calculates for this page. The grid is updated with the new
 * total only when the two differ by at least 0.01.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents
{
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {

        private void RecalculateUnderestimatedAmount()
        {
            double sum = 0d;

            // When both lists are empty, sum stays 0 but is still compared below, so the grid can
            // be set back to zero.
            if (FirstShareHolders.Count > 0 || SecondShareHolders.Count > 0)
            {
                var allShareHolders = new List<ShareHolder>();
                allShareHolders.AddRange(SecondShareHolders);
                allShareHolders.AddRange(FirstShareHolders);

                foreach (var acc in allShareHolders)
                {
                    var capital = acc.Percentage;
                    if (capital != null)
                    {
                        // Null, zero and negative percentages add nothing, so 40, null, -5 and 60
                        // give a total of 100.
                        if (acc.Percentage > 0d)
                        {
                            sum += acc.Percentage.Value;
                        }
                    }
                }
            }

            // Differences below 0.01 count as equal, so a total of 99.999 against 100 leaves the
            // grid unchanged.
            if (Math.Abs(sum - ShareHolderDataGrid.CalculateRemainingValue(this)) >= 0.01)
            {
                ShareHolderDataGrid.AcceptAccountIntoBalanceSheet(this, sum);
            }
        }
    }
}
