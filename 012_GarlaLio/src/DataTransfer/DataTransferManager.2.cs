using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Interface;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.DataModels.Utils;
using log4net;
using LinqToDB;

namespace GarlaLio.DataTransfer
{
  public partial class DataTransferManager : DataTransferBase
  {
    /// <summary>
    /// Returns the target company id: NewApp.Id when an existing engagement is updated, or a
    /// freshly generated id when a new one is created. When transfer.Selected is null nothing is
    /// touched and Guid.Empty is returned.
    /// </summary>
    public Guid CloneJap(DbTransferInfo transfer, bool transferJapOnly)
    {
      Guid newDbItemId = Guid.Empty;
      if (transfer.Selected != null)
      {
        var db = WpSoftDatabase.Get(PathUtils.GetTemplateDbPath(transfer.ActiveUser));
        try
        {
          var builder = QueryBuilder.Get(PathUtils.GetTemplateDbPath(transfer.ActiveUser));
          try
          {
            Guid prevCompanyId = Guid.Empty;
            List<WpDocument> existingWpDocuments = new List<WpDocument>();
            // A non-empty NewApp.Id means the target engagement already exists, so its rows are
            // updated instead of inserted.
            if (transfer.NewApp.Id != Guid.Empty)
            {
              prevCompanyId = transfer.NewApp.Id;
              // Loaded before any cloning so that documents already in the target can be matched
              // by reference number further down.
              existingWpDocuments = CloneHelpers.GetWpDocuments(builder, transfer.Subject.DataBaseType, transfer.NewApp.Id);
              var currentDbValues = new Dictionary<string, IValue>();
              currentDbValues.Add(nameof(AWpDocument.IsDeleted), QueryBuilder.Var(nameof(AWpDocument.IsDeleted)));
              currentDbValues.Add(nameof(AWpDocument.IsInEditMode), QueryBuilder.Var(nameof(AWpDocument.IsInEditMode)));
              currentDbValues.Add(nameof(WpDocument.IsProtected), transfer.NewApp.IsProtected.ToDbValue());
              ColumnValues cv = new ColumnValues(currentDbValues);
              if (IsTemplateTransfer)
              {
                ColumnValues overridableFn = cv;
                CollectionManager.AddRange(overridableFn, new string[]
                {
                  nameof(SubjectTableAssignmentWpDocument.Optional),
                  nameof(SubjectTableAssignmentWpDocument.RecordNumberUnique)
                });
              }
              ColumnValues ifilter = new ColumnValues();
              ifilter.Add(nameof(AWpDocument.CompanyId), transfer.Selected.Id.ToDbValue());
              ColumnValues ofilter = new ColumnValues();
              ofilter.Add(nameof(AWpDocument.Name), transfer.NewApp.Id.ToDbValue());
              builder.Update(db.WpDocuments.TableName, cv, CloneHelpers.GetCloneWhere(transfer.Subject, DatabaseTables.WpDocuments), ifilter, ofilter);
            }
            else
            {
              // The new company id is generated here and reused for every cloned document and
              // account, so they all land in the same engagement.
              prevCompanyId = Guid.NewGuid();
              var values = new Dictionary<string, IValue>();
              values.Add(nameof(AWpDocument.CompanyId), prevCompanyId.ToDbValue());
              values.Add(nameof(AWpDocument.IsDeleted), QueryBuilder.Var(nameof(AWpDocument.IsDeleted)));
              values.Add(nameof(WpDocument.ReferenceNumber), transfer.NewApp.ReferenceNumber.ToString().ToDbValue());
              values.Add(nameof(AWpDocument.IsInEditMode), false.ToDbValue());
              values.Add(nameof(WpDocument.IsProtected), transfer.NewApp.IsProtected.ToDbValue());
              ColumnValues cv = new ColumnValues(values);
              ColumnValues ifilter = new ColumnValues();
              ifilter.Add(nameof(AWpDocument.CompanyId), transfer.Selected.Id.ToDbValue());
              builder.InsertInto(db.WpDocuments.TableName, cv, CloneHelpers.GetCloneWhere(transfer.Subject, DatabaseTables.WpDocuments), ifilter);
            }
            // With transferJapOnly set, only the engagement rows are written; the final update and
            // commit below still run.
            if (!transferJapOnly)
            {
              List<WpDocument> wpDocumentsToClone = CloneHelpers.GetWpDocuments(builder, transfer.DataBaseType, transfer.Selected.Id);
              Dictionary<Guid, Guid> wpDocumentIds = new Dictionary<Guid, Guid>();
              Dictionary<string, Guid> documentRefIds = new Dictionary<string, Guid>();
              // Keyed by reference number; two existing documents with the same reference number
              // make Add throw.
              foreach (var wpDocument in existingWpDocuments)
              {
                documentRefIds.Add(wpDocument.ReferenceNumber, wpDocument.Id);
              }
              foreach (var wpDocument in wpDocumentsToClone)
              {
                // A source document whose reference number already exists in the target is not
                // cloned again; its existing id is reused as the mapping target.
                if (!documentRefIds.TryGetValue(wpDocument.ReferenceNumber, out Guid newWpDocumentId))
                {
                  var clonedWpDocument = wpDocument.Clone(new WpDocument());
                  newWpDocumentId = clonedWpDocument.Id;
                  clonedWpDocument.CompanyId = prevCompanyId;
                  var prevWpDocumentId = wpDocument.PrevWpDocumentId;
                  if (prevWpDocumentId != null)
                  {
                    // The predecessor resolves only if it came earlier in wpDocumentsToClone,
                    // since the map is filled in list order. Otherwise the link keeps the source
                    // value and a warning is logged.
                    if (wpDocumentIds.TryGetValue(prevWpDocumentId.Value, out Guid wpDocumentId))
                    {
                      clonedWpDocument.PrevWpDocumentId = wpDocumentId;
                    }
                    else
                    {
                      log.Warn($"Previous document {prevWpDocumentId.Value} from the document queue was not cloned.");
                    }
                  }
                  // The next link is set to the clone's own id, not to a successor.
                  clonedWpDocument.NextWpDocumentId = newWpDocumentId;
                  db.Add(clonedWpDocument);
                }
                // Every source document gets an entry, reused or newly cloned, so later steps can
                // remap ids through this one map. A repeated source id makes Add throw.
                wpDocumentIds.Add(wpDocument.Id, newWpDocumentId);
              }
              Dictionary<string, string> contextIds = new Dictionary<string, string>();
              // Only active documents carry a context value. At most one "ContextDocument" value
              // with a non-empty ContextId is copied per document.
              foreach (WpDocument wpDocument in wpDocumentsToClone.Where(PredicateCache.Instance.IsActiveDocument))
              {
                if (wpDocumentIds.TryGetValue(wpDocument.Id, out Guid newWpDocumentId))
                {
                  WpDocumentValue contextValue = db.WpDocumentValues.FirstOrDefault(x => x.WpDocumentId == wpDocument.Id && x.PersistenceId == "ContextDocument" && !string.IsNullOrEmpty(x.ContextId));
                  if (contextValue != null)
                  {
                    var clonedContextValue = contextValue.Clone();
                    clonedContextValue.WpDocumentId = newWpDocumentId;
                    // Source documents sharing a ContextId get the same new context id, so their
                    // grouping survives the copy. For example, two documents with source context
                    // "a" both receive one shared new GUID.
                    if (!contextIds.TryGetValue(contextValue.ContextId, out string contextId))
                    {
                      contextId = Guid.NewGuid().ToString();
                    }
                    // New ids are stored upper case, and that upper-case form is what later
                    // lookups for the same source context return.
                    clonedContextValue.ContextId = contextId.ToUpperInvariant();
                    db.Add(clonedContextValue);
                    contextIds[contextValue.ContextId] = clonedContextValue.ContextId;
                  }
                }
              }
              // Document values are copied only for inactive documents.
              IEnumerable<WpDocument> toClone = wpDocumentsToClone.Where(PredicateCache.Instance.IsInactiveDocument);
              List<WpDocumentValue> wpDocumentValuesForClone = CloneHelpers.GetWpDocumentValues(builder, transfer.DataBaseType, transfer.Selected.Id);
              foreach (WpDocument wpDocument in toClone)
              {
                if (wpDocumentIds.TryGetValue(wpDocument.Id, out Guid newWpDocumentId))
                {
                  // ToList takes a snapshot of the matching values before the inner loop adds
                  // clones.
                  foreach (var wpDocumentValue in wpDocumentValuesForClone.Where(x => x.WpDocumentId == wpDocument.Id).ToList())
                  {
                    // A value is copied only when its linked document appears in the id map;
                    // otherwise it is logged and skipped.
                    if (wpDocumentIds.TryGetValue(wpDocumentValue.LinkedWpDocumentId.Value, out Guid linkedWpDocumentId))
                    {
                      var clonedWpDocumentValue = wpDocumentValue.Clone();
                      clonedWpDocumentValue.WpDocumentId = newWpDocumentId;
                      clonedWpDocumentValue.LinkedWpDocumentId = linkedWpDocumentId;
                      db.Add(clonedWpDocumentValue);
                    }
                    else
                    {
                      log.Warn($"Document {wpDocumentValue.LinkedWpDocumentId.Value} was not found in Document Browser.");
                    }
                  }
                }
              }
              var accounts = CloneHelpers.GetAccounts(builder, transfer.DataBaseType, transfer.Selected.Id);
              var accountRefIds = new Dictionary<Guid, Guid>();
              // An account's group is remapped only if the group account came earlier in this
              // list. Otherwise the cloned AccountGroupId stays as cloned and a warning is logged.
              foreach (var account in accounts)
              {
                var clonedAccount = account.Clone();
                clonedAccount.CompanyId = prevCompanyId;
                var accountId = account.AccountGroupId;
                if (accountId != null)
                {
                  if (accountRefIds.TryGetValue(accountId.Value, out Guid id))
                  {
                    // An empty mapped id leaves the cloned group id unchanged.
                    if (id != Guid.Empty)
                    {
                      clonedAccount.AccountGroupId = id;
                    }
                  }
                  else
                  {
                    log.Warn($"Account group id {accountId.Value} for account doesn't exist.");
                  }
                }
                db.Add(clonedAccount);
                // Filled after Add so that accounts listed later can find this one as their group.
                accountRefIds.Add(account.Id, clonedAccount.Id);
              }
              var accountToWpDocumentAssignments = CloneHelpers.GetAccountToWpDocumentAssignments(builder, transfer.DataBaseType, transfer.Selected.Id);
              foreach (var assignment in accountToWpDocumentAssignments)
              {
                // Each assignment has its own try block, so one failing assignment is logged
                // without stopping the rest.
                try
                {
                  var temp = assignment.Clone();
                  // Both the document and the account must have been mapped; if either is missing,
                  // the assignment is logged and dropped.
                  if (wpDocumentIds.TryGetValue(assignment.WpDocumentId, out Guid wpDocumentRefId) && accountRefIds.TryGetValue(assignment.AccountId, out Guid accountReId))
                  {
                    temp.WpDocumentId = wpDocumentRefId;
                    temp.AccountId = accountReId;
                    db.Add(temp);
                  }
                  else
                  {
                    log.Warn($"Account id {assignment.AccountId} or wpDocumentId {assignment.WpDocumentId} doesn't exists.");
                  }
                }
                catch (Exception ex)
                {
                  if (log.IsErrorEnabled)
                  {
                    log.Error(ex);
                  }
                }
              }
              var accountingRecords = CloneHelpers.GetAccountingRecords(builder, transfer.DataBaseType, transfer.Selected.Id);
              var accountingRecordRefToClone = new Dictionary<Guid, Guid>();
              foreach (var accountingRecord in accountingRecords)
              {
                var clonedAccountingRecord = accountingRecord.Clone();
                // Records whose account was not mapped are dropped. Their targets are then dropped
                // as well, because they are missing from accountingRecordRefToClone.
                if (accountRefIds.TryGetValue(accountingRecord.AccountId, out Guid newAccountId))
                {
                  clonedAccountingRecord.AccountId = newAccountId;
                  db.Add(clonedAccountingRecord);
                  accountingRecordRefToClone.Add(accountingRecord.Id, clonedAccountingRecord.Id);
                }
                else
                {
                  log.Warn($"Account id {accountingRecord.AccountId} doesn't Exists.");
                }
              }
              var accountTargets = CloneHelpers.GetAccountingRecordTargets(builder, transfer.DataBaseType, transfer.Selected.Id);
              foreach (var accountingRecordTarget in accountTargets)
              {
                var clonedAccountingRecordTarget = accountingRecordTarget.Clone();
                // A target is copied only when both its record and its account were cloned in the
                // steps above.
                if (accountingRecordRefToClone.TryGetValue(accountingRecordTarget.AccountingRecordId, out Guid accountingRecordRefId) &&
                    accountRefIds.TryGetValue(accountingRecordTarget.AccountId, out Guid accountReId))
                {
                  clonedAccountingRecordTarget.AccountingRecordId = accountingRecordRefId;
                  clonedAccountingRecordTarget.AccountId = accountReId;
                  db.Add(clonedAccountingRecordTarget);
                }
                else
                {
                  log.Warn($"AccountingRecordId {accountingRecordTarget.AccountingRecordId} or" +
                            $" AccountId {accountingRecordTarget.AccountId} doesn't exists.");
                }
              }
            }
            // This runs in both modes, after any cloning, and writes the source engagement's rows
            // again under the target company id with LastDate set.
            Dictionary<string, IValue> values2 = new Dictionary<string, IValue>();
            values2.Add("LastDate", true.ToDbValue());
            values2.Add(nameof(WpDocument.IsCopyOf), QueryBuilder.Var(nameof(WpDocument.IsCopyOf)));
            values2.Add(nameof(AWpDocument.CompanyId), prevCompanyId.ToDbValue());
            values2.Add(nameof(AWpDocument.Name), QueryBuilder.Var(nameof(AWpDocument.Name)));
            values2.Add(nameof(WpDocument.ReferenceNumber), QueryBuilder.Var(nameof(WpDocument.ReferenceNumber)));
            ColumnValues firstChange = new ColumnValues(values2);
            ColumnValues brief = new ColumnValues();
            brief.Add(nameof(AWpDocument.CompanyId), transfer.Selected.Id.ToDbValue());
            builder.InsertInto($"update {db.WpDocuments.TableName}", firstChange, CloneHelpers.GetCloneWhere(transfer.Subject, DatabaseTables.WpDocuments), brief);
            // Commit runs only after every step above has been queued; an exception before this
            // point skips it.
            db.Commit();
            return prevCompanyId;
          }
          finally
          {
            // The builder is disposed first, then the database in the outer finally, so both are
            // released even when cloning throws.
            if (builder != null)
            {
              builder.Dispose();
            }
          }
        }
        finally
        {
          if (db != null)
          {
            db.Dispose();
          }
        }
      }
      return newDbItemId;
    }

  }
}
