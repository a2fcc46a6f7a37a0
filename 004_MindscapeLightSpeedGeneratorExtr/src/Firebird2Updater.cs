/*
 * Produces Firebird DDL for the generator's database updater. The SQL properties are format
 * templates for creating tables and for adding, altering and dropping columns. The two Core
 * methods supply each field's column type and its default and nullability clause. The types chosen
 * here are ones the Firebird2 extractor maps back to the same model types, so Boolean becomes
 * NUMERIC(1) and an unbounded String becomes BLOB SUB_TYPE TEXT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class Firebird2Updater : DdlUpdater
	{
		protected override string AddTableSql
		{
			// The key column is declared inline as NOT NULL PRIMARY KEY within the CREATE TABLE
			// statement itself.
			get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; }
		}

		protected override string ColumnSql
		{
			get { return "{0} {1} {2}"; }
		}

		protected override string AddColumnSql
		{
			get { return "ALTER TABLE {0} ADD {1} {2} {3}"; }
		}

		protected override string AddReferenceColumnSql
		{
			// Two statements share one template, separated by the semicolon where BatchSafe splits
			// text into pieces. The added column {1} is also the foreign key column.
			get { return "ALTER TABLE {0} ADD {1} {2} {3};\r\nALTER TABLE {0} ADD FOREIGN KEY ({1}) REFERENCES {4};"; }
		}

		protected override string DeleteColumnSql
		{
			get { return "ALTER TABLE {0} DROP {1}"; }
		}

		protected override string AlterColumnSql
		{
			get { return "ALTER TABLE {0} ALTER COLUMN {1} TYPE {2}"; }
		}

		protected override IEnumerable<string> BatchSafe(string sql)
		{
			// Empty pieces are dropped, so a trailing semicolon yields no blank command.
			return sql.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		}

		protected override IDbConnection CreateConnection()
		{
			return new FbConnection();
		}

		protected override string TranslateDataTypeCore(Field field)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Blob:
					return "BLOB";
				case StandardModelDataType.Boolean:
					return "NUMERIC(1)";
				case StandardModelDataType.DateTime:
					return "TIMESTAMP"; // (and ignore the time precision attribute)
				case StandardModelDataType.Decimal:
					// Every decimal field gets the same precision of 24 and scale of 18.
					return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);
				case StandardModelDataType.Double:
					return "DOUBLE PRECISION";
				case StandardModelDataType.Guid:
					return "VARCHAR(36)"; // {3F2504E0-4F89-11D3-9A0C-0305E82C3301}
				case StandardModelDataType.Int16:
					return "SMALLINT";
				case StandardModelDataType.Int32:
					return "INTEGER";
				case StandardModelDataType.Int64:
					return "BIGINT";
				case StandardModelDataType.Single:
					return "FLOAT";
				case StandardModelDataType.String:
					var maxLength = DatabaseUpdater.GetMaximumLength(field);
					// Any length other than -1 gives VARCHAR of that size, so 100 gives
					// VARCHAR(100). A length of -1 gives a text blob with no declared size.
					if (maxLength != -1)
					{
						return StringUtils.FormatInvariant("VARCHAR({0})", maxLength);
					}

					return "BLOB SUB_TYPE TEXT";

				default:
					// Model types without a case above stop generation with a GenerationException
					// instead of producing a column.
					string text = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into Firebird data type", field.DataType);
					throw new GenerationException(text);
			}
		}

		protected override string GetConstraintsCore(Field field)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Guid:
				case StandardModelDataType.DateTime:
				case StandardModelDataType.Blob:
					// Blobs, DateTimes, and Guids can be NULL
					return field.AllowNulls ? "DEFAULT NULL" : "NOT NULL";

				case StandardModelDataType.String:
					// Strings default to an empty string
					return field.AllowNulls ? "DEFAULT NULL" : "DEFAULT '' NOT NULL";

				default:
					// Nullable fields of every type get DEFAULT NULL, while non-null numeric and
					// Boolean fields default to 0.
					return field.AllowNulls ? "DEFAULT NULL" : "DEFAULT 0 NOT NULL";
			}
		}
	}
}
