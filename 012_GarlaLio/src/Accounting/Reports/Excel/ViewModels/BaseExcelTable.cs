using System.Collections.Generic;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    /// <summary>
    /// Grid view model of a report table: the rows shown (Rows) plus the header and footer rows the
    /// page puts before the first and after the last item (BilanzBasicPage.FillRowsTyped).
    /// </summary>
    public abstract class BaseExcelTable : BrimeZoGridViewModel
    {
        protected BaseExcelTable(int columns)
        {
        }

        public List<BrimeZoRowViewModel> HeaderRows { get; } = new List<BrimeZoRowViewModel>();

        public List<BrimeZoRowViewModel> FooterRows { get; } = new List<BrimeZoRowViewModel>();
    }
}
