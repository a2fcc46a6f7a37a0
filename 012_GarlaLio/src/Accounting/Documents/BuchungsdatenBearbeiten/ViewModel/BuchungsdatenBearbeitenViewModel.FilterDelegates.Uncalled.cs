/*
 * Supplies boolean predicates and small getters over accounts, accounting records, report items,
 * document tree items and assignment tree items, each built from calls into members of Holders.
 * Most predicates share one shape: a guard test, and when it passes, a second test gives the
 * result. When the guard fails, the result is an integer read from Holders.EmbeddedData at a fixed
 * offset, taken as true when nonzero. Several level tests compare the value Holders.LilacMarker
 * yields for a document against such stored integers. The two private classes keep state in public
 * fields, which must be set before their match methods are called.
 */
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using System;
using System.Linq;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;
namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel {
  public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel {
    internal sealed partial class DelegateCache {
      internal bool IsAccountTreeItem ( WpDocTreeItem treeItem ) {
        // When InstanceHolder017 accepts the document that SchedulerHolder resolves from the tree
        // item, SingletonHolder173 decides on that same document; otherwise the stored fallback is
        // returned.
        return Holders.InstanceHolder017.Invoke(Holders.SchedulerHolder.Invoke(treeItem)) ? Holders.SingletonHolder173.Invoke(Holders.SchedulerHolder.Invoke(treeItem)) : Holders.EmbeddedData.ReadInt32(129496) != 0;
      }
      internal bool IsTreeItemFlagged ( ITreeItem treeItem ) {
        // The check becomes 1 or 0 and is matched against a stored integer, so the stored value
        // picks between the check and its negation; any stored value other than 0 or 1 makes the
        // result false.
        return (Holders.SingletonHolder0146.Invoke(treeItem) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129500);
      }
      internal bool MatchesAssignment ( WpDocAssignmentTreeItem assignmentItem ) {
        // Absence is tested by comparing with the shared NullEntity.Entity instance, not with
        // null.
        return !object.Equals(Holders.InstanceHolder1343.Invoke(assignmentItem), Holders.NullEntity.Entity);
      }
      internal Guid GetAccountGuid(Account account ) {
        // GetAccountId below makes the same call.
        return Holders.EntityIdReader.GetRequiredGuid(account);
      }
      internal bool HasAccountWithGuid(Account account) {
        // This is the same nullable int that GetAccountNumber returns; only when it has a value
        // does the presence of the account's Guid decide the result.
        int? accountNumber = Holders.PairHolder040.Invoke(account);
        if(Holders.NullableHasValue.HasValue(ref accountNumber)) {
          Guid? accountGuid = Holders.AccountGuidHolder.Invoke(account);
          return Holders.NullableHasValue.HasValue(ref accountGuid);
        }
        return Holders.EmbeddedData.ReadInt32(129504) != 0;
      }
      internal bool IsSupportedEntityType(Type type ) {
        // The type reaches the comparison only when the first three checks all reject it and
        // ToolbarHost accepts it; every other path falls through to the stored fallback at the
        // end.
        if(!Holders.SharedHolder100.Invoke(type)) {
          if(!Holders.SingletonHolder0214.Invoke(type)) {
            if(!Holders.TypeFlagHolder.Invoke(type)) {
              if(Holders.ToolbarHost.Invoke(type))
                return Holders.TypeComparer.Invoke(Holders.StaticHolder1125.Invoke(type, Holders.StringPool.ReadPackedString(546563)), Holders.TypeHolder.SystemType);
            }
          }
        }
        return Holders.EmbeddedData.ReadInt32(129508) != 0;
      }
      internal int? GetAccountNumber(Account account ) {
        return Holders.PairHolder040.Invoke(account);
      }
      internal bool IsLevelAtMostLimit(WpDocument document ) {
        // When the level is at most the stored limit, the result is whether the document's
        // Jahresabschluss id equals the required Guid of the entity InstanceHolder392 returns for
        // the current program context; above the limit the stored fallback applies.
        return Holders.LilacMarker.Invoke(document) <= Holders.EmbeddedData.ReadInt32(129512) ? Holders.GuidEquality.AreEqual(Holders.DocumentJahresabschlussId.GetJahresabschlussId(document), Holders.EntityIdReader.GetRequiredGuid(Holders.InstanceHolder392.Invoke(Holders.ProgramContext.GetCurrentContext()))) : Holders.EmbeddedData.ReadInt32(129516) != 0;
      }
      internal bool HasAssignedAccounts(WpDocument document ) {
        // The inner checks run only when the document has no assignment list or an empty one; a
        // non-empty list goes straight to the fallback. GetAssignments is called a second time for
        // the emptiness test.
        if(Holders.DocumentAssignments.GetAssignments(document) == null || !Enumerable.Any<AccountToWpDocumentAssignment>(Holders.DocumentAssignments.GetAssignments(document))) {
          if(!Holders.InstanceHolder01713.Invoke(document))
            return Holders.SharedHolder0634.Invoke(document);
        }
        return Holders.EmbeddedData.ReadInt32(129520) != 0;
      }
      internal bool HasValidGuid(WpDocument document ) {
        Guid? documentGuid = Holders.DocumentParentId.GetParentId(document);
        // True exactly when DocumentParentId yields a parent id for the document.
        return Holders.NullableHasValue.HasValue(ref documentGuid);
      }
      internal bool IsDeepLevel(WpDocument document ) {
        // Uses the same 1-or-0 matching as IsTreeItemFlagged, applied to whether the level exceeds
        // a stored limit.
        return (Holders.LilacMarker.Invoke(document) > Holders.EmbeddedData.ReadInt32(129524) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129528);
      }
      internal bool IsLevelInRange(WpDocument document ) {
        // Levels below the lower stored bound take the fallback; from that bound up, the result is
        // the above-the-upper-bound test, matched as 1 or 0 against a third stored integer.
        if(Holders.LilacMarker.Invoke(document) >= Holders.EmbeddedData.ReadInt32(129532))
          return (Holders.LilacMarker.Invoke(document) > Holders.EmbeddedData.ReadInt32(129536) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129540);
        return Holders.EmbeddedData.ReadInt32(129544) != 0;
      }
      internal bool IsLevelEqualTo ( WpDocument document ) {
        // Exact match of the level against one stored integer, with no fallback path.
        return Holders.LilacMarker.Invoke(document) == Holders.EmbeddedData.ReadInt32(129548);
      }
      internal bool IsLevelAboveLimit(WpDocument document) {
        return (Holders.LilacMarker.Invoke(document) > Holders.EmbeddedData.ReadInt32(129552) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129556);
      }
      internal bool IsLevelWithinBounds(WpDocument document ) {
        // Same two-bound shape as IsLevelInRange, with its own stored offsets.
        if(Holders.LilacMarker.Invoke(document) >= Holders.EmbeddedData.ReadInt32(129560))
          return (Holders.LilacMarker.Invoke(document) > Holders.EmbeddedData.ReadInt32(129564) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129568);
        return Holders.EmbeddedData.ReadInt32(129572) != 0;
      }
      internal bool HasUnassignedAccounts(WpDocument document ) {
        // Same guard and inner checks as HasAssignedAccounts; only the offset of the fallback
        // differs.
        if(Holders.DocumentAssignments.GetAssignments(document) == null || !Enumerable.Any<AccountToWpDocumentAssignment>(Holders.DocumentAssignments.GetAssignments(document))) {
          if(!Holders.InstanceHolder01713.Invoke(document))
            return Holders.SharedHolder0634.Invoke(document);
        }
        return Holders.EmbeddedData.ReadInt32(129576) != 0;
      }
      internal bool IsNonRootWithAssignments(WpDocument document ) {
        // The conditional operator binds after &&, so Any decides only when the level differs from
        // the stored value and the assignment list is non-null; otherwise the stored fallback is
        // returned and a null list never reaches Any.
        return Holders.LilacMarker.Invoke(document) != Holders.EmbeddedData.ReadInt32(129580) && Holders.DocumentAssignments.GetAssignments(document) != null ? Enumerable.Any<AccountToWpDocumentAssignment>(Holders.DocumentAssignments.GetAssignments(document)) : Holders.EmbeddedData.ReadInt32(129584) != 0;
      }
      internal Guid GetAccountId(Account account ) {
        return Holders.EntityIdReader.GetRequiredGuid(account);
      }
      internal int GetRecordNumber(AccountingRecord record) {
        return Holders.SharedHolder1004.Invoke(record);
      }
      internal bool IsLevelNotEqualTo(WpDocument document ) {
        // When the level differs from the first stored value, the result is whether it equals a
        // second; a level equal to the first gives the fallback.
        return Holders.LilacMarker.Invoke(document) != Holders.EmbeddedData.ReadInt32(129588) ? Holders.LilacMarker.Invoke(document) == Holders.EmbeddedData.ReadInt32(129592) : Holders.EmbeddedData.ReadInt32(129596) != 0;
      }
      internal bool IsDocumentValid ( WpDocument document ) {
        return Holders.InstanceHolder017.Invoke(document);
      }
      internal bool IsDocumentOfType(WpDocument document) {
        // MainHub is invoked up to three times; its result must differ from NullEntity.Entity and
        // pass Holder0742 before StaticHolder024's answer is matched as 1 or 0 against the stored
        // integer.
        if(!object.Equals(Holders.MainHub.Invoke(document), Holders.NullEntity.Entity) && Holders.Holder0742.Invoke(Holders.MainHub.Invoke(document)))
          return (Holders.StaticHolder024.Invoke(Holders.MainHub.Invoke(document)) ? 1 : 0) == Holders.EmbeddedData.ReadInt32(129600);
        return Holders.EmbeddedData.ReadInt32(129604) != 0;
      }
      internal bool IsRevenueDocument ( WpDocument document ) {
        Guid? documentGuid = Holders.DocumentDefaultId.GetDefaultDocumentId(document);
        Guid expectedGuid = WpDefaultDocumentGuid.Umsatzerloese;
        // A document without a default id gets the stored fallback instead of the comparison with
        // Umsatzerloese.
        return Holders.NullableHasValue.HasValue(ref documentGuid) ? Holders.GuidEquality.AreEqual(Holders.NullableValue.GetValue(ref documentGuid), expectedGuid) : Holders.EmbeddedData.ReadInt32(129608) != 0;
      }
      internal double GetAssignmentAmount ( WpDocAssignmentTreeItem assignmentItem ) {
        return Holders.AmountHolder.Invoke(assignmentItem);
      }
      internal bool IsAssignmentEditable ( WpDocAssignmentTreeItem assignmentItem ) {
        return Holders.InstanceHolder0079.Invoke(assignmentItem);
      }
      internal bool IsProfitCarryForwardItem(WpDocTreeItem treeItem) {
        // The document behind the tree item is resolved first, then given the same default-id
        // comparison as IsRevenueDocument.
        Guid? documentGuid = Holders.DocumentDefaultId.GetDefaultDocumentId(Holders.SchedulerHolder.Invoke(treeItem));
        Guid expectedGuid = WpDefaultDocumentGuid.GewinnVerlustvortrag;
        return Holders.NullableHasValue.HasValue(ref documentGuid) ? Holders.GuidEquality.AreEqual(Holders.NullableValue.GetValue(ref documentGuid), expectedGuid) : Holders.EmbeddedData.ReadInt32(129612) != 0;
      }
      internal bool IsPriorYearCarryForwardItem(WpDocTreeItem treeItem) {
        // Same as IsProfitCarryForwardItem but against GewinnVerlustvortragAusVorjahr, with its
        // own fallback offset.
        Guid? documentGuid = Holders.DocumentDefaultId.GetDefaultDocumentId(Holders.SchedulerHolder.Invoke(treeItem));
        Guid expectedGuid = WpDefaultDocumentGuid.GewinnVerlustvortragAusVorjahr;
        return Holders.NullableHasValue.HasValue(ref documentGuid) ? Holders.GuidEquality.AreEqual(Holders.NullableValue.GetValue(ref documentGuid), expectedGuid) : Holders.EmbeddedData.ReadInt32(129616) != 0;
      }
      internal bool IsAssignmentOfAccount ( WpDocAssignmentTreeItem assignmentItem ) {
        // Walks from the assignment item through InstanceHolder13212 and SchedulerHolder to a
        // document, testing for null and for NullEntity.Entity on the way; only a document found
        // this way is passed to InstanceHolder017, the same check IsDocumentValid uses.
        return (object)Holders.InstanceHolder13212.Invoke(assignmentItem) != null && !object.Equals(Holders.SchedulerHolder.Invoke(Holders.InstanceHolder13212.Invoke(assignmentItem)), Holders.NullEntity.Entity) ? Holders.InstanceHolder017.Invoke(Holders.SchedulerHolder.Invoke(Holders.InstanceHolder13212.Invoke(assignmentItem))) : Holders.EmbeddedData.ReadInt32(129620) != 0;
      }
      internal WpDocument GetAssignmentDocument ( WpDocAssignmentTreeItem assignmentItem ) {
        // Follows the same two-step path as IsAssignmentOfAccount but returns the document
        // directly, with no null or NullEntity test.
        return Holders.SchedulerHolder.Invoke(Holders.InstanceHolder13212.Invoke(assignmentItem));
      }
    }
    /// <summary>
    /// Matches report items by the document StaticHolder1315 gives for each item; ItemLevel must be
    /// set before IsMatchingReportItem is called.
    /// </summary>
    private sealed class ReportItemFilter {
      public Guid? DocumentGuid;
      public int ItemLevel;
      public ReportItemFilter() {
      }
      internal bool IsMatchingReportItem(ReportItem reportItem) {
        // Requires a document other than NullEntity.Entity whose level equals ItemLevel; the
        // result is then whether its default id equals UserDefined, with separate stored fallbacks
        // for a missing id and for a failed guard.
        if(!object.Equals(Holders.StaticHolder1315.Invoke(reportItem), Holders.NullEntity.Entity) && Holders.LilacMarker.Invoke(Holders.StaticHolder1315.Invoke(reportItem)) == ItemLevel) {
          Guid? documentGuid = Holders.DocumentDefaultId.GetDefaultDocumentId(Holders.StaticHolder1315.Invoke(reportItem));
          Guid expectedGuid = WpDefaultDocumentGuid.UserDefined;
          return Holders.NullableHasValue.HasValue(ref documentGuid) ? Holders.GuidEquality.AreEqual(Holders.NullableValue.GetValue(ref documentGuid), expectedGuid) : Holders.EmbeddedData.ReadInt32(129664) != 0;
        }
        return Holders.EmbeddedData.ReadInt32(129668) != 0;
      }
    }
    /// <summary>
    /// Holds one document in Document, which must be set before either matcher runs; the two
    /// methods test the parent link in opposite directions.
    /// </summary>
    private sealed class DocumentGuidMatcher2 {
      public WpDocument Document;
      public DocumentGuidMatcher2() {
      }
      /// <summary>
      /// True when the argument's required Guid equals the stored Document's parent id: a stored
      /// child with parent id P matches the document whose own id is P. The parent id is read again
      /// before comparing, and each missing-parent case takes its own fallback.
      /// </summary>
      internal bool MatchesDocumentGuid(WpDocument document) {
        Guid? documentGuid = Holders.DocumentParentId.GetParentId(Document);
        if(Holders.NullableHasValue.HasValue(ref documentGuid)) {
          Guid otherGuid = Holders.EntityIdReader.GetRequiredGuid(document);
          documentGuid = Holders.DocumentParentId.GetParentId(Document);
          return Holders.NullableHasValue.HasValue(ref documentGuid) ? Holders.GuidEquality.AreEqual(otherGuid, Holders.NullableValue.GetValue(ref documentGuid)) : Holders.EmbeddedData.ReadInt32(129672) != 0;
        }
        return Holders.EmbeddedData.ReadInt32(129676) != 0;
      }
      internal bool IsDocumentGuidOrdered ( WpDocument document ) {
        // The reverse test: true when the argument's parent id equals the stored Document's
        // required Guid, so with a stored document whose id is P, any document whose parent id is
        // P matches.
        Guid? documentGuid = Holders.DocumentParentId.GetParentId(document);
        if(Holders.NullableHasValue.HasValue(ref documentGuid)) {
          documentGuid = Holders.DocumentParentId.GetParentId(document);
          Guid otherGuid = Holders.EntityIdReader.GetRequiredGuid(Document);
          return Holders.NullableHasValue.HasValue(ref documentGuid) ? Holders.GuidEquality.AreEqual(Holders.NullableValue.GetValue(ref documentGuid), otherGuid) : Holders.EmbeddedData.ReadInt32(129680) != 0;
        }
        return Holders.EmbeddedData.ReadInt32(129684) != 0;
      }
    }
  }
}
