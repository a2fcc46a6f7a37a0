/*
 * Adds seven default documents for the income statement: three under the GuV parent at positions
 * 1700, 1800 and 1900, and four under the EntnahmenGewinnruecklagen parent at positions 100 to
 * 400. Each region runs the SQL from GetSQLInsertDefaultDocument for a fixed Id, then the SQL from
 * GetSQLInsertDocumentByDefaultDocument for that same Id, so the per-document insert always
 * follows its default row. The regions reuse the name, position and docToAddId locals.
 * positionLevel is set once to 3 and carries into every later entry. Down executes nothing, so a
 * rollback keeps the added rows.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120910112300")]
    [Description("Add Missing Income Statements")]
    public class AddMissingIncomeStatements : Migration
    {
        public override void Up()
        {
            #region Gewinn-/Verlustvortrag aus dem Vorjahr
            var name = "Gewinn-/Verlustvortrag aus dem Vorjahr";
            var position = 1700;
            // Set only here, so level 3 also applies to all six later entries, including the four
            // under EntnahmenGewinnruecklagen; a different level for one entry needs an explicit
            // reassignment before its insert.
            var positionLevel = 3;
            var docToAddId = "DBDD0844-AC60-4DB3-AAFA-60B0119B2330";
            // The three true/false flags, the empty string and the trailing positionLevel are
            // passed the same way in every entry of this migration; only Id, name, position and
            // parent change between regions.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            // Runs right after the default insert and takes the same Id string, so the two calls
            // must change together when an Id is edited.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Entnahmen aus der Kapitalrücklage
            name = "Entnahmen aus der Kapitalrücklage";
            position = 1800;
            docToAddId = "02A6D7E7-B56B-46BB-8D83-DF24CE28FB01";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Entnahmen aus Gewinnrücklagen
            name = "Entnahmen aus Gewinnrücklagen";
            position = 1900;
            docToAddId = "BC68DDBD-3291-4B1B-8B47-112F0AA439FD";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region gesetzliche Rücklage
            name = "aus der gesetzlichen Rücklage";
            // Positions restart at 100 here because this entry and the three that follow sit under
            // EntnahmenGewinnruecklagen rather than GuV. The values 100, 200, 300 and 400 order
            // these siblings among themselves.
            position = 100;
            docToAddId = "6416FBBE-125A-423C-A474-E32E538CA159";
            // Only the parent constant differs from the GuV entries above; name, ShortName and
            // Hint all receive the same text.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EntnahmenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen
            name = "aus der Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen";
            position = 200;
            docToAddId = "DA4DDEF7-9512-4586-B8FE-CAB28CEDF86A";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EntnahmenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region satzungsmäßige Rücklagen
            name = "aus satzungsmäßigen Rücklagen";
            position = 300;
            docToAddId = "C8D15BF7-9189-4449-A89F-2C1EC6340014";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EntnahmenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region andere Gewinnrücklagen
            name = "aus anderen Gewinnrücklagen";
            position = 400;
            docToAddId = "E30A10E5-9090-4E33-B5A9-83564DE34B4E";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EntnahmenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

        }

        public override void Down()
        {
            
        }
    }
}
