/*
 * Wraps an attachment entity for display in a list, exposing its id, owning document id and file
 * name, and passes renames on to bindings.
 */
using System;
using JetBrains.Annotations;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;

internal class AttachmentViewModel : ViewModelBase
{
    public readonly Attachment Entity;

    public AttachmentViewModel(Attachment attachment)
    {
        Entity = attachment;
    }

    public Guid Id => Entity.Id;

    /// <summary>
    /// An attachment with no document reports Guid.Empty here.
    /// </summary>
    public Guid DocumentId => Entity.WpDocumentId ?? Guid.Empty;

    public string Filename => Entity.Filename;

    public string FilenameListItemFormated => string.Format("• {0}", Filename);

    public bool IsAttachment { get; } = true;

    /// <summary>
    /// Writes the new name into the wrapped entity and notifies both name-based properties, since
    /// the bullet text is built from Filename.
    /// </summary>
    public void OnFilenameChanged([NotNull] string newFilename)
    {
        Entity.Filename = newFilename;
        OnPropertyChanged(nameof(Filename));
        OnPropertyChanged(nameof(FilenameListItemFormated));
    }
}
