/*
 * Supplies the PostgreSQL 8 dialect for the DDL updater: SQL templates for tables, columns,
 * renames and the version number, the mapping from model field types to PostgreSQL types, the null
 * and default clauses, and an Npgsql connection. Column alteration is split into a type change and
 * a separate nullability change whose clause has the SET/DROP NOT NULL form that
 * GetNullabilitySpecifier returns.
 */
using System;
using System.Data;
using Mindscape.LightSpeed.Generator.Model;
using Npgsql;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class PostgreSql8Updater : DdlUpdater
	{
		#region Command Data

		protected override string AddTableSql { get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; } }
		protected override string ColumnSql { get { return "{0} {1} {2}"; } }
		protected override string DeleteTableSql { get { return "DROP TABLE {0}"; } }
		/// <summary>
		/// Slot 0 is unused. Slot 2 is the table, slot 3 the current column name and slot 1 the new
		/// one.
		/// </summary>
		protected override string RenameColumnSql { get { return "ALTER TABLE {2} RENAME COLUMN {3} TO {1}"; } }
		/// <summary>
		/// The version column is double-quoted here and in the two templates below.
		/// </summary>
		protected override string GetVersionNumberSql { get { return "SELECT \"version\" FROM {0}"; } }
		protected override string RenameTableSql { get { return "ALTER TABLE {0} RENAME TO {1}"; } }
		protected override string UpdateVersionNumberSql { get { return "UPDATE {0} SET \"version\"={1}"; } }
		/// <summary>
		/// Names the target column explicitly, unlike the INSERT templates of the other dialects.
		/// </summary>
		protected override string InsertVersionNumberSql { get { return "INSERT INTO {0} (\"version\") VALUES ({1})"; } }
		protected override string AddColumnSql { get { return "ALTER TABLE {0} ADD COLUMN {1} {2} {3}"; } }
		protected override string AddReferenceColumnSql { get { return "ALTER TABLE {0} ADD COLUMN {1} {2} {3} REFERENCES {4}"; } }
		protected override string DeleteColumnSql { get { return "ALTER TABLE {0} DROP COLUMN {1}"; } }
		/// <summary>
		/// PostgreSQL changes type and nullability in separate ALTER COLUMN clauses, so two
		/// statements run. Slot 3 is unused, and slot 4 takes a SET NOT NULL or DROP NOT NULL
		/// clause.
		/// </summary>
		protected override string AlterColumnSql { get { return "ALTER TABLE {0} ALTER COLUMN {1} TYPE {2}; ALTER TABLE {0} ALTER COLUMN {1} {4};"; } }

		#endregion

		protected override string TranslateDataTypeCore(Field field)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Blob:
					return "BYTEA";

				case StandardModelDataType.Boolean:
					return "BOOL";

				case StandardModelDataType.Byte:
					// PostgreSQL has no one-byte integer type, so Byte widens to SMALLINT.
					return "SMALLINT";

				case StandardModelDataType.DateTime:
					return "TIMESTAMP";

				case StandardModelDataType.Decimal:
					return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);

				case StandardModelDataType.Double:
					return "DOUBLE PRECISION";

				case StandardModelDataType.Guid:
					return "CHAR(36)";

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
                        var maxLength = DatabaseUpdater.GetMaximumLength(field);
                        // A length of -1 marks an unbounded string. For example, 80 gives
                        // VARCHAR(80) and -1 gives TEXT.
                        if (maxLength != -1)
                            return StringUtils.FormatInvariant("VARCHAR({0})", maxLength);
                        else
                            return "TEXT"; 
                    }

				case StandardModelDataType.TimeSpan:
					// A TimeSpan is kept in a 64-bit integer column, the same as Int64.
					return "BIGINT"; 

				default:
					// SByte, Char and the unsigned types have no case and end here.
					var message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into PostgreSQL data type", field.DataType);
					throw new GenerationException(message);
			}
		}

		protected override string GetConstraintsCore(Field field, bool forAlter)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Guid:
				case StandardModelDataType.DateTime:
				case StandardModelDataType.Blob:
					if (!field.AllowNulls)
						return "NOT NULL";
					else
						return "NULL";

				case StandardModelDataType.String:
					if (!field.AllowNulls)
						return "NOT NULL DEFAULT ''";
					else
						return "NULL";

				case StandardModelDataType.Boolean:
					// PostgreSQL does not accept 0 as a boolean default, so Boolean gets FALSE
					// instead of the DEFAULT 0 used below.
					if (!field.AllowNulls)
						return "NOT NULL DEFAULT FALSE";
					else
						return "NULL";

				default:
					if (!field.AllowNulls)
						return "NOT NULL DEFAULT 0";
					else
						return "NULL";
			}
		}

		protected override string GetNullabilitySpecifier(Field field)
		{
			// Returns the clause used with ALTER COLUMN. For example, a nullable field gives DROP
			// NOT NULL.
			return field.AllowNulls ? "DROP NOT NULL" : "SET NOT NULL";
		}

		protected override IDbConnection CreateConnection()
		{
			return new NpgsqlConnection();
		}
	}
}
