/*
 * Builds T-SQL text for creating and dropping keys and indexes; nothing here runs SQL.
 * GetSQLCreatePrimaryKey returns a statement guarded by an existence check. The two drop methods
 * return batches that read index names from the catalog views and drop them through dynamic SQL.
 * Table and column names are quote-escaped only where they sit inside string literals and are
 * inserted as given elsewhere, so callers must pass names that are already valid T-SQL.
 */
namespace MigrationManager
{
    public static class MsSqlHelpers
    {            
            /// <summary>
            /// Example: ("Orders", "Id", true, true) yields IF NOT EXISTS (... parent_obj =
            /// OBJECT_ID('Orders')) BEGIN ALTER TABLE Orders ADD CONSTRAINT PK_Id PRIMARY KEY
            /// CLUSTERED (Id) ON [PRIMARY] END.
            /// </summary>
            public static string GetSQLCreatePrimaryKey(string tableName,
                                                        string indexColumnName,
                                                        bool isPrimaryKey,
                                                        bool isClustered)
            {
                string clusteredOrNonClusteredString = isClustered ? "CLUSTERED" : "NONCLUSTERED";
                string sql = string.Empty;

                if (isPrimaryKey)
                {
                    // The existence check looks for a primary key on this table; a name such as
                    // PK_Id is made for several tables.
                    sql = string.Concat("IF NOT EXISTS (SELECT * FROM sysobjects WHERE type = 'PK' AND parent_obj = OBJECT_ID('",
                                        EscapeLiteral(tableName), "')) BEGIN ALTER TABLE ",
                                        tableName, " ADD CONSTRAINT PK_", indexColumnName,
                                        " PRIMARY KEY " + clusteredOrNonClusteredString + " (", indexColumnName,
                                        ") ON [PRIMARY] END");
                }
                else
                {
                    // Index branch: ("Orders", "CustomerId", false, false) creates the
                    // NONCLUSTERED index IDK_Orders_CustomerId. The guard looks that name up in
                    // sysindexes without restricting it to the table.
                    sql = string.Concat("IF NOT EXISTS (SELECT * FROM sysindexes WHERE name = 'IDK_", EscapeLiteral(tableName),
                                        "_", EscapeLiteral(indexColumnName), "') BEGIN CREATE ",
                                        clusteredOrNonClusteredString, " INDEX IDK_", tableName,
                                        "_", indexColumnName,
                                        " ON ", tableName, "(", indexColumnName,
                                        ") WITH (DROP_EXISTING = OFF) ON [PRIMARY] END");
                }

                return sql;
            }


            /// <summary>
            /// Finds the name of the prmary key on the ID branch table and builds a statement for dropping that
            /// key.
            /// </summary>
            /// <param name="tableName"></param>        
            /// <returns></returns>
            /// 
            public static string GetSQLDropPrimaryKeyOfTable(string tableName)
            {
                // Matches the table by name alone and ignores its schema. The join yields one row
                // per key column, all carrying the same names, so the variable assignment ends
                // with one value. If the table has no primary key, the variables stay NULL, and so
                // does the concatenated command.
                return
                @"
                    DECLARE @TableName AS VARCHAR(255), @PrimaryKeyName AS VARCHAR(255), @DropConstraintSQL AS VARCHAR(8000)

                    SELECT 	@TableName = '[' + object_schema_name(i.object_id) + '].[' + object_name(i.object_id) + ']',
    			                    @PrimaryKeyName = '['+i.name+']'

                    FROM sys.indexes i
                    inner join sys.columns ic on ic.object_id = i.object_id 
                    inner join sys.index_columns ico on ico.index_id = i.index_id 
                                                    and ic.column_id = ico.column_id
                    where i.is_primary_key = '1' and object_name(i.object_id) ='" + EscapeLiteral(tableName) + @"'

                    Set @DropConstraintSQL = 'ALTER TABLE ' + @TableName + ' DROP CONSTRAINT ' + @PrimaryKeyName
                    execute (@DropConstraintSQL)            
                ";
            }

            /// <summary>
            /// Finds all index names (different from primary key name, which is being done before) of the indexes on the ID branch
            /// table. 
            /// </summary>
            /// <param name="tableName"></param>        
            /// <returns></returns>
            /// 
            public static string GetSQLDropAllIndexesOfTable(string tableName)
            {                
                // DISTINCT collapses the join's one-row-per-column output to one row per index.
                // The inner join with index_columns also leaves out a heap's entry, which has no
                // key columns. Each remaining index is dropped by its own dynamic DROP INDEX.
                return
                @"
                    DECLARE @TableName AS VARCHAR(255), @IndexName AS VARCHAR(255), @IndexDropSQL AS VARCHAR(8000)
            
                    DECLARE cur CURSOR FOR
                    SELECT DISTINCT	'[' + object_schema_name(i.object_id) + '].[' + object_name(i.object_id) + ']',
			                '['+i.name+']'
 
                    FROM sys.indexes i
                    inner join sys.columns ic on ic.object_id = i.object_id 
                    inner join sys.index_columns ico on ico.index_id = i.index_id 
                                                    and ic.column_id = ico.column_id
                                                    and ico.object_id = i.object_id
                    where i.is_primary_key = '0' and object_name(i.object_id) ='" + EscapeLiteral(tableName) + @"'

                    OPEN cur
                    FETCH NEXT FROM cur INTO @TableName, @IndexName
                    WHILE @@FETCH_STATUS = 0
                    BEGIN
	                    SET @IndexDropSQL = 'DROP INDEX ' + @IndexName + ' ON ' + @TableName 
                        execute (@IndexDropSQL)
	                    FETCH NEXT FROM cur INTO @TableName, @IndexName
                    END
                    DEALLOCATE cur
                ";
            }

            /// <summary>
            /// Doubles single quotes, so a name such as a'b stays inside the literal as a''b.
            /// </summary>
            private static string EscapeLiteral(string value)
            {
                return value == null ? null : value.Replace("'", "''");
            }
    }
}
