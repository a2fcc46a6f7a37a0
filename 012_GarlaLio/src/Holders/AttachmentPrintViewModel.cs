using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using LinqToDB;
using GarlaLio;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Reports;
using GarlaLio.Services.Attachments.Printing;

namespace Holders
{
  /// <summary>
  /// Stellt die grundlegenden Elemente des Dokumentenvorschau-Bereich zur Verfügung
  /// </summary>
  internal partial class AttachmentPrintViewModel : ViewModelBase
  {
    #region Felder

    /// <summary>
    /// Speichert den aktuell eingestellten Drucker der Anwendung
    /// </summary>
    private WpPrinter printer;

    /// <summary>
    /// Speichert den "Kein Anhang vorhanden"-Text
    /// </summary>
    protected const string NoAttachmentsMessage = "Keine angehängten Dateien vorhanden.";

    /// <summary>
    /// Namen der Anhanggruppen, nach denen die Anhänge sortiert und gruppiert werden
    /// </summary>
    protected static readonly List<string> ExcludedAttachmentNames = new List<string>
    {
      Constants.FolderNames.Umbuchungsvorschlagsliste,
      Constants.FolderNames.Zahlenmodul,
      Constants.FolderNames.AutomaticFolder
    };

    /// <summary>
    /// Speichert den Status der Prüfung, ob für den gesamten Grundbereich "Markieren"
    /// oder "Entfernen" aktiv ist
    /// </summary>
    private bool isBaseAllSelected;

    /// <summary>
    /// Speichert den Status der Prüfung, ob für den gesamten Zahlenmodul-Bereich "Markieren"
    /// oder "Entfernen" aktiv ist
    /// </summary>
    private bool isZmAllSelected;

    /// <summary>
    /// Speichert den Status der Prüfung, ob für den gesamten Ordnerinhalt-Bereich "Markieren"
    /// oder "Entfernen" aktiv ist
    /// </summary>
    private bool isOiAllSelected;

    /// <summary>
    /// Speichert den Befehl zum (de-)selektieren der Checkbox-Anzeige-Eigenschaft IsChecked
    /// für alle Dokumente des Grundbereich
    /// </summary>
    private ICommand checkAllBaseCommand;

    /// <summary>
    /// Speichert den Befehl zum (de-)selektieren der Checkbox-Anzeige-Eigenschaft IsChecked
    /// für alle Dokumente des Zahlenmodulbereich
    /// </summary>
    private ICommand checkAllZmCommand;

    /// <summary>
    /// Speichert den Befehl zum (de-)selektieren der Checkbox-Anzeige-Eigenschaft IsChecked
    /// für alle Dokumente des Ordnerinhalt-Bereich
    /// </summary>
    private ICommand checkAllOiCommand;

    ///<summary>
    ///Speichert den Service zum Drucken der Anhänge.
    ///</summary>
    protected readonly IAttachmentPrintingService attachmentPrintingService = WpContainer.GetInstance().GetInstance<IAttachmentPrintingService>();
    #endregion

    #region Konstruktoren

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AttachmentPrintViewModel" />-Klasse
    /// </summary>
    public AttachmentPrintViewModel()
    {
      // The print command is only created when a connection exists. Otherwise
      // PrintAttachmentCommand stays null unless a derived class sets it.
      if (WpSingleton.ConnectionTrue)
        this.RegisterPrintHandler();
    }
    #endregion

    #region Öffentliche Eigenschaften

    /// <summary>
    /// Gibt die Basis-Überschrift der Anzeige zurücke
    /// </summary>
    public string BaseHeader
    {
      get
      {
        // With transfer of folder contents allowed, the header asks about reading the documents
        // into the base instead of only showing them.
        if (WpSingleton.Instance.OIUebernahmeErlaubt)
        {
          return "Alle in die\nBase einlesen?";
        }
        return "Alle zeigen?";
      }
    }

    /// <summary>
    /// Gibt die Eigenschaft IsBaseAllSelected zurück
    /// oder legt diese fest
    /// </summary>
    public bool IsBaseAllSelected
    {
      get { return this.isBaseAllSelected; }
      set { this.isBaseAllSelected = value; }
    }

    /// <summary>
    /// Gibt die Eigenschaft IsZmAllSelected zurück
    /// oder legt diese fest
    /// </summary>
    public bool IsZmAllSelected
    {
      get { return this.isZmAllSelected; }
      set { this.isZmAllSelected = value; }
    }

    /// <summary>
    /// Gibt die Eigenschaft IsOiAllSelected zurück
    /// oder legt diese fest
    /// </summary>
    public bool IsOiAllSelected
    {
      get { return this.isOiAllSelected; }
      set { this.isOiAllSelected = value; }
    }

    /// <summary>
    /// Gibt den Befehl zum (de-)selektieren der Checkbox-Anzeige-Eigenschaft IsChecked
    /// für alle Dokumente des Grundbereich zurück
    /// </summary>
    public ICommand CheckAllBaseCommand
    {
      get
      {
        // The command is created on first access and reused after that.
        if (this.checkAllBaseCommand == null)
          this.checkAllBaseCommand = new RelayCommand(() => this.CheckAllBase(this.GmDocuments.OfType<CheckableAttachmentItem>(), this.IsBaseAllSelected));

        return this.checkAllBaseCommand;
      }
    }

    /// <summary>
    /// Gibt den Befehl zum (de-)selektieren der Checkbox-Anzeige-Eigenschaft IsChecked
    /// für alle Dokumente des Zahlenmodulbereich zurück
    /// </summary>
    public ICommand CheckAllZmCommand
    {
      get
      {
        if (this.checkAllZmCommand == null)
          this.checkAllZmCommand = new RelayCommand(() => this.CheckAllBase(this.ZmDocuments.OfType<CheckableAttachmentItem>(), this.IsZmAllSelected));

        return this.checkAllZmCommand;
      }
    }

    /// <summary>
    /// Gibt den Befehl zum (de-)selektieren der Checkbox-Anzeige-Eigenschaft IsChecked
    /// für alle Dokumente des Ordnerinhalt-Bereich zurück
    /// </summary>
    public ICommand CheckAllOiCommand
    {
      get
      {
        if (this.checkAllOiCommand == null)
          this.checkAllOiCommand = new RelayCommand(() => this.CheckAllBase(this.OiDocuments.OfType<CheckableAttachmentItem>(), this.IsOiAllSelected));

        return this.checkAllOiCommand;
      }
    }

    /// <summary>
    /// Setzt für alle übergebenen Einträge die Eigenschaft IsChecked auf den
    /// angegebenen Wert und meldet die Änderung
    ///</summary>
    /// <param name="enumerable">Die Einträge, deren Markierung gesetzt wird</param>
    /// <param name="wert">Der Wert, auf den IsChecked gesetzt wird</param>
    private void CheckAllBase(IEnumerable<CheckableAttachmentItem> enumerable, bool wert)
    {
      foreach (CheckableAttachmentItem document in enumerable)
      {
        document.IsChecked = wert;
        // The change is reported explicitly for every item so that the checkboxes refresh.
        document.PropertyChangedNotification(nameof(document.IsChecked));
      }
    }
    #endregion

    #region Observables

    /// <summary>
    /// Gibt die ObservableCollection für die Ordnerinhalt-Dokumente zurück.
    /// </summary>
    public ObservableCollection<object> OiDocuments { get; } = new ObservableCollection<object>();

    /// <summary>
    /// Gibt die ObservableCollection für die Grunddokumente zurück.
    /// </summary>
    public ObservableCollection<object> GmDocuments { get; } = new ObservableCollection<object>();

    /// <summary>
    /// Gibt die ObservableCollection für die Zahlenmodul-Dokumente zurück.
    /// </summary>
    public ObservableCollection<object> ZmDocuments { get; } = new ObservableCollection<object>();

    /// <summary>
    /// Gibt den Befehl zum Drucken eines Anhangs zurück
    /// </summary>
    public virtual ICommand PrintAttachmentCommand { get; protected set; }

    ///<summary>
    ///Legt den Befehl zum Drucken eines Anhangs an
    ///</summary>
    protected virtual void RegisterPrintHandler()
    {
      this.PrintAttachmentCommand = new RelayCommand<AttachmentViewModel>(this.PrintFileInBackgroundBase);
    }

    /// <summary>
    /// Übergibt die Anhänge aller markierten Einträge aus dem Grund-, Zahlenmodul- und
    /// Ordnerinhalt-Bereich an den Druck.
    /// </summary>
    /// <param name="printer">Der aktuell eingestellte Drucker</param>
    /// <param name="viewSource">Die ausgewählte Ansicht</param>
    /// <param name="count">Eine Anzahl</param>
    public void PrintAttachments(WpPrinter printer, object viewSource, int count)
    {
      // The printer is stored before queuing, because PrintFileInBackgroundBase reads it from the
      // field rather than taking it as an argument.
      this.printer = printer;
      // Printing runs through the base, numbering-module and folder-contents lists in that order.
      // Only checked attachment items are printed; headers and the null placeholder are filtered
      // out by OfType.
      foreach (var document in this.GmDocuments.OfType<CheckableAttachmentItem>().Where(document => document.IsChecked))
        PrintFileInBackgroundBase(document);

      foreach (var document in this.ZmDocuments.OfType<CheckableAttachmentItem>().Where(document => document.IsChecked))
        PrintFileInBackgroundBase(document);

      foreach (var document in this.OiDocuments.OfType<CheckableAttachmentItem>().Where(document => document.IsChecked))
        PrintFileInBackgroundBase(document);
    }

    /// <summary>
    /// Übergibt den Anhang des Eintrags <param name="document"/> mit dem eingestellten
    /// Drucker an die lokalen Anhang-Drucke
    ///</summary>
    private void PrintFileInBackgroundBase(AttachmentViewModel document)
    {
      var attachmentService = this.attachmentPrintingService;

      // Each call hands over exactly one attachment.
      var attachments = new List<Attachment> { document.Attachment };

      // The returned task is not awaited, so this method returns as soon as the attachment has
      // been handed to the service.
      var task = attachmentService.AddToLocalAttachmentPrints(attachments, this.printer);
    }

    /// <summary>
    /// Fügt die Anhänge und die untergeordneten Dokumente des Dokuments mit ihren
    /// Überschriften der Liste hinzu
    ///</summary>
    /// <param name="document">Das Dokument, dessen Inhalte hinzugefügt werden</param>
    /// <param name="items">Die Liste, die befüllt wird</param>
    /// <param name="allDocuments">Alle Dokumente des Jahresabschlusses</param>
    /// <returns>True, wenn Inhalte hinzugefügt wurden</returns>
    private bool CollectDocumentItems(WpDocument document, List<object> items, List<WpDocument> allDocuments)
    {
      bool returnVal = false;

      if (document != null)
      {
        if (items != null)
        {
          List<WpDocument> childDocuments = allDocuments
            .Where(x => x.ParentId == document.Id)
            .OrderBy(x => x.Position).ToList();

          // Deleted attachments are dropped here, so they neither show up nor count as content.
          List<Attachment> allAttachments = document.Attachments.Where(x => !x.IsDeleted).ToList();
          List<string> attachmentNames = allAttachments
            .Where(x => !string.IsNullOrEmpty(x.AttachmentDate))
            .Select(x => x.AttachmentDate)
            .Distinct()
            .ToList();

          // Group separators are only inserted when there are fewer than two distinct group names.
          // With two or more, the attachments are shown without separators.
          bool dateAvailable = attachmentNames.Count > 1;
          bool separatorSet = false;
          // This starts as true, so when exactly one group name exists the loop never clears it.
          // The header after the loop is then appended behind all attachments.
          bool lastSeparatorSet = true;

          if (attachmentNames.Any())
          {
            // IndexOf gives -1 for group names not in ExcludedAttachmentNames, so those
            // attachments sort ahead of the known groups. OrderBy is stable, so attachments keep
            // their loaded order within each group.
            allAttachments = allAttachments.OrderBy(x => ExcludedAttachmentNames.IndexOf(x.AttachmentDate)).ToList();
          }
          else
          {
            // Without group names, attachments are sorted by folder. Null and empty folders sort
            // first, so the "Statische Dokumente" block comes before the foldered ones.
            allAttachments = allAttachments.OrderBy(x => x.AttachmentFolder).ToList();

            // This flag stays set until the first attachment with a folder has received the
            // "Zeitraumsunabhängige Dokumente" header, so that header is written at most once
            // inside the loop.
            lastSeparatorSet = allAttachments.Any(x => !string.IsNullOrEmpty(x.AttachmentFolder));
            // The static-documents header is only needed if at least one attachment has no folder.
            // It is written before the first attachment and then cleared.
            separatorSet = allAttachments.Any(x => string.IsNullOrWhiteSpace(x.AttachmentFolder));
          }

          // A document that has neither attachments nor children yields false. A document with
          // children but no content anywhere below it also ends up false, because returnVal is
          // only raised by an attachment or a child with content.
          if (childDocuments.Any() || allAttachments.Any())
          {
            foreach (Attachment attachment in allAttachments)
            {
              if (!returnVal)
                returnVal = true;

              if (!dateAvailable)
              {
                if (separatorSet)
                {
                  separatorSet = false;
                  items.Add(new FolderNodeViewModel()
                  {
                    Document = document,
                    Header = "\aSEPARATORA\aStatische Dokumente",
                    IsExpanded = true
                  });
                }

                if (!string.IsNullOrEmpty(attachment.AttachmentFolder) && lastSeparatorSet)
                {
                  lastSeparatorSet = false;
                  items.Add(new FolderNodeViewModel()
                  {
                    Document = document,
                    Header = "\aSEPARATORA\aZeitraumsunabhängige Dokumente",
                    IsExpanded = true
                  });
                }
              }
              items.Add(this.CreateAttachmentItem(attachment));
            }

            // This is reached with the flag still set only when there is exactly one distinct
            // group name. Without group names, any foldered attachment has already cleared the
            // flag inside the loop.
            if (!dateAvailable && lastSeparatorSet)
            {
              items.Add(new FolderNodeViewModel()
              {
                Document = document,
                Header = "\aSEPARATORA\aZeitraumsunabhängige Dokumente",
                IsExpanded = true
              });
            }

            foreach (WpDocument childDocument in childDocuments)
            {
              // The position is captured before the recursive call so that the child's header can
              // be inserted in front of the items it adds, not after them.
              int index = items.Count;
              bool hasContent = this.CollectDocumentItems(childDocument, items, allDocuments);
              // A child gets a header only if it or one of its descendants added something, so
              // empty branches leave no trace in the list.
              if (hasContent)
              {
                returnVal = hasContent;
                // The header starts expanded only when the child has documents of its own below
                // it.
                bool hasChildren = allDocuments.Any(x => x.ParentId == childDocument.Id);
                items.Insert(index, new DocumentNodeViewModel()
                {
                  Document = childDocument,
                  Header = childDocument.WpDocumentName,
                  IsExpanded = hasChildren
                });
              }
            }
          }
          else
          {
            returnVal = false;
          }
        }
      }
      return returnVal;
    }

    /// <summary>
    /// Derived classes can override this to supply a different item type. The check and print logic
    /// only acts on items of type CheckableAttachmentItem.
    /// </summary>
    protected virtual object CreateAttachmentItem(Attachment attachment)
    {
      return new CheckableAttachmentItem(attachment);
    }

    /// <summary>
    /// Lädt die Dokumente des aktuellen Jahresabschlusses und befüllt damit die
    /// ObservableCollections der Grund-, Zahlenmodul- und Ordnerinhalt-Bereiche
    ///</summary>
    public void LoadDocuments()
    {
      // All three lists are cleared first, so calling this again replaces the entries instead of
      // appending to them.
      this.OiDocuments.Clear();
      this.GmDocuments.Clear();
      this.ZmDocuments.Clear();
      using (var context = WpSoftDatabase.CreateLinqToDbConnection(WpSingleton.Instance.CurrentMandant.ConnectionType))
      {
        List<WpDocument> documents = context.WpDocuments
          .LoadWith(f => f.WpDefaultDocument)
          .Where(f => f.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && f.Mapping == (int)Numbering.Automatik)
          .ToList();

        WpDocument transferProposalList = documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.Umbuchungsvorschlagsliste);
        WpDocument numberingModule = documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.Zahlenmodul);

        if (transferProposalList != null)
        {
          if (numberingModule != null)
          {
            // The transfer proposal list is attached in memory under the numbering module at
            // position 0. It is then collected as that module's first child. No change is written
            // back in this method.
            transferProposalList.ParentId = numberingModule.Id;
            transferProposalList.Position = 0;
          }
        }

        // With a connection, folder contents go into their own list. Otherwise the folder-contents
        // documents are put at the front of the base documents further below.
        if (WpSingleton.ConnectionTrue)
        {
          WpDocument folderContents = documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.OrdnerInhalte);
          List<WpDefaultFolder> defaultFolders = context.WpDefaultFolders.OrderBy(f => f.Position).ToList();
          List<WpFolder> folders = context.WpFolders
            .Where(f => f.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)
            .OrderBy(f => f.FolderNumbering)
            .ToList();

          this.AddDocumentsWithFolders(this.OiDocuments, folderContents, defaultFolders, folders, documents);
        }

        List<WpDocument> baseDocuments = documents.Where(IsBaseDocument).OrderBy(x => x.Position).ToList();

        if (!WpSingleton.ConnectionTrue)
        {
          List<WpDocument> folderDocuments = documents.Where(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.OrdnerInhalte).ToList();
          baseDocuments.InsertRange(0, folderDocuments);
        }

        this.FillDocumentCollection(this.GmDocuments, baseDocuments, documents, true);

        if (WpSingleton.Instance.ZahlenmodulErlaubt)
        {
          // Only top-level numbering-module documents start a branch; their children are reached
          // through CollectDocumentItems.
          List<WpDocument> numberingDocuments = documents
            .Where(x => x.ParentId == null && x.WpDefaultDocumentId == WpDefaultDocumentGuid.Zahlenmodul)
            .OrderBy(x => x.Position).ToList();
          this.FillDocumentCollection(this.ZmDocuments, numberingDocuments, documents, false);
        }
      }
    }

    /// <summary>
    /// Fügt die Inhalte der Dokumente, jeweils auf Wunsch mit einer Überschrift,
    /// der ObservableCollection hinzu
    /// </summary>
    /// <param name="observable">Die zu befüllende ObservableCollection</param>
    /// <param name="documents">Die anzuzeigenden Dokumente</param>
    /// <param name="allDocuments">Alle Dokumente des Jahresabschlusses</param>
    /// <param name="addHeader">Gibt an, ob je Dokument eine Überschrift eingefügt wird</param>
    public void FillDocumentCollection(ObservableCollection<object> observable, List<WpDocument> documents, List<WpDocument> allDocuments, bool addHeader)
    {
      foreach (WpDocument document in documents)
      {
        List<object> filteredDocuments = new List<object>();
        bool hasContent = this.CollectDocumentItems(document, filteredDocuments, allDocuments);

        if (hasContent)
        {
          // The document header is only added when the document actually contributed content.
          if (addHeader)
          {
            observable.Add(new LeafNodeViewModel
            {
              Document = document,
              Header = document.WpDocumentName
            });
          }

          foreach (var filteredDoc in filteredDocuments)
          {
            observable.Add(filteredDoc);
          }
        }
      }

      // A list that got no entries receives a placeholder header followed by a null entry, so it
      // is never left empty. Code that reads these lists has to tolerate the null; the OfType
      // calls used for checking and printing skip it.
      if (observable.Count == 0)
      {
        observable.Add(new DocumentNodeViewModel
        {
          Document = null,
          Header = "\aSEPARATORA\a" + NoAttachmentsMessage
        });
        observable.Add(null);
      }
    }

    /// <summary>
    /// Fügt die Anhänge des Dokuments je Anhanggruppe der ObservableCollection hinzu.
    /// Anhänge mit Ordnerangabe werden unter ihren Ordnern einsortiert,
    /// alle übrigen folgen unter einer eigenen Überschrift.
    /// </summary>
    /// <param name="observable">Die zu befüllende ObservableCollection</param>
    /// <param name="document">Das Dokument mit den Anhängen</param>
    /// <param name="defaultFolders">Die Standardordner</param>
    /// <param name="folders">Die Ordner des Jahresabschlusses</param>
    /// <param name="documents">Alle Dokumente des Jahresabschlusses</param>
    public void AddDocumentsWithFolders(ObservableCollection<object> observable, WpDocument document, List<WpDefaultFolder> defaultFolders, List<WpFolder> folders, List<WpDocument> documents)
    {
      if (document != null)
      {
        foreach (string name in ExcludedAttachmentNames)
        {
          // The attachment list is rebuilt for each group name. The two filters below are
          // deferred, so every Any and foreach re-runs them.
          List<Attachment> attachments = document.Attachments.Where(x => !x.IsDeleted).ToList();
          IEnumerable<Attachment> folderAttachments = attachments
            .Where(x => !string.IsNullOrWhiteSpace(x.AttachmentFolder) && string.Equals(name, x.AttachmentDate, StringComparison.OrdinalIgnoreCase));
          IEnumerable<Attachment> otherAttachments = attachments
            .Where(x => string.IsNullOrWhiteSpace(x.AttachmentFolder) && string.Equals(name, x.AttachmentDate, StringComparison.OrdinalIgnoreCase));

          // A group header appears only for group names that have at least one undeleted
          // attachment. Groups are output in the order of ExcludedAttachmentNames.
          if (folderAttachments.Any() || otherAttachments.Any())
          {
            observable.Add(new LeafNodeViewModel
            {
              Document = null,
              Header = name
            });

            if (folderAttachments.Any())
            {
              observable.Add(new DocumentNodeViewModel
              {
                Document = null,
                Header = "Dokumente in Ordnern",
                IsExpanded = true
              });

              // Folders are visited in FolderNumbering order, which sets the order of the folder
              // blocks.
              foreach (WpFolder folder in folders)
              {
                IEnumerable<Attachment> attachmentsInFolder = folderAttachments
                  .Where(x => string.Equals(x.AttachmentFolder, string.Format("{0}", folder.Id), StringComparison.OrdinalIgnoreCase));

                if (attachmentsInFolder.Any())
                {
                  WpDefaultFolder defaultFolder = defaultFolders.FirstOrDefault(f => f.Id == folder.WpDefaultFolderId);
                  WpDocument folderDocument = documents.FirstOrDefault(d => d.Id == folder.WpDocumentId);

                  string header = folderDocument != null ? folderDocument.WpDocumentName : null;
                  // Header precedence is the folder's own name, then the default folder name, then
                  // the linked document's name. With FolderNumbering "03" and FolderName "Bank"
                  // the header becomes "03 Bank". If every name is empty, only the numbering and a
                  // trailing space remain.
                  if (!string.IsNullOrWhiteSpace(defaultFolder != null ? defaultFolder.FolderName : null))
                    header = defaultFolder.FolderName;

                  if (!string.IsNullOrWhiteSpace(folder.FolderName))
                    header = folder.FolderName;

                  if (!string.IsNullOrWhiteSpace(folder.FolderNumbering))
                    header = string.Format("{0} {1}", folder.FolderNumbering, header);

                  observable.Add(new FolderNodeViewModel
                  {
                    Document = null,
                    Header = header,
                    IsExpanded = true
                  });

                  foreach (Attachment attachment in attachmentsInFolder)
                  {
                    observable.Add(this.CreateAttachmentItem(attachment));
                  }
                }
              }
            }

            if (otherAttachments.Any())
            {
              observable.Add(new DocumentNodeViewModel
              {
                Document = null,
                Header = "Dokumente ohne Ordner",
                IsExpanded = true
              });

              foreach (Attachment attachment in otherAttachments)
              {
                observable.Add(this.CreateAttachmentItem(attachment));
              }
            }
          }
        }
      }

      // The same placeholder rule as in FillDocumentCollection applies, including the trailing
      // null entry. It also applies when the document is null.
      if (observable.Count == 0)
      {
        observable.Add(new DocumentNodeViewModel
        {
          Document = null,
          Header = "\aSEPARATORA\a" + NoAttachmentsMessage
        });
        observable.Add(null);
      }
    }
    #endregion
  }
}
