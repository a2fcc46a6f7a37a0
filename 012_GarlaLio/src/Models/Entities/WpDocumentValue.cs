/*
 * Maps a row of the dbo.WpDocumentValues table to an entity that keeps its document content as a
 * XAML-serialized WPF FlowDocument in ControlValueBlob, next to a plain string ControlValue.
 * SetTextAsBlob writes text into the blob. GetControlValueBlobAsString and IsDocumentEmpty read it
 * back, and each of them rebuilds a FlowDocument from the bytes on every call. Instances built
 * through the parameterless constructor start with a precomputed blob holding one empty paragraph,
 * so they count as empty until text is set.
 */
namespace GarlaLio.Models.Entities
{
  using System;
  using LinqToDB.Mapping;
  using System.Windows.Documents;
  using System.Windows;
  using System.IO;
  using GarlaLio.DataAccess.DataModels.Utils;

  [Table(Schema = "dbo", Name = "WpDocumentValues")]
  public partial class WpDocumentValue : Entity, IUpdatedOn
  {
    private string _PersistenceId;
    private string _ControlValue;
    private byte[] _ControlValueBlob;
    private string _ContextId;
    private Guid _WpDocumentId;
    private bool _NeedsConfirmation;
    private Guid? _DetailWpDocumentId;
    /// <summary>
    /// Backs the WpDocument association. Its setter assigns the field directly instead of going
    /// through SetProperty like the other properties.
    /// </summary>
    private WpDocument _WpDocument;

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
    [Nullable, Column]
    public string PersistenceId
    {
      get => _PersistenceId;
      set => SetProperty(ref _PersistenceId, value);
    }

    /// <summary>
    /// Zugewiesener Wert
    /// </summary>
    [Nullable, Column]
    public string ControlValue
    {
      get => _ControlValue;
      set => SetProperty(ref _ControlValue, value);
    }

    /// <summary>
    /// Dokumentenwert als Blob
    /// </summary>
    [Column, Nullable]
    public byte[] ControlValueBlob
    {
      get => _ControlValueBlob;
      set => SetProperty(ref _ControlValueBlob, value);
    }

    /// <summary>
    /// Kontext innerhalb des Parameters
    /// </summary>
    [Nullable, Column]
    public string ContextId
    {
      get => _ContextId;
      set => SetProperty(ref _ContextId, value);
    }

    /// <inheritdoc />
    [Column, NotNull]
    public DateTime UpdatedOn
    {
      get => _updatedOn;
      set => SetProperty(ref _updatedOn, value);
    }

    /// <summary>
    /// Das Dokument
    /// </summary>
    [Column, NotNull]
    public Guid WpDocumentId { get=> _WpDocumentId; set=> SetProperty(ref _WpDocumentId, value); }

    

    /// <summary>
    /// Das Dokument
    /// </summary>
    [Association(ThisKey = "WpDocumentId", OtherKey = "Id")]
    public WpDocument WpDocument { get=> _WpDocument; set => _WpDocument = value; }

    /// <summary>
    /// Gibt an ob der Wert überschrieben wird
    /// </summary>
    [Column, NotNull]
    public bool NeedsConfirmation { get=> _NeedsConfirmation; set=> SetProperty(ref _NeedsConfirmation, value); }

    /// <summary>
    /// Detailwerte zum Wert replizieren
    /// </summary>
    [Column, Nullable]
    public Guid? DetailWpDocumentId { get => _DetailWpDocumentId; set => SetProperty(ref _DetailWpDocumentId, value); }

    /// <summary>
    /// Gibt an, ob das als Blob hinterlegte Dokument keinen Text enthält.
    /// </summary>
    public bool IsDocumentEmpty 
    {
      // Returns true for a null blob. Otherwise it loads the whole blob into a throwaway
      // FlowDocument and treats whitespace-only text as empty, so the initial empty-paragraph blob
      // counts as empty. Every read repeats this parse.
      get
      {
        if(ControlValueBlob == null)
          return true;
        var doc = new FlowDocument();
        var range = new TextRange(doc.ContentStart, doc.ContentEnd);
        using (var stream = new MemoryStream(ControlValueBlob))
        {
          // The blob is read as XAML, the same format that SetTextAsBlob and the static
          // constructor write.
          range.Load(stream, DataFormats.Xaml);
        }
        return string.IsNullOrWhiteSpace(range.Text);
      }
    }

    static readonly byte[] NewDocumentBytes;

    /// <summary>
    /// Runs once for the type and serializes a document holding one empty paragraph. The
    /// parameterless constructor then assigns this same array, not a copy, to each new instance.
    /// </summary>
    static WpDocumentValue()
    {
      var doc = new FlowDocument();
      doc.Blocks.Add(new Paragraph());
      byte[] newDocument;
      var range = new TextRange(doc.ContentStart, doc.ContentEnd);
      using (var stream = new MemoryStream())
      {
        range.Save(stream, DataFormats.Xaml, true);
        newDocument = stream.ToArray();
      }
      NewDocumentBytes = newDocument;
    }

    public bool IsNewAndEmpty
    {
      get
      {
        // Because && short-circuits, the blob is parsed only when Id is Guid.Empty and
        // ControlValue is null or empty.
        if (Id == Guid.Empty && string.IsNullOrEmpty(ControlValue) && IsDocumentEmpty)
          return true;
        return false;
      }
    }

    /// <summary>
    /// Ermittelt den als FlowDocument hinterlegten Text als String. 
    /// </summary>
    public string GetControlValueBlobAsString()
    {
      // A null blob yields an empty string rather than null.
      var textForExport = "";
      if (ControlValueBlob != null)
      {
        var doc = new FlowDocument();
        var range = new TextRange(doc.ContentStart, doc.ContentEnd);
        using (var stream = new MemoryStream(ControlValueBlob))
        {
          range.Load(stream, DataFormats.Xaml);
        }
        textForExport = range.Text;
      }
      return textForExport;
    }

    /// <summary>
    /// Setzt das als Blob hinterlegte Dokument anhand von <paramref name="text"/>
    /// </summary>
    public void SetTextAsBlob(string text)
    {
      var fl = new FlowDocument();
      fl.Blocks.Add(new Paragraph());
      var range = new TextRange(fl.ContentStart, fl.ContentEnd);
      // Setting Text on a range that spans the whole document replaces the placeholder paragraph
      // with the given text.
      range.Text = text;
      var tr = range;
      using (var memoryStream = new MemoryStream())
      {
        // Saved as XAML with text elements preserved, matching the format the reading members
        // load.
        tr.Save(memoryStream, DataFormats.Xaml, true);
        ControlValueBlob = memoryStream.ToArray();
      }
    }


    public WpDocumentValue()
    {
      ControlValueBlob = NewDocumentBytes;
      NeedsConfirmation = false;
    }
    /// <summary>
    /// Chains to the parameterless constructor, so the blob starts as the shared empty-paragraph
    /// document.
    /// </summary>
    public WpDocumentValue(string persistenceId, string contextId, Guid? detailWpDocumentId) : this()
    {
      PersistenceId = persistenceId;
      ContextId = contextId;
      DetailWpDocumentId = detailWpDocumentId;
      NeedsConfirmation = false;
    }

    public WpDocumentValue(WpDocument wpDocument, string persistenceId, string contextId) : this()
    {
      WpDocument = wpDocument;
      // A null wpDocument leaves WpDocumentId at Guid.Empty.
      WpDocumentId = wpDocument?.Id ?? Guid.Empty;
      PersistenceId = persistenceId;
      ContextId = contextId;
      NeedsConfirmation = false;
    }

    /// <summary>
    /// Does not chain to the parameterless constructor. The blob array reference comes from
    /// oldValue, while Id and WpDocumentId are not assigned here. NeedsConfirmation always ends
    /// false, because the last assignment overrides the copied value.
    /// </summary>
    public WpDocumentValue(WpDocumentValue oldValue)
    {
      ContextId = oldValue.ContextId;
      ControlValue = oldValue.ControlValue;
      ControlValueBlob = oldValue.ControlValueBlob;
      NeedsConfirmation = oldValue.NeedsConfirmation;
      PersistenceId = oldValue.PersistenceId;
      WpDocument = oldValue.WpDocument;
      DetailWpDocumentId = oldValue.DetailWpDocumentId;
      NeedsConfirmation = false;
    }
  }
}
