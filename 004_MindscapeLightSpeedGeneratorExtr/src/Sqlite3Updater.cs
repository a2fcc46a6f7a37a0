/*
 * Supplies the SQLite 3 dialect for the DDL updater: bracket-quoted names, SQL templates for
 * tables, added columns and the version number, type mapping, null/default clauses, and a
 * System.Data.SQLite connection. It reports that columns cannot be dropped or altered and that
 * owners are not supported, and the matching templates throw if they are read. Defaults for NOT
 * NULL columns depend on forAlter, because a column added by ALTER TABLE needs one.
 */
using System;
using System.Data;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class Sqlite3Updater : DdlUpdater
	{
		#region Command Data

		protected override string AddTableSql { get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; } }
		protected override string ColumnSql { get { return "[{0}] {1} {2}"; } }
		protected override string DeleteTableSql { get { return "DROP TABLE IF EXISTS {0}"; } }
		protected override string RenameColumnSql { get { throw new NotImplementedException(); } }
		protected override string GetVersionNumberSql { get { return "SELECT version FROM {0}"; } }
		protected override string RenameTableSql { get { return "ALTER TABLE {0} RENAME TO {1}"; } }
		protected override string UpdateVersionNumberSql { get { return "UPDATE {0} SET [version] = {1}"; } }
		protected override string InsertVersionNumberSql { get { return "INSERT INTO {0} VALUES ({1})"; } }
		protected override string AddColumnSql { get { return "ALTER TABLE {0} ADD COLUMN [{1}] {2} {3}"; } }
		protected override string AddReferenceColumnSql { get { return "ALTER TABLE {0} ADD COLUMN [{1}] {2} {3} REFERENCES {4}({5})"; } }
		/// <summary>
		/// Paired with DeleteColumnSql, which throws if anything reads it.
		/// </summary>
		public override bool CanDeleteColumns { get { return false; } }
		protected override string DeleteColumnSql { get { throw new InvalidOperationException(); } }
		protected override bool CanAlterColumns { get { return false; } }
		protected override string AlterColumnSql { get { throw new InvalidOperationException(); } }
		/// <summary>
		/// Reports that SQLite table names have no owner part.
		/// </summary>
		protected override bool SupportsOwners { get { return false; } }

		#endregion

		protected override string EscapedObjectName(string baseObjectName)
		{
			return "[" + baseObjectName + "]";
		}

		protected override string IdentityTypeName(string baseDataTypeName)
		{
			// SQLite makes a column its auto-incrementing rowid key only when it is declared
			// INTEGER PRIMARY KEY, so the BIGINT that Int64 maps to becomes INTEGER. For example,
			// an Int32 key maps to INT and throws here.
			if (baseDataTypeName.ToUpperInvariant() == "BIGINT")
				return "INTEGER";
			else
				throw new GenerationException("Identity columns in SQLite must be of type Int64");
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
					return "TINYINT";

				case StandardModelDataType.DateTime:
					return "DATETIME";

				case StandardModelDataType.Decimal:
					return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);

				case StandardModelDataType.Double:
					return "FLOAT";

				case StandardModelDataType.Guid:
					// COLLATE NOCASE makes comparisons ignore the case of the hex letters in a
					// Guid string.
					return "NVARCHAR(36) COLLATE NOCASE";

				case StandardModelDataType.Int16:
					return "SMALLINT";

				case StandardModelDataType.Int32:
					return "INT";

				case StandardModelDataType.Int64:
					return "BIGINT";

				case StandardModelDataType.Single:
					return "REAL";

				case StandardModelDataType.String:
                    {
                        // A length of -1 marks an unbounded string. For example, 40 gives
                        // NVARCHAR(40) and -1 gives TEXT.
                        var maxLength = DatabaseUpdater.GetMaximumLength(field);
                        if (maxLength != -1)
                            return StringUtils.FormatInvariant("NVARCHAR({0})", maxLength);
                        else
                            return "TEXT";
                    }

				case StandardModelDataType.TimeSpan:
					return "BIGINT";

				default:
					string message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into SQLite data type", field.DataType);
					throw new GenerationException(message);
			}
		}

		/// <summary>
		/// SQLite's ALTER TABLE ADD COLUMN rejects a NOT NULL column without a non-null default. So
		/// Blob, DateTime and Guid get a default only when forAlter is true, while strings and all
		/// other types always get one.
		/// </summary>
		protected override string GetConstraintsCore(Field field, bool forAlter)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Blob:
					if (!field.AllowNulls)
						return "NOT NULL" + (forAlter ? " DEFAULT ''" : "");
					else
						return "NULL";

				case StandardModelDataType.DateTime:
					if (!field.AllowNulls)
						return "NOT NULL" + (forAlter ? " DEFAULT '2000-01-01 00:00:00'" : "");
					else
						return "NULL";

				case StandardModelDataType.Guid:
					// The default is Guid.Empty in its standard text form, the same 36-character
					// layout the column stores.
					if (!field.AllowNulls)
						return "NOT NULL" + (forAlter ? " DEFAULT '" + Guid.Empty.ToString() + "'" : "");
					else
						return "NULL";

				case StandardModelDataType.String:
					if (!field.AllowNulls)
						return "NOT NULL DEFAULT ''";
					else
						return "NULL";

				default:
					if (!field.AllowNulls)
						return "NOT NULL DEFAULT 0";
					else
						return "NULL";
			}
		}

		protected override IDbConnection CreateConnection()
		{
			return new System.Data.SQLite.SQLiteConnection();
		}
	}
}
