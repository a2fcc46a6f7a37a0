/*
 * Copies the document values of a legacy Jahresabschluss from SQL source tables into the
 * DictDocumentValues of a WpDocument. AddDocumentValuesToWpDocument picks, by the template's
 * unique name, which source tables (keys of WpSoft3TableNames), which mapping dictionaries
 * (GetDictionary) and which context ids apply. It calls AddSingleDocumentValuesToWpDocument once
 * per combination and saves the unit of work after each call. Each single call runs one query on
 * the shared command source qti, turns every row into a WpSoft3_DocumentValue and maps it through
 * GetWpDocValueFromSourceValue. Dispose closes qti, so every transfer has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using GarlaLio.Models;

namespace GarlaLio.DataTransfer
{
  public partial class WpSoft3LegacyHelper : IDisposable
  {
    /// <summary>
    /// Returns the source table mapped to a full class name. It returns null for a null or empty
    /// name and for an unmapped one, and AddSingleDocumentValuesToWpDocument then skips the
    /// transfer.
    /// </summary>
    public static string GetWpSoft3TableName(string fullClassName)
    {
      if (!fullClassName.IsNullOrEmpty())
      {
        if (WpSoft3TableNames.ContainsKey(fullClassName))
        {
          return WpSoft3TableNames[fullClassName];
        }
      }
      return null;
    }

    public void AddDocumentValuesToWpDocument(WpModelUnitOfWork uow, Jahresabschluss sourceJAP, WpDocument document)
    {
      var tmpDoc = document as WpDefaultDocument;
      // The type id is read before the document variable is reloaded, and it stays fixed for all
      // passes below.
      var tmpTypeId = tmpDoc.GetDocumentTypeId();
      var templateUniqueName = tmpDoc.UniqueName;
      // The runtime type name is the prefix for the table and dictionary keys below, for example
      // fullClassName + "Values".
      var fullClassName = tmpDoc.GetType().ToString();
      var sourceTableName = String.Empty;
      Dictionary<string, string> dict = null;
      // The id is kept so the document can be fetched again with FindById after each save.
      var assessmentId = document.Id;

      // The named cases index WpSoft3TableNames directly instead of going through
      // GetWpSoft3TableName, so their keys must exist there.
      switch (templateUniqueName)
      {
        case "T_HAUPTTEIL":
        {
          dict = GetDictionary("AnnualHappening");
          // Every T_HAUPTTEIL pass reads the same "Values" table; only the context id and the
          // dictionary change between passes.
          sourceTableName = WpSoft3TableNames[fullClassName + "Values"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappening", fullClassName, sourceTableName, dict);
          // After each save the local reference is dropped, a collection is forced, and the
          // document is fetched fresh by id, so the next pass adds to the reloaded instance.
          uow.SaveChanges();
          document = null;
          GC.Collect();
          GC.WaitForPendingFinalizers();
          document = uow.FindById<WpDocument>(assessmentId);

          // Ob ggf. geprueft und/oder ESt-Beratung
          var contextId = "NoAssessmentPerformed";
          // The context stays "NoAssessmentPerformed" unless the type id is one of the three
          // identifiers below.
          if (tmpTypeId != null)            
          {

            if (tmpTypeId == WpDocumentIdentifiers.SITUATIONSANALYSE_AUFRAGSANNAHME_ERSTE_PRUEFHANDLUNG ||
                tmpTypeId == WpDocumentIdentifiers.SITUATIONSANALYSE_AUFRAGSANNAHME_ERSTE_PRUEFHANDLUNG_ESTB ||
                tmpTypeId == WpDocumentIdentifiers.HAUPTTEIL_JE_VORHANDEN)
            {
              contextId = "AssessmentPerformed";
            }
          }
          dict = GetDictionary(contextId);
          sourceTableName = WpSoft3TableNames[fullClassName + "Values"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          document = null;
          GC.Collect();
          GC.WaitForPendingFinalizers();
          document = uow.FindById<WpDocument>(assessmentId);

          // The type id is concatenated with "AnnualHappening", so type id "X" gives
          // "XAnnualHappening"; a null type id gives just "AnnualHappening".
          contextId = tmpTypeId + "AnnualHappening";
          dict = GetDictionary(fullClassName + "Values");
          sourceTableName = WpSoft3TableNames[fullClassName + "Values"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          document = null;
          GC.Collect();
          GC.WaitForPendingFinalizers();
          document = uow.FindById<WpDocument>(assessmentId);

          dict = GetDictionary(templateUniqueName);
          sourceTableName = WpSoft3TableNames[fullClassName + "Values"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, templateUniqueName, fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          document = null;
          GC.Collect();
          GC.WaitForPendingFinalizers();
          document = uow.FindById<WpDocument>(assessmentId);

          // This pass repeats the earlier one with the same context id, dictionary and table, and
          // the pass at the end repeats the first "AnnualHappening" pass.
          contextId = tmpTypeId + "AnnualHappening";
          dict = GetDictionary(fullClassName + "Values");
          sourceTableName = WpSoft3TableNames[fullClassName + "Values"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          document = null;
          GC.Collect();
          GC.WaitForPendingFinalizers();
          document = uow.FindById<WpDocument>(assessmentId);

          dict = GetDictionary("AnnualHappening");
          sourceTableName = WpSoft3TableNames[fullClassName + "Values"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappening", fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          document = null;
          GC.Collect();
          GC.WaitForPendingFinalizers();
          document = uow.FindById<WpDocument>(assessmentId);
          // The return leaves the method; the break statements in other cases do the same, because
          // nothing follows the switch.
          return;
        }
        case "HAUPTTEIL_URTEILSABSCHNITT":
        {
          // This case has two passes, from two tables with two contexts, into the same document
          // instance without a reload between them.
          dict = GetDictionary(fullClassName + "Jahresereignisse");
          sourceTableName = WpSoft3TableNames[fullClassName + "Jahresereignisse"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappeningAttestationRestriction", fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          dict = GetDictionary(fullClassName + "AuditComments");
          sourceTableName = WpSoft3TableNames[fullClassName + "AuditComments"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AttestationRestriction", fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          return;
        }
        case "ALLGEMEINE_AUFTRAGSBEDINGUNGEN":
        {
          // Both passes in this case use the context "AnnualHappening" but read different tables.
          dict = GetDictionary(fullClassName + "AuditCommentValues_ErsteTexteAllgemeineAuftragsbedingungen");
          sourceTableName = WpSoft3TableNames[fullClassName + "AuditCommentValues_ErsteTexteAllgemeineAuftragsbedingungen"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappening", fullClassName, sourceTableName, dict);
          uow.SaveChanges();

          dict = GetDictionary(fullClassName + "AnnualHappeningValues");
          sourceTableName = WpSoft3TableNames[fullClassName + "AnnualHappeningValues"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappening", fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          break;
        }
        case "HAUPTTEIL_PRUEFUNGSBEGLEITZEICHEN":
        {
          dict = GetDictionary(fullClassName + "AnnualHappeningValues");
          sourceTableName = WpSoft3TableNames[fullClassName + "AnnualHappeningValues"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappening", fullClassName, sourceTableName, dict);
          uow.SaveChanges();

          dict = GetDictionary(fullClassName + "UbBookkeepingValues");
          sourceTableName = WpSoft3TableNames[fullClassName + "UbBookkeepingValues"];
          // The bookkeeping table is mapped under the "ExaminationSign" context.
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "ExaminationSign", fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          break;
        }
        case "WP_HAUPTTEIL_PRUEFUNGSBEGLEITZEICHEN_MIT_MANGEL":
        {
          dict = GetDictionary(fullClassName + "AnnualHappeningValues");
          sourceTableName = WpSoft3TableNames[fullClassName + "AnnualHappeningValues"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "AnnualHappening", fullClassName, sourceTableName, dict);
          uow.SaveChanges();

          dict = GetDictionary(fullClassName + "UbBookkeepingValues");
          sourceTableName = WpSoft3TableNames[fullClassName + "UbBookkeepingValues"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "ExaminationSignWithShortcoming", fullClassName, sourceTableName, dict);
          uow.SaveChanges();

          // Both the bookkeeping and the preparation-note passes use the context
          // "ExaminationSignWithShortcoming".
          dict = GetDictionary(fullClassName + "PreparationObligationNoteValues");
          sourceTableName = WpSoft3TableNames[fullClassName + "PreparationObligationNoteValues"];
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, "ExaminationSignWithShortcoming", fullClassName, sourceTableName, dict);
          uow.SaveChanges();
          break;
        }
        default:
        {
          // Any other template uses its class name as both the dictionary key and the context id.
          dict = GetDictionary(fullClassName);
          AddSingleDocumentValuesToWpDocument(sourceJAP, document, fullClassName, fullClassName, GetWpSoft3TableName(fullClassName), dict);
          uow.SaveChanges();

          return;
        }
      }
    }

    /// <summary>
    /// Does nothing if the table name is null or empty, if dict is null, or if fullClassName is
    /// empty. The added values are not saved here; the caller saves.
    /// </summary>
    public void AddSingleDocumentValuesToWpDocument(Jahresabschluss sourceJAP, WpDocument document, string contextId, string fullClassName, string sourceTableName, Dictionary<string, string> dict)
    {
      if (!sourceTableName.IsNullOrEmpty())
      {
          if (dict != null && !fullClassName.IsNullOrEmpty())
          {
              SqlDataReader readerDocValues = null;
              SqlCommand sqlCommand = null;


              try
              {
                  sqlCommand = this.qti.CreateCommand();
                  // The command selects every column of the source table plus the VALUEID from
                  // wp_valueassignment whose DOCVALUEID and JAPID match the row. The table name is
                  // part of the command text, while the filter values are passed as parameters.
                  sqlCommand.CommandText = "SELECT *, (SELECT wv.VALUEID from wp_valueassignment AS wv WHERE wv.DOCVALUEID = wp.ValueID AND wv.JAPID = wp.JAPID) FROM " + sourceTableName + " AS wp WHERE wp.VALUEID = @valueId AND wp.JAPID = @japId";
                  // The VALUEID filter gets the company id and the JAPID filter gets the record's
                  // own id, both bound as strings.
                  sqlCommand.Parameters.AddWithValue("@valueId", sourceJAP.CompanyId.ToString());
                  sqlCommand.Parameters.AddWithValue("@japId", sourceJAP.Id.ToString());

                  readerDocValues = sqlCommand.ExecuteReader();
                  while (readerDocValues.Read())
                  {
                      var docValue = readerDocValues.TransposeTo<WpSoft3_DocumentValue>();

                      // Because dict is passed by ref, the callee may replace the dictionary used
                      // for later rows. A null result skips the row.
                      var wpDocValue = GetWpDocValueFromSourceValue(docValue, ref dict, contextId, DocumentLevelIsTemporaryAssessment);
                      if (wpDocValue != null)
                      {
                          document.DictDocumentValues.Add(wpDocValue);

                      }
                  }
              }
              finally
              {
                // The finally block releases the reader and the command even when the query or the
                // mapping throws, and the exception still propagates. The qti connection stays
                // open for the next call.
                readerDocValues?.Close();
                readerDocValues?.Dispose();
                readerDocValues = null;
                sqlCommand.SafeDispose();
                sqlCommand = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
          }

      }
    }
  
    /// <summary>
    /// Closes and disposes qti, which every query in this class uses.
    /// </summary>
    public void Dispose()
    {
        this.qti.SafeClose();
        this.qti.SafeDispose();
    }
  }
}
