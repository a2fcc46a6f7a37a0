/*
 * Reads a Firebird database's schema through the ADO.NET GetSchema collections and turns it into
 * table names, column descriptions and foreign keys for the generator. A connection is opened once
 * and then passed to each reader. The readers are lazy iterators, so their schema queries run only
 * as results are enumerated, and the connection must still be open at that point. GetColumns first
 * looks up the table's primary key so that each column row can be flagged. Each column's type
 * name, precision and scale later drive the mapping from Firebird type names to model data types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Integration.Dsl.Mapping;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	/// <summary>
	/// Represents a Firebird database provider
	/// </summary>
	public class Firebird2 : SingleDatabaseProvider<FirebirdSql.Data.FirebirdClient.FbConnection>
	{
		/// <inheritdoc/>
		protected override string DatabaseName
		{
			get { return Database; }
		}

		/// <inheritdoc/>
		protected override FirebirdSql.Data.FirebirdClient.FbConnection OpenConnectionCore()
		{
			var cn = new FirebirdSql.Data.FirebirdClient.FbConnection(ConnectionString);
			// Only argument and invalid-operation failures from Open are rewrapped as a
			// GenerationException carrying the connection-failure message; any other exception
			// type passes through unchanged.
			try
			{
				cn.Open();
			}
			catch (ArgumentException e)
			{
				throw new GenerationException(Resources.ConnectionFailure, e);
			}
			catch (InvalidOperationException e)
			{
				throw new GenerationException(Resources.ConnectionFailure, e);
			}

			return cn;
		}

		/// <inheritdoc/>
		protected override IEnumerable<TableName> GetTableNames(FirebirdSql.Data.FirebirdClient.FbConnection connection)
		{
			// Nothing is queried until the caller starts enumerating, and the connection has to
			// stay open until enumeration finishes.
			var tables = connection.GetSchema("Tables");
			foreach (DataRow table in tables.Rows)
			{
				// IS_SYSTEM_TABLE comes back as a short, and only rows where it is 0 are yielded,
				// which leaves Firebird's own system tables out.
				if ((short)table["IS_SYSTEM_TABLE"] == 0)
				{
					yield return TableName.FromSchemaTable(table["TABLE_NAME"], table["TABLE_SCHEMA"]);
				}
			}
		}

		/// <inheritdoc/>
		protected override IEnumerable<ColumnInfo> GetColumns(FirebirdSql.Data.FirebirdClient.FbConnection connection, TableName tableName)
		{
			// Find out which column is the primary key

			string primaryKeyColumnName = GetPrimaryKeyColumn(connection, tableName);

			// The leading null leaves the first restriction unset, so rows are filtered by owner
			// and table name only.
			var columns = connection.GetSchema("Columns", new string[] { null, tableName.Owner, tableName.Name });
			foreach (DataRow column in columns.Rows)
			{
				var columnInfo = new ColumnInfo();
				columnInfo.ColumnName = (string)column["COLUMN_NAME"];
				columnInfo.IsNullable = (bool)column["IS_NULLABLE"];
				// When no single key column was found the name is null, and Equals(null) is false,
				// so no column is flagged. A key named ID still matches a column named id because
				// the comparison ignores case.
				columnInfo.IsPrimaryKeyColumn = columnInfo.ColumnName.Equals(primaryKeyColumnName, StringComparison.OrdinalIgnoreCase);

				columnInfo.TypeName = (string)column["COLUMN_DATA_TYPE"];
				object length = column["CHARACTER_OCTET_LENGTH"];
				object precision = column["NUMERIC_PRECISION"];
				object scale = column["NUMERIC_SCALE"];

				// Non-numeric columns give DBNull precision and scale, which become null here.
				// Length is the column's octet count as reported by the schema.
				columnInfo.Length = SafeGetInteger(length);
				columnInfo.Precision = SafeGetInteger(precision);
				columnInfo.Scale = SafeGetInteger(scale);

				yield return columnInfo;
			}
		}

		private string GetPrimaryKeyColumn(FirebirdSql.Data.FirebirdClient.FbConnection connection, TableName tableName)
		{
			string primaryKeyColumnName = null;

			// Grab all columns from the primary key index
			var primarykeys = connection.GetSchema("PrimaryKeys", new string[] { null, tableName.Owner, tableName.Name });
			// Exactly one key row gives that column name. Zero rows, or a composite key of two or
			// more columns, logs a warning and returns null, leaving the table with no flagged key
			// column.
			if (primarykeys.Rows.Count == 1)
			{
				primaryKeyColumnName = (string)primarykeys.Rows[0]["COLUMN_NAME"];
			}
			else if (primarykeys.Rows.Count == 0)
			{
				Log.LogWarning(StringUtils.FormatCurrentCulture("{0}: No primary key column defined", tableName.Name));
			}
			else
			{
				Log.LogWarning(StringUtils.FormatCurrentCulture("{0}: Composite keys not supported", tableName.Name));
			}
			return primaryKeyColumnName;
		}

		private static int? SafeGetInteger(object dbValue)
		{
			// DBNull becomes null, and any other value is unboxed as an int.
			return dbValue == DBNull.Value ? null : (int?)dbValue;
		}

		/// <inheritdoc/>
		protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(FirebirdSql.Data.FirebirdClient.FbConnection connection)
		{
			// Each row describes one foreign key column and yields its own ForeignKeyInfo with a
			// single column name, so a key over two columns comes out as two entries.
			var foreignKeys = connection.GetSchema("ForeignKeyColumns");

			foreach (DataRow foreignKey in foreignKeys.Rows)
			{
				var fk = new ForeignKeyInfo();

				fk.PrimaryKeyTableName = TableName.FromSchemaTable(foreignKey["REFERENCED_TABLE_NAME"], foreignKey["REFERENCED_TABLE_SCHEMA"]);
				fk.ForeignKeyTableName = TableName.FromSchemaTable(foreignKey["TABLE_NAME"], foreignKey["TABLE_SCHEMA"]);
				fk.ForeignKeyColumnNames.Add((string)foreignKey["COLUMN_NAME"]);
				fk.Identifier = null;

				yield return fk;
			}
		}

		/// <summary>
		/// Gets the name of the provider
		/// </summary>
		public override string Name
		{
			get { return "Firebird2"; }
		}

		/// <see cref="Provider.ConnectionString"/>
		public override string ConnectionString
		{
			get { return ConnectionStringRawText; }
			set
			{
				ConnectionStringRawText = value;
				// The raw text is kept as given. Database is filled from the parsed settings only
				// when it is still null, so a database that was set earlier survives a later
				// change of connection string.
				var settings = ParseConnectionString(ConnectionStringRawText);
				if (settings.ContainsKey("Database"))
				{
					Database = Database ?? settings["Database"];
				}
			}
		}

		/// <see cref="Provider.DefaultDatabase"/>
		public override string DefaultDatabase
		{
			get { return string.Empty; }
		}

		/// <inheritdoc/>
		protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
		{
			// Type names are matched after upper-casing, so varchar and VARCHAR map alike, and
			// unknown names fall through to Object.
			switch (columnInfo.TypeName.ToUpperInvariant())
			{
				case "SMALLINT":
					return ModelDataType.Int16;
				case "INTEGER":
					return ModelDataType.Int32;
				case "BIGINT":
					return ModelDataType.Int64;
				case "VARCHAR":
				case "CHAR":
				case "BLOB SUB_TYPE 1":
				case "BLOB SUB_TYPE TEXT":
					return ModelDataType.String;
				case "BLOB":
					return ModelDataType.Blob;
				case "DATE":
				case "TIME":
				case "TIMESTAMP":
					return ModelDataType.DateTime;
				case "DECIMAL":
					return ModelDataType.Decimal;
				case "NUMERIC":
					// NUMERIC(1) with no scale or a scale of 0 is read as Boolean, which matches
					// the NUMERIC(1) that Firebird2Updater writes for Boolean fields. NUMERIC(2,0)
					// or NUMERIC(18,4) stays Decimal.
					if (columnInfo.Precision == 1 && (!columnInfo.Scale.HasValue || columnInfo.Scale.Value == 0))
					{
						return ModelDataType.Boolean;
					}
					return ModelDataType.Decimal;
				case "FLOAT":
					return ModelDataType.Single;
				case "DOUBLE PRECISION":
					return ModelDataType.Double;

				default:
					return ModelDataType.Object;
			}
		}
	}
}
