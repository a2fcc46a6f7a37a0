/*
 * Reads view columns and stored procedure models from a VistaDB 4 database through the schema
 * collections of a VistaDBConnection. Each ViewColumns row becomes a ColumnInfo. For each
 * requested procedure, a matching Procedures row leads to its parameters being read from
 * ProcedureParameters in ordinal order. The procedure is then run with SchemaOnly, and
 * ExtractProcedure turns the shape of the result into a scalar or select model. NamingStrategy
 * decides whether names are converted to CLR casing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Extraction.Properties;
using VistaDB.Provider;
using Mindscape.LightSpeed.Generator.Model.Attributes;


namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Represents a VistaDB 4.* provider
  /// </summary>
  public class VistaDB4 : VistaDBExtractorBase<VistaDBConnection>
  {
    /// <summary>
    /// Creates the connection.
    /// </summary>
    protected override VistaDBConnection CreateConnection()
    {
      // A new connection object is built from ConnectionString on each call.
      return new VistaDBConnection(ConnectionString);
    }
    
    /// <summary>
    /// Indicates whether this database can extract views.
    /// </summary>
    public override bool CanExtractViews
    {
      get { return true; }
    }

    /// <summary>
    /// Gets the columns for view.
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <param name="viewName">Name of the view.</param>
    protected override IEnumerable<ColumnInfo> GetColumnsForView(VistaDBConnection connection, ViewName viewName)
    {
      // Any column named Id, ignoring case, is treated as a primary key column, in addition to the
      // columns the schema flags as PRIMARY_KEY.
      string identityColumnName = "Id";
      // The restrictions are the catalog (Database), any schema (null) and the view name. Because
      // this is an iterator, the query runs only when enumeration starts.
      DataTable tableInfo = connection.GetSchema("ViewColumns", new string[] { Database, null, viewName.Name });
      foreach (DataRow column in tableInfo.Rows)
      {
        ColumnInfo columnInfo = new ColumnInfo();
        columnInfo.ColumnName = (string)column["COLUMN_NAME"];
        columnInfo.IsNullable = (bool)column["IS_NULLABLE"];
        columnInfo.TypeName = (string)column["DATA_TYPE"];
        columnInfo.IsPrimaryKeyColumn = (bool)column["PRIMARY_KEY"] || columnInfo.ColumnName.Equals(identityColumnName, StringComparison.OrdinalIgnoreCase);
        // When the schema gives no length (null or DBNull), Length keeps its default value.
        object length = column["CHARACTER_MAXIMUM_LENGTH"];
        if (length != null && length != DBNull.Value)
        {
          columnInfo.Length = (int)length;
        }
        yield return columnInfo;
      }
    }

    /// <summary>
    /// Indicates whether this provider can extract stored procedures.
    /// </summary>
    public override bool CanExtractProcedures
    {
      get { return true; }
    }

    /// <summary>
    /// Extracts the procedures.
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <param name="procedureNames">The procedure names.</param>
    protected override IEnumerable<ProcedureModel> ExtractProcedures(VistaDBConnection connection, IEnumerable<ProcedureName> procedureNames)
    {
      foreach (ProcedureName procedureName in procedureNames)
      {
        // The Procedures schema is fetched again for each requested name. A name with no matching
        // row yields nothing and raises no error.
        DataTable procedureTable = connection.GetSchema("Procedures");
        foreach (DataRow procedureRow in procedureTable.Rows)
        {
          // Only the bare name is compared, ignoring case. The owner of procedureName plays no
          // part in the match.
          if (!procedureName.Name.Equals(procedureRow["SPECIFIC_NAME"].ToString(), StringComparison.OrdinalIgnoreCase))
          {
            continue;
          }

          List<ProcedureArgumentModel> arguments = new List<ProcedureArgumentModel>();
          DataTable parameterTable = connection.GetSchema("ProcedureParameters");
          // Single quotes are doubled for the filter literal, so O'Brien becomes 'O''Brien'.
          // Sorting by ORDINAL_POSITION keeps the arguments in declaration order.
          var parameterTableView = new DataView(parameterTable, "SPECIFIC_NAME = '" + procedureName.Name.Replace("'", "''") + "'",
                                                "ORDINAL_POSITION ASC", DataViewRowState.CurrentRows);
          foreach (DataRowView parameterRow in parameterTableView)
          {
            // This ColumnInfo carries only the type name, which is all TranslateDatabaseTypeName
            // needs here.
            ColumnInfo columnInfo = new ColumnInfo();
            columnInfo.TypeName = (string)parameterRow["DATA_TYPE"];

            ProcedureArgumentModel argument = new ProcedureArgumentModel();
            argument.ParameterName = (string)parameterRow["PARAMETER_NAME"];
            // @CustomerId becomes CustomerId. The @ is added back when the command parameters are
            // built.
            if (argument.ParameterName.StartsWith("@"))
            {
              argument.ParameterName = argument.ParameterName.Substring(1);
            }
            argument.Name = argument.ParameterName;
            if (NamingStrategy.UseClrNamingConventions)
            {
              argument.Name = Provider.GenerateCamelCasedName(argument.Name);
            }
            argument.DataType = TranslateDatabaseTypeName(columnInfo);
            // Directions other than 0 and 1 leave Direction at its default value.
            switch ((int)parameterRow["PARAMETER_DIRECTION"])
            {
              case 0: argument.Direction = ProcedureArgumentDirection.In; break;
              // VistaDB doesn't use OUT parameters, and we don't know how to discover which were
              // updated, so just make all non-input parameters input/output.
              case 1: argument.Direction = ProcedureArgumentDirection.Ref; break;
            }
            arguments.Add(argument);
          }

          using (VistaDBCommand cmd = connection.CreateCommand())
          {
            cmd.CommandText = GetObjectReferenceText(procedureName);
            cmd.CommandType = CommandType.StoredProcedure;

            // VistaDB constructor doesn't add parameters at all, which loses the names, but this works round it
            foreach (ProcedureArgumentModel argument in arguments)
            {
              // Null values only declare the parameter names. No data is read because the reader
              // uses SchemaOnly.
              cmd.Parameters.AddWithValue("@" + argument.ParameterName, null);
            }

            // SchemaOnly returns the result column metadata that ExtractProcedure inspects.
            using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
            {
              ProcedureModel procedure = ExtractProcedure(reader, procedureName);
              // ProcedureName keeps the reference text, which may be qualified by owner, while
              // Name holds the bare name, cased if CLR naming is on.
              procedure.ProcedureName = GetObjectReferenceText(procedureName);
              procedure.Name = procedureName.Name;
              if (NamingStrategy.UseClrNamingConventions)
              {
                procedure.Name = Provider.GeneratePascalCasedName(procedure.Name);
              }
              foreach (ProcedureArgumentModel argument in arguments)
              {
                procedure.Arguments.Add(argument);
              }
              yield return procedure;
            }
          }
        }
      }
    }

    private ProcedureModel ExtractProcedure(IDataReader reader, ProcedureName procedureName)
    {
      // Zero result columns throws. A single unnamed column means a scalar return. Any other shape
      // becomes a select procedure with a generated result entity.
      if (reader.FieldCount == 0)
      {
        throw new GenerationException(Resources.NonQueryStoredProceduresNotSupported);
      }
      else if (reader.FieldCount == 1 && string.IsNullOrEmpty(reader.GetName(0)))
      {
        return ExtractScalarProcedure(reader);
      }
      else
      {
        return ExtractSelectProcedure(reader, procedureName);
      }
    }

    private ScalarProcedureModel ExtractScalarProcedure(IDataReader reader)
    {
      return new ScalarProcedureModel
      {
        ReturnType = Provider.GetModelDataType(reader.GetFieldType(0)),
      };
    }

    private SelectProcedureModel ExtractSelectProcedure(IDataReader reader, ProcedureName procedureName)
    {
      SelectProcedureModel procedure = new SelectProcedureModel();

      // The result entity is named after the procedure plus Result; for example, Orders without
      // CLR naming gives OrdersResult.
      string resultTypeName = procedureName.Name;
      if (NamingStrategy.UseClrNamingConventions)
      {
        resultTypeName = Provider.GeneratePascalCasedName(resultTypeName);
      }
      EntityModel resultType = new EntityModel(resultTypeName + "Result");

      bool hasIdField = false;
      for (int i = 0; i < reader.FieldCount; i++)
      {
        string fieldName = reader.GetName(i);
        if (NamingStrategy.UseClrNamingConventions)
        {
          fieldName = Provider.GeneratePascalCasedName(fieldName);
        }
        ModelDataType fieldType = Provider.GetModelDataType(reader.GetFieldType(i));
        // A column whose field name is Id, ignoring case, goes into the identity type rather than
        // Fields.
        if ("Id".Equals(fieldName, StringComparison.OrdinalIgnoreCase))
        {
          resultType.IdentityType.AddField(fieldName, fieldType);
          hasIdField = true;
        }
        else
        {
          Field field = new Field(fieldName, fieldType, true);
          // A field whose name differs from its column only in letter case needs no Column
          // attribute. Any other difference records the original column name.
          if (fieldName.ToLowerInvariant() != reader.GetName(i).ToLowerInvariant())
          {
            ColumnAttributeModel columnAttribute = new ColumnAttributeModel();
            columnAttribute.Name = reader.GetName(i);
            field.Attributes.Add(columnAttribute);
          }
          resultType.Fields.Add(field);
        }
      }
      procedure.ReturnType = resultType;

      // A missing Id column only logs a warning, and the model is still returned.
      if (!hasIdField)
      {
        var message = string.Format("Procedure {0} does not return an Id column.  Specify IdentityColumnName on the result type and remove the property generated for the identity column.", procedureName.Name);
        this.Log.LogWarning(message);
      }

      return procedure;
    }

    private string GetObjectReferenceText(DatabaseObjectName objectName)
    {
      // Objects in the default schema are referenced by bare name, and all others as Owner.Name.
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
