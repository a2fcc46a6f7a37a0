using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Holders;
using GarlaLio.DataAccess;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Services;

namespace GarlaLio.DataTransfer
{
    using Constants = GarlaLio.Interface.Constants;
    public partial class DataTransferManager : DataTransferBase
    {
        /// <summary>
        /// Builds the header text of a SQL script from the given names; returns an empty string
        /// when the list is null or holds no items, so callers can append the result
        /// unconditionally.
        /// </summary>
        private static string JoinNonEmptyNames(IEnumerable<string> list)
        {
            var result = "";
            if (list != null)
            {
                // Any() is checked before joining so an empty list yields no header at all rather
                // than a header with an empty match list.
                if (list.Any())
                {
                    // The names are joined with a bare comma and no spaces, e.g. ["A","B"] gives
                    // "A,B" on the "Match list" line. Every other line starts with "--", so the
                    // header stays a SQL comment; a name containing a line break would end that
                    // comment early.
                    result = $@"
-- Created by WpSoft
--
-- PLEASE INSPECT! PLEASE INSPECT! PLEASE INSPECT!
--
-- ADJUST the following 'Match list' and uncomment the line with 
-- 'FROM WP_DOCUMENTVALUES JOIN WP_COORDINATES'
-- USING the correct 'Match list'.
-- 
--
-- Match list:
-- {string.Join(",", list.ToArray())}
";
                }
            }

            return result;
        }

        /// <summary>
        /// Holds the predicates and selectors used when documents, team members and time entries
        /// are compared during copying. The static delegate fields are shared by every caller in
        /// the process, and Instance is the single object whose methods they point to.
        /// </summary>
        [Serializable]
        internal sealed class PredicateCache
        {
            public static Func<object, object> ObjectSelector;
            public static Func<WpDocument, bool> DocumentFilter;
            public static Func<WpDocument, bool> DocumentFilterSecondary;
            public static Func<LegacyDocumentInfo, bool> LegacyDocumentFilter;
            public static Func<LegacyDocumentInfo, bool> LegacyDocumentFilterSecondary;
            public static Func<LegacyDocumentInfo, int> LegacyDocumentOrder;
            public static Func<PruefungsTeamMitglied, bool> TeamMemberFilter;
            public static Func<string, bool> StringFilter;
            public static Func<LegacyDocumentInfo, bool> LegacyDocumentFilterTertiary;
            public static Func<PruefungsTeamMitglied, bool> TeamMemberFilterSecondary;
            public static Func<PruefungsTeamMitglied, bool> TeamMemberFilterTertiary;
            public static Func<Dictionary<string, object>, bool> DictionaryFilter;
            public static Func<Guid, string> GuidToString;
            public static readonly PredicateCache Instance = new PredicateCache();

            /// <summary>
            /// Maps any identifier found in the old default document list to the user-defined
            /// default, keeping the input's kind: a string input gets a string back and any other
            /// input gets the Guid. A null input is returned unchanged.
            /// </summary>
            internal object NormalizeDocumentId(object documentId)
            {
                // Starts as Guid.Empty, so if the conversion leaves it unset the lookup below runs
                // against the empty Guid.
                var documentGuid = default(Guid);
                if (documentId != null)
                {
                    InstanceHolder064.Invoke(ref documentGuid, SharedHolder0192.Invoke(documentId));
                    if (WpSoftLegacyHelper.OldDefaultDocumentGuids.Contains(documentGuid))
                    {
                        if (documentId is string)
                        {
                            documentId = Constants.WpDefaultDocumentGuid.UserDefined.ToString();
                        }
                        else
                        {
                            documentId = Constants.WpDefaultDocumentGuid.UserDefined;
                        }
                    }
                }

                return documentId;
            }

            internal bool IsActiveDocument(WpDocument document)
            {
                return InstanceHolder017.Invoke(document);
            }

            internal bool IsInactiveDocument(WpDocument document)
            {
                return InstanceHolder12212.Invoke(document);
            }

            /// <summary>
            /// The six listed defaults share one result read from embedded data; apart from them
            /// only the asset-position number module document counts.
            /// </summary>
            internal bool IsStandardNumberModuleDocument(LegacyDocumentInfo document)
            {
                var documentGuid = SingletonSlot24.Invoke(document);
                if (documentGuid == Constants.WpDefaultDocumentGuid.Auftragsplanung
                    || documentGuid == Constants.WpDefaultDocumentGuid.OrdnerInhalte
                    || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva
                    || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva
                    || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV
                    || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErtragsLage)
                {
                    return EmbeddedData.ReadInt32(127512) != 0;
                }

                return documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulVermoegensLage;
            }

            internal bool IsBasicDefinitionDocument(LegacyDocumentInfo document)
            {
                var basicDefinitionGuid = Constants.WpDefaultDocumentGuid.GrundlegendeFestlegungen;
                // The match against the basic-definitions Guid is turned into 0 or 1 and compared
                // with a stored integer, so the stored value decides whether a match or a
                // non-match counts as true.
                return (basicDefinitionGuid.Equals(SingletonHolder1353.Invoke(document)) ? 1 : 0) == EmbeddedData.ReadInt32(127516);
            }

            internal int GetLegacyDocumentOrder(LegacyDocumentInfo document)
            {
                return EditorToken.Invoke(document);
            }

            internal bool IsActiveTeamMember(PruefungsTeamMitglied member)
            {
                if (SingletonHolder912.Invoke(member))
                {
                    // Reached only for members that pass the eligibility check; the second check's
                    // result is compared as 0 or 1 against a stored integer.
                    return (InstanceHolder07912.Invoke(member) ? 1 : 0) == EmbeddedData.ReadInt32(127520);
                }

                return EmbeddedData.ReadInt32(127524) != 0;
            }

            internal bool IsPlaceholderCode(string code)
            {
                // The second comparison runs only when the first one succeeds; otherwise the
                // result is a fixed stored value.
                if (StaticHolder1117.Invoke(code, StringPool.ReadPackedString(158990)))
                {
                    return StaticHolder1117.Invoke(code, StringPool.ReadPackedString(159090));
                }

                return EmbeddedData.ReadInt32(127528) != 0;
            }

            internal bool IsNumberModuleMainSection(LegacyDocumentInfo document)
            {
                return SingletonSlot24.Invoke(document) == Constants.WpDefaultDocumentGuid.ZahlenmodulHauptteil;
            }

            internal bool IsCurrentTeamMember(PruefungsTeamMitglied member)
            {
                return SharedHolder0934.Invoke(member);
            }

            internal bool IsEligibleTeamMember(PruefungsTeamMitglied member)
            {
                return SingletonHolder912.Invoke(member);
            }

            internal bool HasValidEntry(Dictionary<string, object> entry)
            {
                // Entries that fail the first check fall through to a fixed stored result and
                // never reach the string conversion of the second field.
                if (LocalShell.Invoke(SingletonHolder0803.Invoke(entry, StringPool.ReadPackedString(162905)), EmbeddedData.ReadInt32(127532)))
                {
                    return (InstanceHolder1267.Invoke(StringConverter.CastToString(SingletonHolder0803.Invoke(entry, StringPool.ReadPackedString(160523)))) ? 1 : 0) == EmbeddedData.ReadInt32(127536);
                }

                return EmbeddedData.ReadInt32(127540) != 0;
            }

            /// <summary>
            /// The Guid uses its default "D" format, e.g. 00000000-0000-0000-0000-000000000000,
            /// between a stored prefix and suffix.
            /// </summary>
            internal string FormatGuidMessage(Guid value)
            {
                var prefix = StringPool.ReadPackedString(544516);
                return prefix + value.ToString() + StringPool.ReadPackedString(544533);
            }
        }

        private sealed class PreviousLinkState
        {
            public Guid Id;
        }

        private sealed class DocumentClosure
        {
            public WpDocument Document;
        }

        private sealed class DocumentValueFilter2
        {
            public WpDocument Document2;

            /// <summary>
            /// Only values that belong to Document2 and carry the expected kind are tested for a
            /// linked Guid; every other value gets a fixed stored result.
            /// </summary>
            internal bool IsMatchingValue(WpDocumentValue value)
            {
                if (SharedHolder030.Invoke(value) == SingletonHolder0242.GetRequiredGuid(Document2))
                {
                    if (SingletonHolder0432.AreStringsEqual(InstanceHolder0849.Invoke(value), StringPool.ReadPackedString(107746)))
                    {
                        var linkedGuid = StateHolder37.Invoke(value);
                        return linkedGuid.HasValue;
                    }
                }

                return EmbeddedData.ReadInt32(127544) != 0;
            }
        }

        private sealed class CopyContext
        {
            public WpDocument TargetDocument;
            public string TargetPersistenceId;
            public string TargetContextId;
        }

        private sealed class TransferInfoMatch
        {
            public DbTransferInfo Info;

            internal bool MatchesTeamMember(PruefungsTeamMitglied member)
            {
                var memberGuid = SingletonSlot16.Invoke(member);
                return memberGuid.Equals(SingletonHolder0242.GetRequiredGuid(SingletonHolder021.Invoke(Info)));
            }

            /// <summary>
            /// When the current document has no Guid, no document can be compared, so a fixed
            /// stored result is returned instead.
            /// </summary>
            internal bool MatchesCurrentDocument(LegacyDocumentInfo document)
            {
                var documentGuid = SingletonSlot24.Invoke(document);
                var currentGuid = InstanceHolder1288.GetDocumentGuid(Info.CurrentWpDocument);
                if (!currentGuid.HasValue)
                {
                    return EmbeddedData.ReadInt32(127560) != 0;
                }

                return documentGuid == currentGuid.Value;
            }
        }

        private sealed class DocumentGuidMatch
        {
            public Guid DocumentGuid;

            internal bool Matches(LegacyDocumentInfo document)
            {
                return InstanceHolder0228.Invoke(document) == DocumentGuid;
            }
        }

        private sealed class LegacyDocumentComparison
        {
            public LegacyDocumentInfo Reference;

            /// <summary>
            /// The HasValue checks inside the outer branch only matter for the reference, because
            /// the document's own Guid is already known to have a value here.
            /// </summary>
            internal bool HasSameLinkedGuid(LegacyDocumentInfo document)
            {
                var linkedGuid = InstanceHolder04511.Invoke(document);
                if (linkedGuid.HasValue)
                {
                    var referenceLinkedGuid = InstanceHolder04511.Invoke(Reference);
                    if (linkedGuid.HasValue != referenceLinkedGuid.HasValue)
                    {
                        return EmbeddedData.ReadInt32(127564) != 0;
                    }

                    if (!linkedGuid.HasValue)
                    {
                        return EmbeddedData.ReadInt32(127568) != 0;
                    }

                    return linkedGuid.Value == referenceLinkedGuid.Value;
                }

                return EmbeddedData.ReadInt32(127572) != 0;
            }

            /// <summary>
            /// IsBefore and IsAfter use strict comparisons, so a document with the same order value
            /// as Reference is neither before nor after it.
            /// </summary>
            internal bool IsBefore(LegacyDocumentInfo document)
            {
                return EditorToken.Invoke(document) < EditorToken.Invoke(Reference);
            }

            internal bool IsAfter(LegacyDocumentInfo document)
            {
                return EditorToken.Invoke(document) > EditorToken.Invoke(Reference);
            }
        }

        private sealed class TeamMemberMatch
        {
            public PruefungsTeamMitglied Member;

            /// <summary>
            /// The first check gates the rest; the field comparisons short-circuit, so the last
            /// comparison only runs when all earlier fields are equal.
            /// </summary>
            internal bool IsSameMember(PruefungsTeamMitglied member)
            {
                if (InstanceHolder0607.Invoke(InstanceHolder11210.Invoke(member), InstanceHolder11210.Invoke(Member)))
                {
                    if (InstanceHolder244.Invoke(member) == InstanceHolder244.Invoke(Member)
                        && InstanceHolder1092.Invoke(member) == InstanceHolder1092.Invoke(Member)
                        && Holder0432.Invoke(member) == Holder0432.Invoke(Member)
                        && BaseNest.Invoke(member) == BaseNest.Invoke(Member)
                        && TeamMemberRegionReader.Invoke(member) == TeamMemberRegionReader.Invoke(Member))
                    {
                        return StaticHolder1158.Invoke(member) == StaticHolder1158.Invoke(Member);
                    }

                    return EmbeddedData.ReadInt32(127616) != 0;
                }

                return EmbeddedData.ReadInt32(127620) != 0;
            }
        }

        private sealed partial class TimeItemMatchContext
        {
            public TimeManagementItem TimeItem;

            /// <summary>
            /// A time item with no document Guid never compares its Guid and always gets the fixed
            /// stored result.
            /// </summary>
            internal bool MatchesDocument(LegacyDocumentInfo document)
            {
                var documentGuid = InstanceHolder0228.Invoke(document);
                var itemGuid = Holder018.Invoke(TimeItem);
                if (!itemGuid.HasValue)
                {
                    return EmbeddedData.ReadInt32(127624) != 0;
                }

                return documentGuid == itemGuid.Value;
            }

            /// <summary>
            /// Like MatchesDocument, but it compares the document's default Guid with the item's
            /// default Guid.
            /// </summary>
            internal bool MatchesDefaultDocument(LegacyDocumentInfo document)
            {
                var documentGuid = SingletonSlot24.Invoke(document);
                var itemGuid = SkinSelector.Invoke(TimeItem);
                if (!itemGuid.HasValue)
                {
                    return EmbeddedData.ReadInt32(127628) != 0;
                }

                return documentGuid == itemGuid.Value;
            }
        }
    }
}
