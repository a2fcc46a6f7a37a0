/*
 * Registers a set of contexts in the database, sets each one's state, adds two columns, runs
 * further stored statements, and inserts three context pages with matching documents. Every step
 * goes through SqlStatementRunner.Execute against the WpSoftDatabase passed to Migrate. The
 * private helpers build each statement's text from stored fragments plus a context id, caption or
 * Guid. The helpers share no fields, so everything flows through their parameters. Migrate fixes
 * the order: contexts are added before their state statements run, and each context page is
 * prepared before it is inserted.
 */
using System;
using Holders;
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    /// <summary>
    /// Migration: Inserts ContextId pages.
    /// </summary>
    [MigrationAttribute(20251202144600L)]
    public class InsertContextIdPages : Migration
    {
        /// <summary>
        /// Executes the steps strictly top to bottom with no branching, so each later statement
        /// runs whatever the earlier ones returned.
        /// </summary>
        public override void Migrate(WpSoftDatabase db)
        {
            // The first four contexts are Guids placed under NichtGepruefteTeilbereiche through
            // the Guid overload of AddContext. SetActive then receives the Guid's ToString() text,
            // the default hyphenated form, because it only takes string ids.
            AddContext(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenI, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche);
            // The flag is a stored Int32 compared with zero, so any non-zero value, such as 1 or
            // -1, marks the context active, and 0 leaves it inactive.
            SetActive(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenI.ToString(), EmbeddedData.ReadInt32(37584) != 0);
            AddContext(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenII, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche);
            SetActive(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenII.ToString(), EmbeddedData.ReadInt32(37588) != 0);
            AddContext(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenIII, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche);
            SetActive(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenIII.ToString(), EmbeddedData.ReadInt32(37592) != 0);
            AddContext(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenVI, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche);
            SetActive(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenVI.ToString(), EmbeddedData.ReadInt32(37596) != 0);

            // These eleven contexts use string ids and the string overload of AddContext, which
            // skips the caption statements when the caption is null or empty.
            AddContext(db, StringPool.ReadPackedString(129178), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(129178), EmbeddedData.ReadInt32(37600) != 0);
            AddContext(db, StringPool.ReadPackedString(126771), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(126771), EmbeddedData.ReadInt32(37604) != 0);
            AddContext(db, StringPool.ReadPackedString(127611), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(127611), EmbeddedData.ReadInt32(37608) != 0);
            AddContext(db, StringPool.ReadPackedString(129364), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(129364), EmbeddedData.ReadInt32(37612) != 0);
            AddContext(db, StringPool.ReadPackedString(127073), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(127073), EmbeddedData.ReadInt32(37616) != 0);
            AddContext(db, StringPool.ReadPackedString(127684), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(127684), EmbeddedData.ReadInt32(37620) != 0);
            AddContext(db, StringPool.ReadPackedString(127921), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(127921), EmbeddedData.ReadInt32(37624) != 0);
            AddContext(db, StringPool.ReadPackedString(128150), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(128150), EmbeddedData.ReadInt32(37628) != 0);
            AddContext(db, StringPool.ReadPackedString(128353), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(128353), EmbeddedData.ReadInt32(37632) != 0);
            AddContext(db, StringPool.ReadPackedString(128556), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(128556), EmbeddedData.ReadInt32(37636) != 0);
            AddContext(db, StringPool.ReadPackedString(128801), NoText.Value);
            SetActive(db, StringPool.ReadPackedString(128801), EmbeddedData.ReadInt32(37640) != 0);

            // Unlike the pairs above, these four contexts are all added before any of them gets
            // its state. Three of them carry their own caption instead of NoText.Value.
            AddContext(db, StringPool.ReadPackedString(135459), NoText.Value);
            AddContext(db, StringPool.ReadPackedString(129028), StringPool.ReadPackedString(131167));
            AddContext(db, StringPool.ReadPackedString(126601), StringPool.ReadPackedString(130623));
            AddContext(db, StringPool.ReadPackedString(127451), StringPool.ReadPackedString(130963));
            // State statements follow all four adds, in the same order in which the contexts were
            // added.
            SetActive(db, StringPool.ReadPackedString(135459), EmbeddedData.ReadInt32(37644) != 0);
            SetActive(db, StringPool.ReadPackedString(129028), EmbeddedData.ReadInt32(37648) != 0);
            SetActive(db, StringPool.ReadPackedString(126601), EmbeddedData.ReadInt32(37652) != 0);
            SetActive(db, StringPool.ReadPackedString(127451), EmbeddedData.ReadInt32(37656) != 0);

            // Two columns are added through DefaultConfigHelpers.AddColumn, each built from five
            // stored arguments; the second call passes the same fragment in its last two
            // positions.
            int qa = SqlStatementRunner.Execute(db, DefaultConfigHelpers.AddColumn(StringPool.ReadPackedString(135532), StringPool.ReadPackedString(130449), StringPool.ReadPackedString(120327), StringPool.ReadPackedString(120334), StringPool.ReadPackedString(8140)));
            int qg = SqlStatementRunner.Execute(db, DefaultConfigHelpers.AddColumn(StringPool.ReadPackedString(135569), StringPool.ReadPackedString(129621), StringPool.ReadPackedString(129640), StringPool.ReadPackedString(129667), StringPool.ReadPackedString(129667)));
            string ca = StringPool.ReadPackedString(135592);
            // A stored statement is run as is, with no value inserted into it.
            SqlStatementRunner.Execute(db, ca);
            string cf = StringPool.ReadPackedString(135764);
            int qj = SqlStatementRunner.Execute(db, cf);
            // This is the only statement in Migrate built by OneValueFormat, and it fills its
            // single slot with the BeziehungenNahestendePersonen Guid.
            int qk = SqlStatementRunner.Execute(db, OneValueFormat.Format(StringPool.ReadPackedString(135896), Constants.WpDefaultDocumentKonzernGuid.BeziehungenNahestendePersonen));

            // Each of the three pages is prepared with its parent Guid and then inserted under the
            // matching ContextPage Guid, with the same category fragment for all three. The parent
            // Guid is also passed as defaultKonzernGuid, and the location and five flags come from
            // six consecutive stored Int32 values, for example 37660 through 37680 for this page.
            PrepareContextPage(db, Constants.WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche);
            InsertContextPage(db, Constants.WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereicheContextPage, StringPool.ReadPackedString(136078), EmbeddedData.ReadInt32(37660), StringPool.ReadPackedString(136129), StringPool.ReadPackedString(136230), EmbeddedData.ReadInt32(37664) != 0, EmbeddedData.ReadInt32(37668) != 0, EmbeddedData.ReadInt32(37672) != 0, Constants.WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche, EmbeddedData.ReadInt32(37676) != 0, EmbeddedData.ReadInt32(37680) != 0);
            PrepareContextPage(db, Constants.WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereiche);
            InsertContextPage(db, Constants.WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereicheContextPage, StringPool.ReadPackedString(136078), EmbeddedData.ReadInt32(37684), StringPool.ReadPackedString(136297), StringPool.ReadPackedString(136394), EmbeddedData.ReadInt32(37688) != 0, EmbeddedData.ReadInt32(37692) != 0, EmbeddedData.ReadInt32(37696) != 0, Constants.WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereiche, EmbeddedData.ReadInt32(37700) != 0, EmbeddedData.ReadInt32(37704) != 0);
            // NichtGepruefteTeilbereiche gets its page last, although the four Auswirkungen
            // contexts were attached to that Guid at the start of Migrate.
            PrepareContextPage(db, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche);
            InsertContextPage(db, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereicheContextPage, StringPool.ReadPackedString(136078), EmbeddedData.ReadInt32(37708), StringPool.ReadPackedString(136457), StringPool.ReadPackedString(136560), EmbeddedData.ReadInt32(37712) != 0, EmbeddedData.ReadInt32(37716) != 0, EmbeddedData.ReadInt32(37720) != 0, Constants.WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche, EmbeddedData.ReadInt32(37724) != 0, EmbeddedData.ReadInt32(37728) != 0);
        }

        /// <summary>
        /// Runs four statements that embed the id between fixed fragments whatever the flag, then a
        /// fifth only when isActive is true. With false, only the first four statements run for
        /// that id.
        /// </summary>
        private void SetActive(WpSoftDatabase db, string contextId, bool isActive)
        {
            SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(136629), contextId, StringPool.ReadPackedString(136853)));
            SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(136858), contextId, StringPool.ReadPackedString(136853)));
            SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(137072), contextId, StringPool.ReadPackedString(136853)));
            // This statement and the conditional one after it close with a different fragment from
            // the first three, the same closing fragment the caption statements in AddContext use.
            SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(137290), contextId, StringPool.ReadPackedString(19577)));
            if (isActive)
            {
                SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(137397), contextId, StringPool.ReadPackedString(19577)));
            }
        }

        /// <summary>
        /// Each part is optional: a null or empty id issues no id statement, and a null or empty
        /// caption issues none of the three caption statements, so a call with both empty does
        /// nothing.
        /// </summary>
        private void AddContext(WpSoftDatabase db, string contextId, string caption)
        {
            if (!NullOrEmptyCheck.IsNullOrEmpty(contextId))
            {
                SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(137484), contextId, StringPool.ReadPackedString(136853)));
            }
            if (!NullOrEmptyCheck.IsNullOrEmpty(caption))
            {
                SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(123191), caption, StringPool.ReadPackedString(19577)));
                SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(123191), caption, StringPool.ReadPackedString(19577)));
                SqlStatementRunner.Execute(db, ThreeValueConcat.Concat(StringPool.ReadPackedString(123290), caption, StringPool.ReadPackedString(19577)));
            }
        }

        /// <summary>
        /// Formats one stored statement with the Guid; Migrate calls it right before
        /// InsertContextPage for the same parent Guid.
        /// </summary>
        private void PrepareContextPage(WpSoftDatabase db, Guid contextId)
        {
            SqlStatementRunner.Execute(db, OneValueFormat.Format(StringPool.ReadPackedString(137688), contextId));
        }

        /// <summary>
        /// Unlike the string overload, this one has no empty checks. The format receives the parent
        /// Guid first and the context id second, so swapping the arguments would swap their places
        /// in the statement.
        /// </summary>
        private void AddContext(WpSoftDatabase db, Guid contextId, Guid defaultKonzernGuid)
        {
            SqlStatementRunner.Execute(db, TwoValueFormat.Format(StringPool.ReadPackedString(137898), defaultKonzernGuid, contextId));
        }

        /// <summary>
        /// Inserts a default-document row built from the arguments, then runs a second statement
        /// keyed by the same id as text, so that statement always follows the default-document
        /// insert for that id.
        /// </summary>
        private void InsertContextPage(WpSoftDatabase db, Guid contextId, string category, int location, string caption, string reference, bool isEditable, bool isRequired, bool isWithContextResult, Guid? defaultKonzernGuid, bool detAssertionAndResRisk, bool responsibleForCreation)
        {
            // Four text fields are passed as string.Empty, and a stored Int32 supplies the final
            // argument.
            SqlStatementRunner.Execute(db, DefaultConfigHelpers.GetSQLInsertDefaultDocument(contextId, string.Empty, string.Empty, category, string.Empty, location, caption, reference, isEditable, isRequired, isWithContextResult, defaultKonzernGuid, detAssertionAndResRisk, string.Empty, responsibleForCreation, EmbeddedData.ReadInt32(37732)));
            SqlStatementRunner.Execute(db, DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(contextId.ToString()));
        }
    }
}
