// Members of DataBackupManager written for another schema (a client table jajahr with Name, a year table jahr with
// Jahredatum and Anlagedatum), which no migration creates and no entity maps; moved verbatim out of DataBackupManager.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GarlaLio.DataBackup
{
    public partial class DataBackupManager
    {
        /// <summary>
        /// Read through the current database and find all
        /// valid "Jahresabschluss:" that are saved in the table "jahr"
        /// </summary>
        private void PopulateBackupDatabase()
        {
            using (BackupQueryHelper importer = new BackupQueryHelper(false))
            {
                string query = "SELECT MandantId, Name FROM jajahr";
                DataTable mandants = importer.ExecuteGenericSelect(query, "jajahr", DatabaseType.LocalDB);
                query = "SELECT Id, MandantId, Jahredatum FROM jahr";
                DataTable jahr = importer.ExecuteGenericSelect(query, "jahr", DatabaseType.LocalDB);

                // The list is rebuilt from scratch each time, so it never holds entries from an
                // earlier read.
                BackupJAPs.Clear();

                Dictionary<Guid, string> tempGuids = new Dictionary<Guid, string>();

                foreach (DataRow r in mandants.Rows)
                {
                    Guid guid = (Guid)r["MandantId"];
                    string name = r["Name"].ToString();
                    // Add throws if jajahr contains the same MandantId twice.
                    tempGuids.Add(guid, name);
                }

                foreach (DataRow r in jahr.Rows)
                {
                    // Years without a Jahredatum are not listed.
                    if (!r.IsNull("Jahredatum"))
                    {
                        Guid japId = (Guid)r["Id"];
                        DateTime? date = (DateTime?)r["Jahredatum"];
                        Guid mandant = (Guid)r["MandantId"];

                        // Years whose client has no jajahr row are left out.
                        if (tempGuids.ContainsKey(mandant))
                        {
                            BackupJap j = new BackupJap();

                            j.MandantName = tempGuids[mandant];
                            j.StichTag = date;
                            j.MandantId = mandant;
                            j.JapId = japId;

                            BackupJAPs.Add(j);
                        }
                    }
                }
            }
        }

        // From UpdateData, the import into the current database: the year rows of the archive were collected by
        // their creation date (Anlagedatum) and deleted from jahr after the commit; moved verbatim, in their order.
        private void UpdateDataOtherSchema(DataTable imported, BackupQueryHelper tempStringMandant, DatabaseType target)
        {
                StringBuilder japIds;
                japIds = new StringBuilder();
                        if (imported.TableName == "jahr")
                        {
                            foreach (DataRow row in imported.Rows)
                            {
                                if (row["Anlagedatum"] != null)
                                {
                                    if (japIds.Length > 0)
                                    {
                                        japIds.Append(", ");
                                    }

                                    japIds.Append("'").Append(row.Field<Guid>("Id").ToString()).Append("'");
                                }
                            }
                        }
                    // The ids collected above are deleted only after the commit.
                    tempStringMandant.LocalDbCommit();
                    tempStringMandant.ExecuteGenericUpdate(string.Format("DELETE FROM jahr WHERE Id IN ({0})", japIds), target);
        }
    }
}
