/*
 * Reads Mandant, Jahresabschluss, document, value, folder, note, account and booking rows from a
 * SQL Server database into entity lists, and can delete notes. A list reader builds a column list
 * from the flags set in a GarlaLioDbType value, turns it into SQL text through Queries, and runs
 * it through SqlHelper on a command made from the caller's QueryBuilder. It then maps each row
 * back with reader.Parse under the same flag tests, so the column list and the parsing must always
 * change together. Ids and text go into the SQL by string formatting, and text values pass through
 * EscapeSqlLiteral first. HasColumn inspects the live schema through SMO, and GetAllDocuments uses
 * it to pick a column before it orders its result so parents come first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Smo;
using GarlaLio.Extensions;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Holds no fields. Every method that takes a QueryBuilder creates a fresh SqlCommand from it
    /// for each statement, so one builder can serve several calls in a row, as
    /// GetAllMandantsWithJap does.
    /// </summary>
    public static class QueryHelper
    {
        /// <summary>
        /// Guards the methods that read the Mandant and Jahresabschluss tables. The checks use ==,
        /// so only the exact values GarlaLioClientTemplate, GarlaLioServerTemplate and Undefined
        /// are rejected. The thrown message is the localized resource text followed by the enum
        /// member name, for example that text followed by "Undefined".
        /// </summary>
        private static void EnsureIsValidMandantDbType(GarlaLioDbType dbType)
        {
            if (dbType == GarlaLioDbType.GarlaLioClientTemplate ||
                dbType == GarlaLioDbType.GarlaLioServerTemplate ||
                dbType == GarlaLioDbType.Undefined)
            {
                throw new Exception(Localization.Resources.E_CannotConvertDbTypeOfType + dbType);
            }
        }

        /// <summary>
        /// Doubles every apostrophe so the value can sit inside a single-quoted SQL literal: it's
        /// becomes it''s. A null input yields null through the ?. operator, and string.Format then
        /// renders that argument as empty text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
        
        /// <summary>
        /// Returns the Mandant rows selected for the given database type. isKonzern is used only
        /// when both Mand and MandClient are set, where it is written into the Konzern condition;
        /// for other types the argument has no effect.
        /// </summary>
        public static List<Mandant> GetAllMandants(QueryBuilder queryBuilder, GarlaLioDbType dbType, bool isKonzern)
        {
            EnsureIsValidMandantDbType(dbType);
            
            // These base columns are requested for every accepted type. The read loop parses each
            // of them without a flag test, so removing one here makes that Parse ask for a column
            // the reader does not carry.
            var selectColumns = new List<string>()
            {
                Helpers.Constants.DbMandant.Id,
                Helpers.Constants.DbMandant.MandNrSort,
                Helpers.Constants.DbMandant.Name,
                Helpers.Constants.DbMandant.NameZusatz,
                Helpers.Constants.DbMandant.Strasse,
                Helpers.Constants.DbMandant.Plz,
                Helpers.Constants.DbMandant.MandNr,
                Helpers.Constants.DbMandant.Ort,
                Helpers.Constants.DbMandant.Land,
                Helpers.Constants.DbMandant.Gruppe,
                Helpers.Constants.DbMandant.StPFANr,
                Helpers.Constants.DbMandant.LastUpdate,
                Helpers.Constants.DbMandant.IsObsolete,
                Helpers.Constants.DbMandant.IsArchived,
                Helpers.Constants.DbMandant.IsTransferred,
                Helpers.Constants.DbMandant.TransferredGuid,
                Helpers.Constants.DbMandant.HasVps,
                Helpers.Constants.DbMandant.MandantServerArchivePath,
                Helpers.Constants.DbMandant.Planwert,
            };

            // Both optional columns are guarded by the same flags in the read loop, because the
            // reader only holds the columns named in the query.
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                selectColumns.Add(Helpers.Constants.DbMandant.IsKonzern);
            }
            
            if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
            {
                selectColumns.Add(Helpers.Constants.DbMandant.TransferredDescription);
            }

            // Queries.Select receives the dbType as well as the table and columns, so the
            // generated statement may vary with the database kind.
            string commandString = Queries.Select(dbType, Helpers.Constants.DbMandant.Table, selectColumns.ToArray());

            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                // The preset condition is a format string: the current SQL fills argument 0 and
                // the Mandant preset GUID fills argument 1. The result replaces commandString, so
                // the Konzern condition below wraps the already wrapped text.
                commandString = string.Format(Queries.MandantPresetCondition, commandString, GarlaLio.Interface.Constants.WpPresetGuid.Mandant);

                if (dbType.HasFlag(GarlaLioDbType.MandClient))
                {
                    // string.Format renders the bool as True or False, and the Konzern format
                    // string decides how that text is placed in the SQL.
                    commandString = string.Format(Queries.MandantKonzernCondition, commandString, isKonzern);
                }
            }

            // The command must exist before CommandText sets the SQL, and the SQL must be set
            // before ExecuteReader runs it. Every query method in this class follows this order.
            SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
            SqlHelper.CommandText(command, commandString);
            
            List<Mandant> resultList = new();
            // The using declaration keeps the reader open until the method returns, after the
            // whole list has been filled.
            using var reader = SqlHelper.ExecuteReader(command);
            while (reader.Read())
            {
                Mandant resultEntity = new();
                // The entity identity and MandGuid both come from the Id column, so for every row
                // read here they hold the same GUID.
                resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbMandant.Id));
                resultEntity.MandGuid = reader.Parse<Guid>(Helpers.Constants.DbMandant.Id);
                resultEntity.MandNr = reader.Parse<string>(Helpers.Constants.DbMandant.MandNr);
                resultEntity.MandNrSort = reader.Parse<string>(Helpers.Constants.DbMandant.MandNrSort);
                resultEntity.Gruppe = reader.Parse<string>(Helpers.Constants.DbMandant.Gruppe);
                resultEntity.StPFaNr = reader.Parse<string>(Helpers.Constants.DbMandant.StPFANr);
                resultEntity.IsObsolete = reader.Parse<bool>(Helpers.Constants.DbMandant.IsObsolete);
                resultEntity.IsArchived = reader.Parse<bool>(Helpers.Constants.DbMandant.IsArchived);
                resultEntity.IsTransferred = reader.Parse<bool>(Helpers.Constants.DbMandant.IsTransferred);
                // Parsed only when Mand is set, matching the column added above. Without Mand,
                // IsKonzern keeps whatever default the entity gives it.
                if (dbType.HasFlag(GarlaLioDbType.Mand))
                {
                    resultEntity.IsKonzern = reader.Parse<bool>(Helpers.Constants.DbMandant.IsKonzern);
                }
                resultEntity.TransferredGuid = reader.Parse<Guid?>(Helpers.Constants.DbMandant.TransferredGuid);
                resultEntity.HasVps = reader.Parse<bool>(Helpers.Constants.DbMandant.HasVps);
                resultEntity.MandantServerArchivePath = reader.Parse<string>(Helpers.Constants.DbMandant.MandantServerArchivePath);
                // LastUpdate is read as a string, not a date, so callers that compare or sort by
                // it work on the text form.
                resultEntity.LastUpdate = reader.Parse<string>(Helpers.Constants.DbMandant.LastUpdate);
                resultEntity.Planwert = reader.Parse<decimal?>(Helpers.Constants.DbMandant.Planwert);
                if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                {
                    resultEntity.TransferredDescription = reader.Parse<string>(Helpers.Constants.DbMandant.TransferredDescription);
                }
                resultList.Add(resultEntity);
            }
            
            return resultList;
        }
        
        /// <summary>
        /// Reads the Jahresabschluss rows with no Mandant condition passed to Queries.Select;
        /// GetAllMandantsWithJap links them to their Mandant afterwards. Optional columns nest
        /// three levels deep: Mand, then MandServerTransfer inside it, then MandTransfer inside
        /// that, and the read loop repeats the same nesting.
        /// </summary>
        public static List<Jahresabschluss> GetAllJaps(QueryBuilder queryBuilder, GarlaLioDbType dbType)
        {
            EnsureIsValidMandantDbType(dbType);

            // The Mandant Id column is part of this list; it is read into MandantGuid and links
            // each row to its owning Mandant.
            List<string> selectColumns = new()
            {
                Helpers.Constants.DbJahresabschluss.Id,
                Helpers.Constants.DbJahresabschluss.LastChange,
                Helpers.Constants.DbMandant.Id,
                Helpers.Constants.DbJahresabschluss.Planwert,
                Helpers.Constants.DbJahresabschluss.MandantServerArchivePath,
                Helpers.Constants.DbJahresabschluss.Konsolidiert,
                Helpers.Constants.DbJahresabschluss.GoBDErlaeuterung,
                Helpers.Constants.DbJahresabschluss.PruefungBeendet,
                Helpers.Constants.DbJahresabschluss.PruefungGestartetDatum,
                Helpers.Constants.DbJahresabschluss.PruefungGestartetUser,
                Helpers.Constants.DbJahresabschluss.PruefungBeendetUser,
                Helpers.Constants.DbJahresabschluss.IsRisikogruppe,
                Helpers.Constants.DbJahresabschluss.IsSchluessigkeit,
            };

            // Every column added in this block must be parsed under exactly the same flags in the
            // loop below. A type with MandTransfer but without Mand or MandServerTransfer gets
            // none of these columns, because the inner tests are never reached.
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsTransferred);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsGoBD);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsKonzernabschluss);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsArchived);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsAbgeschlossen);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.AbgeschlossenDatum);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsGesperrt);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.GesperrtUser);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.GesperrtDatum);
                selectColumns.Add(Helpers.Constants.DbJahresabschluss.Bemerkung);

                if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                {
                    selectColumns.Add(Helpers.Constants.DbJahresabschluss.IsObsolete);
                    selectColumns.Add(Helpers.Constants.DbJahresabschluss.TransferredGuid);
                    selectColumns.Add(Helpers.Constants.DbJahresabschluss.JahresabschlussVersion);
                    selectColumns.Add(Helpers.Constants.DbJahresabschluss.MandantServerHasPruefungsfeld);
                    // Pruefungsfeld and TransferredGuidMand are literal column names rather than
                    // constants, so a rename in the schema has to be made both here and in the
                    // matching Parse calls.
                    selectColumns.Add("Pruefungsfeld");

                    if (dbType.HasFlag(GarlaLioDbType.MandTransfer))
                    {
                        selectColumns.Add("TransferredGuidMand");
                    }
                }
            }

            // With no condition argument, the row set depends only on what Queries.Select
            // generates for this table and dbType.
            string commandString = Queries.Select(dbType, Helpers.Constants.DbJahresabschluss.Table, selectColumns.ToArray());

            SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
            SqlHelper.CommandText(command, commandString);
            
            List<Jahresabschluss> resultList = new();
            using var reader = SqlHelper.ExecuteReader(command);
            while (reader.Read())
            {
                Jahresabschluss resultEntity = new();
                resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbJahresabschluss.Id));
                resultEntity.LastChange = reader.Parse<DateTime?>(Helpers.Constants.DbJahresabschluss.LastChange);
                resultEntity.MandantGuid = reader.Parse<Guid>(Helpers.Constants.DbMandant.Id);
                // Planwert is read as double? here, while GetAllMandants reads the Mandant
                // Planwert as decimal?, so the two entities carry the value in different numeric
                // types.
                resultEntity.Planwert = reader.Parse<double?>(Helpers.Constants.DbJahresabschluss.Planwert);
                resultEntity.MandantServerArchivePath = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.MandantServerArchivePath);
                resultEntity.Konsolidierung = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.Konsolidiert);
                resultEntity.GoBdErlaeuterung = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.GoBDErlaeuterung);
                resultEntity.PruefungBeendet = reader.Parse<bool>(Helpers.Constants.DbJahresabschluss.PruefungBeendet);
                resultEntity.PruefungGestartetDatum = reader.Parse<DateTime?>(Helpers.Constants.DbJahresabschluss.PruefungGestartetDatum);
                resultEntity.PruefungGestartetUser = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.PruefungGestartetUser);
                resultEntity.PruefungBeendetUser = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.PruefungBeendetUser);
                resultEntity.IsRisikoanalyseRelevant = reader.Parse<bool>(Helpers.Constants.DbJahresabschluss.IsRisikogruppe);
                resultEntity.IsSchluessigkeitAnalyseRelevant = reader.Parse<bool>(Helpers.Constants.DbJahresabschluss.IsSchluessigkeit);
                
                // This block mirrors the column nesting above. A Parse moved outside its flag test
                // would ask for a column the query did not request for that type.
                if (dbType.HasFlag(GarlaLioDbType.Mand))
                {
                    resultEntity.IsTransferred = reader.Parse<bool?>(Helpers.Constants.DbJahresabschluss.IsTransferred);
                    resultEntity.IsGoBd = reader.Parse<bool?>(Helpers.Constants.DbJahresabschluss.IsGoBD);
                    resultEntity.IsKonzernabschluss = reader.Parse<bool?>(Helpers.Constants.DbJahresabschluss.IsKonzernabschluss);
                    resultEntity.IsArchived = reader.Parse<bool?>(Helpers.Constants.DbJahresabschluss.IsArchived);
                    resultEntity.IsAbgeschlossen = reader.Parse<bool>(Helpers.Constants.DbJahresabschluss.IsAbgeschlossen);
                    resultEntity.AbgeschlossenDatum = reader.Parse<DateTime?>(Helpers.Constants.DbJahresabschluss.AbgeschlossenDatum);
                    resultEntity.IsGesperrt = reader.Parse<bool>(Helpers.Constants.DbJahresabschluss.IsGesperrt);
                    resultEntity.GesperrtUser = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.GesperrtUser);
                    resultEntity.GesperrtDatum = reader.Parse<DateTime?>(Helpers.Constants.DbJahresabschluss.GesperrtDatum);
                    resultEntity.Bemerkung = reader.Parse<string>(Helpers.Constants.DbJahresabschluss.Bemerkung);

                    if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                    {
                        resultEntity.IsObsolete = reader.Parse<bool>(Helpers.Constants.DbJahresabschluss.IsObsolete);
                        resultEntity.TransferredGuid = reader.Parse<Guid?>(Helpers.Constants.DbJahresabschluss.TransferredGuid);
                        resultEntity.JahresabschlussVersion = reader.Parse<int?>(Helpers.Constants.DbJahresabschluss.JahresabschlussVersion);
                        resultEntity.MandantServerHasPruefungsfeld = reader.Parse<bool?>(Helpers.Constants.DbJahresabschluss.MandantServerHasPruefungsfeld);
                        // A NULL Pruefungsfeld leaves the property null.
                        // GetTransferableMandantsWithJap later tests HasValue on this property to
                        // decide which Mandants count as transferable.
                        var pruefungsfeld = reader.Parse<int?>("Pruefungsfeld");
                        if (pruefungsfeld.HasValue)
                        {
                            resultEntity.Pruefungsfeld = pruefungsfeld.Value;
                        }
                        else
                        {
                            int? nullableInt = null;
                            resultEntity.Pruefungsfeld = nullableInt;
                        }

                        if (dbType.HasFlag(GarlaLioDbType.MandTransfer))
                        {
                            // The column named TransferredGuidMand is parsed as a bool and stored
                            // in MandantServerTransfered; it is requested only when MandTransfer
                            // is set inside the two outer flags.
                            resultEntity.MandantServerTransfered = reader.Parse<bool>("TransferredGuidMand");
                        }
                    }

                    resultList.Add(resultEntity);
                }
            }

            return resultList;
        }
        
        /// <summary>
        /// Reads the documents of one Jahresabschluss. Columns and row conditions depend on the
        /// dbType flags, and the result comes back ordered so that each parent precedes its
        /// children.
        /// </summary>
        public static List<WpDocument> GetAllDocuments(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            // HasColumn connects through SMO and walks the server's databases, tables and columns,
            // so this line costs a schema scan on each call. Its result drives both the column
            // choice and the read loop, so it is computed once up front.
            bool hasUebersichtsblattValue = HasColumn(dbType, Helpers.Constants.DbWpDocument.Table, Helpers.Constants.DbWpDocument.IsÜbersichtsblattValue);
            
            List<WpDocument> resultList = new();

            List<string> selectColumns = new()
            {
                Helpers.Constants.DbWpDocument.Id,
                Helpers.Constants.DbWpDocument.DokumentName,
                Helpers.Constants.DbWpDocument.Inhalt,
                Helpers.Constants.DbWpDocument.FileId,
                Helpers.Constants.DbWpDocument.IstGeaendert,
                Helpers.Constants.DbWpDocument.IstGesperrt,
                Helpers.Constants.DbWpDocument.IstÜbersichtsblattPreset,
                Helpers.Constants.DbWpDocument.IstÜberspringen,
                Helpers.Constants.DbWpDocument.JahresabschlussGuid,
                Helpers.Constants.DbWpDocument.ParentGuid,
                Helpers.Constants.DbWpDocument.IstGedrucktLatest,
                Helpers.Constants.DbWpDocument.Saldo,
                Helpers.Constants.DbWpDocument.BLatt_Kennzeichen,
            };

            // Columns nest through Mand, MandClient, MandServerTransfer, MandProtect,
            // ClientSynchSender and ClientSynchReceiver. Each inner flag is examined only when all
            // outer ones are set; for example, ClientSynchReceiver without MandProtect adds no
            // KzExclude column.
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                selectColumns.Add(Helpers.Constants.DbWpDocument.Sortierung);
                selectColumns.Add(Helpers.Constants.DbWpDocument.Description);
                selectColumns.Add(Helpers.Constants.DbWpDocument.FolderGuid);
                selectColumns.Add(Helpers.Constants.DbWpDocument.SettingsText);
                selectColumns.Add(Helpers.Constants.DbWpDocument.FolderIndex);
                selectColumns.Add(Helpers.Constants.DbWpDocument.CounterAccount);
                selectColumns.Add(Helpers.Constants.DbWpDocument.HasAccess);

                if (dbType.HasFlag(GarlaLioDbType.MandClient))
                {
                    selectColumns.Add(Helpers.Constants.DbWpDocument.SkipCalculateValues);
                    selectColumns.Add(Helpers.Constants.DbWpDocument.WpDocumentIndex);

                    if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                    {
                        // Picks one of two columns for the overview-sheet flag. MandTransfer
                        // always takes IsÜbersichtsblattValue. Without it, IsÜbersichtsblattValue
                        // is used only when MandAccess is set and HasColumn found the column;
                        // otherwise IstÜbersichtsblatt is used. Example: MandServerTransfer and
                        // MandAccess set, MandTransfer unset, column absent, gives
                        // IstÜbersichtsblatt.
                        string uebersichtsblattColumn = Helpers.Constants.DbWpDocument.IsÜbersichtsblattValue;
                        if (!dbType.HasFlag(GarlaLioDbType.MandTransfer))
                        {
                            if (!dbType.HasFlag(GarlaLioDbType.MandAccess) || !hasUebersichtsblattValue)
                            {
                                uebersichtsblattColumn = Helpers.Constants.DbWpDocument.IstÜbersichtsblatt;
                            }
                        }
                        selectColumns.Add(uebersichtsblattColumn);

                        if (dbType.HasFlag(GarlaLioDbType.MandProtect))
                        {
                            selectColumns.Add(Helpers.Constants.DbWpDocument.WpDocumentIsFilled);
                            selectColumns.Add(Helpers.Constants.DbWpDocument.WpDocumentIsActive);
                            selectColumns.Add(Helpers.Constants.DbWpDocument.IsEr);

                            if (dbType.HasFlag(GarlaLioDbType.ClientSynchSender))
                            {
                                selectColumns.Add(Helpers.Constants.DbWpDocument.ExternerSaldo);

                                if (dbType.HasFlag(GarlaLioDbType.ClientSynchReceiver))
                                {
                                    selectColumns.Add(Helpers.Constants.DbWpDocument.KzExclude);
                                }
                            }
                        }
                    }
                }
            }
            
            // Collects the extra row conditions appended after the document query. For a type
            // without Mand it stays empty, so only the base template runs.
            var sbMainValidTypes = new System.Text.StringBuilder();
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                // The document types are written as their integer enum values, so only
                // MainDocument and Folder entries pass. The parentheses keep the OR from mixing
                // with the AND conditions that follow.
                sbMainValidTypes.Append($"([{Helpers.Constants.DbWpDocument.DocumentType}] = {(int)GarlaLioDocumentEntryType.MainDocument} OR [{Helpers.Constants.DbWpDocument.DocumentType}] = {(int)GarlaLioDocumentEntryType.Folder})");
                if (dbType.HasFlag(GarlaLioDbType.MandClient))
                {
                    sbMainValidTypes.Append($" AND [{Helpers.Constants.DbWpDocument.HasAccess}] = 1");
                }
                if (dbType.HasFlag(GarlaLioDbType.MandProtect))
                {
                    // This condition names the table-qualified column
                    // WpDocuments.istÜbersichtsblatt as literal text instead of using the
                    // constants, so it depends on the query's table being named WpDocuments.
                    sbMainValidTypes.Append(" AND WpDocuments.istÜbersichtsblatt = 0");
                }
                if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                {
                    // Keeps documents whose status is below Transferred, and also filled documents
                    // whatever their status.
                    sbMainValidTypes.Append($" AND ([{Helpers.Constants.DbWpDocument.DocumentStatus}] < {(int)DocumentStatus.Transferred} OR [{Helpers.Constants.DbWpDocument.WpDocumentIsFilled}] = 1)");
                }
                // Deleted documents are excluded for every type that has Mand.
                sbMainValidTypes.Append($" AND [{Helpers.Constants.DbWpDocument.IsDelete}] = 0");
            }
            
            // The condition text is joined onto the format string before formatting, so it must
            // never contain a brace. The format arguments are indexed as 0 for the comma-joined
            // column list, 1 for dbType in its enum ToString form and 2 for the Jahresabschluss
            // id.
            string commandString = string.Format(Queries.SelectWpDocumentsQuery + sbMainValidTypes, string.Join(", ", selectColumns), dbType, jahresAbschlussId);

            SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
            SqlHelper.CommandText(command, commandString);
            
            using (var reader = SqlHelper.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    WpDocument resultEntity = new();
                    resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbWpDocument.Id));
                    resultEntity.Caption = reader.Parse<string>(Helpers.Constants.DbWpDocument.DokumentName);
                    resultEntity.FilePath = reader.Parse<string>(Helpers.Constants.DbWpDocument.Inhalt);
                    resultEntity.FileId = reader.Parse<string>(Helpers.Constants.DbWpDocument.FileId);
                    resultEntity.IstGeaendert = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IstGeaendert);
                    resultEntity.IstGesperrt = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IstGesperrt);
                    resultEntity.IstUebersichtsblattVorlage = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IstÜbersichtsblattPreset);
                    resultEntity.IstÜberspringen = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IstÜberspringen);
                    resultEntity.JahresabschlussGuid = reader.Parse<Guid>(Helpers.Constants.DbWpDocument.JahresabschlussGuid);
                    resultEntity.ParentDocId = reader.Parse<Guid>(Helpers.Constants.DbWpDocument.ParentGuid);
                    resultEntity.IstGedrucktLatest = reader.Parse<bool?>(Helpers.Constants.DbWpDocument.IstGedrucktLatest);
                    resultEntity.Saldo = reader.Parse<double>(Helpers.Constants.DbWpDocument.Saldo);
                    resultEntity.BLattKennzeichen = reader.Parse<string>(Helpers.Constants.DbWpDocument.BLatt_Kennzeichen);

                    // The read loop repeats the column nesting exactly; each flag test here must
                    // match the one that added the column.
                    if (dbType.HasFlag(GarlaLioDbType.Mand))
                    {
                        resultEntity.SortIndex = reader.Parse<int>(Helpers.Constants.DbWpDocument.Sortierung);
                        resultEntity.Description = reader.Parse<string>(Helpers.Constants.DbWpDocument.Description);
                        resultEntity.FolderGuid = reader.Parse<Guid?>(Helpers.Constants.DbWpDocument.FolderGuid);
                        resultEntity.SettingsText = reader.Parse<string>(Helpers.Constants.DbWpDocument.SettingsText);
                        resultEntity.FolderIndex = reader.Parse<int>(Helpers.Constants.DbWpDocument.FolderIndex);
                        resultEntity.CounterAccount = reader.Parse<string>(Helpers.Constants.DbWpDocument.CounterAccount);
                        resultEntity.HasAccess = reader.Parse<bool>(Helpers.Constants.DbWpDocument.HasAccess);

                        if (dbType.HasFlag(GarlaLioDbType.MandClient))
                        {
                            resultEntity.SkipCalculateValues = reader.Parse<bool>(Helpers.Constants.DbWpDocument.SkipCalculateValues);
                            resultEntity.WpDocumentIndex = reader.Parse<int>(Helpers.Constants.DbWpDocument.WpDocumentIndex);

                            if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                            {
                                // The same three-way choice as in the column list, using the same
                                // hasUebersichtsblattValue result. Changing only one of the two
                                // places would make Parse request a column that the query did not
                                // return.
                                if (dbType.HasFlag(GarlaLioDbType.MandTransfer))
                                {
                                    resultEntity.IstUebersichtsblatt = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IsÜbersichtsblattValue);
                                }
                                else if (dbType.HasFlag(GarlaLioDbType.MandAccess) && hasUebersichtsblattValue)
                                {
                                    resultEntity.IstUebersichtsblatt = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IsÜbersichtsblattValue);
                                }
                                else
                                {
                                    resultEntity.IstUebersichtsblatt = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IstÜbersichtsblatt);
                                }

                                if (dbType.HasFlag(GarlaLioDbType.MandProtect))
                                {
                                    resultEntity.WpDocumentIsFilled = reader.Parse<bool>(Helpers.Constants.DbWpDocument.WpDocumentIsFilled);
                                    resultEntity.WpDocumentIsActive = reader.Parse<bool>(Helpers.Constants.DbWpDocument.WpDocumentIsActive);
                                    resultEntity.IsEr = reader.Parse<bool>(Helpers.Constants.DbWpDocument.IsEr);

                                    if (dbType.HasFlag(GarlaLioDbType.ClientSynchSender))
                                    {
                                        resultEntity.ExternerSaldo = reader.Parse<decimal?>(Helpers.Constants.DbWpDocument.ExternerSaldo);

                                        if (dbType.HasFlag(GarlaLioDbType.ClientSynchReceiver))
                                        {
                                            resultEntity.KzExclude = reader.Parse<bool>(Helpers.Constants.DbWpDocument.KzExclude);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    resultList.Add(resultEntity);
                }
            }
            
            if (resultList.Any())
            {
                // ToList materializes the lazy ordering once. Documents whose parent chain never
                // reaches the starting group are not yielded, so the returned list can be shorter
                // than the number of rows read.
                resultList = SortParentsFirst(resultList).ToList();
            }
            
            return resultList;
        }

        /// <summary>
        /// Yields the documents depth-first, with each document followed by its whole subtree.
        /// ToLookup groups the input by ParentDocId at once. SortChildren starts from the group
        /// keyed by default, which is null for its Guid? parameter, and for each item recurses into
        /// the group keyed by that item's Id. Example: roots B with SortIndex 1 and A with
        /// SortIndex 2, plus C under B, give B, C, A. The returned sequence is lazy, so each
        /// enumeration runs the recursion again.
        /// </summary>
        public static IEnumerable<WpDocument> SortParentsFirst(IEnumerable<WpDocument> docs)
        {
            var lookup = docs.ToLookup(d => d.ParentDocId);

            IEnumerable<WpDocument> SortChildren(Guid? parentId)
            {
                // Every item in one lookup group shares the same ParentDocId, so the sibling order
                // comes from SortIndex.
                foreach (var item in lookup[parentId]
                    .OrderBy(d => d.ParentDocId)
                    .ThenBy(d => d.SortIndex))
                {
                    yield return item;
                    var parentGuid = item.Id;
                    foreach (var child in SortChildren(parentGuid))
                    {
                        yield return child;
                    }
                }
            }

            return SortChildren(default);
        }


        /// <summary>
        /// Reads the value rows belonging to the documents of one Jahresabschluss. The query
        /// template receives the column list, dbType, table name and id as format arguments 0 to 3.
        /// ColumnGuid is the only optional column.
        /// </summary>
        public static List<WpDocumentValue> GetAllSumValues(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<WpDocumentValue> resultList = new();
            
            List<string> selectColumns = new()
            {
                Helpers.Constants.DbWpDocumentValue.Id,
                Helpers.Constants.DbWpDocumentValue.PersistenceId,
                Helpers.Constants.DbWpDocumentValue.ValueAsString,
                Helpers.Constants.DbWpDocumentValue.ColumnValueBytes,
                Helpers.Constants.DbWpDocumentValue.ColumnStringValue,
                Helpers.Constants.DbWpDocumentValue.WpDocumentGuid,
                Helpers.Constants.DbWpDocumentValue.IsModified,
            };

            // Added only for Mand, and the loop parses ColumnGuid under the same test.
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                selectColumns.Add(Helpers.Constants.DbWpDocumentValue.ColumnGuid);
            }
            
            string commandString = string.Format(Queries.GetSumValuesQuery, string.Join(", ", selectColumns), dbType, Helpers.Constants.DbWpDocumentValue.Table, jahresAbschlussId);

            SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
            SqlHelper.CommandText(command, commandString);
            
            using var reader = SqlHelper.ExecuteReader(command);
            while (reader.Read())
            {
                WpDocumentValue docValue = new();
                docValue.SetId(reader.Parse<Guid>(Helpers.Constants.DbWpDocumentValue.Id));
                docValue.PersistenceId = reader.Parse<string>(Helpers.Constants.DbWpDocumentValue.PersistenceId);
                docValue.ValueAsString = reader.Parse<string>(Helpers.Constants.DbWpDocumentValue.ValueAsString);
                // ColumnValueBytes is read as a raw byte array and stored without any conversion.
                docValue.ColumnValueBytes = reader.Parse<byte[]>(Helpers.Constants.DbWpDocumentValue.ColumnValueBytes);
                docValue.ColumnStringValue = reader.Parse<string>(Helpers.Constants.DbWpDocumentValue.ColumnStringValue);
                docValue.WpDocumentGuid = reader.Parse<Guid>(Helpers.Constants.DbWpDocumentValue.WpDocumentGuid);
                docValue.IsModified = reader.Parse<bool>(Helpers.Constants.DbWpDocumentValue.IsModified);
                if (dbType.HasFlag(GarlaLioDbType.Mand))
                {
                    docValue.ColumnGuid = reader.Parse<Guid?>(Helpers.Constants.DbWpDocumentValue.ColumnGuid);
                }
                resultList.Add(docValue);
            }

            return resultList;
        }
        
        /// <summary>
        /// Reads the folders of one Jahresabschluss using the same column list for every dbType,
        /// with no flag tests.
        /// </summary>
        public static List<WpFolder> GetAllFolders(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<WpFolder> resultList = new();
            
            List<string> selectColumns = new()
            {
                Helpers.Constants.DbWpFolder.Id,
                Helpers.Constants.DbWpFolder.Name,
                Helpers.Constants.DbWpFolder.Description,
                Helpers.Constants.DbWpFolder.ParentGuid,
                Helpers.Constants.DbWpFolder.AbschlussGuid,
                Helpers.Constants.DbWpFolder.DeleteState,
                Helpers.Constants.DbWpFolder.TransferGuid,
            };
            
            // The Guid is formatted in its standard hyphenated form and placed between single
            // quotes in the condition.
            string commandString = Queries.Select(dbType, Helpers.Constants.DbWpFolder.Table, selectColumns.ToArray(), $"[{Helpers.Constants.DbWpFolder.AbschlussGuid}] = '{jahresAbschlussId}'");

            SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
            SqlHelper.CommandText(command, commandString);
            
            using var reader = SqlHelper.ExecuteReader(command);
            while (reader.Read())
            {
                WpFolder resultEntity = new();
                resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbWpFolder.Id));
                resultEntity.Caption = reader.Parse<string>(Helpers.Constants.DbWpFolder.Name);
                resultEntity.Description = reader.Parse<string>(Helpers.Constants.DbWpFolder.Description);
                resultEntity.ParentGuid = reader.Parse<Guid?>(Helpers.Constants.DbWpFolder.ParentGuid);
                resultEntity.AbschlussGuid = reader.Parse<Guid>(Helpers.Constants.DbWpFolder.AbschlussGuid);
                resultEntity.IsDeleted = reader.Parse<bool>(Helpers.Constants.DbWpFolder.DeleteState);
                // TransferGuid is parsed as a non-nullable Guid into OriginalGuid, unlike
                // ParentGuid, which is read as Guid?.
                resultEntity.OriginalGuid = reader.Parse<Guid>(Helpers.Constants.DbWpFolder.TransferGuid);
                resultList.Add(resultEntity);
            }

            return resultList;
        }
        
        /// <summary>
        /// Deletes the notes that match one document, context id and persistence id. The two string
        /// ids go through EscapeSqlLiteral; the Guid is formatted directly. The delete template and
        /// the formatted condition are joined by plain concatenation. This is the only method here
        /// that disposes its command with a using declaration.
        /// </summary>
        public static void DeleteNoteByPersistenceId(QueryBuilder queryBuilder, Guid wpDocumentId, string contextId, string persistenceId)
        {
            string commandString = Queries.DeleteNoteQuery + string.Format(Queries.DeleteNotePersistenceIdQuery, wpDocumentId, EscapeSqlLiteral(contextId), EscapeSqlLiteral(persistenceId));

            using SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
            SqlHelper.CommandText(command, commandString);
            SqlHelper.ExecuteNonQuery(command);
        }
        
        /// <summary>
        /// Returns one pair per note of the document and context: the persistence id and the
        /// IstAktiv flag. For a type without Mand no query runs and the list is empty.
        /// </summary>
        public static List<Tuple<string, bool>> GetNoteStatesOfDocument(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid wpDocumentId, string contextId)
        {
            List<Tuple<string, bool>> resultList = new();
            
            List<string> selectColumns = new()
            {
                Helpers.Constants.DbNotiz.PersistenceId,
                Helpers.Constants.DbNotiz.IstAktiv,
            };

            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                // Format arguments are indexed as 0 for the two columns, 1 for dbType, 2 for the
                // document id and 3 for the escaped context id.
                string commandString = string.Format(Queries.GetNotePersistenceIdsQuery, string.Join(", ", selectColumns), dbType, wpDocumentId, EscapeSqlLiteral(contextId));

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);
                
                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    Tuple<string, bool> noteState = new(
                        reader.Parse<string>(Helpers.Constants.DbNotiz.PersistenceId),
                        reader.Parse<bool>(Helpers.Constants.DbNotiz.IstAktiv));

                    resultList.Add(noteState);
                }
            }

            return resultList;
        }
        
        /// <summary>
        /// Returns true when the count query reports at least one active note for the document and
        /// context, and false for any type without Mand, where no query runs.
        /// </summary>
        public static bool GetDocumentAnyActiveNotes(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid wpDocumentId, string contextId)
        {
            int matches = 0;
            
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                string commandString = String.Format(Queries.CountActiveNotesOfWpDocumentQuery, dbType, wpDocumentId, EscapeSqlLiteral(contextId));

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);

                // The unboxing cast succeeds only when the scalar is a boxed int. A null, a DBNull
                // or any other numeric type throws here instead of counting as zero.
                matches = (int)SqlHelper.ExecuteScalar(command);
            }

            return matches > 0;
        }
        
        /// <summary>
        /// Returns only the note ids of one Jahresabschluss. The table name, dbType and id fill
        /// format arguments 0 to 2, and types without Mand get an empty list.
        /// </summary>
        public static List<Guid> GetAllNotes(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<Guid> resultList = new();
            
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                string commandString = String.Format(Queries.GetNotesQuery, Helpers.Constants.DbNotiz.Table, dbType, jahresAbschlussId);

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);

                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    resultList.Add(reader.Parse<Guid>(Helpers.Constants.DbNotiz.Id));
                }
            }

            return resultList;
        }

        /// <summary>
        /// Reads every matching note id into a list and then tests for any entry, so the answer is
        /// true when at least one row comes back. Types without Mand return false without querying.
        /// </summary>
        public static bool HasWpDocumentAnyNotes(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid wpDocumentId)
        {
            List<Guid> resultList = new();

            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                string commandString = String.Format(Queries.GetNotesQueryWpDocumentId, Helpers.Constants.DbNotiz.Table, dbType, wpDocumentId);

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);

                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    resultList.Add(reader.Parse<Guid>(Helpers.Constants.DbNotiz.Id));
                }
            }

            return resultList.Any();
        }
        
        /// <summary>
        /// Reads the accounts of one Jahresabschluss, nested under Mand, MandClient and
        /// MandServerTransfer. The Vz columns and IsESTChanged are requested and parsed under the
        /// same tests, and a type without Mand yields an empty list.
        /// </summary>
        public static List<Account> GetAllAccounts(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<Account> resultList = new();
            
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                List<string> selectColumns = new()
                {
                    Helpers.Constants.DbAccount.Id,
                    Helpers.Constants.DbAccount.Name,
                    Helpers.Constants.DbAccount.KontoNr,
                    Helpers.Constants.DbAccount.Saldo,
                    Helpers.Constants.DbAccount.ERSaldo,
                    Helpers.Constants.DbAccount.JahresabschlussGuid,
                };
                
                if (dbType.HasFlag(GarlaLioDbType.MandClient))
                {
                    selectColumns.Add(Helpers.Constants.DbAccount.VzSaldo);
                    selectColumns.Add(Helpers.Constants.DbAccount.VzKontoGuid);
                    selectColumns.Add(Helpers.Constants.DbAccount.VzKontoNr);

                    if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                    {
                        selectColumns.Add(Helpers.Constants.DbAccount.IsESTChanged);
                    }
                }

                string commandString = Queries.Select(dbType, Helpers.Constants.DbAccount.Table, selectColumns.ToArray(), $"[{Helpers.Constants.DbAccount.JahresabschlussGuid}] = '{jahresAbschlussId}'");

                // AccountsQueryAddition is appended after the complete SELECT, including its
                // condition, so it must be text that can follow that condition directly.
                if (dbType.HasFlag(GarlaLioDbType.MandAccess))
                {
                    commandString = commandString + Queries.AccountsQueryAddition;
                }

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);
                
                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    Account resultEntity = new();
                    resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbAccount.Id));
                    resultEntity.Caption = reader.Parse<string>(Helpers.Constants.DbAccount.Name);
                    // KontoNr is parsed as an int into Number, while VzKontoNr below is read as
                    // int? and may be null.
                    resultEntity.Number = reader.Parse<int>(Helpers.Constants.DbAccount.KontoNr);
                    resultEntity.Saldo = reader.Parse<double>(Helpers.Constants.DbAccount.Saldo);
                    resultEntity.IstEr = reader.Parse<bool>(Helpers.Constants.DbAccount.ERSaldo);
                    resultEntity.JahresabschlussGuid = reader.Parse<Guid>(Helpers.Constants.DbAccount.JahresabschlussGuid);
                    
                    if (dbType.HasFlag(GarlaLioDbType.MandClient))
                    {
                        resultEntity.VzSaldo = reader.Parse<double?>(Helpers.Constants.DbAccount.VzSaldo);
                        resultEntity.VzKontoGuid = reader.Parse<Guid?>(Helpers.Constants.DbAccount.VzKontoGuid);
                        resultEntity.VzKontoNr = reader.Parse<int?>(Helpers.Constants.DbAccount.VzKontoNr);

                        if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                        {
                            resultEntity.IsEstChanged = reader.Parse<bool>(Helpers.Constants.DbAccount.IsESTChanged);
                        }
                    }

                    resultList.Add(resultEntity);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Reads the account-to-document assignments of one Jahresabschluss. The
        /// JahresabschlussGuid column is used only in the condition and is not selected or read
        /// back. Types without Mand yield an empty list.
        /// </summary>
        public static List<AccountToWpDocumentAssignment> GetAllAssignments(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<AccountToWpDocumentAssignment> resultList = new();
            
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                List<string> selectColumns = new()
                {
                    Helpers.Constants.DbAccountToWpDocumentAssignments.Id,
                    Helpers.Constants.DbAccountToWpDocumentAssignments.KontonNr,
                    Helpers.Constants.DbAccountToWpDocumentAssignments.AccountGuid,
                    Helpers.Constants.DbAccountToWpDocumentAssignments.WpDocumentGuid,
                };
                
                string commandString = Queries.Select(dbType, Helpers.Constants.DbAccountToWpDocumentAssignments.Table, selectColumns.ToArray(), $"[{Helpers.Constants.DbAccountToWpDocumentAssignments.JahresabschlussGuid}] = '{jahresAbschlussId}'");

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);
                
                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    AccountToWpDocumentAssignment resultEntity = new();
                    resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbAccountToWpDocumentAssignments.Id));
                    resultEntity.KontonNr = reader.Parse<int>(Helpers.Constants.DbAccountToWpDocumentAssignments.KontonNr);
                    resultEntity.AccountGuid = reader.Parse<Guid>(Helpers.Constants.DbAccountToWpDocumentAssignments.AccountGuid);
                    resultEntity.WpDocumentGuid = reader.Parse<Guid>(Helpers.Constants.DbAccountToWpDocumentAssignments.WpDocumentGuid);
                    resultList.Add(resultEntity);
                }
            }

            return resultList;
        }
        
        /// <summary>
        /// Reads the accounting records of one Jahresabschluss. IsPrueferBuchung needs MandClient,
        /// and IsJahresfreieBuchung also needs MandServerTransfer; the loop parses them under the
        /// same nested tests.
        /// </summary>
        public static List<AccountingRecord> GetAllRecords(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<AccountingRecord> resultList = new();
            
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                List<string> selectColumns = new()
                {
                    Helpers.Constants.DbAccountingRecord.Id,
                    Helpers.Constants.DbAccountingRecord.Description,
                    Helpers.Constants.DbAccountingRecord.Saldo,
                    Helpers.Constants.DbAccountingRecord.IsSoll,
                    Helpers.Constants.DbAccountingRecord.IsEr,
                    Helpers.Constants.DbAccountingRecord.KontoId,
                    Helpers.Constants.DbAccountingRecord.AccountNr,
                };

                if (dbType.HasFlag(GarlaLioDbType.MandClient))
                {
                    selectColumns.Add(Helpers.Constants.DbAccountingRecord.IsPrueferBuchung);

                    if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                    {
                        selectColumns.Add(Helpers.Constants.DbAccountingRecord.IsJahresfreieBuchung);
                    }
                }

                string commandString = Queries.Select(dbType, Helpers.Constants.DbAccountingRecord.Table, selectColumns.ToArray(), $"[{Helpers.Constants.DbAccountingRecord.JahresabschlussGuid}] = '{jahresAbschlussId}'");

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);
                
                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    AccountingRecord resultEntity = new();
                    resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbAccountingRecord.Id));
                    resultEntity.Caption = reader.Parse<string>(Helpers.Constants.DbAccountingRecord.Description);
                    resultEntity.Saldo = reader.Parse<double>(Helpers.Constants.DbAccountingRecord.Saldo);
                    resultEntity.IsSoll = reader.Parse<bool>(Helpers.Constants.DbAccountingRecord.IsSoll);
                    resultEntity.IsEr = reader.Parse<bool>(Helpers.Constants.DbAccountingRecord.IsEr);
                    // The KontoId column links the record to its account through AccountGuid, and
                    // AccountNr supplies KontoNr.
                    resultEntity.AccountGuid = reader.Parse<Guid>(Helpers.Constants.DbAccountingRecord.KontoId);
                    resultEntity.KontoNr = reader.Parse<int>(Helpers.Constants.DbAccountingRecord.AccountNr);
                    
                    if (dbType.HasFlag(GarlaLioDbType.MandClient))
                    {
                        resultEntity.IsPrueferbuchung = reader.Parse<bool>(Helpers.Constants.DbAccountingRecord.IsPrueferBuchung);

                        if (dbType.HasFlag(GarlaLioDbType.MandServerTransfer))
                        {
                            resultEntity.IstJahresfreieBuchung = reader.Parse<bool>(Helpers.Constants.DbAccountingRecord.IsJahresfreieBuchung);
                        }
                    }

                    resultList.Add(resultEntity);
                }
            }

            return resultList;
        }
        
        /// <summary>
        /// Reads the record targets of one Jahresabschluss using the same columns for every Mand
        /// type. GrundlagenPositionGuid is stored in PositionsGuid, and types without Mand yield an
        /// empty list.
        /// </summary>
        public static List<AccountingRecordTarget> GetAllRecordTargets(QueryBuilder queryBuilder, GarlaLioDbType dbType, Guid jahresAbschlussId)
        {
            List<AccountingRecordTarget> resultList = new();
            
            if (dbType.HasFlag(GarlaLioDbType.Mand))
            {
                List<string> selectColumns = new()
                {
                    Helpers.Constants.DbAccountingRecordTarget.Id,
                    Helpers.Constants.DbAccountingRecordTarget.IndexValue,
                    Helpers.Constants.DbAccountingRecordTarget.Saldo,
                    Helpers.Constants.DbAccountingRecordTarget.IsSoll,
                    Helpers.Constants.DbAccountingRecordTarget.AccountGuid,
                    Helpers.Constants.DbAccountingRecordTarget.GrundlagenPositionGuid,
                    Helpers.Constants.DbAccountingRecordTarget.IsEr,
                };
                
                string commandString = Queries.Select(dbType, Helpers.Constants.DbAccountingRecordTarget.Table, selectColumns.ToArray(), $"[{Helpers.Constants.DbAccountingRecordTarget.JahresabschlussGuid}] = '{jahresAbschlussId}'");

                SqlCommand command = SqlHelper.SqlCommand(queryBuilder);
                SqlHelper.CommandText(command, commandString);
                
                using var reader = SqlHelper.ExecuteReader(command);
                while (reader.Read())
                {
                    AccountingRecordTarget resultEntity = new();

                    resultEntity.SetId(reader.Parse<Guid>(Helpers.Constants.DbAccountingRecordTarget.Id));
                    resultEntity.IndexValue = reader.Parse<int>(Helpers.Constants.DbAccountingRecordTarget.IndexValue);
                    resultEntity.Saldo = reader.Parse<double>(Helpers.Constants.DbAccountingRecordTarget.Saldo);
                    resultEntity.IsSoll = reader.Parse<bool>(Helpers.Constants.DbAccountingRecordTarget.IsSoll);
                    resultEntity.AccountGuid = reader.Parse<Guid>(Helpers.Constants.DbAccountingRecordTarget.AccountGuid);
                    resultEntity.PositionsGuid = reader.Parse<Guid>(Helpers.Constants.DbAccountingRecordTarget.GrundlagenPositionGuid);
                    resultEntity.IsEr = reader.Parse<bool>(Helpers.Constants.DbAccountingRecordTarget.IsEr);
                    
                    resultList.Add(resultEntity);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Runs two queries on the same QueryBuilder: the Mandants, with the Konzern flag taken
        /// from WpSingleton.Instance.IsGroup, and then all Jahresabschlüsse. Each Mandant then
        /// receives the ones whose MandantGuid equals its Id. Both called methods repeat the dbType
        /// check.
        /// </summary>
        public static List<Mandant> GetAllMandantsWithJap(QueryBuilder queryBuilder, GarlaLioDbType dbType)
        {
            EnsureIsValidMandantDbType(dbType);
            
            List<Mandant> resultList = GetAllMandants(queryBuilder, dbType, WpSingleton.Instance.IsGroup);
            List<Jahresabschluss> japs = GetAllJaps(queryBuilder, dbType);
            
            foreach (var mandant in resultList)
            {
                // Scans the full Jahresabschluss list once per Mandant, so 3 Mandants and 10
                // Jahresabschlüsse cost 30 comparisons. A Mandant without any match gets an empty
                // list, not null.
                mandant.Jahresabschlüsse = japs.Where(x => x.MandantGuid == mandant.Id).ToList();
            }

            return resultList;
        }

        /// <summary>
        /// Filters the Mandants returned by GetAllMandantsWithJap down to those that can be
        /// transferred for the given dbType, sorted by MandNr.
        /// </summary>
        public static List<Mandant> GetTransferableMandantsWithJap(QueryBuilder queryBuilder, GarlaLioDbType dbType)
        {
            EnsureIsValidMandantDbType(dbType);

            var transferableMandants = new List<Mandant>();

            List<Mandant> mandants = GetAllMandantsWithJap(queryBuilder, dbType);
            
            if (dbType.HasFlag(GarlaLioDbType.ClientSynchSender))
            {
                // For ClientSynchSender, every Mandant with a non-empty MandNr is kept. MandNr is
                // sorted as text, so "10" comes before "9", and Mandants whose MandNr is null or
                // empty are dropped.
                transferableMandants = mandants.Where(m => !string.IsNullOrEmpty(m.MandNr)).OrderBy(m => m.MandNr).ToList();
            }
            else
            {
                // Otherwise a Mandant also needs at least one Jahresabschluss with a Pruefungsfeld
                // value. That value is requested only for types with MandServerTransfer, so for
                // other types no Mandant passes this filter.
                transferableMandants = mandants.Where(m => !string.IsNullOrEmpty(m.MandNr) && m.Jahresabschlüsse.Any(j => j.Pruefungsfeld.HasValue)).OrderBy(m => m.MandNr).ToList();
            }
            return transferableMandants;
        }

        /// <summary>
        /// Reports whether the named column exists in the named table of the database whose name
        /// matches the dbType. It works on the live server schema through SMO rather than through a
        /// query on the QueryBuilder connection.
        /// </summary>
        public static bool HasColumn(GarlaLioDbType dbType, string tableName, string columnName)
        {
            bool result = false;
            
            try
            {
                // The SMO server is opened for the data source held by SqlHelper, so the check
                // runs against whatever server that static value names at call time.
                Server server = WpSingleton.ConnectToServer(SqlHelper.DataSource);
                foreach (Database db in server.Databases)
                {
                    // A database is inspected only when its name matches WpSingleton.DbNamePattern
                    // ignoring case, does not contain "TempDB" (a case-sensitive Contains), and
                    // equals dbType.ToString() ignoring case. For example, the member MandClient
                    // matches a database named mandclient.
                    if (Regex.IsMatch(db.Name, WpSingleton.DbNamePattern, RegexOptions.IgnoreCase))
                    {
                        if (!db.Name.Contains("TempDB"))
                        {
                            if (string.Equals(dbType.ToString(), db.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (Table table in db.Tables)
                                {
                                    // Tables are compared by name only, without their schema, so a
                                    // same-named table in any schema of that database counts.
                                    if (string.Equals(tableName, table.Name, StringComparison.OrdinalIgnoreCase))
                                    {
                                        foreach (Column column in table.Columns)
                                        {
                                            if (string.Equals(columnName, column.Name, StringComparison.OrdinalIgnoreCase))
                                            {
                                                // The loops keep running after a match, but once
                                                // result is true it stays true for the rest of the
                                                // method.
                                                result = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unreachable server, is logged by message only. The
                // method then returns the result reached so far, which is false unless a match was
                // found before the failure.
                LogHelper.Error(e.Message);
            }

            return result;
        }
    }
}
