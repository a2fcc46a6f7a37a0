/*
 * Copies one year-end engagement's working-paper documents, their stored values, accounts,
 * account-to-document assignments, accounting records and record targets into a target engagement,
 * which is either an existing one or a newly created row. Each stage clones source rows marked
 * EntityState.New and remaps their foreign keys through dictionaries built by earlier stages: old
 * document id to new, old account id to new, and old record id to new. The order is fixed:
 * documents come before values and assignments, accounts before assignments and records, and
 * records before targets. Rows whose references cannot be remapped are logged as warnings and
 * skipped. Nothing is written until the single SaveChanges at the end, and all clones share one
 * database context.
 */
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
using EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState;
using log4net;
using LinqToDB;

namespace GarlaLio.DataTransfer
{
  public partial class DataTransferManager : DataTransferBase
  {
    /// <summary>
    /// Returns the target company id: TargetJAP.Id when an existing engagement is updated, or a
    /// freshly generated id when a new one is created. When transfer.SourceJAP is null nothing is
    /// touched and Guid.Empty is returned.
    /// </summary>
    public Guid CloneJap(DbTransferInfo transfer, bool transferJapOnly)
    {
      // Stays Guid.Empty and is returned only when there is no source engagement.
      Guid newDbItemId = Guid.Empty;
      if (transfer.SourceJAP != null)
      {
        // Every clone below is attached to this one context, so the whole copy is committed or
        // lost together.
        var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
        try
        {
          var builder = new QueryBuilder();
          try
          {
            Guid prevCompanyId = Guid.Empty;
            List<WpDocument> existingWpDocuments = new List<WpDocument>();
            // A non-empty TargetJAP.Id means the target engagement already exists, so its rows are
            // updated instead of inserted.
            if (transfer.TargetJAP.Id != Guid.Empty)
            {
              prevCompanyId = transfer.TargetJAP.Id;
              // Loaded before any cloning so that documents already in the target can be matched
              // by name further down.
              existingWpDocuments = db.WpDocuments.Where(x => x.JahresabschlussId == transfer.TargetJAP.Id).ToList();
              // The engagement rows of the other layout (flags kept, IsProtected from the target) have no table
              // here: the target year-end row is the Jahresabschluss the caller saved (see DataTransferManager.Uncalled.cs).
            }
            else
            {
              prevCompanyId = Guid.NewGuid();
              // The target engagement row is the year-end row: written under the new id, with the source's deleted flag.
              db.Attach(new Jahresabschluss { Id = prevCompanyId, MandantId = transfer.TargetJAP.MandantId, Stichtag = transfer.TargetJAP.Stichtag, IsDeleted = transfer.SourceJAP.IsDeleted, IsFreezed = transfer.TargetJAP.IsFreezed, GroessenKlasse = string.Empty, GroessenKlasseGeprueftNach = string.Empty, LockComment = string.Empty, LockedBy = string.Empty, FreezedBy = string.Empty, FreezedPassword = string.Empty, EntityState = EntityState.New });
            }
            // With transferJapOnly set, only the engagement row (new case) is saved and the
            // returned id is the only result.
            if (!transferJapOnly)
            {
              List<WpDocument> wpDocumentsToClone = db.WpDocuments.Where(x => x.JahresabschlussId == transfer.SourceJAP.Id).ToList();
              // Maps every source document id to the id it has in the target, whether the document
              // was cloned or reused by name; values, assignments and parent links are all
              // remapped through it.
              Dictionary<Guid, Guid> wpDocumentIds = new Dictionary<Guid, Guid>();
              Dictionary<string, Guid> documentRefIds = new Dictionary<string, Guid>();
              // Keyed by name; two existing documents with the same name make Add throw.
              foreach (var wpDocument in existingWpDocuments)
              {
                documentRefIds.Add(wpDocument.Name, wpDocument.Id);
              }
              foreach (var wpDocument in wpDocumentsToClone)
              {
                // A source document whose name already exists in the target is not
                // cloned again; its existing id is reused as the mapping target.
                if (!documentRefIds.TryGetValue(wpDocument.Name, out Guid newWpDocumentId))
                {
                  // The copy gets a fresh id and is moved under the target engagement; Position is
                  // carried over explicitly.
                  var clonedWpDocument = new WpDocument(wpDocument) { Id = Guid.NewGuid(), Position = wpDocument.Position, EntityState = EntityState.New };
                  newWpDocumentId = clonedWpDocument.Id;
                  clonedWpDocument.JahresabschlussId = prevCompanyId;
                  var prevWpDocumentId = wpDocument.ParentWpDocumentId;
                  if (prevWpDocumentId != null)
                  {
                    // A parent is found only if it was handled earlier in this loop, because
                    // wpDocumentIds grows as the loop runs; otherwise the clone keeps whatever
                    // ParentWpDocumentId the copy constructor gave it and a warning is logged.
                    if (wpDocumentIds.TryGetValue(prevWpDocumentId.Value, out Guid wpDocumentId))
                    {
                      clonedWpDocument.ParentWpDocumentId = wpDocumentId;
                    }
                    else
                    {
                      log.Warn($"Parent document {prevWpDocumentId.Value} from the document tree was not cloned.");
                    }
                  }
                  db.Attach(clonedWpDocument);
                }
                // Reused documents are mapped too, so later stages write into the existing target
                // document instead of a clone.
                wpDocumentIds.Add(wpDocument.Id, newWpDocumentId);
              }
              // Maps a source ContextId to its new upper-case id, so that active documents sharing
              // one context in the source share one new context in the target.
              Dictionary<string, string> contextIds = new Dictionary<string, string>();
              foreach (WpDocument wpDocument in wpDocumentsToClone.Where(PredicateCache.Instance.IsActiveDocument))
              {
                if (wpDocumentIds.TryGetValue(wpDocument.Id, out Guid newWpDocumentId))
                {
                  // Only the first matching ContextDocument value with a non-empty ContextId is
                  // copied for each active document.
                  WpDocumentValue contextValue = db.WpDocumentValues.FirstOrDefault(x => x.WpDocumentId == wpDocument.Id && x.PersistenceId == "ContextDocument" && !string.IsNullOrEmpty(x.ContextId));
                  if (contextValue != null)
                  {
                    var clonedContextValue = new WpDocumentValue(contextValue) { EntityState = EntityState.New };
                    clonedContextValue.WpDocumentId = newWpDocumentId;
                    // Example: two active documents both with ContextId "a1" get the same new GUID
                    // string; the first generates it and the second finds it here.
                    if (!contextIds.TryGetValue(contextValue.ContextId, out string contextId))
                    {
                      contextId = Guid.NewGuid().ToString();
                    }
                    // Stored in upper case; on reuse the value is already upper case, so it stays
                    // unchanged.
                    clonedContextValue.ContextId = contextId.ToUpperInvariant();
                    db.Attach(clonedContextValue);
                    contextIds[contextValue.ContextId] = clonedContextValue.ContextId;
                  }
                }
              }
              // Inactive documents get all their values copied, whereas active documents get only
              // their context value above.
              IEnumerable<WpDocument> toClone = wpDocumentsToClone.Where(PredicateCache.Instance.IsInactiveDocument);
              // All source values are loaded in one query and filtered in memory for each document
              // below.
              List<WpDocumentValue> wpDocumentValuesForClone = db.WpDocumentValues.Where(x => x.WpDocument.JahresabschlussId == transfer.SourceJAP.Id).ToList();
              foreach (WpDocument wpDocument in toClone)
              {
                if (wpDocumentIds.TryGetValue(wpDocument.Id, out Guid newWpDocumentId))
                {
                  foreach (var wpDocumentValue in wpDocumentValuesForClone.Where(x => x.WpDocumentId == wpDocument.Id).ToList())
                  {
                    // The key is the detail document if the value points to one, otherwise the
                    // owning document. The owning document was already found at the line above the
                    // loop, so values without a detail link are always copied.
                    if (wpDocumentIds.TryGetValue(wpDocumentValue.DetailWpDocumentId ?? wpDocumentValue.WpDocumentId, out Guid linkedWpDocumentId))
                    {
                      var clonedWpDocumentValue = new WpDocumentValue(wpDocumentValue) { EntityState = EntityState.New };
                      clonedWpDocumentValue.WpDocumentId = newWpDocumentId;
                      // A value with no detail link keeps null; one with a link is pointed at the
                      // detail document's target id.
                      clonedWpDocumentValue.DetailWpDocumentId = wpDocumentValue.DetailWpDocumentId == null ? null : linkedWpDocumentId;
                      db.Attach(clonedWpDocumentValue);
                    }
                    else
                    {
                      log.Warn($"Document {wpDocumentValue.DetailWpDocumentId} was not found in Document Browser.");
                    }
                  }
                }
              }
              // Accounts are always cloned as new rows, even when the target engagement already
              // exists.
              var accounts = db.Accounts.Where(x => x.JahresabschlussId == transfer.SourceJAP.Id).ToList();
              var accountRefIds = new Dictionary<Guid, Guid>();
              foreach (var account in accounts)
              {
                var clonedAccount = new Account(account) { EntityState = EntityState.New };
                clonedAccount.JahresabschlussId = prevCompanyId;
                // RootAccountId is remapped only if the root account was cloned earlier in this
                // loop; otherwise a warning is logged and the copied value is left as it is.
                var accountId = account.RootAccountId;
                if (accountId != null)
                {
                  if (accountRefIds.TryGetValue(accountId.Value, out Guid id))
                  {
                    if (id != Guid.Empty)
                    {
                      clonedAccount.RootAccountId = id;
                    }
                  }
                  else
                  {
                    log.Warn($"Account group id {accountId.Value} for account doesn't exist.");
                  }
                }
                db.Attach(clonedAccount);
                // Records the source-to-clone mapping for child accounts, assignments, records and
                // targets; a duplicate source id would make Add throw.
                accountRefIds.Add(account.Id, clonedAccount.Id);
              }
              var accountToWpDocumentAssignments = db.AccountToWpDocumentAssignments.Where(x => x.Account.JahresabschlussId == transfer.SourceJAP.Id).ToList();
              foreach (var assignment in accountToWpDocumentAssignments)
              {
                // A failure on one assignment is caught here, so the remaining assignments are
                // still processed.
                try
                {
                  var temp = new AccountToWpDocumentAssignment(assignment) { EntityState = EntityState.New };
                  // Both the document and the account must have been mapped; if either is missing,
                  // the assignment is dropped.
                  if (wpDocumentIds.TryGetValue(assignment.WpDocumentId, out Guid wpDocumentRefId) && accountRefIds.TryGetValue(assignment.AccountId, out Guid accountReId))
                  {
                    temp.WpDocumentId = wpDocumentRefId;
                    temp.AccountId = accountReId;
                    db.Attach(temp);
                  }
                  else
                  {
                    log.Warn($"Account id {assignment.AccountId} or wpDocumentId {assignment.WpDocumentId} doesn't exists.");
                  }
                }
                catch (Exception ex)
                {
                  // The exception is only logged, and only when error logging is enabled; it is
                  // not rethrown.
                  if (log.IsErrorEnabled)
                  {
                    log.Error(ex);
                  }
                }
              }
              var accountingRecords = db.AccountingRecords.Where(x => x.SourceAccount.JahresabschlussId == transfer.SourceJAP.Id).ToList();
              var accountingRecordRefToClone = new Dictionary<Guid, Guid>();
              foreach (var accountingRecord in accountingRecords)
              {
                // Unlike accounts, records get their fresh id assigned explicitly here.
                var clonedAccountingRecord = new AccountingRecord(accountingRecord) { Id = Guid.NewGuid(), EntityState = EntityState.New };
                // Only records whose source account was cloned are attached and entered in the
                // mapping, so targets of skipped records fail the lookup below.
                if (accountRefIds.TryGetValue(accountingRecord.SourceAccountId, out Guid newAccountId))
                {
                  clonedAccountingRecord.SourceAccountId = newAccountId;
                  db.Attach(clonedAccountingRecord);
                  accountingRecordRefToClone.Add(accountingRecord.Id, clonedAccountingRecord.Id);
                }
                else
                {
                  log.Warn($"Account id {accountingRecord.SourceAccountId} doesn't Exists.");
                }
              }
              var accountTargets = db.AccountingRecordTargets.Where(x => x.SourceAccountingRecord.SourceAccount.JahresabschlussId == transfer.SourceJAP.Id).ToList();
              foreach (var accountingRecordTarget in accountTargets)
              {
                var clonedAccountingRecordTarget = new AccountingRecordTarget(accountingRecordTarget) { EntityState = EntityState.New };
                // Both the owning record and the target account have to be remapped, because a
                // target links two cloned rows.
                if (accountingRecordRefToClone.TryGetValue(accountingRecordTarget.SourceAccountingRecordId, out Guid accountingRecordRefId) &&
                    accountRefIds.TryGetValue(accountingRecordTarget.TargetAccountId, out Guid accountReId))
                {
                  clonedAccountingRecordTarget.SourceAccountingRecordId = accountingRecordRefId;
                  clonedAccountingRecordTarget.TargetAccountId = accountReId;
                  db.Attach(clonedAccountingRecordTarget);
                }
                else
                {
                  log.Warn($"AccountingRecordId {accountingRecordTarget.SourceAccountingRecordId} or" +
                            $" AccountId {accountingRecordTarget.TargetAccountId} doesn't exists.");
                }
              }
            }
            // The copy flags of the other layout (LastDate, IsCopyOf, ReferenceNumber) have no column here
            // (see DataTransferManager.Uncalled.cs).
            // Commit runs only after every step above has been queued; an exception before this
            // point skips it.
            db.SaveChanges();
            return prevCompanyId;
          }
          finally
          {
            // Runs whether the copy succeeds or throws, so the builder is always released.
            if (builder != null)
            {
              builder.Dispose();
            }
          }
        }
        finally
        {
          // The context is disposed even after a failure, so queued clones are discarded unless
          // SaveChanges has already run.
          if (db != null)
          {
            db.Dispose();
          }
        }
      }
      // Reached only when SourceJAP is null; the path with a source returns from inside the try.
      return newDbItemId;
    }

  }
}
