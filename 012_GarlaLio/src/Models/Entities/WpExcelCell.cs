namespace GarlaLio.Models.Entities
{
  using System;
  using LinqToDB;
  using LinqToDB.Mapping;
  using GarlaLio.DataAccess.DataModels.Utils;

  /// <summary>
  /// Row of dbo.WpExcelCells: one cell of a grid, located by RowIndex and ColumnIndex within the
  /// grid given by WpExcelGridId.
  /// </summary>
  [Table(Schema = "dbo", Name = "WpExcelCells")]
  public partial class WpExcelCell : Entity
  {
    private string _Content;
    private Guid _WpExcelGridId;
    private int _RowIndex;
    private int _ColumnIndex;
    private int _CellProperty;

    /// <inheritdoc />
    [PrimaryKey, NotNull]
    public override Guid Id
    {
      get => _id;
      set => SetProperty(ref _id, value);
    }

    /// <summary>
    /// Zellinhalt
    /// </summary>
    [Column, Nullable]
    public string Content { get=> _Content; set => SetProperty(ref _Content, value); }

    /// <summary>
    /// Id des Rasters
    /// </summary>
    [Column, NotNull]
    public Guid WpExcelGridId { get=> _WpExcelGridId; set=> SetProperty(ref _WpExcelGridId, value); }

    /// <summary>
    /// Zeilenindex
    /// </summary>
    [Column, NotNull]
    public int RowIndex { get=> _RowIndex; set=> SetProperty(ref _RowIndex, value); }

    /// <summary>
    /// Spaltenindex
    /// </summary>
    [Column, NotNull]
    public int ColumnIndex { get=> _ColumnIndex; set=> SetProperty(ref _ColumnIndex, value); }

    /// <summary>
    /// Flags
    /// </summary>
    [Column, NotNull]
    public int CellProperty { get=> _CellProperty; set => SetProperty(ref _CellProperty, value); }

    /// <summary>
    /// Eigenschaften der Zelle als Flags. 
    /// </summary>
    public WpCellFlags CellFlags
    {
      // CellProperty is the stored column; this is only a typed view of the same int, so both
      // always agree.
      get => (WpCellFlags)CellProperty;
      set => CellProperty = (int)value;
    }


    /// <summary>
    /// Prüft ob <paramref name="flag"/> gesetzt ist
    /// </summary>
    public bool HasCellFlag(WpCellFlags flag)
    {
      // With a combined flag this is true only if all its bits are set; with a zero flag it is
      // always true.
      return (CellFlags & flag) == flag;
    }

    /// <summary>
    /// Setzt  eine Eigenschaft (Für weitere Informationen s. <see cref="WpCellFlags"/>
    /// </summary>
    public void SetCellFlag(WpCellFlags flag)
    {
      // Adds the bits of flag and leaves all others unchanged; setting an already set flag changes
      // nothing.
      CellFlags = CellFlags | flag;
    }

    /// <summary>
    /// Löscht die Eigenschaft
    /// </summary>
    public void ClearCellFlag(WpCellFlags flag)
    {
      // Removes only the bits of flag; clearing a flag that is not set leaves the value unchanged.
      CellFlags = (WpCellFlags)((int)CellFlags & ~(int)flag);
    }
  }
}
