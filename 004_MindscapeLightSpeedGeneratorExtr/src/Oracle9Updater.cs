/*
 * Supplies the Oracle 9 dialect for the DDL updater: SQL templates for table, column and
 * version-number changes, the mapping from model field types to Oracle column types, and the
 * NULL/NOT NULL clause for each column, with an OracleClient connection. Unlike the other dialects
 * shown, it adds no default values to NOT NULL columns.
 */
using System;
using System.Data;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class Oracle9Updater : DdlUpdater
	{
		#region Command Data

		protected override string AddTableSql { get { return "CREATE TABLE {0} ({1} {2} NOT NULL PRIMARY KEY {3})"; } }
		protected override string ColumnSql { get { return "{0} {1} {2}"; } }
		/// <summary>
		/// Oracle wraps the added column definition in parentheses, as do the DROP and MODIFY
		/// templates below.
		/// </summary>
		protected override string AddColumnSql { get { return "ALTER TABLE {0} ADD ({1} {2} {3})"; } }
		protected override string DeleteTableSql { get { return "DROP TABLE {0}"; } }
		/// <summary>
		/// Reading this throws, so column renames cannot be generated for Oracle.
		/// </summary>
		protected override string RenameColumnSql { get { throw new NotImplementedException(); } }
		protected override string RenameTableSql { get { return "alter table {0} rename to {1}"; } }
		protected override string GetVersionNumberSql { get { return "SELECT version FROM {0}"; } }
		protected override string UpdateVersionNumberSql { get { return "UPDATE {0} SET version = {1}"; } }
		protected override string InsertVersionNumberSql { get { return "INSERT INTO {0} VALUES ({1})"; } }
		/// <summary>
		/// REFERENCES names only the table, so the key points at that table's primary key.
		/// </summary>
		protected override string AddReferenceColumnSql { get { return "ALTER TABLE {0} ADD ({1} {2} {3} REFERENCES {4})"; } }
		protected override string DeleteColumnSql { get { return "ALTER TABLE {0} DROP ({1})"; } }
		protected override string AlterColumnSql { get { return "ALTER TABLE {0} MODIFY ({1} {2} {3})"; } }

		#endregion

		protected override string TranslateDataTypeCore(Field field)
		{
			switch (field.DataType.DataType)
			{
				case StandardModelDataType.Blob:
					return "BLOB";

				case StandardModelDataType.Boolean:
					// Oracle has no boolean column type, so NUMBER(1) holds 0 or 1.
					return "NUMBER(1)";

				case StandardModelDataType.DateTime:
					// An Oracle DATE also stores the time of day, down to seconds.
					return "DATE";

				case StandardModelDataType.Decimal:
					return StringUtils.FormatInvariant("DECIMAL({0}, {1})", 24, 18);  

				case StandardModelDataType.Double:
					return "FLOAT";

				case StandardModelDataType.Guid:
					return "CHAR(36)";

				case StandardModelDataType.Int16:
					return "SMALLINT";

				case StandardModelDataType.Int32:
					return "INT";

				case StandardModelDataType.Int64:
					// 19 digits cover the largest Int64, 9223372036854775807.
					return "NUMBER(19)";

				case StandardModelDataType.Single:
					return "FLOAT(63)";

				case StandardModelDataType.String:
					// A length of -1 means unbounded. A bounded length such as 50 becomes
					// VARCHAR2(50); otherwise the type is CLOB.
					int maxLength = DatabaseUpdater.GetMaximumLength(field);
                    if (maxLength != -1)
                        return StringUtils.FormatInvariant("VARCHAR2({0})", maxLength );
                    else
                        return "CLOB";

				default:
					// Types with no case here, such as Byte, Char, TimeSpan and the unsigned
					// types, end in this exception.
					string message = StringUtils.FormatCurrentCulture("Can't translate data type '{0}' into Oracle data type", field.DataType);
					throw new GenerationException(message);
			}
		}

		/// <summary>
		/// Every branch gives the same result, NOT NULL or NULL with no default, and forAlter is
		/// ignored.
		/// </summary>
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
						return "NOT NULL";
					else
						return "NULL";

				default:
					if (!field.AllowNulls)
						return "NOT NULL";
					else
						return "NULL";
			}
		}

		protected override IDbConnection CreateConnection()
		{
			return new System.Data.OracleClient.OracleConnection();
		}
	}
}
