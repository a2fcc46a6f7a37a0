// Column layout constant of the Excel grid engine (BaseEditableRow.DeleteColumn: "First dynamic column = 2").
namespace GarlaLio.Models.Entities
{
  public static class ReportDefinition
  {
    /// <summary>Columns 0 and 1 are the label columns; the first dynamic column is 2.</summary>
    public const int DefaultFirstDynamicColumnIndex = 2;
  }
}
