/*
 * Nested helper classes for the data-transfer window hold captured state for predicates and
 * callbacks. Some match documents, checked items and legacy entries by id, and others only carry a
 * client or a status event. StartClickState holds the state of one transfer. DoTransferWork does
 * the transfers and sets Succeeded and PendingDocuments. OnTransferCompleted then reads those
 * fields to run the follow-up steps, report the result and handle failure, so it must run after
 * DoTransferWork has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Holders;
using GarlaLio.Services;
using GarlaLio.Models.Entities;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Windows
{
  /// <summary>
  /// Interaction logic for DatentransferWindow.xaml
  /// </summary>
  public partial class DatentransferWindow : Window
  {
    #region events
    #endregion

    #region events handler
    #endregion

    #region methods
    #endregion

    #region nested types

    private sealed partial class DocumentFilterClosure
    {
      /// <summary>
      /// Item is the entry being compared: MatchesDocument reads Document or LegacyInfo depending
      /// on IsDocumentMissing, while MatchesCheckedItem always reads Item.Document.
      /// </summary>
      public DocumentItem Item;

      /// <summary>
      /// Compares the document's parent id with Item's id, which comes from Item.Document when
      /// present and from LegacyInfo.Id otherwise; a document without a parent id gets a stored
      /// flag that differs per branch instead of a comparison.
      /// </summary>
      internal bool MatchesDocument(WpDocument document)
      {
        Guid? documentGuid = DocumentParentId.GetParentId(document);
        Guid itemGuid;
        if (!Item.IsDocumentMissing)
        {
          itemGuid = EntityIdReader.GetRequiredGuid(Item.Document);
          if (!NullableHasValue.HasValue(ref documentGuid))
            return EmbeddedData.ReadInt32(121312) != 0;
        }
        else
        {
          itemGuid = Item.LegacyInfo.Id;
          if (!NullableHasValue.HasValue(ref documentGuid))
            return EmbeddedData.ReadInt32(121316) != 0;
        }
        // Reached only when documentGuid has a value, since both branches return earlier
        // otherwise.
        return GuidEquality.AreEqual(NullableValue.GetValue(ref documentGuid), itemGuid);
      }

      /// <summary>
      /// Takes the DocumentItem from the checkbox Tag and tests whether that item's document is a
      /// child of Item.Document; a Tag that is not a DocumentItem, or one whose Document equals
      /// NullEntity.Entity, falls through to the stored flag below.
      /// </summary>
      internal bool MatchesCheckedItem(CheckBox checkBox)
      {
        DocumentItem checkedItem = TagReader.GetTag(checkBox) as DocumentItem;
        if (checkedItem != null && !object.Equals(checkedItem.Document, NullEntity.Entity))
        {
          Guid? documentGuid = DocumentParentId.GetParentId(checkedItem.Document);
          Guid itemGuid = EntityIdReader.GetRequiredGuid(Item.Document);
          if (!NullableHasValue.HasValue(ref documentGuid))
            return EmbeddedData.ReadInt32(121320) != 0;
          return GuidEquality.AreEqual(NullableValue.GetValue(ref documentGuid), itemGuid);
        }
        return EmbeddedData.ReadInt32(121324) != 0;
      }
    }

    /// <summary>
    /// Holds a client for a callback; no member here reads it.
    /// </summary>
    private sealed class ClientClosure
    {
      public Mandant Client;
    }

    /// <summary>
    /// Carries one transfer run's state from the start click into the work and completion handlers.
    /// </summary>
    private sealed class StartClickState
    {
      public DatentransferWindow Owner;
      public List<WpDocument> SelectedDocuments;
      public DbTransferInfo.TransferMode Mode;
      public List<WpDocument> PendingDocuments;
      /// <summary>
      /// Set by DoTransferWork and read by OnTransferCompleted to choose the result message and
      /// failure handling.
      /// </summary>
      public bool Succeeded;
      public List<LegacyDocumentInfo> LegacyDocuments;
      /// <summary>
      /// Assigned only on success, so on failure the progress title keeps whatever value was set
      /// before.
      /// </summary>
      public string ResultMessage;

      /// <summary>
      /// The year-end one year before the source year-end.
      /// </summary>
      internal bool IsPreviousYearStatement(GarlaLio.Models.Entities.Jahresabschluss statement)
      {
        // Lifted comparison: when the current Stichtag is null, the right side is null and no
        // statement with a set Stichtag matches; AddYears turns 29 February into 28 February of
        // the prior year.
        return statement.Stichtag == Owner.CurrentAnnualStatement.Stichtag?.AddYears(-1);
      }

      internal void DoTransferWork(object sender, DoWorkEventArgs e)
      {
        string title = StringPool.ReadPackedString(58539);
        if (Owner.IsTransferIntoCurrentYear)
        {
          // The base title depends on whether the transfer targets the current year and, within
          // that, on transferSource; a common suffix is then appended.
          title = (int)Owner.transferSource == EmbeddedData.ReadInt32(121336)
            ? StringPool.ReadPackedString(535633)
            : StringPool.ReadPackedString(58623);
        }
        title = TwoStringConcat.Concat(title, StringPool.ReadPackedString(535674));
        Owner.progressWindow.Title = title;
        ProgressStatusWriter.AddStatusText(Owner.progressWindow, StringPool.ReadPackedString(12683));

        // The first pass runs only for a current-year transfer without preselection and with a
        // selection; the targets added depend on transferSource, and for any other source an empty
        // target list is passed.
        if (Owner.IsTransferIntoCurrentYear && !Owner.preSelectAll && SelectedDocuments != null)
        {
          List<DataTransferTarget> targets = DataTransferTargetListFactory.Create();
          if (Owner.transferSource == (TransferSource)EmbeddedData.ReadInt32(121340))
          {
            ListAdder.Add(targets, DataTransferTargetFactory.Create(StringPool.ReadPackedString(238734), StringPool.ReadPackedString(238745), StringPool.ReadPackedString(238822)));
            ListAdder.Add(targets, DataTransferTargetFactory.Create(StringPool.ReadPackedString(238835), StringPool.ReadPackedString(238745), StringPool.ReadPackedString(535709)));
          }
          else if (Owner.transferSource == (TransferSource)EmbeddedData.ReadInt32(121344))
          {
            ListAdder.Add(targets, DataTransferTargetFactory.Create(StringPool.ReadPackedString(260611), StringPool.ReadPackedString(238745), StringPool.ReadPackedString(238822)));
            ListAdder.Add(targets, DataTransferTargetFactory.Create(StringPool.ReadPackedString(298234), StringPool.ReadPackedString(238745), StringPool.ReadPackedString(536129)));
          }
          // The result of this pass is discarded; Succeeded reflects only the later transfer.
          Owner.TransferDocuments(targets, SelectedDocuments, null, Owner.sourceDocuments.Documents, Mode);
        }

        WpDocument firstCategoryDocument = PendingDocuments.FirstOrDefault(DelegateCache.Instance.HasDocumentCategoryOne);
        WpDocument secondCategoryDocument = PendingDocuments.FirstOrDefault(DelegateCache.Instance.HasDocumentCategoryTwo);
        WpDocument thirdCategoryDocument = PendingDocuments.FirstOrDefault(DelegateCache.Instance.HasDocumentCategoryThree);
        // When a second-category document is pending together with a first- or third-category one,
        // the second-category document is removed from the batch.
        if (!object.Equals(secondCategoryDocument, NullEntity.Entity)
            && (!object.Equals(firstCategoryDocument, NullEntity.Entity)
                || !object.Equals(thirdCategoryDocument, NullEntity.Entity)))
        {
          CollectionRemover.Remove(PendingDocuments, secondCategoryDocument);
        }

        List<WpDocument> existingDocuments = Owner.sourceDocuments.Documents;
        if (Owner.DocumentsTree.Documents != null)
          existingDocuments.AddRange(Owner.DocumentsTree.Documents);

        // The main transfer passes the legacy documents and the source and tree documents as
        // already-existing documents.
        Succeeded = Owner.TransferDocuments(null, PendingDocuments, LegacyDocuments, existingDocuments, Mode);

        if (Owner.TransferLogo)
        {
          DataTransferManager manager = new DataTransferManager();
          manager.TransferStatusChanged += new EventHandler<TransferStatusEventArgs>(Owner.dtm_TransferStatusChanged);
          DbTransferInfo info = new DbTransferInfo(Owner.database.DbType, Owner.CurrentAnnualStatement, Owner.legacyDocuments, null, null, null, Mode, Owner.FirstTabSelectAll, Owner.IncludeAttachments);
          manager.TransferLogo(info);
          // After the logo transfer, Succeeded is overridden by a stored flag only if it was
          // already true and the pending list's emptiness matches another stored value.
          if ((PendingDocuments.Any() ? 1 : 0) == EmbeddedData.ReadInt32(121348) && Succeeded)
            Succeeded = EmbeddedData.ReadInt32(121352) != 0;
        }

        if (Owner.TransferGrundsatzfragenAllg)
        {
          // A new statement carrying the preset id is passed both as the current and the previous
          // statement.
          GarlaLio.Models.Entities.Jahresabschluss annualStatement = new GarlaLio.Models.Entities.Jahresabschluss();
          annualStatement.Id = WpPresetGuid.Jahresabschluss;
          DataTransferManager manager = new DataTransferManager();
          manager.TransferStatusChanged += new EventHandler<TransferStatusEventArgs>(Owner.dtm_TransferStatusChanged);
          DbTransferInfo info = new DbTransferInfo(Owner.database.DbType, annualStatement, Owner.legacyDocuments, null, annualStatement, null, Mode, Owner.FirstTabSelectAll, Owner.IncludeAttachments);
          manager.TransferGrundsatzfragenAllg(info);
          if ((PendingDocuments.Any() ? 1 : 0) == EmbeddedData.ReadInt32(121356) && Succeeded)
            Succeeded = EmbeddedData.ReadInt32(121360) != 0;
        }
      }

      internal void OnTransferCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
        if (Owner.SkipExisting)
        {
          // With SkipExisting, position order is corrected before the Anlagenspiegel transfer,
          // using the same info object.
          DataTransferManager manager = new DataTransferManager(Owner.IsCompleteTransferMode);
          DbTransferInfo info = new DbTransferInfo(Owner.database.DbType, Owner.CurrentAnnualStatement, Owner.legacyDocuments, null, Owner.PreviousAnnualStatement, Owner.DocumentsTree.Documents, Mode, Owner.FirstTabSelectAll, Owner.IncludeAttachments);
          manager.CorrectOrderOfPositions(info);
          manager.TransferAnlagenspiegel(info);
        }

        // A non-null pending list is replaced by NoPendingDocuments.Documents; a null one stays
        // null.
        if (PendingDocuments != null)
          PendingDocuments = NoPendingDocuments.Documents;

        // Forces a full collection and waits for finalizers before the UI is updated.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();

        if (Succeeded)
        {
          ResultMessage = Owner.IsTransferIntoCurrentYear
            ? StringPool.ReadPackedString(536525)
            : StringPool.ReadPackedString(536608);
        }

        ProgressStatusWriter.AddStatusText(Owner.progressWindow, StringPool.ReadPackedString(12683));
        Owner.progressWindow.Title = ResultMessage;
        Owner.progressWindow.CanClose = EmbeddedData.ReadInt32(121364) != 0;

        // Outside current-year mode, the window's documents are reloaded after the transfer.
        if (!Owner.IsTransferIntoCurrentYear)
          Owner.LoadDocuments(EmbeddedData.ReadInt32(121368) != 0, CallbackHolder.Callback);

        // On failure the previous statement is logged, a sound plays, a stored delay passes, and
        // the progress window is marked, made closable and activated.
        if (!Succeeded)
        {
          TransferFailureLog.LogFailure(Owner.PreviousAnnualStatement);
          ExclamationSound.Play();
          ThreadSleeper.Sleep(EmbeddedData.ReadInt32(121372));
          ProgressWarning.MarkAsWarning(Owner.progressWindow);
          ProgressWindowCloseEnabler.AllowClose(Owner.progressWindow);
          ProgressWindowActivator.Activate(Owner.progressWindow);
        }

        // A failed current-year transfer closes the owning window.
        if (Owner.IsTransferIntoCurrentYear && !Succeeded)
          WindowCloser.Close(Owner);
      }
    }

    private sealed class LegacyDocumentEntry
    {
      public LegacyDocumentInfo LegacyDocument;

      /// <summary>
      /// An id match with LegacyInfo returns a stored flag; otherwise the item's document id is
      /// compared, and an item whose Document equals NullEntity.Entity returns another stored flag.
      /// </summary>
      internal bool MatchesLegacyDocument(DocumentItem item)
      {
        if (item.LegacyInfo != null
            && GuidEquality.AreEqual(item.LegacyInfo.Id, LegacyDocument.Id))
        {
          return EmbeddedData.ReadInt32(121380) != 0;
        }
        if (!object.Equals(item.Document, NullEntity.Entity))
          return GuidEquality.AreEqual(EntityIdReader.GetRequiredGuid(item.Document), LegacyDocument.Id);
        return EmbeddedData.ReadInt32(121376) != 0;
      }
    }

    private sealed partial class StatusEventClosure
    {
      /// <summary>
      /// Holds the status event arguments together with the window that handles them.
      /// </summary>
      public TransferStatusEventArgs StatusArgs;
      public DatentransferWindow Owner;
    }

    #endregion
  }
}
