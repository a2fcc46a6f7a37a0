/*
 * Builds SQL Server statement text for migration steps; it only returns strings and runs nothing
 * itself. The GetSqlInsert methods for Mandant, Jahresabschluss and Document turn each argument
 * into a literal through GetParameterValue, either directly with String.Format or through the
 * shared GetSqlInsert. The default-document and default-folder helpers instead join their literals
 * by hand, quoting Guids and bools and passing text through EscapeSql. Many methods return several
 * statements in one string, and their order matters: links and child rows are changed before the
 * row they point to. Shorter overloads forward to a fuller one with fixed defaults.
 */
using System;
using System.Globalization;
using System.Text;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    /// <summary>
    /// Stateless: every member is static and only returns text, so the caller decides when and
    /// where the statements run and inside which transaction.
    /// </summary>
    public static class DefaultConfigHelpers
    {
        /// <summary>
        /// Builds one INSERT into Mandant with all fifteen columns. Each argument fills the
        /// placeholder of the same position, so the argument list, the column list and the
        /// placeholders {0} to {14} must stay in step. Null arguments, including empty nullable
        /// bools and ids, come out as NULL. The decimal version is written unquoted with a dot as
        /// separator whatever the culture, so 1.5m gives 1.5.
        /// </summary>
        public static string GetSqlInsertMandant(Guid mandantId, string branche, string mandantName, string ort, string plz, bool? rechtsformAg, bool? rechtsformGmbh, bool? rechtsformGmbhCoKg, Guid? rechtsformId, bool? rechtsformSonstige, string rechtsformSonstigeName, string strasse, decimal? version, bool? rechtsformKmoAg, string mandantNo)
        {

            var sql = "INSERT INTO [Mandant]([MandantId],[Branche],[MandantName],[Ort],[Plz],[RechtsformAg],[RechtsformGmbh],[RechtsformGmbhCoKG],[RechtsformId],[RechtsformSonstige],[RechtsformSonstigeName],[Strasse],[Version],[RechtsformKmoAG],[MandantNo])"
                + " VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14})";
            // String.Format substitutes the ready-made literals and does not parse them, so braces
            // inside a text value cannot disturb the format.
            sql = String.Format(sql
                , GetParameterValue(mandantId)
                , GetParameterValue(branche)
                , GetParameterValue(mandantName)
                , GetParameterValue(ort)
                , GetParameterValue(plz)
                , GetParameterValue(rechtsformAg)
                , GetParameterValue(rechtsformGmbh)
                , GetParameterValue(rechtsformGmbhCoKg)
                , GetParameterValue(rechtsformId)
                , GetParameterValue(rechtsformSonstige)
                , GetParameterValue(rechtsformSonstigeName)
                , GetParameterValue(strasse)
                , GetParameterValue(version)
                , GetParameterValue(rechtsformKmoAg)
                , GetParameterValue(mandantNo));
            return sql;
        }

        /// <summary>
        /// Turns a CLR value into a SQL literal for String.Format. Null becomes the bare word NULL.
        /// Guid, string, bool and double are wrapped in single quotes ('True'/'False' for bool, as the
        /// other helpers write it), and only strings are escaped. Decimal, int and float are written
        /// unquoted through Convert.ToString. Any other
        /// type throws, so a new parameter type must be added here first.
        /// </summary>
        private static string GetParameterValue(object param)
        {
            // Nullable values arrive boxed, and an empty one boxes to null, so a bool? without a
            // value ends here as NULL while a bool? holding true reaches the bool branch and gives
            // 'True'.
            string retVal = "NULL";
            if (param != null)
            {
                // A Guid is quoted in its default hyphenated form. A double is quoted and
                // formatted by String.Format with the current culture, unlike float and decimal
                // below.
                if (param is Guid || param is string || param is bool || param is double)
                {
                    retVal = String.Format("'{0}'", param is string ? EscapeSql((string)param) : param);
                }
                else if (param is decimal || param is int || param is float)
                {
                    // The invariant culture keeps the dot, so 2.5f gives 2.5 even where the comma
                    // is the local decimal separator.
                    retVal = Convert.ToString(param, CultureInfo.InvariantCulture);
                }
                else if (param is DateTime)
                {
                    // Only the date part survives. The time of day is dropped, and the day is
                    // written as quoted yyyyMMdd digits.
                    retVal = String.Format("'{0}'", ((DateTime)param).Date.ToString("yyyyMMdd"));
                }
                else
                {
                    // The message names the runtime type. A long, for example, stops the whole
                    // statement build here, before any text is returned.
                    throw new NotImplementedException(String.Format("GetParameterValue not implemented for Type {0}", param.GetType()));
                }
            }
            return retVal;
        }

        private static string EscapeSql(string value)
        {
            // Doubling each single quote lets the value sit between quotes, so it's becomes it''s.
            // Null stays null, which string concatenation writes as nothing, so the hand-built
            // helpers then produce ''.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Builds one INSERT into Jahresabschluss with 29 columns, each filled from the argument at
        /// the same position of the placeholders {0} to {28}.
        /// </summary>
        public static string GetSqlInsertJahresabschluss(Guid jahresabschlussId, DateTime? stichtag, Guid mandantId, float? fehlerRisikoGesamtU, string fehlerRisikoKlasseGesamtU, string groessenKlasse, string groessenKlasseGeprueftNach, bool isLocked, DateTime? lockDate, string lockComment, string lockedBy, bool isUsedAsTemplate, bool isDeleted, bool? isQsUsed, bool? isUsedHourUsed, bool? isAufsichtsratExisting, bool? isPartOfConcern, bool isSecured, DateTime? securedFromDate, bool isFreezed, string freezedBy, DateTime? freezedDate, string freezedPassword, bool isFake, Guid? previousJahresabschlussId, int? salutationType, bool? isInitialImport, int? backupStatus, bool? isStartup)
        {
            // Six text columns get '' instead of NULL when their argument is null.
            // fehlerRisikoKlasseGesamtU is not among them, so a null there is still written as
            // NULL.
            if (groessenKlasse == null) { groessenKlasse = ""; }
            if (groessenKlasseGeprueftNach == null) { groessenKlasseGeprueftNach = ""; }
            if (lockComment == null) { lockComment = ""; }
            if (lockedBy == null) { lockedBy = ""; }
            if (freezedBy == null) { freezedBy = ""; }
            if (freezedPassword == null) { freezedPassword = ""; }

            var sql = "INSERT INTO [Jahresabschluss]([JahresabschlussId],[Stichtag],[MandantId],[FehlerRisikoGesamtU],[FehlerRisikoKlasseGesamtU],[GroessenKlasse],[GroessenKlasseGeprueftNach],[IsLocked],[LockDate],[LockComment],[LockedBy],[IsUsedAsTemplate],[IsDeleted],[IsQsUsed],[IsUsedHourUsed],[IsAufsichtsratExisting],[IsPartOfConcern],[IsSecured],[SecuredFromDate],[IsFreezed],[FreezedBy],[FreezedDate],[FreezedPassword],[IsFake],[PreviousJahresabschlussId],[SalutationType],[IsInitialImport],[BackupStatus],[IsStartup])" +
                " VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24}, {25}, {26}, {27},{28}) ";

            // Non-nullable bools such as isLocked always give 'True' or 'False', while nullable
            // ones such as isQsUsed give NULL when empty. The three dates keep only their day.
            sql = String.Format(sql
                , GetParameterValue(jahresabschlussId)
                , GetParameterValue(stichtag)
                , GetParameterValue(mandantId)
                , GetParameterValue(fehlerRisikoGesamtU)
                , GetParameterValue(fehlerRisikoKlasseGesamtU)
                , GetParameterValue(groessenKlasse)
                , GetParameterValue(groessenKlasseGeprueftNach)
                , GetParameterValue(isLocked)
                , GetParameterValue(lockDate)
                , GetParameterValue(lockComment)
                , GetParameterValue(lockedBy)
                , GetParameterValue(isUsedAsTemplate)
                , GetParameterValue(isDeleted)
                , GetParameterValue(isQsUsed)
                , GetParameterValue(isUsedHourUsed)
                , GetParameterValue(isAufsichtsratExisting)
                , GetParameterValue(isPartOfConcern)
                , GetParameterValue(isSecured)
                , GetParameterValue(securedFromDate)
                , GetParameterValue(isFreezed)
                , GetParameterValue(freezedBy)
                , GetParameterValue(freezedDate)
                , GetParameterValue(freezedPassword)
                , GetParameterValue(isFake)
                , GetParameterValue(previousJahresabschlussId)
                , GetParameterValue(salutationType)
                , GetParameterValue(isInitialImport)
                , GetParameterValue(backupStatus)
                , GetParameterValue(isStartup)
                );
            return sql;
        }


        /// <summary>
        /// Returns one batch that gives every Document row and every WPDefaultSubDocument row of
        /// the given default document the new mapping. The statements are separated by semicolons.
        /// </summary>
        public static string GetSQLChangeMappingOfDocuments(Guid wpDefaultDocumentId, int mapping)
        {
            var sqlStatement = new StringBuilder();
            // The variable exists only so the EXEC below has something to pass as an output
            // argument.
            sqlStatement.Append("DECLARE @dummy nvarchar(42);");
            sqlStatement.AppendFormat("EXEC sp_setapprole @rolename = '{0}', @dummy output ;", mapping);
            // Triggers on Document and WPDefaultDocument are switched off before the updates and
            // back on after them, so the mapping updates run without firing those triggers.
            sqlStatement.AppendFormat("ALTER TABLE Document DISABLE TRIGGER ALL;", wpDefaultDocumentId);
            sqlStatement.AppendFormat("ALTER TABLE WPDefaultDocument DISABLE TRIGGER ALL;", wpDefaultDocumentId);

            // The mapping is written unquoted as an integer and the Guid is quoted, so mapping 12
            // gives SET MAPPING = 12.
            sqlStatement.AppendFormat("UPDATE Document SET MAPPING = {0} where WpDefaultDocumentId = '{1}';", mapping, wpDefaultDocumentId);
            // Mapping and VirtualMapping of the sub documents receive the same value, in two
            // separate statements.
            sqlStatement.AppendFormat("UPDATE WPDefaultSubDocument SET Mapping = {0} where [WpDefaultDocumentId] = '{1}';", new object[] { mapping, wpDefaultDocumentId });
            sqlStatement.AppendFormat("UPDATE WPDefaultSubDocument SET VirtualMapping = {0} where [WpDefaultDocumentId] = '{1}';", new object[] { mapping, wpDefaultDocumentId });

            // Re-enabling comes last, after all three updates in the batch.
            sqlStatement.AppendFormat("ALTER TABLE Document ENABLE TRIGGER ALL;", wpDefaultDocumentId);
            sqlStatement.AppendFormat("ALTER TABLE WPDefaultDocument ENABLE TRIGGER ALL;", wpDefaultDocumentId);
            return sqlStatement.ToString();
        }

        /// <summary>
        /// Forwards with deleteNewStuff false, so the value item and conformity tables are left as
        /// they are.
        /// </summary>
        public static string GetSQLDeleteDefaultDocument(Guid Id)
        {
            return GetSQLDeleteDefaultDocument(Id, false);
        }

        /// <summary>
        /// Builds a chain of deletes that removes one default document with what hangs off it.
        /// First come its value items when asked for, then the results, remarks, files and values
        /// of the documents made from it, then those documents, and last the default document row
        /// itself.
        /// </summary>
        public static string GetSQLDeleteDefaultDocument(Guid Id, bool deleteNewStuff)
        {
            // Every child delete filters through this subquery, which yields the id only while the
            // WpDefaultDocument row exists. For an unknown id each IN list is empty and no child
            // delete matches anything.
            String selectCommandId = String.Format("SELECT WpDefaultDocumentId FROM WpDefaultDocument WHERE WpDefaultDocumentId = '{0}'", Id);

            string sql = "";
            if (deleteNewStuff)
            {
                // Conformity rows go first because they are found through the value item tables
                // deleted a few statements later. Once those item rows are gone, these subqueries
                // would match nothing.
                sql += String.Format("DELETE c FROM ValueItemConformity AS c WHERE c.WPDefaultValueItemId IN (SELECT wvi.WPDefaultValueItemId FROM WPDefaultValueItem AS wvi LEFT JOIN WPDefaultDocument AS wd ON wvi.WPDefaultDocumentId=wd.WPDefaultDocumentId WHERE wd.WpDefaultDocumentId IN ( {0} )) ;", selectCommandId);
                sql += String.Format("DELETE c FROM ValueItemConformity AS c WHERE c.WPDefaultJHValueItemId IN (SELECT wjhvi.WPDefaultJHValueItemId FROM WPDefaultJHValueItem AS wjhvi LEFT JOIN WPDefaultDocument AS wd ON wjhvi.WPDefaultDocumentId=wd.WPDefaultDocumentId WHERE wd.WpDefaultDocumentId IN ( {0} )) ;", selectCommandId);

                // The item and definition tables are matched directly by their
                // WPDefaultDocumentId, with no join.
                sql += String.Format("DELETE FROM WPDefaultValueItem WHERE WPDefaultDocumentId in ( {0} );", selectCommandId);
                sql += String.Format("DELETE FROM WPDefaultValueItemDefinition WHERE WPDefaultDocumentId in ( {0} );", selectCommandId);
                sql += String.Format("DELETE FROM WPDefaultJHValueItem WHERE WPDefaultDocumentId in ( {0} );", selectCommandId);
                sql += String.Format("DELETE FROM WPDefaultJHValueItemDefinition WHERE WPDefaultDocumentId in ( {0} );", selectCommandId);
            }

            // The LEFT JOINs behave like inner joins, because a row without a matching default
            // document fails the IN filter. Document and WpDefaultDocument must still exist here
            // for the joins to find anything, which is why both are deleted last.
            sql += @"DELETE FROM DocResult 
                WHERE DocResultId IN 
                (SELECT DocResultId FROM DocResult AS dr
                	LEFT JOIN Document AS d ON dr.DocumentId=d.DocumentId
                	LEFT JOIN WPDefaultDocument AS wp ON d.WPDefaultDocumentId=wp.WPDefaultDocumentId
                	WHERE wp.WpDefaultDocumentId IN ( " + selectCommandId + @"))";

            sql += @"DELETE d FROM DocResult AS d
                LEFT JOIN Document AS doc ON d.DocumentId = doc.DocumentId
                LEFT JOIN WpDefaultDocument AS wpdd ON doc.WpDefaultDocumentId = wpdd.WpDefaultDocumentId
                WHERE wpdd.WpDefaultDocumentId IN (" + selectCommandId + ")";

            // Remarks, files and values are found through the same Document join, so each of these
            // deletes runs before the Document rows are removed.
            sql += @"DELETE dr FROM DocRemark AS dr
                LEFT JOIN Document AS d ON dr.DocumentId=d.DocumentId
                LEFT JOIN WpDefaultDocument AS wpdd ON d.WpDefaultDocumentId=wpdd.WpDefaultDocumentId
                WHERE wpdd.WpDefaultDocumentId IN ( " + selectCommandId + ")";

            sql += @"DELETE df FROM DocFile AS df
                LEFT JOIN Document AS d ON df.DocumentId=d.DocumentId
                LEFT JOIN WpDefaultDocument AS wpdd ON d.WpDefaultDocumentId=wpdd.WpDefaultDocumentId
                WHERE wpdd.WpDefaultDocumentId IN (" + selectCommandId + ")";

            sql += @"DELETE v FROM Value as v
                LEFT JOIN Document AS d ON v.DocumentId=d.DocumentId
                LEFT JOIN WpDefaultDocument AS wpdd ON d.WpDefaultDocumentId=wpdd.WpDefaultDocumentId
                WHERE wpdd.WpDefaultDocumentId IN ( " + selectCommandId + ")";

            // Documents go only after every table above that is reached through
            // Document.DocumentId.
            sql += @"DELETE d2 FROM Document AS d2
                LEFT JOIN WpDefaultDocument AS wpdd ON d2.WpDefaultDocumentId=wpdd.WpDefaultDocumentId
                WHERE wpdd.WpDefaultDocumentId IN ( " + selectCommandId + ")";

            // Last comes the default document row, matched directly by Id.
            sql += String.Format("DELETE FROM WPDefaultDocument WHERE WpDefaultDocumentId = '{0}'", Id);
            return sql;
        }

        /// <summary>
        /// Unlinks Folder rows from the default folder before deleting it, so that no Folder row
        /// keeps a WPDefaultFolderId that points at a removed row.
        /// </summary>
        public static string GetSQLDeleteDefaultFolder(Guid Id)
        {
            string sql = String.Format("UPDATE Folder SET WPDefaultFolderId = NULL WHERE WPDefaultFolderId = '{0}';", Id);
            sql += String.Format("DELETE FROM WPDefaultFolder WHERE WPDefaultFolderId = '{0}';", Id);
            return sql;
        }

        /// <summary>
        /// The optional arguments default to false flags and no parent. The default PreHeader is an
        /// empty string, which is written as '' rather than NULL.
        /// </summary>
        public static string GetSQLInsertDefaultDocument(Guid Id, String Name, String ShortName, String Hint, String FolderName, int? Position, String ClassNameSpace, String ClassName, bool CanJobBePlanned = false, bool HasChangeableName = false, bool IsJobOptional = false, Guid? ParentDefaultDocumentId = null, bool IsWorkflowItem = false, String PreHeader = "", Boolean NeedsPermission = false)
        {
            // Mapping 0 means none, so WpDefaultMapping is left out of the insert.
            return GetSQLInsertDefaultDocument(Id, Name, ShortName, Hint, FolderName, Position, ClassNameSpace, ClassName, CanJobBePlanned, HasChangeableName, IsJobOptional, ParentDefaultDocumentId, IsWorkflowItem, PreHeader, NeedsPermission, 0);
        }
        /// <summary>
        /// Forwards with all three nullable flags unset, so IsAccountingRelevant, IsSumGuv and
        /// IsSumElage are left out of the insert.
        /// </summary>
        public static string GetSQLInsertDefaultDocument(Guid Id, String Name, String ShortName, String Hint, String FolderName, int? Position, String ClassNameSpace, String ClassName, bool CanJobBePlanned, bool HasChangeableName, bool IsJobOptional, Guid? ParentDefaultDocumentId, bool IsWorkflowItem, String PreHeader, Boolean NeedsPermission, int Mapping)
        {
            return GetSQLInsertDefaultDocument(Id, Name, ShortName, Hint, FolderName, Position, ClassNameSpace, ClassName, CanJobBePlanned, HasChangeableName, IsJobOptional, ParentDefaultDocumentId, IsWorkflowItem, PreHeader, NeedsPermission, Mapping, default(bool?), default(bool?), default(bool?));
        }

        /// <summary>
        /// Builds the column list and the VALUES list side by side. Fifteen columns are always
        /// present, and up to four more are added only when their argument is set.
        /// </summary>
        public static string GetSQLInsertDefaultDocument(Guid Id, String Name, String ShortName, String Hint, String FolderName, int? Position, String ClassNameSpace, String ClassName, bool CanJobBePlanned, bool HasChangeableName, bool IsJobOptional, Guid? ParentDefaultDocumentId, bool IsWorkflowItem, String PreHeader, Boolean NeedsPermission, int Mapping, bool? isAccountingRelevant, bool? isSumGuv = null, bool? isSumElage = null)
        {
            String sql = "INSERT INTO WpDefaultDocument (WpDefaultDocumentId, WpDefaultDocumentName, WpDefaultDocumentShortName, WpDefaultDocumentHint,"
                + "WpDefaultDocumentFolderName, WpDefaultDocumentPosition, WpDefaultClassNameSpace, WpDefaultClassName, CanJobBePlanned,"
                + "HasChangeableName, IsJobOptional, ParentWpDefaultDocumentId, IsWorkflowItem, PreHeader, NeedsPermission";

            // The WpDefaultMapping column is listed for every mapping but 0 (the MappingSchema codes,
            // and -1 or -222 too); the 0 passed by the shorter overload leaves the column out of the
            // statement. The same test is repeated when the values are written, so the column and
            // value lists stay the same length.
            if (Mapping != 0)
            {
                sql += ", WpDefaultMapping";
            }

            // A null flag leaves its column out of the statement entirely, just as Mapping 0 does,
            // and its value is appended below under the same test.
            if (isAccountingRelevant != null)
            {
                sql += ", IsAccountingRelevant";
            }

            if (isSumGuv != null)
            {
                sql += ", IsSumGuv";
            }

            if (isSumElage != null)
            {
                sql += ", IsSumElage";
            }

            // The values follow the column order above. For example, Mapping 5 with
            // isAccountingRelevant true and the other two flags null ends the columns with ",
            // WpDefaultMapping, IsAccountingRelevant" and the values with ", 5, 'True'".
            sql += ") VALUES (";
            // Ids are written in the Guid's hyphenated form, while names and other text go through
            // EscapeSql first.
            sql += "'" + Id + "'" + ", ";
            sql += "'" + EscapeSql(Name) + "'" + ", ";
            sql += "'" + EscapeSql(ShortName) + "'" + ", ";
            sql += "'" + EscapeSql(Hint) + "'" + ", ";
            sql += "'" + EscapeSql(FolderName) + "'" + ", ";

            // A null Position becomes NULL; a set one is written unquoted.
            if (Position != null)
            {
                sql += Position + ", ";
            }
            else
            {
                sql += "NULL, ";
            }

            sql += "'" + EscapeSql(ClassNameSpace) + "'" + ", ";
            sql += "'" + EscapeSql(ClassName) + "'" + ", ";
            // bool.ToString gives True or False, placed in quotes, matching how GetParameterValue
            // writes bools.
            sql += "'" + CanJobBePlanned.ToString() + "'" + ", ";
            sql += "'" + HasChangeableName.ToString() + "'" + ", ";
            sql += "'" + IsJobOptional.ToString() + "'" + ", ";

            if (ParentDefaultDocumentId != null)
            {
                sql += "'" + ParentDefaultDocumentId.Value + "'" + ", ";
            }
            else
            {
                sql += "NULL, ";
            }

            sql += "'" + IsWorkflowItem.ToString() + "'" + ", ";
            sql += "'" + EscapeSql(PreHeader) + "'" + ", ";
            sql += "'" + NeedsPermission.ToString() + "'";

            if (Mapping != 0)
            {
                sql += ", " + Mapping;
            }

            if (isAccountingRelevant != null)
            {
                // Each set flag adds its quoted value in the same order in which the columns were
                // added: IsAccountingRelevant, then IsSumGuv, then IsSumElage.
                sql += ", '" + isAccountingRelevant.Value.ToString() + "'";
            }

            if (isSumGuv != null)
            {
                sql += ", '" + isSumGuv.Value.ToString() + "'";
            }

            if (isSumElage != null)
            {
                sql += ", '" + isSumElage.Value.ToString() + "'";
            }

            sql += ")";
            return sql;
        }

        /// <summary>
        /// Forwards with false, so the Document insert built from the default row leaves out
        /// IsAccountingRelevant.
        /// </summary>
        [Obsolete]
        public static string GetObsoleteSQLInsertDocumentByDefaultDocument(String _wpDefaultDocumentId)
        {
            return GetSQLInsertDocumentByDefaultDocument(_wpDefaultDocumentId, false);
        }
        /// <summary>
        /// Forwards with true, so IsAccountingRelevant is copied from the default document into the
        /// new row.
        /// </summary>
        public static string GetSQLInsertDocumentByDefaultDocument(String _wpDefaultDocumentId)
        {
            return GetSQLInsertDocumentByDefaultDocument(_wpDefaultDocumentId, true);
        }

        /// <summary>
        /// Builds one INSERT into Document with 23 columns, filled from the arguments in the order
        /// of the placeholders {0} to {22}.
        /// </summary>
        public static string GetSqlInsertDocument(Guid id, string name, string shortName, string hint, bool isChecked, bool isEnabled, bool isVisible, bool isJobRelevant, Guid jahresabschlussId, Guid? wpDefaultDocumentId, bool? isJobOptional, float sumUsedHours, string commentForUsedHours, int position, string folderName, Guid? parentDocumentId, string prefixFolderNumbering, int mapping, string accountingNumbering, bool isAccountingRelevant, bool isVisibleForAccounting, int virtualMapping, bool isBlockDocument)
        {

            // Four text columns get '' instead of NULL when null. folderName,
            // prefixFolderNumbering and accountingNumbering are not replaced, so a null there
            // stays NULL.
            if (name == null) { name = ""; }
            if (shortName == null) { shortName = ""; }
            if (hint == null) { hint = ""; }
            if (commentForUsedHours == null) { commentForUsedHours = ""; }

            var sql = "INSERT INTO [Document]([DocumentId],[Name],[ShortName],[Hint],[IsChecked],[IsEnabled],[IsVisible],[IsJobRelevant],[JahresabschlussId],[WpDefaultDocumentId],[IsJobOptional],[SumUsedHours],[CommentForUsedHours],[Position],[FolderName],[ParentDocumentId],[PrefixFolderNumbering],[Mapping],[AccountingNumbering],[IsAccountingRelevant],[IsVisibleForAccounting],[VirtualMapping],[IsBlockDocument])" +
                " VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21},{22}) ";

            // sumUsedHours is a float and comes out unquoted with a dot, so 2.5f gives 2.5.
            // position, mapping and virtualMapping are ints written unquoted.
            sql = String.Format(sql
                , GetParameterValue(id)
                , GetParameterValue(name)
                , GetParameterValue(shortName)
                , GetParameterValue(hint)
                , GetParameterValue(isChecked)
                , GetParameterValue(isEnabled)
                , GetParameterValue(isVisible)
                , GetParameterValue(isJobRelevant)
                , GetParameterValue(jahresabschlussId)
                , GetParameterValue(wpDefaultDocumentId)
                , GetParameterValue(isJobOptional)
                , GetParameterValue(sumUsedHours)
                , GetParameterValue(commentForUsedHours)
                , GetParameterValue(position)
                , GetParameterValue(folderName)
                , GetParameterValue(parentDocumentId)
                , GetParameterValue(prefixFolderNumbering)
                , GetParameterValue(mapping)
                , GetParameterValue(accountingNumbering)
                , GetParameterValue(isAccountingRelevant)
                , GetParameterValue(isVisibleForAccounting)
                , GetParameterValue(virtualMapping)
                , GetParameterValue(isBlockDocument));
            return sql;
        }



        /// <summary>
        /// Builds an INSERT ... SELECT that copies one default document into a new Document row. If
        /// no WPDefaultDocument row has that id, the select returns nothing and no row is inserted.
        /// </summary>
        public static string GetSQLInsertDocumentByDefaultDocument(String _wpDefaultDocumentId, bool withIsAccountingRelevant)
        {
            string insertClause = "";
            string valuesClause = "";

            // Both clauses are set together, so the column list and the select list keep the same
            // length.
            if (withIsAccountingRelevant)
            {
                insertClause = ",IsAccountingRelevant";
                valuesClause = ", [IsAccountingRelevant]";
            }

            // Columns pair with select items by position: IsChecked takes wpdd.IsSelected and
            // Mapping takes WpDefaultMapping. newID() creates the new DocumentId,
            // JahresabschlussId is always the WpPresetGuid.Jahresabschluss constant, and
            // ParentDocumentId is NULL.
            return @"INSERT INTO [Document](
                [DocumentId], [Name], [ShortName], [Hint], [IsChecked], [IsEnabled],[IsVisible], [IsJobRelevant],[JahresabschlussId],[WpDefaultDocumentId], [IsJobOptional], [SumUsedHours], [CommentForUsedHours], [Position], [FolderName],[ParentDocumentId],[Mapping]" + insertClause + ")" +
                @" SELECT newID(), wpdd.WpDefaultDocumentName, wpdd.WpDefaultDocumentShortName, wpdd.WpDefaultDocumentHint, wpdd.[IsSelected], wpdd.[IsEnabled], wpdd.[IsVisible], wpdd.[IsJobRelevant], '" + WpPresetGuid.Jahresabschluss + "', " + @"wpdd.[WpDefaultDocumentId], wpdd.IsJobOptional,  wpdd.SumUsedHours,  wpdd.CommentForUsedHours, wpdd.WpDefaultDocumentPosition,  wpdd.WpDefaultDocumentFolderName,Null,wpdd.WpDefaultMapping" + valuesClause + @" FROM [WPDefaultDocument] AS wpdd WHERE WpDefaultDocumentId = '" + EscapeSql(_wpDefaultDocumentId) + "'";
        }

        /// <summary>
        /// Renames a default document together with the Documents built from it. The default row's
        /// name, short name and hint all receive the new name.
        /// </summary>
        public static string GetSQLRenameDefaultDocumentAndDocument(String _wpDefaultDocumentId, String _newName, String _oldName)
        {
            String sql = String.Concat(new String[] { @"UPDATE [WpDefaultDocument]
                SET WpDefaultDocumentName ='", EscapeSql(_newName), @"',
                WpDefaultDocumentShortName ='", EscapeSql(_newName), @"',
                WpDefaultDocumentHint ='", EscapeSql(_newName), @"' WHERE WpDefaultDocumentId = '", EscapeSql(_wpDefaultDocumentId), "';" });

            // Every Document row with this WpDefaultDocumentId takes the new Name; its ShortName
            // and Hint are not changed here.
            sql += @"UPDATE [Document]
                SET Name ='" + EscapeSql(_newName) + @"' WHERE WpDefaultDocumentId = '" + EscapeSql(_wpDefaultDocumentId) + "';";

            // A null or empty _oldName skips the Folder statement, so the result then holds only
            // the two updates above.
            if (!String.IsNullOrEmpty(_oldName))
            {
                sql += @"UPDATE Folder
                SET FolderName = '" + EscapeSql(_oldName) + "' WHERE WPDefaultFolderId = '" + EscapeSql(_wpDefaultDocumentId) + "';";
            }

            return sql;
        }

        /// <summary>
        /// Builds one INSERT into WPDefaultFolder that always lists all eleven columns. An unset
        /// Position, parent id or document id becomes NULL, and the default empty Comment is
        /// written as ''.
        /// </summary>
        public static string GetSQLInsertDefaultFolder(Guid Id, String FolderName, int? Position, String FolderNumbering, bool BelongsToDauerakte, bool BelongsToHauptakte, bool BelongsToArbeitspapiere, bool HasChangeableFolderName, Guid? ParentDefaultFolderId, Guid? WpDefaultDocumentId = null, String Comment = "")
        {
            String sql = "INSERT INTO WPDefaultFolder (WPDefaultFolderId, FolderName, Position, FolderNumbering, BelongsToDauerakte, BelongsToHauptakte, BelongsToArbeitspapiere, HasChangeableFolderName, ParentDefaultFolderId, WpDefaultDocumentId, Comment"
                + ") VALUES (";
            sql += "'" + Id + "'" + ", ";
            sql += "'" + EscapeSql(FolderName) + "'" + ", ";

            if (Position != null)
            {
                sql += Position + ", ";
            }
            else
            {
                sql += "NULL, ";
            }

            sql += "'" + EscapeSql(FolderNumbering) + "'" + ", ";
            sql += "'" + BelongsToDauerakte.ToString() + "'" + ", ";
            sql += "'" + BelongsToHauptakte.ToString() + "'" + ", ";
            sql += "'" + BelongsToArbeitspapiere.ToString() + "'" + ", ";
            sql += "'" + HasChangeableFolderName.ToString() + "'" + ", ";

            if (ParentDefaultFolderId != null)
            {
                sql += "'" + ParentDefaultFolderId.Value + "'" + ", ";
            }
            else
            {
                sql += "NULL, ";
            }

            if (WpDefaultDocumentId != null)
            {
                sql += "'" + WpDefaultDocumentId + "'" + ", ";
            }
            else
            {
                sql += "NULL, ";
            }

            sql += "'" + EscapeSql(Comment) + "'";
            sql += ")";
            return sql;
        }

        /// <summary>
        /// Renames the default folder and then detaches every Folder row linked to it, so the
        /// result holds these two statements in that order.
        /// </summary>
        public static string GetSQLRenameFolder(Guid id, String newFolderName)
        {
            var folderNameSql = "UPDATE WPDefaultFolder SET FolderName = '" + EscapeSql(newFolderName) + "' WHERE WPDefaultFolderId = '" + id + "';";
            return folderNameSql + GetSQLResetFolderByWpDefaultFolderId(id);
        }

        /// <summary>
        /// Clears the link from Folder rows to this default folder and leaves the default folder
        /// row itself untouched.
        /// </summary>
        public static string GetSQLResetFolderByWpDefaultFolderId(Guid defaultFolderId)
        {
            return String.Format("UPDATE Folder SET WPDefaultFolderId = NULL WHERE WPDefaultFolderId = '{0}';", defaultFolderId);
        }

        /// <summary>
        /// Overwrites every column it names on one default document. A null Position or parent
        /// becomes NULL, and leaving out NeedsPermission writes 'False' rather than keeping the
        /// stored value. WpDefaultMapping and the accounting flags are not part of this update.
        /// </summary>
        public static String GetSQLUpdateDefaultDocument(Guid Id, String Name, String ShortName, String Hint, String FolderName, int? Position, String ClassNameSpace, String ClassName, bool CanJobBePlanned, bool HasChangeableName, bool IsJobOptional, Guid? ParentDefaultDocumentId, bool IsWorkflowItem, String PreHeader, Boolean NeedsPermission = false)
        {
            String sql = "UPDATE WpDefaultDocument SET ";
            sql += "WpDefaultDocumentName =" + "'" + EscapeSql(Name) + "'" + ", ";
            sql += "WpDefaultDocumentShortName =" + "'" + EscapeSql(ShortName) + "'" + ", ";
            sql += "WpDefaultDocumentHint =" + "'" + EscapeSql(Hint) + "'" + ", ";
            sql += "WpDefaultDocumentFolderName =" + "'" + EscapeSql(FolderName) + "'" + ", ";

            if (Position != null)
            {
                sql += "WpDefaultDocumentPosition = " + Position.Value + ", ";
            }
            else
            {
                sql += "WpDefaultDocumentPosition = NULL, ";
            }

            sql += "WpDefaultClassNameSpace =" + "'" + EscapeSql(ClassNameSpace) + "'" + ", ";
            sql += "WpDefaultClassName =" + "'" + EscapeSql(ClassName) + "'" + ", ";
            sql += "CanJobBePlanned =" + "'" + CanJobBePlanned.ToString() + "'" + ", ";
            sql += "HasChangeableName =" + "'" + HasChangeableName.ToString() + "'" + ", ";
            sql += "IsJobOptional =" + "'" + IsJobOptional.ToString() + "'" + ", ";

            if (ParentDefaultDocumentId != null)
            {
                sql += "ParentWpDefaultDocumentId =" + "'" + ParentDefaultDocumentId + "'" + ", ";
            }
            else
            {
                sql += "ParentWpDefaultDocumentId = NULL, ";
            }

            sql += "IsWorkflowItem =" + "'" + IsWorkflowItem.ToString() + "'" + ", ";
            sql += "PreHeader =" + "'" + EscapeSql(PreHeader) + "'" + ", ";
            sql += "NeedsPermission =" + "'" + NeedsPermission.ToString() + "'";
            sql += " WHERE WpDefaultDocumentId = '" + Id + "';";

            return sql;
        }

        /// <summary>
        /// Updates one default folder. Position is a plain int here, so this method cannot set it
        /// to NULL.
        /// </summary>
        public static string GetSQLUpdateFolder(Guid Id, String FolderName, int Position, String FolderNumbering, bool BelongsToDauerakte, bool BelongsToHauptakte, bool BelongsToArbeitspapiere, bool HasChangeableFolderName, Guid? ParentDefaultFolderId, Guid? WpDefaultDocumentId, String Comment)
        {
            String sql = "UPDATE WPDefaultFolder SET "
                + "FolderName =" + "'" + EscapeSql(FolderName) + "'" + ", "
                + "Position =" + Position + ", "
                + "FolderNumbering =" + "'" + EscapeSql(FolderNumbering) + "'" + ", "
                + "BelongsToDauerakte =" + "'" + BelongsToDauerakte.ToString() + "'" + ", "
                + "BelongsToHauptakte =" + "'" + BelongsToHauptakte.ToString() + "'" + ", "
                + "BelongsToArbeitspapiere =" + "'" + BelongsToArbeitspapiere.ToString() + "'" + ", "
                + "HasChangeableFolderName =" + "'" + HasChangeableFolderName.ToString() + "'" + ", ";

            if (ParentDefaultFolderId != null)
            {
                sql += "ParentDefaultFolderId =" + "'" + ParentDefaultFolderId.Value + "'" + ", ";
            }
            else
            {
                sql += "ParentDefaultFolderId = NULL, ";
            }

            if (WpDefaultDocumentId != null)
            {
                sql += "WpDefaultDocumentId =" + "'" + WpDefaultDocumentId.Value + "'" + ", ";
            }
            else
            {
                sql += "WpDefaultDocumentId = NULL, ";
            }

            sql += "Comment =" + "'" + EscapeSql(Comment) + "'";
            sql += " WHERE WPDefaultFolderId = '" + Id + "';";

            // The new numbering is also copied to every Folder row linked to this default folder,
            // in a second statement after the template update.
            sql += "UPDATE Folder SET FolderNumbering=" + "'" + EscapeSql(FolderNumbering) + "'" + " WHERE WPDefaultFolderId = '" + Id + "';";
            return sql;
        }

        /// <summary>
        /// Sets the numbering both on the default folder and on every Folder row linked to it.
        /// </summary>
        public static string GetSQLUpdateFolderNumbering(Guid id, String folderNumbering)
        {
            String sql = "UPDATE WPDefaultFolder SET FolderNumbering=" + "'" + EscapeSql(folderNumbering) + "'" + " WHERE WPDefaultFolderId = '" + id + "';";
            sql += "UPDATE Folder SET FolderNumbering=" + "'" + EscapeSql(folderNumbering) + "'" + " WHERE WPDefaultFolderId = '" + id + "';";
            return sql;
        }

        /// <summary>
        /// Does the same as the two-argument overload and also sets Position, but only on the
        /// default folder.
        /// </summary>
        public static string GetSQLUpdateFolderNumbering(Guid id, String folderNumbering, int position)
        {
            String sql = "UPDATE WPDefaultFolder SET FolderNumbering=" + "'" + EscapeSql(folderNumbering) + "'" + ", Position=" + position + " WHERE WPDefaultFolderId = '" + id + "';";
            sql += "UPDATE Folder SET FolderNumbering=" + "'" + EscapeSql(folderNumbering) + "'" + " WHERE WPDefaultFolderId = '" + id + "';";
            return sql;
        }

        /// <summary>
        /// Forwards with exactMatch true, so only rows whose numbering equals oldLetter exactly are
        /// changed.
        /// </summary>
        public static String GetSQLUpdateFolderNumbering(String oldLetter, String newLetter)
        {
            return GetSQLUpdateFolderNumbering(oldLetter, newLetter, true);
        }

        /// <summary>
        /// Renumbers default folders by their numbering text. Each matched row gets FolderNumbering
        /// set to newLetter in full, and every occurrence of oldLetter in its Comment is replaced
        /// with newLetter.
        /// </summary>
        public static String GetSQLUpdateFolderNumbering(String oldLetter, String newLetter, bool exactMatch)
        {
            var sql = String.Empty;
            sql += @"UPDATE [WPDefaultFolder] 
                SET FolderNumbering='" + EscapeSql(newLetter) + @"'
                , Comment = REPLACE(Comment,'" + EscapeSql(oldLetter) + "','" + EscapeSql(newLetter) + "')" +
                " WHERE FolderNumbering = '" + EscapeSql(oldLetter) + "' ";
            // Loose matching widens the WHERE clause. With old B and new C it also matches
            // numberings that start with C, end in .B or -B, or contain .B- or .B., and all of
            // them are then set to plain C.
            if (!exactMatch)
            {
                sql += @"OR FolderNumbering Like '" + EscapeSql(newLetter) + "%'" +
                    @"OR FolderNumbering Like '%." + EscapeSql(oldLetter) + "'" +
                    @"OR FolderNumbering Like '%." + EscapeSql(oldLetter) + "-%'" +
                    @"OR FolderNumbering Like '%-" + EscapeSql(oldLetter) + "'" +
                    @"OR FolderNumbering Like '%." + EscapeSql(oldLetter) + ".%'";
            }
            return sql;
        }

        /// <summary>
        /// Matches default folders by their document link instead of the folder id, and unlike the
        /// id-based overloads leaves Folder rows unchanged.
        /// </summary>
        public static String GetSQLUpdateFolderNumberingByWpDefaultDocumentId(Guid id, String folderNumbering)
        {
            var sql = "UPDATE WPDefaultFolder SET FolderNumbering=" + "'" + EscapeSql(folderNumbering) + "'" +
                " WHERE WpDefaultDocumentId = '" + id + @"';";
            return sql;
        }

        public static String GetSQLSetVersionOfByWpDefaultDocument(Guid id, int version)
        {
            // Version is written unquoted, so 3 gives SET Version=3.
            return "UPDATE WPDefaultDocument SET Version=" + version + " WHERE WPDefaultDocumentId = '" + id + @"';";
        }

        public static String GetSQLSetIsAccountingRelevant(Guid id, bool newValue)
        {
            // Sets the flag on the derived Document rows first and then on the default document,
            // in one string; true is written as 'True'.
            return
                "UPDATE Document SET IsAccountingRelevant = '" + newValue + "' WHERE WPDefaultDocumentId = '" + id + "';" +
                "UPDATE WPDefaultDocument SET IsAccountingRelevant = '" + newValue + @"' WHERE WPDefaultDocumentId = '" + id + @"';";
        }

        /// <summary>
        /// The preset rows that AddPresets seeds: each value goes into the column of the name the
        /// migration gives it, in the order it passes them.
        /// </summary>
        public static string GetSqlInsertMandant(Guid mandantId, decimal? manuelleUmrechungsparitaet, string name, string firmenId, string slogan, bool? isConsolidatedPerDefault, bool? isSuccessorPerDefault, bool? isAbroadPerDefault, Guid? reportMandantHolderPositionId, bool? hasGoingConcernHintPerDefault, string mandantFormArt, bool? isAgbAktiv, Guid? guid)
        {
            // Column names and values pair by position, thirteen of each. No null is replaced by
            // '' here, so a null name becomes NULL. This overload differs from the first
            // GetSqlInsertMandant only in its parameter list, and the decimal? second argument
            // selects it.
            return GetSqlInsert("Mandant", new[] { "MandantId", "ManuelleUmrechungsparitaet", "Name", "FirmenId", "Slogan", "IsConsolidatedPerDefault", "IsSuccessorPerDefault", "IsAbroadPerDefault", "ReportMandantHolderPositionId", "HasGoingConcernHintPerDefault", "MandantFormArt", "IsAgbAktiv", "Guid" },
                mandantId, manuelleUmrechungsparitaet, name, firmenId, slogan, isConsolidatedPerDefault, isSuccessorPerDefault, isAbroadPerDefault, reportMandantHolderPositionId, hasGoingConcernHintPerDefault, mandantFormArt, isAgbAktiv, guid);
        }

        public static string GetSqlInsertJahresabschluss(Guid jahresabschlussId, DateTime? auditDate, Guid mandantId, float? globalPlanningImportanceThreshold, string globalPlanningImportanceThresholdCurrency, float? globalGoBImportanceThreshold, string globalGoBImportanceThresholdCurrency, bool isValuesFilled, DateTime? dateOfReport, string companyName, string defaultXbrlReportingElementIdList, bool isConsolidated, bool isSuccessor, bool isAbroad, string defaultErlaeuterungsBerichtFilterOptionsXml, bool hasGoingConcernHint, DateTime lastAccessDate, DateTime legalPeriodFrom, bool isIndividualParserLookupChosen, DateTime calculationForecastPeriodFrom, DateTime? calculationForecastPeriodTo, string remainingRuntimeFilePath, bool isRemainingRuntimeCalculationActiv, DateTime riskValue, int? entryValuesChosenType, string explicitParserLookupFilePath, bool isExplicitParserLookupChosen)
        {
            // Twenty-seven columns and values are paired by position. Non-nullable DateTime
            // arguments such as lastAccessDate and riskValue are always written as quoted dates
            // without their time, while empty nullable ones become NULL.
            return GetSqlInsert("Jahresabschluss", new[] { "JahresabschlussId", "AuditDate", "MandantId", "GlobalPlanningImportanceThreshold", "GlobalPlanningImportanceThresholdCurrency", "GlobalGoBImportanceThreshold", "GlobalGoBImportanceThresholdCurrency", "IsValuesFilled", "DateOfReport", "CompanyName", "DefaultXbrlReportingElementIdList", "IsConsolidated", "IsSuccessor", "IsAbroad", "DefaultErlaeuterungsBerichtFilterOptionsXml", "HasGoingConcernHint", "LastAccessDate", "LegalPeriodFrom", "IsIndividualParserLookupChosen", "CalculationForecastPeriodFrom", "CalculationForecastPeriodTo", "RemainingRuntimeFilePath", "IsRemainingRuntimeCalculationActiv", "RiskValue", "EntryValuesChosenType", "ExplicitParserLookupFilePath", "IsExplicitParserLookupChosen" },
                jahresabschlussId, auditDate, mandantId, globalPlanningImportanceThreshold, globalPlanningImportanceThresholdCurrency, globalGoBImportanceThreshold, globalGoBImportanceThresholdCurrency, isValuesFilled, dateOfReport, companyName, defaultXbrlReportingElementIdList, isConsolidated, isSuccessor, isAbroad, defaultErlaeuterungsBerichtFilterOptionsXml, hasGoingConcernHint, lastAccessDate, legalPeriodFrom, isIndividualParserLookupChosen, calculationForecastPeriodFrom, calculationForecastPeriodTo, remainingRuntimeFilePath, isRemainingRuntimeCalculationActiv, riskValue, entryValuesChosenType, explicitParserLookupFilePath, isExplicitParserLookupChosen);
        }

        public static string GetSqlInsertDocument(Guid documentId, string brieftextPruefungsurteil, string brieftextPruefungsbericht, string brieftextPruefungsauftrag, bool isMautErfuellt, bool isKoerschRegulated, bool isKoerschRegulatedInterface, bool isUserDefined, Guid jahresabschlussId, Guid? menuId, Guid? pruefungsschwerpunkt, float? maxImportance, string palButtonText, Guid? usedMenuId, int? menuOrderNumber, Guid? pruefungsbereich, int? lastModificationType, bool isLocked, bool isShutDown, bool isAnlagenverzeichnisRelevant, int menuWeight, string filterRegularExpressions, string filterVariables, bool usedTemplateId, int? option, bool isBlockDocument, bool isSumDocument)
        {
            // Twenty-seven columns are paired by position with the arguments. usedTemplateId is a
            // bool here, so it is written as 'True' or 'False', and float? maxImportance is
            // written unquoted or as NULL.
            return GetSqlInsert("Document", new[] { "DocumentId", "BrieftextPruefungsurteil", "BrieftextPruefungsbericht", "BrieftextPruefungsauftrag", "IsMautErfuellt", "IsKoerschRegulated", "IsKoerschRegulatedInterface", "IsUserDefined", "JahresabschlussId", "MenuId", "Pruefungsschwerpunkt", "MaxImportance", "PalButtonText", "UsedMenuId", "MenuOrderNumber", "Pruefungsbereich", "LastModificationType", "IsLocked", "IsShutDown", "IsAnlagenverzeichnisRelevant", "MenuWeight", "FilterRegularExpressions", "FilterVariables", "UsedTemplateId", "Option", "IsBlockDocument", "IsSumDocument" },
                documentId, brieftextPruefungsurteil, brieftextPruefungsbericht, brieftextPruefungsauftrag, isMautErfuellt, isKoerschRegulated, isKoerschRegulatedInterface, isUserDefined, jahresabschlussId, menuId, pruefungsschwerpunkt, maxImportance, palButtonText, usedMenuId, menuOrderNumber, pruefungsbereich, lastModificationType, isLocked, isShutDown, isAnlagenverzeichnisRelevant, menuWeight, filterRegularExpressions, filterVariables, usedTemplateId, option, isBlockDocument, isSumDocument);
        }

        /// <summary>
        /// The menu order number of the first user-defined report after report 10: reports 3 to 10
        /// run from 7891 in steps of 4, so the next free number is 7923.
        /// </summary>
        public static int GetMappingNumbering()
        {
            return 7923;
        }

        /// <summary>
        /// The step between the menu order numbers of consecutive user-defined reports.
        /// </summary>
        public static int GetMappingNumberingGap()
        {
            return 4;
        }

        /// <summary>
        /// One INSERT of the given values into the named columns; the values are written as
        /// GetParameterValue writes them.
        /// </summary>
        private static string GetSqlInsert(string table, string[] columns, params object[] values)
        {
            // Brackets the table and every column name, and joins the converted values with
            // commas. For example, table T with columns A and B and values 5 and null gives INSERT
            // INTO [T]([A],[B]) VALUES (5, NULL). Callers must pass one value per column in the
            // same order, because the lengths are not compared; an unsupported value type throws
            // from GetParameterValue before any text is returned.
            return "INSERT INTO [" + table + "]([" + String.Join("],[", columns) + "]) VALUES (" + String.Join(", ", Array.ConvertAll(values, GetParameterValue)) + ")";
        }

        public static String GetSQLCreateNonClusteredIndex(String indexName, String tableName, String indexColumn)
        {
            // The three names are placed as given, without brackets, so indexColumn may list
            // several columns. For example, IX_Doc, Document and "Name, Position" give CREATE
            // NONCLUSTERED INDEX IX_Doc ON Document (Name, Position).
            return string.Format("CREATE NONCLUSTERED INDEX {0} ON {1} ({2})", indexName, tableName, indexColumn);
        }

    }
}
