/*
 * Builds SQL Server T-SQL command strings that add a primary key or index on one column, drop a
 * table's primary key constraint, or drop a table's other indexes. Each public method only returns
 * a batch string for the caller to run and never touches a database. Table and column names that
 * appear inside quoted string literals pass through EscapeSqlLiteral first.
 */
using System;
using System.Linq;

namespace GarlaLio.Models.MigrationManagement
{
    public static class MsSqlHelpers
    {
        /// <summary>
        /// Names come from the table and column. For table Orders and column Id, the key is
        /// PK_Orders_Id and the index is IX_Orders_Id, so a later call with the same pair finds the
        /// same index name.
        /// </summary>
        public static string GetSQLCreatePrimaryKey(string tableName, string indexColumnName, bool isPrimaryKey, bool isClustered)
        {
            // Either branch uses this choice, so a clustered request yields a clustered primary
            // key or a clustered index.
            string clusteredString = isClustered == true ? "CLUSTERED" : "NONCLUSTERED";
            string sql="";
            // When isPrimaryKey is false, the else branch drops any index of that name, if present,
            // and creates the index instead of adding a constraint.
            if (isPrimaryKey)
                sql = string.Concat(
                    "ALTER TABLE ",
                    tableName,
                    " ADD CONSTRAINT PK_",
                    tableName,
                    "_",
                    indexColumnName,
                    " PRIMARY KEY ",
                    clusteredString,
                    "(",
                    indexColumnName,
                    ")"
                    );
            else
                sql = string.Concat(
                        "IF EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'IX_",
                        EscapeSqlLiteral(tableName),
                        "_",
                        EscapeSqlLiteral(indexColumnName),
                        "' AND object_id = OBJECT_ID('",
                        EscapeSqlLiteral(tableName),
                        "')) DROP INDEX IX_",
                        tableName,
                        "_",
                        indexColumnName,
                        " ON ",
                        tableName,
                        " ",
                        "CREATE ",
                        clusteredString,
                        " INDEX IX_",
                        tableName,
                        "_",
                        indexColumnName,
                        " ON ",
                        tableName,
                        "(",
                        indexColumnName,
                        ")");
                return sql;
        }

        /// <summary>
        /// The key's name is read at run time from sys.indexes, because it need not match the PK_
        /// pattern above. It is then dropped through dynamic EXEC, since ALTER TABLE cannot take a
        /// variable as the constraint name.
        /// </summary>
        public static string GetSQLDropPrimaryKeyOfTable(string tableName)
        {
            return string.Concat(
                "DECLARE @pk NVARCHAR(100) "
                ,"SELECT @pk = name FROM sys.indexes "
                ,"WHERE is_primary_key=1 and object_name(object_id)='"+EscapeSqlLiteral(tableName)
                ,"' EXEC('ALTER TABLE "+EscapeSqlLiteral(tableName)+" DROP CONSTRAINT ' + @pk)"
                );
        }
        public static string GetSQLDropAllIndexesOfTable(string tableName)
        {
            return string.Concat(
                "DECLARE @TableName NVARCHAR(100) "            
                ,"DECLARE CURSOR_INDEX CURSOR FAST_FORWARD FOR SELECT INDEX_NAME = i.name "           
                ,"FROM sys.indexes i                                                       "     
                ,"INNER JOIN sys.tables t ON t.object_id = i.object_id                  "        
                ,"WHERE t.name = '" + EscapeSqlLiteral(tableName)+"'                                              "     
                ,"AND i.type > 0 /*ignore HEAP entries in sys.indexes*/                 "        
                ,"AND i.is_primary_key = 0 /*ignore Primary Key indexes*/               "        
                ,"AND i.is_unique_constraint = 0 /*ignore UNIQUE constraints*/          "        
                ,"ORDER BY i.name                                                       "        
                ,"OPEN CURSOR_INDEX                                                      "       
                ,"FETCH NEXT FROM CURSOR_INDEX INTO  @TableName                         "        
                ,"WHILE @@FETCH_STATUS = 0                                               "       
                ,"BEGIN                                                                 "        
                ,"    EXEC('DROP INDEX ' + @TableName + ' ON " + EscapeSqlLiteral(tableName)+ "')         "        
                ,"    FETCH NEXT FROM CURSOR_INDEX INTO @TableName                      "        
                ,"END                                                                    "        
                ,"CLOSE CURSOR_INDEX                                                     "        
                ,"DEALLOCATE CURSOR_INDEX                                                "       
                );
        }

        /// <summary>
        /// Single quotes are doubled so the value can sit inside a T-SQL string literal, turning
        /// O'Brien into O''Brien. A null value returns null, which string.Concat treats as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
