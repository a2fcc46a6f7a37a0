/*
 * Reads view columns and stored procedure signatures from a VistaDB database through the
 * provider's schema collections and turns them into column and procedure models for the generator.
 * For each requested procedure, ExtractProcedures finds the matching rows in the Procedures
 * collection and builds argument models from ProcedureParameters in ordinal order. It then runs
 * the procedure in SchemaOnly mode with null arguments to learn the shape of its result.
 * ExtractProcedure sorts that shape: no columns is rejected, one unnamed column becomes a scalar
 * procedure, and anything else becomes a select procedure with a generated result entity. Both
 * extraction methods yield their results lazily, so the connection must stay open until the
 * sequence has been fully enumerated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mindscape.LightSpeed.Generator.Model;
using VistaDB.Provider;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    public class VistaDB4 : VistaDBExtractorBase<VistaDBConnection>
    {
        protected override VistaDBConnection CreateConnection()
        {
            return new VistaDBConnection(ConnectionString);
        }

        public override bool CanExtractViews
        {
            get { return true; }
        }

        protected override IEnumerable<ColumnInfo> GetColumnsForView(VistaDBConnection connection, ViewName viewName)
        {
            const string identityColumnName = "Id";

            // The restriction array filters by database and view name, and the null in the middle
            // leaves that restriction unfiltered.
            var tableInfo = connection.GetSchema("ViewColumns", new[] { Database, null, viewName.Name });
            foreach (DataRow column in tableInfo.Rows)
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = (string)column["COLUMN_NAME"];
                columnInfo.IsNullable = (bool)column["IS_NULLABLE"];
                columnInfo.TypeName = (string)column["DATA_TYPE"];
                // A column counts as a key either when the schema flags it or when it is named Id
                // in any casing, so a view column called "ID" is treated as a key even without the
                // flag.
                columnInfo.IsPrimaryKeyColumn = (bool)column["PRIMARY_KEY"] || columnInfo.ColumnName.Equals(identityColumnName, StringComparison.OrdinalIgnoreCase);

                var length = column["CHARACTER_MAXIMUM_LENGTH"];

                // Length may be null or DBNull, which skips the assignment and leaves Length at
                // its default.
                if (length != null && length != DBNull.Value)
                {
                    columnInfo.Length = (int)length;
                }

                yield return columnInfo;
            }
        }

        public override bool CanExtractProcedures
        {
            get { return true; }
        }

        protected override IEnumerable<ProcedureModel> ExtractProcedures(VistaDBConnection connection, IEnumerable<ProcedureName> procedureNames)
        {
            foreach (ProcedureName procedureName in procedureNames)
            {
                // The Procedures collection is fetched again for every requested name, and each
                // row whose SPECIFIC_NAME matches case-insensitively produces its own procedure
                // model.
                var procedureTable = connection.GetSchema("Procedures");
                foreach (DataRow procedureRow in procedureTable.Rows)
                {
                    if (procedureName.Name.Equals(procedureRow["SPECIFIC_NAME"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        var arguments = new List<ProcedureArgumentModel>();

                        var parameterTable = connection.GetSchema("ProcedureParameters");
                        // Single quotes in the name are doubled so the DataView filter stays a
                        // valid literal. For example, it's becomes SPECIFIC_NAME = 'it''s'.
                        var parameterTableView = new DataView(parameterTable, string.Concat("SPECIFIC_NAME = '", procedureName.Name.Replace("'", "''"), "'"), "ORDINAL_POSITION ASC", DataViewRowState.CurrentRows);

                        foreach (DataRowView parameterRow in parameterTableView)
                        {
                            var columnInfo = new ColumnInfo();
                            columnInfo.TypeName = (string)parameterRow["DATA_TYPE"];

                            var argument = new ProcedureArgumentModel();
                            argument.ParameterName = (string)parameterRow["PARAMETER_NAME"];
                            // The leading @ is removed so ParameterName holds the bare name, and
                            // it is added back when the command parameters are built below.
                            if (argument.ParameterName.StartsWith("@"))
                            {
                                argument.ParameterName = argument.ParameterName.Substring(1);
                            }
                            argument.Name = argument.ParameterName.GenerateCamelCasedName();
                            argument.DataType = TranslateDatabaseTypeName(columnInfo);
                            // Direction code 0 maps to In and 1 maps to InOut. Any other code
                            // matches no case and leaves Direction at its default.
                            switch ((int)parameterRow["PARAMETER_DIRECTION"])
                            {
                                case 0:
                                    argument.Direction = ProcedureArgumentDirection.In;
                                    break;
                                case 1:
                                    argument.Direction = ProcedureArgumentDirection.InOut;
                                    break;
                            }

                            arguments.Add(argument);
                        }

                        using (VistaDBCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = GetObjectReferenceText(procedureName);
                            cmd.CommandType = CommandType.StoredProcedure;

                            foreach (var argument in arguments)
                            {
                                // Each argument is bound to null so the procedure can be executed
                                // for its metadata without supplying real values.
                                cmd.Parameters.AddWithValue(string.Concat("@", argument.ParameterName), null);
                            }

                            // SchemaOnly makes the reader return column metadata only, which is
                            // the input ExtractProcedure inspects.
                            using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                            {
                                var procedure = ExtractProcedure(reader, procedureName);
                                // This replaces whatever ProcedureName the model was created with
                                // by the schema-qualified reference text.
                                procedure.ProcedureName = GetObjectReferenceText(procedureName);
                                procedure.Name = procedureName.Name.GeneratePascalCasedName();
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
            // Zero columns means the procedure produces no result set, and such procedures are
            // rejected with a GenerationException.
            if (reader.FieldCount == 0)
            {
                throw new GenerationException(Generator.Extraction.Properties.Resources.NonQueryStoredProceduresNotSupported);
            }
            // A single column with an empty name is taken as a scalar result, and its .NET field
            // type becomes the return type.
            if (reader.FieldCount == 1 && string.IsNullOrEmpty(reader.GetName(0)))
            {
                // Scalar return
                return ExtractScalarProcedure(reader);
            }

            return ExtractSelectProcedure(reader, procedureName);
        }

        private ScalarProcedureModel ExtractScalarProcedure(IDataReader reader)
        {
            var returnType = reader.GetFieldType(0).GetModelDataType();
            return new ScalarProcedureModel { ReturnType = returnType };
        }
        
        private SelectProcedureModel ExtractSelectProcedure(IDataReader reader, ProcedureName procedureName)
        {
            var procedure = new SelectProcedureModel();
            var resultType = new EntityModel(procedureName.Name.GeneratePascalCasedName() + "Result");
            bool identityFound = false;

            for (int i = 0; i < reader.FieldCount; i++)
            {
                string propertyName = reader.GetName(i).GeneratePascalCasedName();
                ModelDataType fieldType = reader.GetFieldType(i).GetModelDataType();
                // Every column whose Pascal-cased name is Id in any casing is added to the
                // identity type. If several columns match, each of them is added.
                if ("Id".Equals(propertyName, StringComparison.OrdinalIgnoreCase))
                {
                    resultType.IdentityType.AddField(propertyName, fieldType);
                    identityFound = true;
                }
                else
                {
                    var field = new Field(propertyName, fieldType, true);
                    resultType.Fields.Add(field);
                }
            }
            procedure.ReturnType = resultType;

            // A missing Id column only produces a warning, and the procedure model is still
            // returned with all columns as ordinary fields.
            if (!identityFound)
            {
                var message = string.Format("Procedure {0} does not return an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.", procedureName.Name);
                Log.LogWarning(message);
            }

            return procedure;
        }

        /// <summary>
        /// Objects in the default schema are referenced by bare name, and all others as Owner.Name.
        /// For example, an owner of sales and a name of GetOrders give "sales.GetOrders".
        /// </summary>
        private string GetObjectReferenceText(DatabaseObjectName objectName)
        {
            if (IsInDefaultSchema(objectName))
            {
                return objectName.Name;
            }
            else
            {
                return "{0}.{1}".FormatInvariant(objectName.Owner, objectName.Name);
            }
        }
    }
}
