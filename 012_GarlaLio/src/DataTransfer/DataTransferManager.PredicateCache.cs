/*
 * Keeps shared, static delegate slots for filters, orderings and selectors over documents, team
 * members, strings and dictionaries, plus one shared Instance. It maps document ids found in
 * OldDefaultDocumentGuids to the user-defined default document id. It also splits WpDocument
 * objects by whether ContextId is set.
 */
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
        [Serializable]
        internal sealed partial class PredicateCache
        {
            /// <summary>
            /// Static fields are shared by every caller; a slot left unassigned is null, and
            /// invoking it throws.
            /// </summary>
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
            /// <summary>
            /// Created once, at type initialization, and shared.
            /// </summary>
            public static readonly PredicateCache Instance = new PredicateCache();

            /// <summary>
            /// Default document ids of the old program versions; nothing fills the list in this build.
            /// </summary>
            public static readonly List<Guid> OldDefaultDocumentGuids = new List<Guid>();

            /// <summary>
            /// Returns null unchanged; otherwise an id listed as an old default becomes the
            /// user-defined default, and any other id is returned as given.
            /// </summary>
            internal object NormalizeDocumentId(object documentId)
            {
                var documentGuid = default(Guid);
                if (documentId != null)
                {
                    // Reading the id through its text form lets Guid and string ids be compared
                    // against the same list.
                    GuidInitializer.Initialize(ref documentGuid, ObjectText.Get(documentId));
                    // With an empty list no id is ever replaced.
                    if (OldDefaultDocumentGuids.Contains(documentGuid))
                    {
                        // Keeps the caller's representation: a string id comes back as the string
                        // form of the default.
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

            /// <summary>
            /// A document that carries a context (CloneJap copies its context value); the others are the plain ones.
            /// </summary>
            internal bool IsActiveDocument(WpDocument document)
            {
                // Exact complement of IsInactiveDocument; a null document throws.
                return !string.IsNullOrEmpty(document.ContextId);
            }

            /// <summary>
            /// A null or empty ContextId both count as inactive.
            /// </summary>
            internal bool IsInactiveDocument(WpDocument document)
            {
                return string.IsNullOrEmpty(document.ContextId);
            }

        }

    }
}
