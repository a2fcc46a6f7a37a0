// Column indexes of the account rows (AccountCurrentAndLastYear serves 0 = name, 1 = current year, 2 = prior year; the Sum and Text rows use the same three columns).
namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public enum ExcelBillColumn
    {
        AccountNameAndCodeName = 0,
        CurrentYearSum = 1,
        LastYearSum = 2
    }
}
