/*
 * Builds a TypeModel from a database schema using a typed connection that derived providers open,
 * close and query for table names, columns and foreign keys. Model extraction uses one connection
 * for the whole run and closes it in a finally block. It creates an entity for every table, fully
 * populating only tables in the optional filter list (all of them when the list is null). It then
 * merges foreign keys and turns those touching a populated table into relationships. Columns
 * become fields carrying column-mapping, length, uniqueness and load-only settings. Views and
 * stored procedures follow the same open, extract, close pattern, with defaults that report them
 * unsupported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;
using System.ComponentModel;
using Mindscape.LightSpeed.Generator.Extraction.Properties;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    public abstract class Provider<TConnection> : Provider
    {
        /// <summary>
        /// providers will sometimes report varchar(max), nvarchar(max) as varchar(2147483647),nvarchar(2147483647).  we should treat these as varchar(max) and not as the huge size.
        /// providers will also report the length of DB2 CLOB columns as 2147483647.
        /// this value is the point we beyond which we should no longer treat as a limit on the number of characters.
        /// </summary>
        private const int MaxCredibleVarCharLength = 100000;

        #region Connection management

        /// <summary>
        /// Raw open with no exception translation; OpenConnection wraps it.
        /// </summary>
        protected abstract TConnection OpenConnectionCore();
        protected abstract void  CloseConnection(TConnection connection);

        protected abstract IEnumerable<TableName> GetTableNames(TConnection connection);
        protected abstract IEnumerable<ColumnInfo> GetColumns(TConnection connection, TableName tableName);
        protected abstract IEnumerable<ForeignKeyInfo> GetForeignKeys(TConnection connection);

        #endregion

        #region Extracting entire schema

        /// <summary>
        /// Opens through OpenConnectionCore directly, so a GenerationException from opening
        /// propagates unwrapped. Passing no filter means every table is fully populated, and the
        /// connection is closed even if population throws.
        /// </summary>
        public sealed override TypeModel ExtractModel(bool pluralise)
        {
            TypeModel model = new TypeModel();

            TConnection connection = OpenConnectionCore();
            try
            {
                PopulateTypeModel(model, connection, pluralise);
            }
            finally
            {
                CloseConnection(connection);
            }

            return model;
        }

        /// <summary>
        /// Opens through OpenConnection, so connection failures surface as
        /// DatabaseConnectionException. A null tablesToFullyPopulate behaves like the one-argument
        /// overload.
        /// </summary>
        public override sealed TypeModel ExtractModel(bool pluralise, IList<TableName> tablesToFullyPopulate)
        {
            TypeModel model = new TypeModel();

            TConnection connection = OpenConnection();
            try
            {
                PopulateTypeModel(model, connection, pluralise, tablesToFullyPopulate);
            }
            finally
            {
                CloseConnection(connection);
            }

            return model;
        }

        /// <summary>
        /// Only GenerationException is translated, and the new exception takes the original's
        /// InnerException rather than the original itself. Reason starts with no flags and gains
        /// NoPassword only when the provider expects a password and none is set; any other
        /// exception propagates unchanged.
        /// </summary>
        protected TConnection OpenConnection()
        {
            try
            {
                return OpenConnectionCore();
            }
            catch (GenerationException e)
            {
                DatabaseConnectionException.Reasons reason = 0;
                
                if (ExpectingPassword && String.IsNullOrEmpty(Password))
                {
                    reason |= DatabaseConnectionException.Reasons.NoPassword;
                }
                
                throw new DatabaseConnectionException(Resources.ConnectionFailure, e.InnerException) { Reason = reason };
            }
        }

        protected void PopulateTypeModel(TypeModel model, TConnection connection, bool pluralise)
        {
            OnPrepare(connection, null);

            PopulateTypeModel(model, connection, pluralise, null);
        }

        /// <summary>
        /// Entities must exist before relationships, because relationship building looks up both
        /// ends of each foreign key in the dictionary this step returns.
        /// </summary>
        protected void PopulateTypeModel(TypeModel model, TConnection connection, bool pluralise, IList<TableName> tablesToFullyPopulate)
        {
            OnPrepare(connection, tablesToFullyPopulate);

            Dictionary<TableName, EntityModel> entities = CreateEntities(model, connection, pluralise, tablesToFullyPopulate);
            AddRelationshipsToEntities(connection, entities, tablesToFullyPopulate);
        }

        /// <summary>
        /// Compares only Name, ignoring Owner and case, so "dbo.Orders" and "sales.ORDERS" match.
        /// Override for schema-aware filtering.
        /// </summary>
        protected virtual bool TableNameMatches(TableName name1, TableName name2)
        {
            return name1.Name.Equals(name2.Name, StringComparison.OrdinalIgnoreCase);
        }

        protected virtual void OnPrepare(TConnection connection, IList<TableName> tablesToFullyPopulate)
        {
            // Do nothing by default;
        }

        #region Entities

        /// <summary>
        /// Every table gets an entity, even when it is outside the filter and left as an empty
        /// shell, so relationships from populated tables can still reach it. A
        /// NullReferenceException from one table skips only that table.
        /// </summary>
        private Dictionary<TableName, EntityModel> CreateEntities(TypeModel model, TConnection connection, bool pluralise, IList<TableName> tablesToFullyPopulate)
        {
            Dictionary<TableName, EntityModel> entities = new Dictionary<TableName, EntityModel>();

            foreach (TableName tableName in GetTableNames(connection))
            {
                try
                {
                    bool shouldPopulateTable = ListContainsMatchingTableName(tablesToFullyPopulate, tableName);

                    CreateEntity(model, connection, entities, tableName, pluralise, shouldPopulateTable);
                }
                catch (NullReferenceException)
                {
                    // this will occur for tables such as Sys.sysdiagrams - ignore
                }
            }

            return entities;
        }

        private bool ListContainsMatchingTableName(IList<TableName> tableNames, TableName toFind)
        {
            if (tableNames == null)
            {
                // A null list means no filter, so every name matches; an empty list matches
                // nothing.
                return true;
            }

            foreach (TableName possibleMatchingName in tableNames)
            {
                if (TableNameMatches(possibleMatchingName, toFind))
                {
                    return true;
                }
            }

            return false;
        }

        private void CreateEntity(TypeModel model, TConnection connection, Dictionary<TableName, EntityModel> entities, TableName tableName, bool pluralise, bool populate)
        {
            string entityName = GenerateEntityName(tableName.Name);
            EntityModel entity = new EntityModel(entityName);

            if (populate)
            {
                // The table name is recorded explicitly only when regenerating a table name from
                // the entity name fails to reproduce the source name, ignoring case.
                if (!Naming.GenerateTableName(entityName, pluralise).Equals(tableName.Name, StringComparison.OrdinalIgnoreCase))
                {
                    TableAttributeModel tableAttribute = GetOrAddTableAttribute(entity);
                    tableAttribute.Name = tableName.Name;
                }

                if (!IsInDefaultSchema(tableName))
                {
                    TableAttributeModel tableAttribute = GetOrAddTableAttribute(entity);
                    tableAttribute.Schema = tableName.Owner;
                }

                PopulateEntityFields(connection, tableName, entity);

                OnEntityModelCreated(entity, tableName);
            }

            model.Entities.Add(entity);

            // A later table whose TableName equals an earlier key replaces it in the dictionary,
            // while both entities remain in model.Entities.
            entities[tableName] = entity;
        }

        protected virtual void OnEntityModelCreated(EntityModel entity, TableName sourceTable)
        {
        }

        protected virtual bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            // A null or empty owner counts as the default schema, and no Schema attribute is
            // written.
            return String.IsNullOrEmpty(objectName.Owner);
        }

        private void PopulateEntityFields(TConnection connection, TableName tableName, EntityModel entity)
        {
            foreach (ColumnInfo columnInfo in GetColumns(connection, tableName))
            {
                ApplyColumnToEntity(entity, columnInfo);
            }

            // Runs after all columns are applied. When no column was a primary key, an existing
            // "Id" field is moved from the ordinary fields into the identity type, with a warning.
            if (entity.IdentityType.Fields.Count == 0)
            {
                Field idField = entity.GetFieldByName("Id");

                if (idField != null)
                {
                    entity.Fields.Remove(idField);
                    entity.IdentityType.AddField(idField);

                    Log.LogWarning(entity.Name + " does not define a primary key - assuming Id column");
                }
            }

        }

        protected void ApplyColumnToEntity(EntityModel entity, ColumnInfo columnInfo)
        {
            // Key columns go only into the identity type, so AddFieldToEntity and its native-type
            // logging are skipped for them.
            if (columnInfo.IsPrimaryKeyColumn)
            {
                entity.IdentityType.AddField(BuildField(entity, columnInfo));
            }
            else
            {
                AddFieldToEntity(entity, columnInfo);
            }

            // A key column not named Id sets IdColumnName. With several such key columns, each
            // overwrites the last, so the final one wins.
            if (columnInfo.IsPrimaryKeyColumn && !"Id".Equals(columnInfo.ColumnName, StringComparison.OrdinalIgnoreCase))
            {
                TableAttributeModel tableAttribute = GetOrAddTableAttribute(entity);

                tableAttribute.IdColumnName = columnInfo.ColumnName;
            }
        }

        /// <summary>
        /// Ensures an element carries at most one TableAttributeModel, so table-name and schema
        /// settings accumulate on the same instance.
        /// </summary>
        protected static TableAttributeModel GetOrAddTableAttribute(AttributedElement element)
        {
            if (!element.HasAttribute<TableAttributeModel>())
            {
                element.Attributes.Add(new TableAttributeModel());
            }

            return element.GetAttribute<TableAttributeModel>();
        }

        protected void AddFieldToEntity(EntityModel entity, ColumnInfo columnInfo)
        {
            Field field = BuildField(entity, columnInfo);

            entity.Fields.Add(field);

            MappingContext.LogNativeDataType(entity.Name, field.Name, columnInfo.TypeName);
        }

        private Field BuildField(EntityModel entity, ColumnInfo columnInfo)
        {
            ModelDataType type = TranslateDatabaseTypeName(columnInfo);
            // The naming context is the explicit table name when one was recorded, otherwise the
            // entity name.
            string tableName = entity.HasAttribute<TableAttributeModel>() ? entity.GetAttribute<TableAttributeModel>().Name ?? entity.Name : entity.Name;
            string fieldName = NamingStrategy.GetPropertyName(tableName, columnInfo.ColumnName);

            if (NamingStrategy.UseClrNamingConventions)
            {
                fieldName = GeneratePascalCasedName(fieldName);
            }

            // ensure field name doesnt conflict with entity name
            if (fieldName.ToLowerInvariant().Equals(entity.Name.ToLowerInvariant()))
            {
                fieldName = fieldName + "Field";
            }

            Field field = new Field(fieldName, type, columnInfo.IsNullable) {};

            if (!columnInfo.IsDbGenerated)
            {
                field.InferAttributes();
            }

            // A mapped column keeps its ColumnMappedFrom name. Otherwise a Column attribute is
            // added only when naming changed more than the case: if naming turns first_name into
            // FirstName, the attribute keeps first_name.
            if (columnInfo.IsMapped)
            {
                ColumnAttributeModel columnAttribute = new ColumnAttributeModel();
                columnAttribute.Name = columnInfo.ColumnMappedFrom;
                field.Attributes.Add(columnAttribute);
            }
            else if (!field.Name.Equals(columnInfo.ColumnName, StringComparison.OrdinalIgnoreCase))
            {
                ColumnAttributeModel columnAttribute = new ColumnAttributeModel();
                columnAttribute.Name = columnInfo.ColumnName;
                field.Attributes.Add(columnAttribute);
            }

            // A String column of length 50 gets ValidateLength(50). A null length, 0, or
            // 2147483647 gets none, and so does any length at or above GetStringCharLength, which
            // defaults to the same 100000 bound.
            if (type == ModelDataType.String && columnInfo.Length != null && columnInfo.Length > 0 && columnInfo.Length < MaxCredibleVarCharLength && columnInfo.Length < this.GetStringCharLength())
            {
                var validateLength = new ValidateLengthAttributeModel();
                validateLength.Maximum = columnInfo.Length.Value;
                field.Attributes.Add(validateLength);
            }

            if (columnInfo.IsUnique)
            {
                field.Attributes.Add(new ValidateUniqueAttributeModel());
            }

            // Database-generated columns skip InferAttributes and are instead marked
            // ImportAsLoadOnly.
            if (columnInfo.IsDbGenerated)
            {
                field.FieldOptions |= FieldOptions.ImportAsLoadOnly;
            }

            return field;
        }

        /// <summary>
        /// Override to lower the largest length that earns a validation attribute, for example to a
        /// database's own string limit.
        /// </summary>
        protected virtual int GetStringCharLength()
        {
            return MaxCredibleVarCharLength;
        }

        #endregion

        #region Relationships

        protected void AddRelationshipsToEntities(TConnection connection, Dictionary<TableName, EntityModel> entities, IList<TableName> tablesToFullyPopulate)
        {
            // A key is used when either its referencing or its referenced table is in the filter;
            // a null filter accepts every key.
            ReadOnlyCollection<ForeignKeyInfo> foreignKeys = ForeignKeyInfo.Merge(GetForeignKeys(connection));

            foreach (ForeignKeyInfo foreignKey in foreignKeys)
            {
                if (ListContainsMatchingTableName(tablesToFullyPopulate, foreignKey.ForeignKeyTableName) || ListContainsMatchingTableName(tablesToFullyPopulate, foreignKey.PrimaryKeyTableName))
                {
                    AddRelationshipFromForeignKey(entities, foreignKey);
                }
            }
        }

        private void AddRelationshipFromForeignKey(Dictionary<TableName, EntityModel> entities, ForeignKeyInfo foreignKey)
        {
            try
            {
                // A key whose table has no entity, such as a table skipped after a
                // NullReferenceException, throws KeyNotFoundException here, and the empty catch
                // drops just that key.
                EntityModel primaryEntity = entities[foreignKey.PrimaryKeyTableName];
                EntityModel foreignEntity = entities[foreignKey.ForeignKeyTableName];

                if (primaryEntity != null && foreignEntity != null)
                {
                    // A key with no columns is logged and produces no relationship.
                    if (foreignKey.ForeignKeyColumnNames.Count == 0)
                    {
                        string message = StringUtils.FormatCurrentCulture("No foreign key columns defined for key from {0} to {1} - skipping", foreignKey.ForeignKeyTableName.Name, foreignKey.PrimaryKeyTableName.Name);

                        Log.LogInformational(message);
                    }
                    else if (foreignKey.ForeignKeyColumnNames.Count == 1)
                    {
                        string property = foreignKey.ForeignKeyColumnNames.First();

                        if (NamingStrategy.UseClrNamingConventions)
                        {
                            property = GeneratePascalCasedName(property);
                        }

                        Field foreignKeyField = foreignEntity.GetFieldByName(property);

                        bool fkColumnConvention;

                        // When RemoveIdentity reports the column does not follow the Id naming
                        // convention and the field exists, the field is renamed to the column plus
                        // "Id" and keeps the original column name. For example, column "Customer"
                        // becomes field "CustomerId" with Column("Customer").
                        string alias = StringUtils.RemoveIdentity(property, out fkColumnConvention);

                        // The reverse collection on the referenced entity is named by pluralising
                        // the referencing entity's name, in both the single-column and composite
                        // branches.
                        string propertyName = StringUtils.Pluralize(foreignEntity.Name);

                        if (!fkColumnConvention && foreignKeyField != null)
                        {
                            foreignKeyField.Name = property + "Id";
                            foreignKeyField.Attributes.Add(new ColumnAttributeModel() { Name = property });
                        }

                        TypeModel.AddRelationship(foreignEntity, primaryEntity, alias, propertyName);
                    }
                    else
                    {
                        ModelIdentityType identityType = primaryEntity.IdentityType;

                        // A multi-column key is accepted only against a composite primary key with
                        // the same number of fields.
                        if (!identityType.IsCompositeKey || identityType.Fields.Count != foreignKey.ForeignKeyColumnNames.Count)
                        {
                            string message = StringUtils.FormatCurrentCulture("Foreign key columns for key from {0} to {1} did not match primary key columns - skipping", foreignKey.ForeignKeyTableName.Name, foreignKey.PrimaryKeyTableName.Name);

                            Log.LogInformational(message);
                            
                            return;
                        }

                        List<string> fkColumns = new List<string>(foreignKey.ForeignKeyColumnNames);

                        // For each identity field, the first remaining foreign key column ending
                        // with that field's name has the suffix stripped. For example, key fields
                        // OrderId and LineNo with columns ParentOrderId and ParentLineNo leave
                        // "Parent" and "Parent".
                        foreach (Field field in identityType.Fields)
                        {
                            Predicate<string> predicate = c => c.EndsWith(field.Name, StringComparison.OrdinalIgnoreCase);

                            int index = fkColumns.FindIndex(predicate);

                            if (index >= 0)
                            {
                                var columnName = fkColumns[index];

                                fkColumns[index] = columnName.Substring(0, columnName.Length - field.Name.Length);
                            }
                        }

                        // All stripped prefixes must agree, ignoring case, and the shared prefix
                        // becomes the association alias. A column that matched no field keeps its
                        // full name and usually breaks the agreement.
                        if (fkColumns.Any(s => !s.Equals(fkColumns[0], StringComparison.OrdinalIgnoreCase)))
                        {
                            string message = StringUtils.FormatCurrentCulture("Foreign key columns for key from {0} to {1} did not conform to LightSpeed naming convention - skipping", foreignKey.ForeignKeyTableName.Name, foreignKey.PrimaryKeyTableName.Name);

                            Log.LogInformational(message);

                            return;
                        }

                        string alias = fkColumns[0];
                        string propertyName = StringUtils.Pluralize(foreignEntity.Name);

                        TypeModel.AddRelationship(foreignEntity, primaryEntity, alias, propertyName);
                    }
                }
            }
            catch (KeyNotFoundException)
            {
            }
        }

        #endregion

        #endregion

        #region Stored procedures

        public sealed override ReadOnlyCollection<ProcedureModel> ExtractProcedures(IEnumerable<ProcedureName> procedureNames)
        {
            TConnection connection = OpenConnection();

            try
            {
                // The results are copied into a list before the finally block closes the
                // connection, so a lazily enumerated override finishes its reads while the
                // connection is still open.
                ReadOnlyCollection<ProcedureModel> procedures = new List<ProcedureModel>(ExtractProcedures(connection, procedureNames)).AsReadOnly();
                return procedures;
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        /// <summary>
        /// Default for providers without procedure support; CanExtractProcedures stays false to
        /// match.
        /// </summary>
        protected virtual IEnumerable<ProcedureModel> ExtractProcedures(TConnection connection, IEnumerable<ProcedureName> procedureNames)
        {
            throw new NotSupportedException();
        }

        public override bool CanExtractProcedures
        {
            get
            {
                return false;
            }
        }
        
        #endregion

        #region Views

        public sealed override ReadOnlyCollection<ViewModelWithSchema> ExtractViews(IEnumerable<ViewName> viewNames)
        {
            TConnection connection = OpenConnection();

            try
            {
                List<ViewModelWithSchema> views = new List<ViewModelWithSchema>();
                
                foreach (ViewName viewName in viewNames)
                {
                    // A null schema skips the view. Names come from GenerateNonSingularizedName,
                    // so view entities are not singularised like tables.
                    EntityModel schema = ExtractViewSchema(connection, viewName);

                    if (schema != null)
                    {
                        ViewModelWithSchema view = new ViewModelWithSchema();

                        view.Name = GenerateNonSingularizedName(viewName.Name);
                        view.ViewName = viewName.Name;
                        view.ViewOwner = viewName.Owner;
                        view.Schema = schema;

                        ApplyTableNameAttributeIfRequired(view, viewName);

                        views.Add(view);
                    }
                }

                return views.AsReadOnly();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        private void ApplyTableNameAttributeIfRequired(ViewModelWithSchema viewModel, ViewName viewName)
        {
            string name = viewModel.Name;

            // The view name counts as implied when it equals the entity name or its pluralised
            // form, ignoring case; only otherwise is an explicit table name written.
            bool viewNameEqualsToEntityName = name.Equals(viewName.Name, StringComparison.OrdinalIgnoreCase) || Inflector.Pluralize(name).Equals(viewName.Name, StringComparison.OrdinalIgnoreCase);

            if (!viewNameEqualsToEntityName)
            {
                TableAttributeModel tableAttribute = GetOrAddTableAttribute(viewModel.Schema);
                tableAttribute.Name = viewName.Name;
            }

            if (!IsInDefaultSchema(viewName))
            {
                TableAttributeModel tableAttribute = GetOrAddTableAttribute(viewModel.Schema);
                tableAttribute.Schema = viewModel.ViewOwner;
            }
        }

        protected virtual IEnumerable<ColumnInfo> GetColumnsForView(TConnection connection, ViewName viewName)
        {
            // With the defaults, ExtractViewSchema calls this, so ExtractViews throws unless a
            // provider overrides one of them.
            throw new GenerationException("Provider does not support views");
        }

        /// <summary>
        /// Unlike table extraction, no "Id" column is promoted to the identity when a view reports
        /// no key columns.
        /// </summary>
        protected virtual EntityModel ExtractViewSchema(TConnection connection, ViewName viewName)
        {
            string entityName = GenerateEntityName(viewName.Name);
            EntityModel entity = new EntityModel(entityName);

            foreach (ColumnInfo columnInfo in GetColumnsForView(connection, viewName))
            {
                ApplyColumnToEntity(entity, columnInfo);
            }

            return entity;
        }

        public override bool CanExtractViews
        {
            get
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Read only by OpenConnection, to flag a failed connection as possibly caused by a missing
        /// password.
        /// </summary>
        protected virtual bool ExpectingPassword { get { return false; } }
    }
}
