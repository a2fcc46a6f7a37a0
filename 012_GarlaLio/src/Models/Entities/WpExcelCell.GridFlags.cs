// Members the Excel grid engine (Accounting/Reports/Excel/ViewModels/BaseEditableRow) reads on a cell; dbo.WpExcelCells has no column for them.
namespace GarlaLio.Models.Entities
{
  using LinqToDB.Mapping;

  public partial class WpExcelCell
  {
    /// <summary>The row kind a cell carries (compared with RowType.Data); no column stores it.</summary>
    [NotColumn]
    public long Data { get; set; }

    /// <summary>Whether the cell is editable; no column stores it.</summary>
    [NotColumn]
    public bool CellEditable { get; set; }
  }
}
