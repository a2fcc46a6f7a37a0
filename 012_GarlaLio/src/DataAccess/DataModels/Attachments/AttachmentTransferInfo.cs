using System;
using GarlaLio.DataTransfer;

namespace GarlaLio.DataAccess.DataModels.Attachments {

  /// <summary>
  /// Übertragungsoptionen für AttachmentTransfer.
  /// </summary>
  public class AttachmentTransferInfo {

    /// <summary>
    /// Die Id des Dokuments.
    /// </summary>
    private readonly Guid _newDocumentId;

    /// <summary>
    /// Die Informationen über den Transfer
    /// </summary>
    private readonly DbTransferInfo _dbTransferInfo;

    /// <summary>
    /// Die Id des kopierten Datensatzes
    /// </summary>
    private readonly Guid _sourceDocumentId;

    /// <summary>
    /// Die neue Id des Attachments
    /// </summary>
    private readonly Guid? _newAttachmentId;

    /// <summary>
    /// Optional extra source and filter text for the transfer; null means none was given.
    /// </summary>
    private readonly string? _additionalSource;

    private readonly string? _additionalWhere;


    /// <summary>
    /// Erzeugt eine neue Instanz.
    /// </summary>
    public AttachmentTransferInfo(Guid newDocumentId, DbTransferInfo dbTransferInfo, Guid sourceDocumentId, Guid? newAttachmentId = null, string? additionalSource = null, string? additionalWhere = null) {
      _newDocumentId = newDocumentId;
      _dbTransferInfo = dbTransferInfo;
      _sourceDocumentId = sourceDocumentId;
      // Null means no new attachment id was given.
      _newAttachmentId = newAttachmentId;
      _additionalSource = additionalSource;
      _additionalWhere = additionalWhere;
    }

    /// <summary>
    /// Ruft die Id des Dokuments ab.
    /// </summary>
    public Guid NewDocumentId => _newDocumentId;

    /// <summary>
    /// Ruft die Informationen über den Transfer ab.
    /// </summary>
    public DbTransferInfo TransferInfo => _dbTransferInfo;

    /// <summary>
    /// Ruft die Id des kopierten Datensatzes ab.
    /// </summary>
    public Guid SourceDocumentId => _sourceDocumentId;

    /// <summary>
    /// Ruft die neue Id des Attachments ab.
    /// </summary>
    public Guid? NewAttachmentId => _newAttachmentId;

    public string? AdditionalSource => _additionalSource;

    public string? AdditionalWhere => _additionalWhere;
  }
}
