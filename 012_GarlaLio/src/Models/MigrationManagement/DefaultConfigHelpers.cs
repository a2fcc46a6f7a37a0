/*
 * Builds T-SQL statement text for migrations that seed and maintain Mandant, Jahresabschluss,
 * default-document, default-folder and Document rows, and returns each result as a string. The
 * Mandant, Jahresabschluss and single-Document inserts pass every value through Protect, which
 * turns null into NULL and quotes and escapes text. The other builders place strings, Guids and
 * bools straight into literals. Several methods return more than one statement in one string, and
 * some chain others, as the folder rename does with the self-assigning FolderName update. Some
 * statement text comes from StringPool.ReadPackedString fragments joined around ids, and the class
 * keeps no fields, so its calls do not depend on one another's order.
 */
namespace GarlaLio.Models.MigrationManagement;

using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using Holders;
using GarlaLio.Interface.Constants;

public static class DefaultConfigHelpers
{
    /// <summary>
    /// Joins its arguments verbatim with single spaces, adding only the [dbo] schema, brackets
    /// around the table name and the words ADD and DEFAULT. For example ("T", "C", "bit", "NOT
    /// NULL", "0") gives "ALTER TABLE [dbo].[T] ADD C bit NOT NULL DEFAULT 0 GO", with GO on the
    /// same line. An empty constraint leaves two spaces before DEFAULT.
    /// </summary>
    public static string AddColumn(string table, string columnName, string columnType, string constraint, string defaultValue)
    {
        return "ALTER TABLE [dbo].[" + table + "] ADD " + columnName + " " + columnType + " " + constraint +
               " DEFAULT " + defaultValue + " GO";
    }

    /// <summary>
    /// Builds a single-row INSERT into [dbo].[Mandant], passing each of the fifteen arguments
    /// through Protect. A null nullable becomes NULL and a bool becomes 1 or 0. Text, Guids and the
    /// decimal version become N'...' literals, so version 2.5m yields N'2.5'.
    /// </summary>
    public static string GetSqlInsertMandant(Guid mandantId, string branche, string mandantName, string ort, string plz, bool? rechtsformAg, bool? rechtsformGmbh,
        bool? rechtsformGmbhCoKg, Guid? rechtsformId, bool? rechtsformSonstige, string rechtsformSonstigeName, string strasse, decimal? version, bool? rechtsformKmoAg, string mandantNo)
    {
        var sql = "INSERT INTO [dbo].[Mandant] (MandantId, Branche, MandantName, Ort, Plz, RechtsformAG, RechtsformGmbh, RechtsformGmbhCoKg, RechtsformId, RechtsformSonstige, RechtsformSonstigeName, Strasse, Version, RechtsformKmoAg, MandantNo) VALUES ";
        // The values follow the order of the column list above. A new column needs its name and
        // its Protect call at the same position in both.
        var value = "(" + Protect(mandantId) + ", " + Protect(branche) + ", " + Protect(mandantName) +
                    ", " + Protect(ort) + ", " + Protect(plz) + ", " + Protect(rechtsformAg) +
                    ", " + Protect(rechtsformGmbh) + ", " + Protect(rechtsformGmbhCoKg) + ", " +
                    Protect(rechtsformId) + ", " + Protect(rechtsformSonstige) + ", " + Protect(rechtsformSonstigeName) +
                    ", " + Protect(strasse) + ", " + Protect(version) + ", " + Protect(rechtsformKmoAg) + ", " + Protect(mandantNo) + ")";
        sql += value;

        return sql;
    }

    /// <summary>
    /// Turns one boxed value into a T-SQL literal. A null of any type returns NULL before any type
    /// test, including a nullable without a value, because that boxes to null. The type tests run
    /// in order, and a type none of them match, such as long or char, throws.
    /// </summary>
    static string Protect(object o)
    {
        var value = "NULL";
        if (o != null)
        {
            // Guid, decimal and string become N'...' Unicode literals with each single quote
            // doubled, so a value like O'Brien becomes N'O''Brien'. A decimal's text uses the
            // invariant culture, so its separator is always a point.
            if (o as Guid? != null || o as decimal? != null || o as string != null)
            {
                value = "N'" + Convert.ToString(o, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
            }
            else if (o as int? != null || o as bool? != null || o as float? != null || o as double? != null)
            {
                // int, bool, float and double stay unquoted, and a bool becomes 1 or 0 so it fits
                // a bit column. The invariant culture keeps a point as decimal separator, so 2.5f
                // gives 2.5 and 7 gives 7.
                value = o is bool b ? (b ? "1" : "0") : Convert.ToString(o, CultureInfo.InvariantCulture);
            }
            else if (o as DateTime? != null)
            {
                var date = (DateTime) o;
                // DateTime.MinValue is swapped for SqlDateTime.MinValue, the smallest value SQL
                // Server's datetime type accepts, because year 1 lies outside that type's range.
                date = date == DateTime.MinValue ? SqlDateTime.MinValue.Value : date;
                // This pattern drops fractional seconds, so 12:30:45.678 is written as 12:30:45.
                value = "N'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            else
            {
                // Throws instead of emitting a literal of unknown form, and the message names the
                // runtime type of the rejected value.
                throw new Exception("FAULT TYPE FOR MIGRATION QUERY! Type: " + o.GetType());
            }
        }

        return value;
    }

    /// <summary>
    /// Builds an INSERT for one Jahresabschluss row from twenty-nine values, each formatted by
    /// Protect.
    /// </summary>
    public static string GetSqlInsertJahresabschluss(Guid jahresabschlussId, DateTime? stichtag, Guid mandantId, float? fehlerRisikoGesamtU, string fehlerRisikoKlasseGesamtU,
        string groessenKlasse, string groessenKlasseGeprueftNach, bool isLocked, DateTime? lockDate, string lockComment, string lockedBy, bool isUsedAsTemplate, bool isDeleted,
        bool? isQsUsed, bool? isUsedHourUsed, bool? isAufsichtsratExisting, bool? isPartOfConcern, bool isSecured, DateTime? securedFromDate, bool isFreezed, string freezedBy,
        DateTime? freezedDate, string freezedPassword, bool isFake, Guid? previousJahresabschlussId, int? salutationType, bool? isInitialImport, int? backupStatus, bool? isStartup)
    {
        // These six strings are turned from null into empty text, so Protect writes N'' for them
        // rather than NULL. fehlerRisikoKlasseGesamtU and the nullable dates, Guids and flags stay
        // null and become NULL.
        groessenKlasse ??= "";
        groessenKlasseGeprueftNach ??= "";
        lockComment ??= "";
        lockedBy ??= "";
        freezedBy ??= "";
        freezedPassword ??= "";

        // The statement text comes from pooled fragments: the two joined here form its start, and
        // the third is used as a format string.
        var sql = StringPool.ReadPackedString(142270) + StringPool.ReadPackedString(142329);
        // The Protect results are passed in parameter order, so each fills the placeholder at its
        // position, and swapping two arguments swaps the values of their columns. string.Format
        // parses only the format string, so braces inside a protected value are left as they are.
        sql += string.Format(StringPool.ReadPackedString(143221),
            Protect(jahresabschlussId), Protect(stichtag), Protect(mandantId), Protect(fehlerRisikoGesamtU), Protect(fehlerRisikoKlasseGesamtU),
            Protect(groessenKlasse), Protect(groessenKlasseGeprueftNach), Protect(isLocked), Protect(lockDate), Protect(lockComment), Protect(lockedBy),
            Protect(isUsedAsTemplate), Protect(isDeleted), Protect(isQsUsed), Protect(isUsedHourUsed), Protect(isAufsichtsratExisting), Protect(isPartOfConcern),
            Protect(isSecured), Protect(securedFromDate), Protect(isFreezed), Protect(freezedBy), Protect(freezedDate), Protect(freezedPassword), Protect(isFake),
            Protect(previousJahresabschlussId), Protect(salutationType), Protect(isInitialImport), Protect(backupStatus), Protect(isStartup));

        return sql;
    }

    /// <summary>
    /// Builds a batch from nine pooled fragments in fixed order. The mapping is formatted into two
    /// of them and the Guid into four, in its default 36-character hyphenated form.
    /// </summary>
    public static string GetSQLChangeMappingOfDocuments(Guid wpDefaultDocumentId, int mapping)
    {
        var sql = new StringBuilder();
        sql.Append(StringPool.ReadPackedString(143565));
        sql.AppendFormat(StringPool.ReadPackedString(143620), mapping);
        sql.AppendFormat(StringPool.ReadPackedString(143659), wpDefaultDocumentId);
        sql.AppendFormat(StringPool.ReadPackedString(143696), wpDefaultDocumentId);
        sql.AppendFormat(StringPool.ReadPackedString(143777), mapping);
        // AppendFormat with no arguments still parses the fragment as a format string. Any literal
        // brace in these two fragments therefore has to be doubled, and a placeholder in them
        // would throw FormatException.
        sql.AppendFormat(StringPool.ReadPackedString(143854));
        sql.AppendFormat(StringPool.ReadPackedString(143915));
        sql.AppendFormat(StringPool.ReadPackedString(144016), wpDefaultDocumentId);
        sql.AppendFormat(StringPool.ReadPackedString(144067), wpDefaultDocumentId);
        return sql.ToString();
    }

    public static string GetSQLDeleteDefaultDocument(Guid Id)
    {
        // Same as the two-argument overload with deleteNewStuff true, so the five extra statements
        // are included.
        return GetSQLDeleteDefaultDocument(Id, true);
    }

    public static string GetSQLDeleteDefaultDocument(Guid Id, bool deleteNewStuff)
    {
        // documentIds wraps the Id between two fragments, and the same text is reused in each of
        // the five conditional statements.
        var documentIds = StringPool.ReadPackedString(144164) + Id + StringPool.ReadPackedString(144416);
        var sql = "";

        // With deleteNewStuff false, only the statements from the unconditional part below are
        // emitted.
        if (deleteNewStuff)
        {
            sql += StringPool.ReadPackedString(144423) + documentIds + StringPool.ReadPackedString(144667);
            sql += StringPool.ReadPackedString(144676) + documentIds + StringPool.ReadPackedString(144793);
            sql += StringPool.ReadPackedString(144798) + documentIds + StringPool.ReadPackedString(144793);
            sql += StringPool.ReadPackedString(144923) + documentIds + StringPool.ReadPackedString(144793);
            sql += StringPool.ReadPackedString(145042) + documentIds + StringPool.ReadPackedString(144793);
        }

        // Each statement is a fragment followed by the Guid's default text and either a closing
        // quote or another fragment. Statements are appended in the order they will run, with
        // nothing between them beyond what the fragments carry.
        sql += StringPool.ReadPackedString(145178) + Id + "'";
        sql += StringPool.ReadPackedString(145178) + Id + "'";
        sql += StringPool.ReadPackedString(145312) + Id + "'";
        sql += StringPool.ReadPackedString(145442) + Id + StringPool.ReadPackedString(145902);
        sql += StringPool.ReadPackedString(145915) + Id + StringPool.ReadPackedString(145902);
        sql += StringPool.ReadPackedString(146371) + Id + StringPool.ReadPackedString(145902);
        sql += StringPool.ReadPackedString(146821) + Id + StringPool.ReadPackedString(145902);
        sql += StringPool.ReadPackedString(147281) + Id + "'";
        sql += StringPool.ReadPackedString(147394) + Id + "'";

        return sql;
    }

    /// <summary>
    /// Emits two statements for one folder: a self-assignment of FolderName on the WpDefaultFolder
    /// row, then a pooled fragment closed by the Id.
    /// </summary>
    public static string GetSQLDeleteDefaultFolder(Guid Id)
    {
        // Assigning FolderName to itself leaves the value unchanged but still executes as an
        // update of the matching row. Several methods below use the same pattern.
        var sql = "UPDATE [dbo].[WpDefaultFolder] SET FolderName = FolderName"
                  + " WHERE Id = N'" + Id + "'";
        sql += StringPool.ReadPackedString(147592) + Id + "'";
        return sql;
    }

    public static string GetSQLInsertDefaultDocument(Guid Id,
        string Name,
        string ShortName,
        string Hint,
        string FolderName,
        int? Position,
        string ClassNameSpace,
        string ClassName,
        bool CanJobBePlanned,
        bool HasChangeableName,
        bool IsJobOptional,
        Guid? ParentDefaultDocumentId,
        bool IsWorkflowItem,
        string PreHeader,
        bool NeedsPermission)
    {
        // Passes Mapping 0, which is below the 82 threshold of the full overload, so the Mapping
        // column is left out of the INSERT.
        return GetSQLInsertDefaultDocument(Id, Name, ShortName, Hint, FolderName, Position, ClassNameSpace, ClassName, CanJobBePlanned,
            HasChangeableName, IsJobOptional, ParentDefaultDocumentId, IsWorkflowItem, PreHeader, NeedsPermission, 0);
    }

    public static string GetSQLInsertDefaultDocument(Guid Id,
        string Name,
        string ShortName,
        string Hint,
        string FolderName,
        int? Position,
        string ClassNameSpace,
        string ClassName,
        bool CanJobBePlanned,
        bool HasChangeableName,
        bool IsJobOptional,
        Guid? ParentDefaultDocumentId,
        bool IsWorkflowItem,
        string PreHeader,
        bool NeedsPermission,
        int Mapping)
    {
        // Passes null for the three accounting flags, so their columns are left out as well.
        return GetSQLInsertDefaultDocument(Id, Name, ShortName, Hint, FolderName, Position, ClassNameSpace, ClassName, CanJobBePlanned,
            HasChangeableName, IsJobOptional, ParentDefaultDocumentId, IsWorkflowItem, PreHeader, NeedsPermission, Mapping, null, null, null);
    }

    /// <summary>
    /// Builds an INSERT into [dbo].[WpDefaultDocument] whose column list and value list grow
    /// together. Each optional column is added under the same condition and in the same order in
    /// both lists, which keeps every value aligned with its column.
    /// </summary>
    public static string GetSQLInsertDefaultDocument(Guid Id,
        string Name,
        string ShortName,
        string Hint,
        string FolderName,
        int? Position,
        string ClassNameSpace,
        string ClassName,
        bool CanJobBePlanned,
        bool HasChangeableName,
        bool IsJobOptional,
        Guid? ParentDefaultDocumentId,
        bool IsWorkflowItem,
        string PreHeader,
        bool NeedsPermission,
        int Mapping,
        bool? isAccountingRelevant,
        bool? isSumGuv,
        bool? isSumElage)
    {
        var sql = @"INSERT INTO [dbo].[WpDefaultDocument]
           ([Id]
           , [Name]
           , [ShortName]
           , [Hint]
           , [FolderName]
           , [Position]
           , [ClassNameSpace]
           , [ClassName]
           , [CanJobBePlanned]
           , [HasChangeableName]
           , [IsJobOptional]
           , [ParentDefaultDocumentId]
           , [IsWorkflowItem]
           , [PreHeader]
           , [NeedsPermission]";

        // A Mapping of 82 or more adds the Mapping column. Any smaller value, including the 0
        // passed by the shorter overloads, leaves the column unnamed in the INSERT.
        if (Mapping >= 82)
        {
            sql += ", [Mapping]";
        }

        // A null flag omits its column, while true or false adds it.
        if (isAccountingRelevant != null)
        {
            sql += ", [IsAccountingRelevant]";
        }

        if (isSumGuv != null)
        {
            sql += ", [IsSumGuV]";
        }

        if (isSumElage != null)
        {
            sql += ", [IsSumElage]";
        }

        sql += ") VALUES ";
        // Text values go between N' and ' as given, without Protect, so a single quote inside them
        // is not doubled and a null string becomes N''. A bool is written as 'True' or 'False',
        // which SQL Server converts to 1 or 0 for a bit column. A null Position or parent id
        // becomes unquoted NULL.
        var value = "(N'" + Id + "', N'" + Name + "', N'" + ShortName + "', N'" + Hint + "', N'" + FolderName +
                    "', " + (Position == null ? "NULL" : Position.ToString()) + ", N'" + ClassNameSpace + "', N'" + ClassName + "', '" +
                    CanJobBePlanned + "', '" + HasChangeableName + "', '" + IsJobOptional + "', " +
                    (ParentDefaultDocumentId == null ? "NULL" : "N'" + ParentDefaultDocumentId + "'") + ", '" +
                    IsWorkflowItem + "', N'" + PreHeader + "', '" + NeedsPermission + "'";

        // Example: Mapping 82 with isSumGuv false and the other flags null appends ", 82, 'False'"
        // across this and the following blocks. That matches ", [Mapping], [IsSumGuV]" in the
        // column list.
        if (Mapping >= 82)
        {
            value += ", " + Mapping;
        }

        if (isAccountingRelevant != null)
        {
            // The cast cannot fail because the null case was excluded by the check.
            value += ", '" + (bool) isAccountingRelevant + "'";
        }

        if (isSumGuv != null)
        {
            value += ", '" + (bool) isSumGuv + "'";
        }

        if (isSumElage != null)
        {
            value += ", '" + (bool) isSumElage + "'";
        }

        value += ")";
        sql += value;
        return sql;
    }

    [Obsolete]
    public static string GetObsoleteSQLInsertDocumentByDefaultDocument(string _wpDefaultDocumentId)
    {
        // Builds the copy without the IsAccountingRelevant column.
        return GetSQLInsertDocumentByDefaultDocument(_wpDefaultDocumentId, false);
    }

    public static string GetSQLInsertDocumentByDefaultDocument(string _wpDefaultDocumentId)
    {
        // Builds the copy with the IsAccountingRelevant column taken from the default document.
        return GetSQLInsertDocumentByDefaultDocument(_wpDefaultDocumentId, true);
    }

    /// <summary>
    /// Builds a single-row INSERT into [dbo].[Document], passing all twenty-three values through
    /// Protect and joining them with commas in column order.
    /// </summary>
    public static string GetSqlInsertDocument(Guid id, string name, string shortName, string hint, bool isChecked, bool isEnabled, bool isVisible,
        bool isJobRelevant, Guid jahresabschlussId, Guid? wpDefaultDocumentId, bool? isJobOptional, float sumUsedHours, string commentForUsedHours, int position,
        string folderName, Guid? parentDocumentId, string prefixFolderNumbering, int mapping, string accountingNumbering, bool isAccountingRelevant,
        bool isVisibleForAccounting, int virtualMapping, bool isBlockDocument)
    {
        // Only these four strings are turned from null into empty text. folderName,
        // prefixFolderNumbering and accountingNumbering stay null and become NULL.
        name ??= "";
        shortName ??= "";
        hint ??= "";
        commentForUsedHours ??= "";

        // Protect writes the float sumUsedHours and the ints position, mapping and virtualMapping
        // unquoted, and the bools as 1 or 0.
        var sql = "INSERT INTO [dbo].[Document] (DocumentId, [Name], ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, JahresabschlussId, WpDefaultDocumentId, IsJobOptional, SumUsedHours, CommentForUsedHours, [Position], FolderName, ParentDocumentId, PrefixFolderNumbering, Mapping, AccountingNumbering, IsAccountingRelevant, IsVisibleForAccounting, VirtualMapping, IsBlockDocument)"+$"VALUES ({string.Join(",", Protect(id), Protect(name), Protect(shortName), Protect(hint), Protect(isChecked), Protect(isEnabled), Protect(isVisible), Protect(isJobRelevant), Protect(jahresabschlussId), Protect(wpDefaultDocumentId), Protect(isJobOptional), Protect(sumUsedHours), Protect(commentForUsedHours), Protect(position), Protect(folderName), Protect(parentDocumentId), Protect(prefixFolderNumbering), Protect(mapping), Protect(accountingNumbering), Protect(isAccountingRelevant), Protect(isVisibleForAccounting), Protect(virtualMapping), Protect(isBlockDocument))})";

        return sql;
    }

    /// <summary>
    /// Copies every default document with the given Id whose WpSystemId is WpPresetGuid.Jahresabschluss
    /// into Document with a fresh newid(), bound to the preset year-end WpPresetGuid.Jahresabschluss.
    /// </summary>
    public static string GetSQLInsertDocumentByDefaultDocument(string _wpDefaultDocumentId, bool withIsAccountingRelevant)
    {
        // The two strings are either both empty or both set, so the insert column list and the
        // select list keep the same length and order.
        var withIsAccountingRevanrantReplacement = "";
        var valuesIsAccountingRelevant = "";

        if (withIsAccountingRelevant)
        {
            withIsAccountingRevanrantReplacement = "[IsAccountingRelevant], ";
            valuesIsAccountingRelevant = "IsAccountingRelevant, ";
        }

        // INSERT ... SELECT pairs columns by position, not by name, so aliases such as 0 IsChecked
        // only label the select list. ParentDefaultDocumentId lands in ParentDocumentId because it
        // sits at that position. Fixed values seed each copy: unchecked, enabled, job-relevant,
        // one used hour, and an empty comment, prefix and accounting numbering.
        return string.Concat(
            "INSERT INTO [dbo].[Document] (DocumentId, [Name], ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, JahresabschlussId, WpDefaultDocumentId, ",
            withIsAccountingRevanrantReplacement,
            "IsJobOptional, SumUsedHours, CommentForUsedHours, [Position], FolderName, ParentDocumentId, PrefixFolderNumbering, Mapping, AccountingNumbering, IsVisibleForAccounting, VirtualMapping, IsBlockDocument) ",
            "SELECT newid(), [Name], ShortName, Hint, 0 IsChecked, 1 IsEnabled, IsVisible, CAST(1 AS bit) IsJobRelevant, ",
            "'", WpPresetGuid.Jahresabschluss.ToString(), "' JahresabschlussId, Id WpDefaultDocumentId, ",
            valuesIsAccountingRelevant,
            "IsJobOptional, 1 SumUsedHours, '' CommentForUsedHours, [Position], FolderName, ParentDefaultDocumentId, '' PrefixFolderNumbering, Mapping, '' AccountingNumbering, ",
            "IsVisibleForAccounting, VirtualMapping, IsBlockDocument FROM [dbo].[WpDefaultDocument] WHERE Id = '",
            _wpDefaultDocumentId,
            "' AND WpSystemId = '",
            WpPresetGuid.Jahresabschluss.ToString(),
            "'");
    }

    /// <summary>
    /// Emits three UPDATE statements. They target the default document with this exact Id, default
    /// documents whose Id ends in a slash followed by this Id (matched by LIKE '%/...'), and the
    /// Document rows derived from it.
    /// </summary>
    public static string GetSQLRenameDefaultDocumentAndDocument(string _wpDefaultDocumentId, string _newName, string _oldName)
    {
        var sql = string.Concat("UPDATE [dbo].[WpDefaultDocument] SET [Name] = N'",
            _newName,
            "'",
            " WHERE Id = N'",
            _wpDefaultDocumentId,
            "'",
            " UPDATE [dbo].[WpDefaultDocument] SET [Name] = N'",
            _newName,
            "'",
            " WHERE Id LIKE N'%/",
            _wpDefaultDocumentId,
            "' UPDATE [dbo].[Document] SET [Name] = N'",
            _newName,
            "' WHERE WpDefaultDocumentId = '",
            _wpDefaultDocumentId,
            "'");
        // A non-blank old name extends only the last statement's WHERE with OR. Document rows
        // still carrying the old name are then renamed too, whatever their WpDefaultDocumentId, so
        // old name "Notes" renames every Document named "Notes".
        if (!string.IsNullOrWhiteSpace(_oldName))
        {
            sql += " OR " + @"[Name] = " + "'" + _oldName + "'";
        }

        // The semicolon ends the last statement; the earlier ones are separated only by spaces.
        sql += ";";

        return sql;
    }

    /// <summary>
    /// Builds an INSERT into [dbo].[WpDefaultFolder] that always names all twelve columns, unlike
    /// the default-document insert, where some columns are optional.
    /// </summary>
    public static string GetSQLInsertDefaultFolder(Guid Id,
        string FolderName,
        int? Position,
        string FolderNumbering,
        bool BelongsToDauerakte,
        bool BelongsToHauptakte,
        bool BelongsToArbeitspapiere,
        bool HasChangeableFolderName,
        Guid? ParentDefaultFolderId,
        Guid? WpDefaultDocumentId,
        string Comment,
        bool hasContextId = false)
    {
        var sql = @"INSERT INTO [dbo].[WpDefaultFolder]
           ([Id]
           , [FolderName]
           , [Position]
           , [FolderNumbering]
           , [BelongsToDauerakte]
           , [BelongsToHauptakte]
           , [BelongsToArbeitspapiere]
           , [HasChangeableFolderName]";
        sql += @", [ParentDefaultFolderId]";
        sql += @", [WpDefaultDocumentId]";
        sql += @", [Comment]";
        sql += @", [HasContextId]";
        sql += ")";
        sql += " VALUES ";
        // The value order has to match the column list. A null Position or null Guid becomes
        // unquoted NULL and bools become 'True' or 'False'. Text goes in as given, so a null
        // FolderName or FolderNumbering becomes N''.
        var value = "(N'" + Id + "', N'" + FolderName + "'";
        value += ", " + (Position == null ? "NULL" : Position.ToString()) + "";
        value += ", N'" + FolderNumbering + "'";
        value += ", '" + BelongsToDauerakte + "'";
        value += ", '" + BelongsToHauptakte + "'";
        value += ", '" + BelongsToArbeitspapiere + "'";
        value += ", '" + HasChangeableFolderName + "'";
        if (ParentDefaultFolderId != null)
        {
            value += ", '" + ParentDefaultFolderId + "'";
        }
        else
        {
            value += ", NULL";
        }

        if (WpDefaultDocumentId != null)
        {
            value += ", '" + WpDefaultDocumentId + "'";
        }
        else
        {
            value += ", NULL";
        }

        // Comment goes into a plain '...' literal without the N prefix, and a null Comment becomes
        // ''.
        value += ", '" + Comment + "'";
        // hasContextId defaults to false, which writes 'False'.
        value += ", '" + hasContextId + "'";
        value += ")";
        sql += value;

        return sql;
    }

    /// <summary>
    /// Renames the folder, then appends the self-assigning update from
    /// GetSQLResetFolderByWpDefaultFolderId for the same Id. That second statement runs against the
    /// already renamed row.
    /// </summary>
    public static string GetSQLRenameFolder(Guid id, string newFolderName)
    {
        var sql = "UPDATE [dbo].[WpDefaultFolder] SET FolderName = N'" + newFolderName
                                                                       + "' WHERE Id = N'" + id + "'";

        sql += GetSQLResetFolderByWpDefaultFolderId(id);

        return sql;
    }

    /// <summary>
    /// Touches the row only by assigning FolderName to itself, so the value stays the same while
    /// the row is still updated.
    /// </summary>
    public static string GetSQLResetFolderByWpDefaultFolderId(Guid defaultFolderId)
    {
        var sql = "UPDATE [dbo].[WpDefaultFolder] SET FolderName = FolderName"
                  + " WHERE Id = N'" + defaultFolderId + "'";
        return sql;
    }

    /// <summary>
    /// Overwrites every listed column of one default document in a single UPDATE, so the caller
    /// must pass current values for fields that should not change. Mapping and the accounting flags
    /// are not written and keep their values. Null text becomes N'', and a null Position or parent
    /// id becomes NULL.
    /// </summary>
    public static string GetSQLUpdateDefaultDocument(Guid Id,
        string Name,
        string ShortName,
        string Hint,
        string FolderName,
        int? Position,
        string ClassNameSpace,
        string ClassName,
        bool CanJobBePlanned,
        bool HasChangeableName,
        bool IsJobOptional,
        Guid? ParentDefaultDocumentId,
        bool IsWorkflowItem,
        string PreHeader,
        bool NeedsPermission)
    {
        var sql = @"UPDATE [dbo].[WpDefaultDocument]
           SET[Name] = N'" + Name + "'" +
                  ", [ShortName]= N'" + ShortName + "' " +
                  ", [Hint] = N'" + Hint + "' " +
                  ", [FolderName] = N'" + FolderName + "' " +
                  ", [Position] = " + (Position == null ? "NULL" : Position.ToString()) + " " +
                  ", [ClassNameSpace] = N'" + ClassNameSpace + "' " +
                  ", [ClassName] = N'" + ClassName + "' " +
                  ", [CanJobBePlanned] = '" + CanJobBePlanned + "' " +
                  ", [HasChangeableName] = '" + HasChangeableName + "' " +
                  ", [IsJobOptional] = '" + IsJobOptional + "' " +
                  ", [ParentDefaultDocumentId] = " +
                  (ParentDefaultDocumentId == null ? "NULL" : "N'" + ParentDefaultDocumentId + "'") +
                  " " +
                  ", [IsWorkflowItem] = '" + IsWorkflowItem + "' " +
                  ", [PreHeader] = N'" + PreHeader + "' " +
                  ", [NeedsPermission] = '" + NeedsPermission + "' " +
                  "WHERE Id = N'" + Id + "'";
        return sql;
    }

    /// <summary>
    /// Updates one folder, then the Document row whose Id equals the folder Id. Position is written
    /// as a quoted number such as '5'.
    /// </summary>
    public static string GetSQLUpdateFolder(Guid Id,
        string FolderName,
        int Position,
        string FolderNumbering,
        bool BelongsToDauerakte,
        bool BelongsToHauptakte,
        bool BelongsToArbeitspapiere,
        bool HasChangeableFolderName,
        Guid? ParentDefaultFolderId,
        Guid? WpDefaultDocumentId,
        string Comment)
    {
        var sql = @"UPDATE [dbo].[WpDefaultFolder]
           SET[FolderName] = N'" + FolderName + "'" +
                  ", [Position] = '" + Position + "' " +
                  ", [FolderNumbering] = N'" + FolderNumbering + "' " +
                  ", [BelongsToDauerakte] = '" + BelongsToDauerakte + "' " +
                  ", [BelongsToHauptakte] = '" + BelongsToHauptakte + "' " +
                  ", [BelongsToArbeitspapiere] = '" + BelongsToArbeitspapiere + "' " +
                  ", [HasChangeableFolderName] = '" + HasChangeableFolderName + "' ";
        // A null parent or document link is written as NULL, which clears any existing link rather
        // than keeping it.
        if (ParentDefaultFolderId != null)
        {
            sql += ", [ParentDefaultFolderId] = '" + ParentDefaultFolderId + "' ";
        }
        else
        {
            sql += ", [ParentDefaultFolderId] = NULL ";
        }

        if (WpDefaultDocumentId != null)
        {
            sql += ", [WpDefaultDocumentId] = '" + WpDefaultDocumentId + "' ";
        }
        else
        {
            sql += ", [WpDefaultDocumentId] = NULL ";
        }

        // Comment uses an N'...' literal here, unlike in the insert.
        sql += ", [Comment] = N'" + Comment + "' " +
               "WHERE Id = N'" + Id + "'";

        // The second statement copies the numbering into Document and assigns FolderName to itself
        // there.
        sql += " UPDATE [dbo].[Document] SET [FolderNumbering] = N'" + FolderNumbering
                                                                     + "', FolderName = FolderName WHERE Id = N'" + Id + "'";
        return sql;
    }

    /// <summary>
    /// Writes the same numbering to the WpDefaultFolder row and to the Document row with that Id,
    /// each with the FolderName self-assignment.
    /// </summary>
    public static string GetSQLUpdateFolderNumbering(Guid id, string folderNumbering)
    {
        var sql = "UPDATE [dbo].[WpDefaultFolder] SET [FolderNumbering] = N'" + folderNumbering
                                                                              + "', FolderName = FolderName WHERE Id = N'" + id + "'";

        sql += " UPDATE [dbo].[Document] SET [FolderNumbering] = N'" + folderNumbering
                                                                     + "', FolderName = FolderName WHERE Id = N'" + id + "'";

        return sql;
    }

    /// <summary>
    /// Also sets Position on the folder row. This variant leaves out the FolderName self-assignment
    /// on WpDefaultFolder but keeps it on Document.
    /// </summary>
    public static string GetSQLUpdateFolderNumbering(Guid id, string folderNumbering, int position)
    {
        var sql = "UPDATE [dbo].[WpDefaultFolder] SET [FolderNumbering] = N'" + folderNumbering
                                                                              + "', " +
                  "[Position] = " + position +
                  " WHERE Id = N'" + id + "'";

        sql += " UPDATE [dbo].[Document] SET [FolderNumbering] = N'" + folderNumbering
                                                                     + "', FolderName = FolderName WHERE Id = N'" + id + "'";

        return sql;
    }

    public static string GetSQLUpdateFolderNumbering(string oldLetter, string newLetter)
    {
        // Same as the three-argument overload with exactMatch true, so only numbering exactly
        // equal to oldLetter is changed.
        return GetSQLUpdateFolderNumbering(oldLetter, newLetter, true);
    }

    /// <summary>
    /// Renames numbering values in WpDefaultFolder. With exactMatch false, a second statement also
    /// changes entries that start with oldLetter followed by a dot.
    /// </summary>
    public static string GetSQLUpdateFolderNumbering(string oldLetter, string newLetter, bool exactMatch)
    {
        var sqlStatement = string.Empty;
        // The prefix length counts the dot: oldLetter "B" gives 2, so LEFT(FolderNumbering, 2) =
        // N'B.' matches "B.1" and "B.2.3" but not "BA". "B" itself is handled by the first
        // statement, and a null oldLetter throws here.
        var expression = oldLetter.Length + 1;

        //Update in defaultFolder table
        sqlStatement += "UPDATE [dbo].[WpDefaultFolder] SET [FolderNumbering] = '" + newLetter
                                                                               + "' WHERE FolderNumbering = N'" + oldLetter + "'";
        //Update in defaultFolder table (child)
        if (!exactMatch)
        {
            // Matching children get their whole numbering set to newLetter, so with newLetter "C"
            // both "B.1" and "B.2.3" become "C".
            sqlStatement += " UPDATE [dbo].[WpDefaultFolder] SET [FolderNumbering] = '" + newLetter
                                                                                         + "' WHERE LEFT(FolderNumbering, " + expression +
                            ") = N'" + oldLetter + "." + "'";
        }

        return sqlStatement;
    }

    /// <summary>
    /// Sets PrefixFolderNumbering on every Document created from this default document, along with
    /// the FolderName self-assignment.
    /// </summary>
    public static string GetSQLUpdateFolderNumberingByWpDefaultDocumentId(Guid id, string folderNumbering)
    {
        var sql = "UPDATE [dbo].[Document] SET [PrefixFolderNumbering] = N'" + folderNumbering
                                                                             + "', FolderName = FolderName WHERE WpDefaultDocumentId = N'" + id + "'";
        return sql;
    }

    /// <summary>
    /// Writes the version number, unquoted, to the Mapping column of every Document created from
    /// the given default document.
    /// </summary>
    public static string GetSQLSetVersionOfByWpDefaultDocument(Guid id, int version)
    {
        var sql = "UPDATE [dbo].[Document] SET Mapping = " + version +
                  ", FolderName = FolderName WHERE WpDefaultDocumentId = N'" + id + "'";
        return sql;
    }

    /// <summary>
    /// Writes the flag first to the derived Document rows and then to the default document, with
    /// true written as 'True'.
    /// </summary>
    public static string GetSQLSetIsAccountingRelevant(Guid id, bool newValue)
    {
        var sql = "UPDATE [dbo].[Document] SET [IsAccountingRelevant] = '" + newValue +
                  "', [FolderName] = FolderName WHERE WpDefaultDocumentId = N'" + id + "'";
        sql += " UPDATE [dbo].[WpDefaultDocument] SET [IsAccountingRelevant] = '" + newValue +
               "' WHERE Id = N'" + id + "'";
        return sql;
    }

    #region Sonstiges

    /// <summary>
    /// Concatenates the names as given, without brackets. For example ("IX_A", "T", "C") gives
    /// "CREATE NONCLUSTERED INDEX IX_A ON T (C) INCLUDE (", which ends at the opening parenthesis
    /// of the INCLUDE list.
    /// </summary>
    public static string GetSQLCreateNonClusteredIndex(string indexName, string tableName, string indexColumn)
    {
        var sql = "CREATE NONCLUSTERED INDEX " + indexName +
                  " ON " + tableName + " (" + indexColumn +
                  ") INCLUDE (";
        return sql;
    }

    #endregion
}
