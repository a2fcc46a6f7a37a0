/*
 * Builds a listing of documents and their accounts that the page never saves. InitPage loads the
 * document tree without two excluded default documents and picks the parentless documents whose
 * default name contains "V. Prüfung: Prüffeld". It then lets PopulateTree call AddRow for each
 * node. AddRow adds header rows for inner nodes and hands leaves to AddRegularRow, which adds a
 * document row followed by one row per account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarlaLio.Helpers;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.AccountingImport
{
  using Constants = GarlaLio.Interface.Constants;
  public partial class ZugeordneteKontenPage : WpBasicPage
  {
    private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Kept as a field because AddRegularRow asks it for pre-headers while PopulateTree is running.
    /// </summary>
    protected MVVM.WpDocumentsTree documentTree = null;
    
    public ZugeordneteKontenPage()
      : base()
    {
      if (logger.IsDebugEnabled)
        logger.Debug("ZugeordneteKontenPage initialization started");

      InitializeComponent();
      // Nothing on this page is written back, so it is marked as not saveable.
      CanPageBeSaved = false;

      if (logger.IsDebugEnabled)
        logger.Debug("ZugeordneteKontenPage initialization finished");
    }

    public override void InitPage()
    {
      if (logger.IsDebugEnabled)
        logger.Debug("ZugeordneteKontenPage InitPage started");

      base.InitPage();

      using (WpSoftDatabase uow = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
      {
        documentTree = new MVVM.WpDocumentsTree();
        // The filter drops the Sollvorgaben and Haftungsverhaeltnisse default documents before the
        // tree is built.
        documentTree.Load(uow, true, (d) => (d.WpDefaultDocumentId != Constants.WpDefaultDocumentGuid.Sollvorgaben && d.WpDefaultDocumentId != Constants.WpDefaultDocumentGuid.Haftungsverhaeltnisse));

        // Rows are added between BeginInit and EndInit, still inside the using block, so the
        // context stays open while PopulateTree runs.
        BeginInit();

        var toplevel = new List<WpDocument>();
        toplevel = documentTree.Documents.Where(d => (d.WpDefaultDocument.Name.Contains("V. Prüfung: Prüffeld") && d.WpDefaultDocument.ParentDefaultDocumentId == null)).OrderBy(d => (d.Position)).ToList();

        documentTree.PopulateTree(AddRow, toplevel);

        EndInit();
      }

      if (logger.IsDebugEnabled)
        logger.Debug("ZugeordneteKontenPage InitPage finished");
    }

    /// <summary>
    /// Callback for PopulateTree. Leaves become full rows, and a level-0 inner node gets a
    /// ReportSubHeader0 header unless it is MenuV, which gets no row. Deeper inner nodes get
    /// ReportSubHeader1.
    /// </summary>
    protected void AddRow(WpDocument document, int level, int orderNr, bool isLeaf)
    {
      MinoTia.SynGroupBox sgb = null;

      if (isLeaf)
      {
        AddRegularRow(document, level, orderNr, isLeaf);
        return;
      }

      if (level == 0)
      {
        if (document.WpDefaultDocumentId != Constants.WpDefaultDocumentGuid.MenuV)
        {
          sgb = TemplateHelpers.CreateRowTemplate(this, "ReportSubHeader0");
          TemplateHelpers.SetTemplateContent(sgb, "tbDocName", document.UserdefinedNameOrDefault);
          grbPosten.Children.Add(sgb);
        }
      }
      else
      {
        sgb = TemplateHelpers.CreateRowTemplate(this, "ReportSubHeader1");
        TemplateHelpers.SetTemplateContent(sgb, "tbDocName", document.UserdefinedNameOrDefault);
        grbPosten.Children.Add(sgb);
      }
    }

    protected virtual void AddRegularRow(WpDocument document, int level, int orderNr, bool isLeaf)
    {
      MinoTia.SynGroupBox sgb = null;

      // A non-empty pre-header makes the leaf first emit a header row through AddRow with isLeaf
      // false, styled by its level. At level 0 for MenuV, that adds nothing.
      string preHeader = documentTree.GetPreHeader(document);
      if (!string.IsNullOrEmpty(preHeader))
      {
        AddRow(document, level, orderNr, false);
      }

      // Add the template for the document name
      sgb = TemplateHelpers.CreateRowTemplate(this, "DocumentRow");
      TemplateHelpers.SetTemplateContent(sgb, "tbDocName", document.UserdefinedNameOrDefault);
      grbPosten.Children.Add(sgb);

      if (document.GetAccounts().Count > 0)
      {
        foreach (var account in document.GetAccounts())
        {
          sgb = TemplateHelpers.CreateRowTemplate(this, "AccountRow");
          TemplateHelpers.SetTemplateContent(sgb, "tbAccountNo", account.Number);
          TemplateHelpers.SetTemplateContent(sgb, "tbAccountName", account.Name);
          TemplateHelpers.SetTemplateContent(sgb, "tbAccountValue", account.Value);
          // When PreviousValue is null, tbAccountPreviousValue keeps whatever the template gives
          // it.
          if (account.PreviousValue.HasValue)
            TemplateHelpers.SetTemplateContent(sgb, "tbAccountPreviousValue", account.PreviousValue.Value);
          grbPosten.Children.Add(sgb);
        }
      }
    }
  }
}
