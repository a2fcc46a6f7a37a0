namespace GarlaLio.Models.Entities
{
  using System;
  using LinqToDB;
  using LinqToDB.Mapping;
  using GarlaLio.DataAccess.DataModels.Utils;

  /// <summary>
  /// Row of dbo.WpExcelGrids: one grid inside a document, tied to it by WpDocumentId; its cells
  /// point back here through WpExcelCell.WpExcelGridId.
  /// </summary>
  [Table(Schema = "dbo", Name = "WpExcelGrids")]
  public class WpExcelGrid : Entity
  {
    private string _PersistenceId;
    private Guid _WpDocumentId;
    private bool _NeedsConfirmation;
    private bool _IsTeur;

    /// <inheritdoc />
    [PrimaryKey, NotNull]
    public override Guid Id
    {
      get => _id;
      set => SetProperty(ref _id, value);
    }

    /// <summary>
    /// Parameterübergreifend eindeutiger Schlüssel
    /// </summary>
    [NotNull, Column]
    public string PersistenceId
    { 
      get=> _PersistenceId;
      set=> SetProperty(ref _PersistenceId, value);
    }

    /// <summary>
    /// Das dazugehörige Dokument
    /// </summary>
    [Column, NotNull]
    public Guid WpDocumentId { get=> _WpDocumentId; set=> SetProperty(ref _WpDocumentId, value); }

    /// <summary>
    /// Gibt an ob beim Ausführen des Reports eine Umwandlungswarnung gegeben wird falls das Eingabedokument kein generiertes Dokument ist.
    /// </summary>
    [NotNull, Column]
    public bool NeedsConfirmation { get => _NeedsConfirmation; set=> SetProperty(ref _NeedsConfirmation, value); }

    /// <summary>
    /// Gibt an ob es sich um ein TEuR-Grid handelt. 
    /// </summary>
    [NotNull, Column]
    public bool IsTeur { get => _IsTeur; set => SetProperty(ref _IsTeur, value); }
  }
}
