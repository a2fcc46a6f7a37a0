/*
 * Supplies the MySQL 5 dialect for the DDL updater: SQL templates for creating, altering, renaming
 * and dropping tables and columns and for reading and writing a schema version, plus the mapping
 * from model field types to MySQL column types and null/default clauses. Names are quoted with
 * backticks. Table creation can add an ENGINE option taken from a MySqlDatabaseDefinitionPolicy.
 * Column drops query information_schema through the shared Connection to decide whether the
 * foreign key restriction applies.
 */
using System;
using System.ComponentModel;
using System.Data;
using MySql.Data.MySqlClient;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Extraction.Policies;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class MySql5Updater : DdlUpdater
	{
		#region Command Data

		/// <summary>
		/// Reports that this dialect's schema changes are not run inside a transaction; MySQL
		/// commits implicitly around DDL statements.
		/// </summary>
		protected override bool AllowsTransactions { get { return false; } }
		/// <summary>
		/// The last slot sits after the closing parenthesis of the column list, where MySQL accepts
		/// table options.
		/// </summary>
		protected override string AddTableSql { get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3}) {4}"; } }
		protected override string ColumnSql { get { return "`{0}` {1} {2}"; } }
		protected override string AddColumnSql { get { return "ALTER TABLE {0} ADD `{1}` {2} {3}"; } }
		protected override string DeleteTableSql { get { return "DROP TABLE IF EXISTS {0}"; } }
		/// <summary>
		/// Reading this throws, so a column rename cannot be generated for MySQL.
		/// </summary>
		protected override string RenameColumnSql { get { throw new NotImplementedException(); } }
		protected override string RenameTableSql { get { return "ALTER TABLE {0} RENAME {1}"; } }
		protected override string GetVersionNumberSql { get { return "SELECT version FROM {0}"; } }
		/// <summary>
		/// There is no WHERE clause, so every row of the version table receives the new number.
		/// </summary>
		protected override string UpdateVersionNumberSql { get { return "UPDATE {0} SET `version` = {1}"; } }
		protected override string InsertVersionNumberSql { get { return "INSERT INTO {0} VALUES ({1})"; } }

		protected override string AddReferenceColumnSql
		{
			// Adds the column and its foreign key in one ALTER. The constraint name joins slots 6
			// and 7 with the column name, so eight format arguments are needed.
			get { return "ALTER TABLE {0} ADD `{1}` {2} {3},\r\nADD CONSTRAINT FK_{6}_{7}_{1} FOREIGN KEY (`{1}`) REFERENCES {4}({5});"; }
		}
		/// <summary>
		/// Tells callers that columns carrying a foreign key cannot be dropped in this dialect.
		/// </summary>
		public override bool CanDeleteReferenceColumns { get { return false; } }
		protected override string DeleteColumnSql { get { return "ALTER TABLE {0} DROP COLUMN `{1}`"; } }
		protected override string AlterColumnSql { get { return "ALTER TABLE {0} MODIFY `{1}` {2} {3}"; } }

		#endregion

		/// <summary>
		/// The foreign key check only concerns a column that takes part in a foreign key, which this
		/// template cannot drop; any other column is dropped whatever the caller asked.
		/// </summary>
		public override void DeleteColumn(TableName tableName, string columnName, bool onlyIfForeignKeysCanBeDropped)
		{
			// The flag stays true only when the caller asked for it and either LogOnly is set,
			// which also skips the query, or the column really has a foreign key. For example,
			// asked=true, LogOnly=false and no key found passes false, so the column is dropped.
			base.DeleteColumn(tableName, columnName, onlyIfForeignKeysCanBeDropped && (LogOnly || HasForeignKey(tableName, columnName)));
		}

		private bool HasForeignKey(TableName tableName, string columnName)
		{
			// Counts key-usage rows for the column that reference another table. An empty owner
			// becomes NULL through NULLIF, so COALESCE falls back to the current DATABASE(). The
			// cast requires Connection to be a MySqlConnection.
			using (var command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = COALESCE(NULLIF(@owner, ''), DATABASE()) AND TABLE_NAME = @table AND COLUMN_NAME = @column AND REFERENCED_TABLE_NAME IS NOT NULL", (MySqlConnection)Connection))
			{
				// A null owner is sent as an empty string so the NULLIF above treats null and
				// empty the same.
				command.Parameters.AddWithValue("@owner", tableName.Owner ?? string.Empty);
				command.Parameters.AddWithValue("@table", tableName.Name);
				command.Parameters.AddWithValue("@column", columnName);
				// Any count above zero means the column takes part in a foreign key.
				return Convert.ToInt64(command.ExecuteScalar()) > 0;
			}
		}

		protected override string EscapedObjectName(string baseObjectName)
		{
			// Wraps the name in backticks, matching the backtick-quoted column slots in the
			// templates above.
			return "`" + baseObjectName + "`";
		}

		private static string GetSqlEngineName(MySqlEngine engine)
		{
			switch (engine)
			{
				case MySqlEngine.Default:
					// Null means no ENGINE clause, so the server's default storage engine is used.
					return null;

				case MySqlEngine.InnoDB:
					return "InnoDB";

				case MySqlEngine.MyISAM:
					return "MyISAM";

				default:
					// Any value outside the three known members throws rather than emitting an
					// unknown engine name.
					throw new InvalidEnumArgumentException("engine", (int)engine, typeof(MySqlEngine));
			}
		}

		protected override string TableCreationModifiers
		{
			get
			{
				// With no policy registered, or with the Default engine, the result is an empty
				// string; InnoDB yields "ENGINE = InnoDB".
				var policy = GetPolicy(typeof(MySqlDatabaseDefinitionPolicy)) as MySqlDatabaseDefinitionPolicy;
				if (policy != null)
				{
					string engineName = GetSqlEngineName(policy.Engine);

					if (!String.IsNullOrEmpty(engineName))
						return "ENGINE = " + engineName;
				}

				return String.Empty;
			}
		}

		protected override IDbConnection CreateConnection()
		{
			return new MySqlConnection();
		}

		protected override string TranslateDataTypeCore(Field field)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Blob:
					return "BLOB";

				case StandardModelDataType.Boolean:
					return "BIT";

				case StandardModelDataType.Byte:
					return "TINYINT UNSIGNED";

				case StandardModelDataType.Char:
					return "CHAR";

				case StandardModelDataType.DateTime:
					return "DATETIME";

				case StandardModelDataType.Decimal:
					// Fixed precision 24 with 18 fractional digits, formatted invariantly as
					// "DECIMAL(24, 18)".
					return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);

				case StandardModelDataType.Double:
					return "DOUBLE";

				case StandardModelDataType.Guid:
					// 36 characters hold a Guid in its hyphenated text form.
					return "CHAR(36)";

				case StandardModelDataType.Int16:
					return "SMALLINT";

				case StandardModelDataType.Int32:
					return "INT";

				case StandardModelDataType.Int64:
					return "BIGINT";

				case StandardModelDataType.SByte:
					return "TINYINT";

				case StandardModelDataType.Single:
					return "REAL";

				case StandardModelDataType.String:
                    {
                        // A length of -1 marks an unbounded string. For example, 100 gives
                        // VARCHAR(100) and -1 gives TEXT.
                        var maxLength = DatabaseUpdater.GetMaximumLength(field);
                        if (maxLength != -1)
                            return StringUtils.FormatInvariant("VARCHAR({0})", maxLength);
                        else
                            return "TEXT";
                    }

				case StandardModelDataType.UInt16:
					return "SMALLINT UNSIGNED";

				case StandardModelDataType.UInt32:
					return "INT UNSIGNED";

				case StandardModelDataType.UInt64:
					return "BIGINT UNSIGNED";

				case StandardModelDataType.TimeSpan:
					// A TimeSpan is stored in a 64-bit integer column, the same as Int64.
					return "BIGINT";

				default:
					// Geometry, LineString, Point and Polygon get a column type here; other custom
					// types still fall through to the exception.
					if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlGeometry.Name)
						return "GEOMETRY";
					else if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlLineString.Name)
						return "LINESTRING";
					else if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlPoint.Name)
						return "POINT";
					else if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlPolygon.Name)
						return "POLYGON";
					// Every unmapped standard or custom type ends here; the message text uses the
					// current culture.
					string message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into MySQL data type", field.DataType);
					throw new GenerationException(message);
			}
		}

		protected override string IdentityColumnTypeSuffix
		{
			// Appended to identity key columns so that MySQL generates their values.
			get { return "AUTO_INCREMENT"; }
		}

		/// <summary>
		/// The forAlter flag is not used by this dialect; only nullability and the data type choose
		/// the clause.
		/// </summary>
		protected override string GetConstraintsCore(Field field, bool forAlter)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Guid:
				case StandardModelDataType.DateTime:
				case StandardModelDataType.Blob:
					// These types get no default, even when they are NOT NULL.
					if (!field.AllowNulls)
						return "NOT NULL";
					else
						return "NULL";

				case StandardModelDataType.String:
					// Follows the same length rule as TranslateDataTypeCore. A bounded string is
					// VARCHAR and gets an empty-string default, while an unbounded one is TEXT,
					// which MySQL 5 does not let take a literal default.
					int maxLength = DatabaseUpdater.GetMaximumLength(field);

                    if (!field.AllowNulls)
					{
						if (maxLength != -1)
							return "NOT NULL DEFAULT ''";
						else
							return "NOT NULL";
					}
					else
						return "NULL";

				default:
					// Spatial custom types are matched by name, as in TranslateDataTypeCore, and
					// get no default. Every other type, including Boolean and the numeric types,
					// gets DEFAULT 0 when NOT NULL.
					if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlGeometry.Name)
						if (!field.AllowNulls)
							return "NOT NULL";
						else
							return "NULL";
					else if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlLineString.Name)
						if (!field.AllowNulls)
							return "NOT NULL";
						else
							return "NULL";
					else if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlPoint.Name)
						if (!field.AllowNulls)
							return "NOT NULL";
						else
							return "NULL";
					else if (field.DataType.IsCustomClrType && field.DataType.Name == MySql5.MySqlPolygon.Name)
						if (!field.AllowNulls)
							return "NOT NULL";
						else
							return "NULL";
					else
						if (!field.AllowNulls)
							return "NOT NULL DEFAULT 0";
						else
							return "NULL";
			}
		}
	}
}
