/*
 * Reads VistaDB database schemas for code generation. Both classes open a VistaDBConnection from
 * the base class's ConnectionString, and the version 4 class also extracts views and stored
 * procedures. For each requested view, the "Views" schema collection is queried. Each row it
 * returns becomes an entity model, built from the "ViewColumns" collection through
 * GetColumnsForView and ApplyColumnToEntity. For procedures, names are matched against the
 * "Procedures" collection and parameters are read from "ProcedureParameters". The procedure is
 * then executed schema-only, and ExtractProcedure turns the result shape into a scalar or select
 * model. Both extractors are iterators, so their schema queries run only as the caller enumerates
 * results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VistaDB.Provider;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Extracts VistaDB 3 databases.
    /// </summary>
    public class VistaDB3 : VistaDBExtractorBase<VistaDBConnection>
    {
        /// <inheritdoc />
        protected override VistaDBConnection CreateConnection()
        {
            // A new connection is built from ConnectionString on each call and is not opened here.
            return new VistaDBConnection(ConnectionString);
        }
    }

    /// <summary>
    /// Extracts VistaDB 4 databases.
    /// </summary>
    public class VistaDB4 : VistaDBExtractorBase<VistaDBConnection>
    {
        /// <inheritdoc />
        protected override VistaDBConnection CreateConnection()
        {
            return new VistaDBConnection(ConnectionString);
        }

        /// <inheritdoc />
        public override bool CanExtractViews
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc />
        protected override IEnumerable<ViewModelWithSchema> ExtractViews(VistaDBConnection connection, IEnumerable<ViewName> viewNames)
        {
            foreach (ViewName viewName in viewNames)
            {
                // Use the view data to find out what columns the view has.
                DataTable viewDataTable = connection.GetSchema("Views", new[] { Database, viewName.Owner, viewName.Name });
                // A view yields output only if the Views collection returns a row for it, and each
                // returned row produces a full model from the same column lookup.
                foreach (DataRow viewDataRow in viewDataTable.Rows)
                {
                    String entityTypeName = GenerateEntityName(viewName.Name);
                    var entityModel = new EntityModel(entityTypeName);

                    foreach (var column in GetColumnsForView(connection, viewName))
                    {
                        ApplyColumnToEntity(entityModel, column);
                    }

                    ViewModelWithSchema view = new ViewModelWithSchema();
                    // The view's Name is left unsingularized, while the entity type above goes
                    // through GenerateEntityName.
                    view.Name = GenerateNonSingularizedName(viewName.Name);
                    // The stored reference is the bare name in the default schema, otherwise
                    // Owner.Name.
                    view.ViewName = GetObjectReferenceText(viewName);
                    view.Schema = entityModel;

                    yield return view;
                }
            }
        }

        private IEnumerable<ColumnInfo> GetColumnsForView(VistaDBConnection connection, ViewName viewName)
        {
            // A column named Id in any letter case, such as "ID" or "id", is marked as a primary
            // key even when PRIMARY_KEY is false.
            string identityColumnName = "Id";

            // The owner restriction is null, so only the database and view name narrow the column
            // rows.
            DataTable tableInfo = connection.GetSchema("ViewColumns", new[] { Database, null, viewName.Name });

            foreach (DataRow column in tableInfo.Rows)
            {
                ColumnInfo columnInfo = new ColumnInfo();

                columnInfo.ColumnName = (string)column["COLUMN_NAME"];
                columnInfo.IsNullable = (bool)column["IS_NULLABLE"];
                columnInfo.TypeName = (string)column["DATA_TYPE"];
                columnInfo.IsPrimaryKeyColumn = (bool)column["PRIMARY_KEY"] ||
                                                columnInfo.ColumnName.Equals(identityColumnName, StringComparison.OrdinalIgnoreCase);

                // A missing or DBNull length leaves Length at its default instead of failing the
                // int cast.
                object length = column["CHARACTER_MAXIMUM_LENGTH"];
                if (length != null && length != DBNull.Value)
                {
                    columnInfo.Length = (int)length;
                }

                yield return columnInfo;
            }
        }

        /// <inheritdoc />
        public override bool CanExtractProcedures
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc />
        protected override IEnumerable<ProcedureModel> ExtractProcedures(VistaDBConnection connection, IEnumerable<ProcedureName> procedureNames)
        {
            foreach (ProcedureName procedureName in procedureNames)
            {
                // The whole Procedures collection is fetched again for every requested name and
                // scanned row by row, with names compared ignoring case.
                DataTable procedureTable = connection.GetSchema("Procedures");

                foreach (DataRow procedureRow in procedureTable.Rows)
                {
                    if (procedureName.Name.Equals((string)procedureRow["SPECIFIC_NAME"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        List<ProcedureArgumentModel> arguments = new List<ProcedureArgumentModel>();
                        DataTable parameterTable = connection.GetSchema("ProcedureParameters");
                        // Single quotes are doubled so a name like O'Brien becomes 'O''Brien'
                        // inside the filter expression, and sorting by ORDINAL_POSITION keeps
                        // arguments in declaration order.
                        DataView parameterTableView = new DataView(parameterTable, "SPECIFIC_NAME = '" + procedureName.Name.Replace("'", "''") + "'", "ORDINAL_POSITION ASC", DataViewRowState.CurrentRows);

                        foreach (DataRowView parameterRow in parameterTableView)
                        {
                            ColumnInfo column = new ColumnInfo();
                            // This ColumnInfo only carries DATA_TYPE into
                            // TranslateDatabaseTypeName.
                            column.TypeName = (string)parameterRow["DATA_TYPE"];

                            ProcedureArgumentModel argument = new ProcedureArgumentModel();
                            argument.ParameterName = (string)parameterRow["PARAMETER_NAME"];
                            // A leading @ is stripped, so "@CustomerId" is stored as "CustomerId"
                            // and the camel-cased Name is derived from that.
                            if (argument.ParameterName.StartsWith("@"))
                            {
                                argument.ParameterName = argument.ParameterName.Substring(1);
                            }
                            argument.Name = Provider.GenerateCamelCasedName(argument.ParameterName);
                            argument.DataType = TranslateDatabaseTypeName(column);
                            
                            // Value 0 maps to Input and 1 to InputOutput, and any other value
                            // leaves Direction at its default.
                            int dbdirection = (int)parameterRow["PARAMETER_DIRECTION"];
                            switch(dbdirection)
                            {
                                case 0:
                                    argument.Direction = ProcedureArgumentDirection.Input;
                                    break;
                                case 1:
                                    argument.Direction = ProcedureArgumentDirection.InputOutput;
                                    break;
                            }
                            arguments.Add(argument);
                        }

                        using (VistaDBCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = GetObjectReferenceText(procedureName);
                            cmd.CommandType = CommandType.StoredProcedure;
                            
                            foreach (ProcedureArgumentModel argument in arguments)
                            {
                                // Every parameter is re-added with its @ prefix and a null value,
                                // which lets the procedure execute without real inputs.
                                cmd.Parameters.AddWithValue("@" + argument.ParameterName, null);
                            }
                            
                            // SchemaOnly returns the result column metadata without rows, which is
                            // all ExtractProcedure reads.
                            using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                            {
                                // ExtractProcedure picks the model kind, and the name and
                                // arguments are filled in afterwards.
                                var procedure = ExtractProcedure(reader, procedureName);
                                procedure.ProcedureName = GetObjectReferenceText(procedureName);
                                procedure.Name = Provider.GeneratePascalCasedName(procedureName.Name);
                                foreach (var argument in arguments)
                                {
                                    procedure.Arguments.Add(argument);
                                }
                                yield return procedure;
                            }
                        }
                    }
                }
            }
        }

        private ProcedureModel ExtractProcedure(IDataReader reader, ProcedureName procedureName)
        {
            // A procedure returning no columns raises GenerationException, which stops the
            // enumeration of any remaining procedures.
            if (reader.FieldCount == 0)
            {
                throw new GenerationException(Resources.NonQueryStoredProceduresNotSupported);
            }
            else if (reader.FieldCount == 1 && String.IsNullOrEmpty(reader.GetName(0)))
            {
                // Exactly one column with an empty name is treated as a scalar result.
                return ExtractScalarProcedure(reader);
            }
            else
            {
                // All other shapes, including a single named column, become a select procedure
                // with an entity result type.
                return ExtractSelectProcedure(reader, procedureName);
            }
        }

        private ScalarProcedureModel ExtractScalarProcedure(IDataReader reader)
        {
            ScalarProcedureModel result = new ScalarProcedureModel();
            // The return type comes from the CLR type of the only column.
            result.ReturnType = Provider.GetModelDataType(reader.GetFieldType(0));
            return result;
        }

        private SelectProcedureModel ExtractSelectProcedure(IDataReader reader, ProcedureName procedureName)
        {
            var selectProc = new SelectProcedureModel();
            // The result entity's name is the procedure name passed through
            // GeneratePascalCasedName with "Result" appended.
            var resultType = new EntityModel(Provider.GeneratePascalCasedName(procedureName.Name) + "Result");
            bool hasId = false;
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var propertyName = Provider.GeneratePascalCasedName(reader.GetName(i));
                var propertyType = Provider.GetModelDataType(reader.GetFieldType(i));
                // Columns whose converted name is Id in any case go into the identity type instead
                // of the field list.
                if ("Id".Equals(propertyName, StringComparison.OrdinalIgnoreCase))
                {
                    resultType.IdentityType.AddField(propertyName, propertyType);
                    hasId = true;
                }
                else
                {
                    // Every remaining column becomes a field, created with true as its third
                    // argument.
                    Field field = new Field(propertyName, propertyType, true);
                    resultType.Fields.Add(field);
                }
            }

            selectProc.ReturnType = resultType;

            // A missing Id only logs a warning, and the model is still returned.
            if (!hasId)
            {
                var message = String.Format("Procedure {0} does not return an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.", procedureName.Name);
                Log.LogWarning(message);
            }
            return selectProc;
        }

        private String GetObjectReferenceText(DatabaseObjectName objectName)
        {
            // Objects in the default schema are referenced by bare name, so owner prefixes appear
            // only for other schemas.
            if (IsInDefaultSchema(objectName))
            {
                return objectName.Name;
            }
            else
            {
                return StringUtils.FormatInvariant("{0}.{1}", objectName.Owner, objectName.Name);
            }
        }
    }
}
