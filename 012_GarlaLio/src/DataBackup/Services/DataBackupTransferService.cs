/*
 * Copies a fixed set of tables between the SQL Server database and the local Sdf database, in
 * whichever direction the caller names. One TableAction per table shares a single action list, a
 * single Guid-to-Guid map and one BackupQueryHelper. Every insert, and the final commit or
 * rollback, therefore runs on that same helper. Child tables are tied by a column to their parent
 * table's action before any select runs. Towards SQL Server, Mitarbeiter and Mandant rows are
 * restamped and some tables are held back; towards Sdf, every table is copied unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GarlaLio.DataAccess;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataBackup.Services
{
    public class DataBackupTransferService : IDataBackupTransferService
    {
        /// <summary>
        /// Every table the transfer touches. Each name gets one TableAction, and the names must
        /// match the keys used in the link setup and special cases below.
        /// </summary>
        private readonly string[] _allValues =
        {
            "Person",
            "Mitarbeiterbewertungsdaten",
            "Mandant",
            "Mitarbeiter",
            "Mitarbeiterqualifikation",
            "STFPersonencheckUser",
            "STFKinder",
            "STFMeuValueContainer",
            "STFMeuGroup",
            "STFMeuAnmerkungen",
            "STFMeuChangeLog",
            "DokumentenUmlageChecklists",
            "STFSchleierkontrolle",
            "MitarbeiterPhoto",
            "MitarbeiterInformation",
            "MitarbeiterEcardData",
            "MitarbeiterRmcReferences",
            "MitarbeiterKundendaten",
            "MitarbeiterPlantafel",
            "MitarbeiterPflichtpunkteInfos",
            "MitarbeiterStammdaten",
            "MitarbeiterUrlaubsanspruch",
            "REArchive",
            "MitarbeiterUrlaubsuebertrag",
            "STFEquipment"
        };

        /// <summary>
        /// Tables left out of the insert when the target is SQL Server. Mandant is the one
        /// exception: it is written when no transferMandantId is supplied. The Sdf direction
        /// ignores this list.
        /// </summary>
        private readonly string[] _excludedTablesForSpecMandant =
        {
            "Person",
            "Mitarbeiterbewertungsdaten",
            "REArchive",
            "Mandant"
        };

        /// <summary>
        /// transferMandantId and transferJapId filter the selects only when reading from SQL
        /// Server. Towards SQL Server, a null transferMandantId sends a freshly generated Guid into
        /// STFMandantId and lets the Mandant row be inserted.
        /// </summary>
        public void Transfer(Guid? transferMandantId, Guid? transferJapId, DatabaseType from)
        {
            // The target is always the other store: a Sql source writes to Sdf, and any other
            // source writes to Sql.
            var to = DatabaseType.Sql;
            if (from == DatabaseType.Sql)
            {
                to = DatabaseType.Sdf;
            }

            // The flag is true only when SQL Server is the target, so a failed restore is rolled back.
            var transferContext = new BackupQueryHelper(to == DatabaseType.Sql);
            try
            {
                // One instance is handed to every TableAction as GlobalChangedIds, so an entry
                // added through one action is visible to all the others.
                var columnInfoDictionary = new Dictionary<Guid, Guid>();
                var commonDataRows = new List<TableAction>();
                var dataDictionary = new Dictionary<string, TableAction>();

                // Parents appear in _allValues before their children, e.g. Mitarbeiter before
                // Mitarbeiterqualifikation before STFKinder, and MitarbeiterPhoto before
                // MitarbeiterEcardData. The select loops below walk dataDictionary, which is
                // filled in this order. Dictionary.Add throws on a repeated name.
                foreach (var value in _allValues)
                {
                    var r = new TableAction();
                    r.TableName = value;
                    r.Actions = commonDataRows;
                    r.GlobalChangedIds = columnInfoDictionary;
                    r.GlobalQueryHelper = transferContext;

                    commonDataRows.Add(r);
                    dataDictionary.Add(value, r);
                }

                if (from == DatabaseType.Sql)
                {
                    // When reading from SQL Server, the Mandant select is limited to the one given
                    // Id and Mitarbeiter to the given STFFachEinsatzAbteilungId, both built by
                    // string concatenation. The other tables get no WhereCondition here.
                    var mandantData = dataDictionary["Mandant"];
                    mandantData.WhereCondition = "Id = '" + transferMandantId.ToString() + "'";

                    var mitarbeiterData = dataDictionary["Mitarbeiter"];
                    mitarbeiterData.WhereCondition = "STFFachEinsatzAbteilungId = '" + transferJapId.ToString() + "'";
                }

                // Each InActions entry ties one column of a child table to the TableAction of its
                // parent. Chains reach three levels, e.g. Mitarbeiter, Mitarbeiterqualifikation,
                // DokumentenUmlageChecklists, STFSchleierkontrolle. Person,
                // Mitarbeiterbewertungsdaten, Mandant and REArchive get no link.
                var idMap = dataDictionary["Mitarbeiterqualifikation"];
                idMap.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap2 = dataDictionary["STFPersonencheckUser"];
                idMap2.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap3 = dataDictionary["STFMeuValueContainer"];
                idMap3.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap4 = dataDictionary["STFKinder"];
                idMap4.InActions = new Dictionary<string, TableAction> { { "MitarbeiterqualifikationId", dataDictionary["Mitarbeiterqualifikation"] } };

                var idMap5 = dataDictionary["DokumentenUmlageChecklists"];
                idMap5.InActions = new Dictionary<string, TableAction> { { "MitarbeiterqualifikationId", dataDictionary["Mitarbeiterqualifikation"] } };

                var idMap6 = dataDictionary["STFSchleierkontrolle"];
                idMap6.InActions = new Dictionary<string, TableAction> { { "DokumentenUmlageChecklistsId", dataDictionary["DokumentenUmlageChecklists"] } };

                var idMap7 = dataDictionary["STFMeuChangeLog"];
                idMap7.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap8 = dataDictionary["STFMeuGroup"];
                idMap8.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap9 = dataDictionary["STFMeuAnmerkungen"];
                idMap9.InActions = new Dictionary<string, TableAction> { { "MitarbeiterqualifikationId", dataDictionary["Mitarbeiterqualifikation"] } };

                var idMap10 = dataDictionary["MitarbeiterPhoto"];
                idMap10.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap11 = dataDictionary["MitarbeiterInformation"];
                idMap11.InActions = new Dictionary<string, TableAction> { { "MitarbeiterqualifikationId", dataDictionary["Mitarbeiterqualifikation"] } };

                var idMap12 = dataDictionary["MitarbeiterEcardData"];
                idMap12.InActions = new Dictionary<string, TableAction> { { "MitarbeiterPhotoId", dataDictionary["MitarbeiterPhoto"] } };

                var idMap13 = dataDictionary["MitarbeiterRmcReferences"];
                idMap13.InActions = new Dictionary<string, TableAction> { { "MitarbeiterPhotoRefId", dataDictionary["MitarbeiterPhoto"] } };

                var idMap14 = dataDictionary["MitarbeiterKundendaten"];
                idMap14.InActions = new Dictionary<string, TableAction> { { "MitarbeiterqualifikationId", dataDictionary["Mitarbeiterqualifikation"] } };

                var idMap15 = dataDictionary["MitarbeiterPlantafel"];
                idMap15.InActions = new Dictionary<string, TableAction> { { "MitarbeiterKundendatenId", dataDictionary["MitarbeiterKundendaten"] } };

                var idMap16 = dataDictionary["MitarbeiterPflichtpunkteInfos"];
                idMap16.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap17 = dataDictionary["MitarbeiterStammdaten"];
                idMap17.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap18 = dataDictionary["MitarbeiterUrlaubsanspruch"];
                idMap18.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap19 = dataDictionary["MitarbeiterUrlaubsuebertrag"];
                idMap19.InActions = new Dictionary<string, TableAction> { { "Id", dataDictionary["Mitarbeiter"] } };

                var idMap20 = dataDictionary["STFEquipment"];
                idMap20.InActions = new Dictionary<string, TableAction> { { "MitarbeiterId", dataDictionary["Mitarbeiter"] } };

                // Collects the quoted Ids of Mitarbeiter rows that carry an
                // STFFachEinsatzAbteilungId, comma separated, for the IN list of the count query.
                // For example, two such rows give 'id1','id2'.
                var sb = new StringBuilder();
                if (to == DatabaseType.Sql)
                {
                    // Generated once per transfer, so every Mitarbeiter row and the Mandant row
                    // get the same value when transferMandantId is null.
                    var mandantId = Guid.NewGuid();
                    foreach (var value in dataDictionary)
                    {
                        var allDataRows = value.Value.ExecuteSelect(from, false);
                        if (allDataRows.TableName == "Mitarbeiter")
                        {
                            foreach (DataRow dataRow in allDataRows.Rows)
                            {
                                // Rows are edited in the DataTable before Insert, so the target
                                // receives Original status and the chosen STFMandantId instead of
                                // the source values.
                                dataRow["STFBackupStatusEnum"] = BackupStatus.Original;
                                dataRow["STFMandantId"] = transferMandantId.GetValueOrDefault(mandantId);

                                if (!dataRow.IsNull("STFFachEinsatzAbteilungId"))
                                {
                                    if (sb.Length > 0)
                                    {
                                        sb.Append(",");
                                    }

                                    sb.Append("'").Append(dataRow.Field<Guid>("Id").ToString()).Append("'");
                                }
                            }
                        }

                        if (allDataRows.TableName == "Mandant")
                        {
                            // Counts down and stops before index 0, keeping only the first row:
                            // with 3 rows, indices 2 and 1 are deleted. Walking backwards keeps
                            // lower indices in place even when Delete removes an added row
                            // outright. An empty table makes Rows[0] below throw, which ends in
                            // the rollback.
                            for (var i = allDataRows.Rows.Count - 1; i > 0; i--)
                            {
                                allDataRows.Rows[i].Delete();
                            }

                            var dataRow = allDataRows.Rows[0];
                            // Row 0 is restamped even when the Mandant table is then not inserted.
                            dataRow["STFMandantId"] = transferMandantId.HasValue ? transferMandantId.Value : mandantId;
                        }

                        // Tables outside the excluded list are always inserted. Mandant is
                        // inserted only when transferMandantId is null. Person,
                        // Mitarbeiterbewertungsdaten and REArchive are never inserted in this
                        // direction.
                        if (!_excludedTablesForSpecMandant.Contains(allDataRows.TableName) || (!transferMandantId.HasValue && allDataRows.TableName == "Mandant"))
                        {
                            transferContext.Insert(allDataRows, to);
                        }
                    }

                    // Runs after all inserts and before the count query, and the commit is reached
                    // only when both calls return.
                    transferContext.LocalDbSetCheckAll();

                    // The IN list holds the Ids gathered above, so the count covers only
                    // transferred Mitarbeiter rows that carry an STFFachEinsatzAbteilungId.
                    transferContext.ExecuteGenericUpdate(string.Format("SELECT COUNT(*) FROM Mitarbeiter WHERE Id IN ({0})", sb), to);
                    transferContext.LocalDbCommit();
                }
                else if (to == DatabaseType.Sdf)
                {
                    // Copies every table as selected, including the ones excluded for SQL Server,
                    // with no row edits and no commit call here.
                    foreach (var value in dataDictionary)
                    {
                        var dataRows = value.Value.ExecuteSelect(from, true);
                        transferContext.Insert(dataRows, to);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including an empty Mandant table, rolls back on the same helper and
                // passes the exception on to the caller.
                transferContext.LocalDbRollback();
                throw e;
            }
            finally
            {
                // Runs on success and on failure alike, after the commit or rollback.
                transferContext.Dispose();
            }
        }
    }
}
