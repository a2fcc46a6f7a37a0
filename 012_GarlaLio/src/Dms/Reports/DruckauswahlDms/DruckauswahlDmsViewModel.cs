/*
 * Builds three flat, ordered lists of print-dialog entries: header, group and default elements
 * mixed with checkable attachment entries. The three lists cover the base area, the Zahlenmodul
 * area and the folder contents. Init loads the current Jahresabschluss's documents once and fills
 * each list, through InitArea with the recursive addPosition, or through InitAreaOi. The check-all
 * commands copy an IsXAllSelected flag onto every checkable entry of one list. PrintAttachments
 * stores the chosen printer in currentPrinter, then sends each checked attachment to
 * IAttachmentPrintingService one at a time, in the order base, Zahlenmodul, folder contents.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using LinqToDB;
using CommonServiceLocator;
using GarlaLio.Commands;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Reports;
using GarlaLio.Services.Attachments.Printing;

namespace GarlaLio.Dms.Reports.DruckauswahlDms
{
  using Constants = GarlaLio.Interface.Constants;
  class DruckauswahlDmsViewModel : ViewModelBase
  {
    /// <summary>
    /// Assigned only by PrintAttachments; PrintAttachment run through PrintAttachmentCommand uses
    /// whatever printer was stored last, which is null until PrintAttachments has run.
    /// </summary>
    private WpPrinter currentPrinter;
    protected const string NoAttachmentsText = "Keine angehängten Dateien vorhanden.";
    /// <summary>
    /// Resolved from the service locator when the instance is constructed, so the locator must be
    /// configured before this view model is created.
    /// </summary>
    protected readonly IAttachmentPrintingService attachmentPrintingService = ServiceLocator.Current.GetInstance<IAttachmentPrintingService>();

    public DruckauswahlDmsViewModel()
    {
      // PrintAttachmentCommand is only assigned when the DMS module is active; otherwise it stays
      // null.
      if (WpSingleton.IsDmsModuleActive)
      {
        InitializeCommands();
      }
    }

    public string BaseHeader => WpSingleton.Instance.IsKonzernModusActive ? "Konzernmodul" : "Grundmodul";
    // Alle Wpdocument die für das Drucken verwendet werden können
    // Aller Wpdocuments der Oberfläche Ordnerinhalte
    private readonly ObservableCollection<object> _oiDocuments = new ObservableCollection<object>();

    // Alle Wpdocument der Grundoberfläche
    private readonly ObservableCollection<object> _gmDocuments = new ObservableCollection<object>();

    // Alle Wpdocument der Konzernoberfläche
    private readonly ObservableCollection<object> _zmDocuments = new ObservableCollection<object>();

    // Die Ordnungsreihenfolge der einzelnen Bereich
    protected static readonly List<string> CustomSortOrder = new List<string>
    {
      "Dauerakte",
      "Hauptakte",
      "Arbeitspapiere"
    };

    #region Selektionslogik

    /// <summary>
    /// Plain auto-properties without change notification; the check-all commands read the value the
    /// view's binding has already written.
    /// </summary>
    public bool IsBaseAllSelected { get; set; }
    public bool IsZmAllSelected { get; set; }
    public bool IsOiAllSelected { get; set; }


    private ICommand _checkAllBaseCommand;

    public ICommand CheckAllBaseCommand
    {
      get
      {
        // Created on first access and cached, so the view always binds to the same command
        // instance.
        return _checkAllBaseCommand ?? (_checkAllBaseCommand = new DelegateCommand(CheckAllBase));
      }
    }

    private ICommand _checkAllZmCommand;

    public ICommand CheckAllZmCommand
    {
      get
      {
        return _checkAllZmCommand ?? (_checkAllZmCommand = new DelegateCommand(CheckAllZm));
      }
    }

    private ICommand _checkAllOiCommand;

    public ICommand CheckAllOiCommand
    {
      get
      {
        return _checkAllOiCommand ?? (_checkAllOiCommand = new DelegateCommand(CheckAllOi));
      }
    }

    #endregion

    #region Drucken

    public ObservableCollection<object> OiDocuments => _oiDocuments;

    public ObservableCollection<object> GmDocuments => _gmDocuments;

    public ObservableCollection<object> ZmDocuments => _zmDocuments;

    public ICommand PrintAttachmentCommand { get; private set; }

    #endregion

    private void CheckAllBase()
    {
      CheckAll(GmDocuments.OfType<CheckableAttachmentViewModel>(), IsBaseAllSelected);
    }

    private void CheckAllZm()
    {
      CheckAll(ZmDocuments.OfType<CheckableAttachmentViewModel>(), IsZmAllSelected);
    }

    private void CheckAllOi()
    {
      CheckAll(OiDocuments.OfType<CheckableAttachmentViewModel>(), IsOiAllSelected);
    }

    /// <summary>
    /// OfType in the callers drops headers, groups and the null placeholder entries, so only
    /// attachment entries are touched; the notification is raised explicitly for each one.
    /// </summary>
    private void CheckAll(IEnumerable<CheckableAttachmentViewModel> attachments, bool isSelected)
    {
      foreach (var attachment in attachments)
      {
        attachment.IsChecked = isSelected;
        attachment.OnPropertyChanged("IsChecked");
      }
    }

    protected virtual void InitializeCommands()
    {
      // The command parameter must be an AttachmentViewModel; the call passes its Entity to the
      // printing service.
      PrintAttachmentCommand = new DelegateCommand<AttachmentViewModel>(PrintAttachment);
    }

    public void PrintAttachments(WpPrinter printer, object context, int index)
    {
      currentPrinter = printer;
      // Only the IsChecked flag decides what is printed; entries from all three lists are printed
      // in list order.
      foreach (var cb in GmDocuments.OfType<CheckableAttachmentViewModel>().Where(cb => cb.IsChecked))
      {
        PrintAttachment(cb);
      }

      foreach (var cb in ZmDocuments.OfType<CheckableAttachmentViewModel>().Where(cb => cb.IsChecked))
      {
        PrintAttachment(cb);
      }

      foreach (var cb in OiDocuments.OfType<CheckableAttachmentViewModel>().Where(cb => cb.IsChecked))
      {
        PrintAttachment(cb);
      }
    }

    private void PrintAttachment(AttachmentViewModel attachment)
    {
      // One service call per attachment, each with a single-element list.
      attachmentPrintingService.PrintAttachments(new List<Models.Entities.Attachment> { attachment.Entity }, currentPrinter);
    }

    #region Fülle Liste der Dokumente

    //Baut die Kindelemente auf
    private bool addPosition(Models.Entities.WpDocument position, List<object> allChildren, List<Models.Entities.WpDocument> allDocuments)
    {
      // Returns true when this document has a writable attachment or when any descendant returned
      // true; entries are appended to allChildren in display order.
      var result = false;
      if (position != null && allChildren != null)
      {
        var children = allDocuments
          .Where(wd => wd.ParentWpDocumentId == position.Id)
          .OrderBy(wd => wd.Position)
          .ToList();

        // Read-only attachments are excluded from every list.
        var attachments = position.Attachments.Where(at => !at.IsReadOnly).ToList();
        //Tabnamen löschen, welche Kindelemente haben
        var titleList = attachments.Where(att => !string.IsNullOrEmpty(att.ContextId)).Select(att => att.ContextId)
          .Distinct().ToList();
        var hasTitle = titleList.Count > 0;
        bool isZMCustomCategory = true;
        bool isOICustomCategory = true;
        //Tabs aus der Dauerakte etc. nach der festgelegten Reihenfolge sortieren.
        if (titleList.Any())
        {
          // IndexOf gives -1 for ContextIds outside CustomSortOrder, null included, so those sort
          // first; OrderBy is stable. Example: ContextIds [Hauptakte, null, Dauerakte] get keys
          // [1, -1, 0] and end up as null, Dauerakte, Hauptakte.
          attachments = attachments.OrderBy(item =>
          {
            return CustomSortOrder.IndexOf(item.ContextId);
          }).ToList();
        }
        else
        {
          // Null or empty ContextId2 sorts first, so checklist attachments precede question
          // attachments. Example: ContextId2 [q2, null] yields the checklist group, the null
          // attachment, the question group, then q2.
          attachments = attachments.OrderBy(item => item.ContextId2).ToList();
          // The two flags mark whether each group header is still due; they are cleared when the
          // header is emitted, so each appears at most once.
          isOICustomCategory = attachments.Any(item => !string.IsNullOrEmpty(item.ContextId2));
          isZMCustomCategory = attachments.Any(item => string.IsNullOrWhiteSpace(item.ContextId2));
        }

        if (children.Any() || attachments.Any())
        {
          foreach (var attachment in attachments)
          {
            if (!result)
            {
              result = true;
            }
            if (titleList.Contains(attachment.ContextId))
            {
              allChildren.Add(new DefaultElementViewModel { WpDocument = position, Title = attachment.ContextId, HasChildren = false });
              // Removing the title makes sure it is emitted only before the first attachment with
              // that ContextId.
              titleList.Remove(attachment.ContextId);
            }

            if (!hasTitle)
            {
              if (isZMCustomCategory)
              {
                isZMCustomCategory = false;
                allChildren.Add(new GroupElementViewModel { WpDocument = position, Title = "Checklistenspezifische Dateianhänge", HasChildren = false });
              }

              // The non-short-circuit & gives the same result here because both operands are plain
              // bools.
              if (!string.IsNullOrEmpty(attachment.ContextId2) & isOICustomCategory)
              {
                isOICustomCategory = false;
                allChildren.Add(new GroupElementViewModel { WpDocument = position, Title = "Fragenspezifische Dateianhänge", HasChildren = false });
              }
            }


            allChildren.Add(GetAttachmentViewModel(attachment));
          }

          //Falls nur Fragen mit spezifischen Anhängen vorhanden sind den Abschnitt hinzufügen.
          if (!hasTitle & isOICustomCategory)
          {
            allChildren.Add(new GroupElementViewModel { WpDocument = position, Title = "Fragenspezifische Dateianhänge", HasChildren = false });
          }

          foreach (var child in children)
          {
            // The count is recorded before recursing so the child's header can be inserted in
            // front of its subtree.
            var itemsBeforeAddPosition = allChildren.Count;
            var res = addPosition(child, allChildren, allDocuments);
            // The child's header is added only when its subtree contributed entries.
            if (res)
            {
              result = res;
              // HasChildren reflects whether the child has any child documents at all, even if
              // they contributed no attachments.
              var hasChildren = allDocuments.Any(wd => wd.ParentWpDocumentId == child.Id);
              allChildren
                .Insert(itemsBeforeAddPosition, new DefaultElementViewModel { WpDocument = child, Title = child.UserdefinedNameOrDefault, HasChildren = hasChildren });
            }
          }
        }
        else
        {
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Virtual hook for the entry type; CheckAll and PrintAttachments only act on
    /// CheckableAttachmentViewModel entries.
    /// </summary>
    protected virtual object GetAttachmentViewModel(Models.Entities.Attachment attachment)
    {
      return new CheckableAttachmentViewModel(attachment);
    }


    //Holt Daten und baut befüllt die Listen an Dokumenten
    public void Init()
    {
      // Clearing first keeps repeated calls from duplicating entries.
      OiDocuments.Clear();
      GmDocuments.Clear();
      ZmDocuments.Clear();

      // The connection lives only for this call; every query is materialised with ToList inside
      // the using block.
      using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
      {
        // Alle Wp Dokumente in der ViewModel zu der aktuellen JA holen
        var gmDocuments = db.WpDocuments.LoadWith(x => x.WpDefaultDocument).Where(wp => wp.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && wp.Mapping != 7).ToList();

        var umbuchungsvorschlagsliste = gmDocuments.FirstOrDefault(wd => wd.WpDefaultDocumentId == Constants.WpDefaultDocumentGuid.Umbuchungsvorschlagsliste);
        var zahlenmodul = gmDocuments.FirstOrDefault(wd => wd.WpDefaultDocumentId == Constants.WpDefaultDocumentGuid.Zahlenmodul);
        if (umbuchungsvorschlagsliste != null && zahlenmodul != null)
        {
          // Changes only the loaded objects; nothing here writes them back. Position 300 is the
          // sort key of the list among Zahlenmodul's children, so the base area no longer sees it
          // as a root.
          umbuchungsvorschlagsliste.ParentWpDocumentId = zahlenmodul.Id;
          umbuchungsvorschlagsliste.Position = 300;
        }

        if (WpSingleton.IsDmsModuleActive)
        {
          // May be null; InitAreaOi then shows only the placeholder.
          var ordnerInhalte = gmDocuments.FirstOrDefault(wd => wd.WpDefaultDocumentId == Constants.WpDefaultDocumentGuid.OrdnerInhalte);
          var wpDefaultFolders = db.WpDefaultFolders.OrderBy(wdf => wdf.Position).ToList();
          var wpFolders = db.WpFolders.Where(wf => wf.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).OrderBy(wf => wf.FolderNumbering).ToList();

          InitAreaOi(OiDocuments, ordnerInhalte, wpDefaultFolders, wpFolders, gmDocuments);
        }


        // Top-level documents except Zahlenmodul and OrdnerInhalte, which get their own areas.
        var gmRoot = gmDocuments
          .Where(wd => !wd.ParentWpDocumentId.HasValue && (wd.WpDefaultDocumentId != Constants.WpDefaultDocumentGuid.Zahlenmodul && wd.WpDefaultDocumentId != Constants.WpDefaultDocumentGuid.OrdnerInhalte))
          .OrderBy(wd => wd.Position).ToList();

        if (!WpSingleton.IsDmsModuleActive)
        {
          // Without DMS, the folder-contents document is shown first in the base area instead.
          var ordnerInhalte = gmDocuments.Where(wd => wd.WpDefaultDocumentId == Constants.WpDefaultDocumentGuid.OrdnerInhalte).ToList();
          gmRoot.InsertRange(0, ordnerInhalte);
        }

        // addRoot true adds a header element for each root that has entries.
        InitArea(GmDocuments, gmRoot, gmDocuments, true);




        if (WpSingleton.Instance.IsKonzernModusInactive)
        {
          // Zahlenmodul roots get no header of their own; their children appear directly.
          var zmRoot = gmDocuments.Where(wd => !wd.ParentWpDocumentId.HasValue && wd.WpDefaultDocumentId == Constants.WpDefaultDocumentGuid.Zahlenmodul).OrderBy(wd => wd.Position).ToList();
          InitArea(ZmDocuments, zmRoot, gmDocuments, false);
        }

      }
    }


    //Baut die Baumstruktur auf
    public void InitArea(System.Collections.ObjectModel.ObservableCollection<object> content, List<Models.Entities.WpDocument> roots, List<Models.Entities.WpDocument> docs, bool addRoot)
    {
      // Each root is built into a temporary list so that nothing, not even its header, is added
      // when it yields no entries.
      foreach (var item in roots)
      {
        var children = new List<object>();
        var result = addPosition(item, children, docs);
        if (result)
        {
          if (addRoot)
          {
            content.Add(new HeaderElementViewModel { WpDocument = item, Title = item.UserdefinedNameOrDefault });
          }

          foreach (var child in children)
          {
            content.Add(child);
          }
        }
      }

      // An empty area gets a text entry followed by a null entry; the OfType filters skip both.
      if (content.Count == 0)
      {
        content.Add(new DefaultElementViewModel { WpDocument = null, Title = NoAttachmentsText });
        content.Add(null);
      }
    }


    public void InitAreaOi(ObservableCollection<object> content, Models.Entities.WpDocument root, List<Models.Entities.WpDefaultFolder> defaultFolders, List<Models.Entities.WpFolder> folders, List<Models.Entities.WpDocument> documents)
    {
      if (root != null)
      {
        // Sortierung der Dateihanhänge. Annahme: Dauerakte < Hauptakte < Arbeitspapiere
        foreach (var tab in CustomSortOrder)
        {
          // Recomputed for every tab from the same root attachments.
          var attachments = root.Attachments.Where(at => !at.IsReadOnly).ToList();
          // Tab matching ignores case using the current culture; attachments whose ContextId
          // matches no tab are not shown.
          var subPageAttachments = attachments.Where(at => !string.IsNullOrWhiteSpace(at.ContextId2) && tab.Equals(at.ContextId, System.StringComparison.CurrentCultureIgnoreCase));
          var generalAttachments = attachments.Where(at => string.IsNullOrWhiteSpace(at.ContextId2) && tab.Equals(at.ContextId, System.StringComparison.CurrentCultureIgnoreCase));
          if (subPageAttachments.Any() || generalAttachments.Any())
          {
            content.Add(new HeaderElementViewModel { WpDocument = null, Title = tab });
            if (subPageAttachments.Any())
            {
              content.Add(new DefaultElementViewModel { WpDocument = null, Title = "menüpunktspezifische Dateianhänge", HasChildren = false });
              // Folders come in FolderNumbering order; an attachment appears under a folder only
              // when its ContextId2 equals OrdnerinhalteSubPage.{folder.Id}, ignoring case.
              foreach (var folder in folders)
              {
                var wpfolderAttachments = subPageAttachments.Where(at => at.ContextId2.Equals($"OrdnerinhalteSubPage.{folder.Id}", System.StringComparison.CurrentCultureIgnoreCase));
                if (wpfolderAttachments.Any())
                {
                  var defaultFolder = defaultFolders.FirstOrDefault(wdf => wdf.Id == folder.WpDefaultFolderId);
                  var document = documents.FirstOrDefault(wd => wd.Id == folder.WpDocumentId);
                  // Title precedence, lowest to highest: document name, then default folder name,
                  // then the folder's own name.
                  var title = document?.UserdefinedNameOrDefault;
                  if (!string.IsNullOrWhiteSpace(defaultFolder?.FolderName))
                  {
                    title = defaultFolder.FolderName;
                  }
                  if (!string.IsNullOrWhiteSpace(folder.FolderName))
                  {
                    title = folder.FolderName;
                  }
                  if (!string.IsNullOrWhiteSpace(folder.FolderNumbering))
                  {
                    // The numbering is left-aligned and padded to width 5. Example: numbering A1
                    // and title Bank give "A1" plus three pad spaces, a separating space, then
                    // "Bank".
                    title = $"{folder.FolderNumbering,-5} {title}";
                  }

                  content.Add(new GroupElementViewModel { WpDocument = null, Title = title, HasChildren = false });
                  foreach (var attachment in wpfolderAttachments)
                  {
                    content.Add(GetAttachmentViewModel(attachment));
                  }
                }
              }
            }

            if (generalAttachments.Any())
            {
              // Attachments without ContextId2 follow the folder-specific ones under their own
              // heading.
              content.Add(new DefaultElementViewModel { WpDocument = null, Title = "menüpunktübergreifende Dateianhänge", HasChildren = false }); foreach (var attachment in generalAttachments)
              {
                content.Add(GetAttachmentViewModel(attachment));
              }
            }

          }
        }
      }

      // Also reached when root is null, so the area always has at least the placeholder.
      if (content.Count == 0)
      {
        content.Add(new DefaultElementViewModel { WpDocument = null, Title = NoAttachmentsText });
        content.Add(null);
      }
    }


    #endregion
  }
}
