/*
 * Reads an Entity Framework EDMX file, whose path is held in ConnectionString, and presents its
 * conceptual model to the generator as if it were a database schema. Entity types become tables,
 * scalar properties become columns, and navigation properties become "<Name>Id" integer columns
 * plus foreign keys. OpenConnectionCore must run first, because it deserializes the file and
 * caches the runtime and designer sections that every later lookup reads. Table schemas and column
 * renames come from the mapping section, multiplicities come from the conceptual associations, and
 * positions come from the diagram shapes. A connection string for association is sought in the
 * config file of the nearest enclosing project.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using Mindscape.LightSpeed.Generator.Extraction.Edmx2;
using Mindscape.LightSpeed.Generator.Integration.Dsl.Mapping;
using System.Linq;
using Mindscape.LightSpeed.Generator.Model.Attributes;
using Mindscape.LightSpeed.Generator.Model;
using System.Globalization;
using System.IO;
using System.Security;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	public class Edmx2Extractor: ThirdPartyModelExtractor
	{
        /// <summary>
        /// Owner name treated as default alongside an empty owner in IsInDefaultSchema.
        /// </summary>
        protected const string DefaultSchema = "dbo";
        /// <summary>
        /// Key searched for in the config connection string; the text after it is the inner
        /// provider connection string.
        /// </summary>
        private const string ProviderConnectionStringSpoor = "provider connection string";
        
        /// <summary>
        /// Holds the path of the EDMX file rather than a database connection string; it is passed
        /// to XmlReader.Create and Path.GetDirectoryName.
        /// </summary>
        public override string ConnectionString { get; set; }

        /// <summary>
        /// Set by OpenConnectionCore; _runtime and _designer are null until it runs, so every
        /// lookup below depends on it having been called.
        /// </summary>
        private TEdmx _edmx;
        private TRuntime _runtime;
        private TDesigner _designer;

        protected override string DatabaseName
        {
            get
            {
                // Uses the first diagram's name; an EDMX without diagrams yields null, and Name
                // and DefaultDatabase pass that null on.
                if (_designer.Diagrams.Length > 0)
                    return _designer.Diagrams[0].Name;
                else
                    return null;
            }
        }

        protected override SqlConnection OpenConnectionCore()
        {
            // No database is opened: the file is deserialized into memory and null is returned in
            // place of a connection.
            XmlSerializer serializer = new XmlSerializer(typeof(TEdmx));
            using (XmlReader reader = XmlReader.Create(ConnectionString))
            {
                _edmx = (TEdmx)serializer.Deserialize(reader);
            }

            // Items mixes the runtime and designer sections; if either appears more than once, the
            // last one read is kept.
            foreach (object item in _edmx.Items)
            {
                TRuntime runtime = item as TRuntime;
                TDesigner designer = item as TDesigner;

                if (runtime != null)
                    _runtime = runtime;
                if (designer != null)
                    _designer = designer;
            }

            return null;
        }

        /// <summary>
        /// Each conceptual entity type is reported as one table, with its schema looked up through
        /// the storage mapping.
        /// </summary>
        protected override IEnumerable<TableName> GetTableNames(SqlConnection connection)
        {
            foreach (TEntityType1 entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                yield return TableNameFor(entityType);
            }
        }

        protected override void OnEntityModelCreated(EntityModel entity, TableName sourceTable)
        {
            // only need the table attribute if it's different from the entity name
            TEntityType1 entityType = FindEntityType(sourceTable);
            // Compares the mapped store entity set with the generated entity name and adds a table
            // attribute only when they differ, ignoring case.
            string tableName = GetStorageEntitySetFor(entityType);

            if (!entity.Name.Equals(tableName, StringComparison.OrdinalIgnoreCase))
            {
                TableAttributeModel tableAttribute = Provider<SqlConnection>.GetOrAddTableAttribute(entity);
                tableAttribute.Name = tableName;
            }
        }

        private string GetStorageEntitySetFor(TEntityType1 entityType)
        {
            // Walks every entity set mapping for a type mapping that names this entity type,
            // including IsTypeOf forms, and returns the store entity set of the first mapping
            // fragment found; null if none matches.
            foreach (TEntitySetMapping esm in _runtime.Mappings.Mapping.EntityContainerMapping.Items.OfType<TEntitySetMapping>())
            {
                foreach (TEntityTypeMapping mapping in esm.Items.OfType<TEntityTypeMapping>())
                {
                    if (Matches(mapping.TypeName, entityType))
                    {
                        foreach (var fragment in mapping.MappingFragment)
                    	    return fragment.StoreEntitySet;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches every storage entity container for a set with this name, ignoring case, and
        /// returns the first match or null.
        /// </summary>
        private EntityContainerEntitySet GetStorageModel(string storageEntitySet)
        {
            foreach (EntityContainer entityContainer in _runtime.StorageModels.Schema.EntityContainer)
            {
                foreach (var set in entityContainer.Items.OfType<EntityContainerEntitySet>())
                {
                    if (storageEntitySet.Equals(set.Name, StringComparison.OrdinalIgnoreCase))
                        return set;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the schema in two steps: conceptual type to store entity set name, then that
        /// name to its storage set's Schema; null at either failed step.
        /// </summary>
        private string GetStorageSchema(TEntityType1 entityType)
        {
            string storageEntitySet = GetStorageEntitySetFor(entityType);
            if (storageEntitySet != null)
            {
                EntityContainerEntitySet storageModel = GetStorageModel(storageEntitySet);
                if (storageModel != null)
                {
                    return storageModel.Schema;
                }
            }

            return null;
        }

        private TableName TableNameFor(TEntityType1 entityType)
        {
            // The table name is the conceptual entity name, not the store name;
            // OnEntityModelCreated records the store name separately.
            return new TableName(entityType.Name, GetStorageSchema(entityType));
        }

        /// <summary>
        /// Unlike the string overload below, this one throws when no entity type matches, because a
        /// table reported by GetTableNames is expected to exist.
        /// </summary>
        private TEntityType1 FindEntityType(TableName tableName)
        {
            foreach (TEntityType1 entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                if (entityType.Name.Equals(tableName.Name, StringComparison.OrdinalIgnoreCase))
                    return entityType;
            }

            throw new GenerationException("Couldn't find expected table " + tableName);
        }

        /// <summary>
        /// Parses with the invariant culture and returns null for anything that is not a plain
        /// integer, such as a null, empty or non-numeric facet; "50" gives 50.
        /// </summary>
        private static int? SafeGetInteger(string value)
        {
            int result;

            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;

            return null;
        }

        protected override System.Collections.Generic.IEnumerable<ColumnInfo> GetColumns(SqlConnection connection, TableName tableName)
        {
            TEntityType1 entityType = FindEntityType(tableName);

            // Scalar properties are yielded first, in declaration order, each with facets copied
            // from the conceptual property.
            foreach (var entityProperty in entityType.Items.OfType<TEntityProperty1>())
            {
                ColumnInfo columnInfo = new ColumnInfo();
                columnInfo.ColumnName = entityProperty.Name;
                columnInfo.IsNullable = entityProperty.Nullable;
                // A property is a key column only if the entity declares a Key whose PropertyRef
                // list names it exactly.
                columnInfo.IsPrimaryKeyColumn = entityType.Key != null && entityType.Key.PropertyRef.Any(k => k.Name == entityProperty.Name);
                columnInfo.Length = SafeGetInteger(entityProperty.MaxLength);
                columnInfo.Precision = SafeGetInteger(entityProperty.Precision);
                columnInfo.Scale = SafeGetInteger(entityProperty.Scale);
                columnInfo.TypeName = entityProperty.Type;

                TScalarProperty mapping = FindScalarMapping(entityType, entityProperty);
                // ColumnMappedFrom is set only when the store column name differs from the
                // property name ignoring case, so a case-only difference is not recorded.
                if (mapping != null && !mapping.ColumnName.Equals(entityProperty.Name, StringComparison.OrdinalIgnoreCase))
                {
                    columnInfo.ColumnMappedFrom = mapping.ColumnName;
                }

                yield return columnInfo;
            }

            // Each navigation property whose target end has a known multiplicity other than Item
            // adds a synthetic "<Name>Id" Int32 column; Item01 makes it nullable, so an Orders
            // navigation of multiplicity Item01 gives a nullable OrdersId.
            foreach (var navigationProperty in entityType.Items.OfType<TNavigationProperty>())
            {
                TMultiplicity1? multiplicity = GetMultiplicity(navigationProperty.Relationship, navigationProperty.ToRole);
                if (!multiplicity.HasValue || multiplicity.Value == TMultiplicity1.Item)
                    continue; 

                ColumnInfo columnInfo = new ColumnInfo();
                columnInfo.ColumnName = navigationProperty.Name + "Id";
                columnInfo.IsNullable = multiplicity.Value == TMultiplicity1.Item01;
                columnInfo.TypeName = "Int32";
                yield return columnInfo;
            }
        }

        /// <summary>
        /// Returns the first scalar mapping with this property's name, ignoring case, across all
        /// fragments of every type mapping that matches the entity; null if the property is
        /// unmapped.
        /// </summary>
        private TScalarProperty FindScalarMapping(TEntityType1 entityType, TEntityProperty1 entityProperty)
        {
            foreach (TEntitySetMapping esm in _runtime.Mappings.Mapping.EntityContainerMapping.Items.OfType<TEntitySetMapping>())
            {
                foreach (TEntityTypeMapping mapping in esm.Items.OfType<TEntityTypeMapping>())
                {
                    if (Matches(mapping.TypeName, entityType))
                    {
                        foreach (var fragment in mapping.MappingFragment)
                        {
                            var scalars = fragment.Items.OfType<TScalarProperty>();
                            TScalarProperty scalarProperty = scalars.FirstOrDefault(sp => sp.Name.Equals(entityProperty.Name, StringComparison.OrdinalIgnoreCase));
                            if (scalarProperty != null)
                                return scalarProperty;
                        }
                    }

                }
            }
			return null;
        }

        /// <summary>
        /// Unwraps an IsTypeOf form before comparing: "IsTypeOf(Ns.Customer)" becomes
        /// "Ns.Customer)", then "Ns.Customer" after trimming parentheses, then "Customer" if the
        /// schema namespace is "Ns".
        /// </summary>
        private bool Matches(string typeName, TEntityType1 entityType)
        {
            if (typeName.StartsWith("IsTypeOf(", StringComparison.OrdinalIgnoreCase))
            {
                typeName = typeName.Substring("IsTypeOf(".Length);
                typeName = typeName.Trim('(', ')');
            }
            typeName = StripNamespace(typeName);
            return typeName.Equals(entityType.Name, StringComparison.OrdinalIgnoreCase);
        }

        private TAssociation1 FindAssociation(string associationName)
        {
            foreach (TAssociation1 association in _runtime.ConceptualModels.Schema.Association)
            {
                // Matching is by suffix, so a namespace-qualified relationship name finds its
                // unqualified association. The suffix must follow a '.' or be the whole name.
                if (associationName.Equals(association.Name, StringComparison.OrdinalIgnoreCase)
                    || associationName.EndsWith("." + association.Name, StringComparison.OrdinalIgnoreCase))
                    return association;
            }

            return null;
        }

        /// <summary>
        /// Returns the multiplicity of the association end whose Role matches, ignoring case; null
        /// when the association or the role is not found.
        /// </summary>
        private TMultiplicity1? GetMultiplicity(string associationName, string role)
        {
            var association = FindAssociation(associationName);
            if (association != null)
            {
                foreach (TAssociationEnd1 associationEnd in association.End)
                {
                    if (associationEnd.Role.Equals(role, StringComparison.OrdinalIgnoreCase))
                    {
                        return associationEnd.Multiplicity;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same end lookup as GetMultiplicity, but resolves the end's Type to a conceptual entity
        /// type, which may be null if that type is absent.
        /// </summary>
        private TEntityType1 GetEntityType(string associationName, string role)
        {
            TAssociation1 association = FindAssociation(associationName);
            if (association != null)
            {
                foreach (TAssociationEnd1 associationEnd in association.End)
                {
                    if (associationEnd.Role.Equals(role, StringComparison.OrdinalIgnoreCase))
                    {
                        return FindEntityType(associationEnd.Type);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes only a leading "&lt;schema namespace&gt;." prefix, so "Model.Customer" becomes
        /// "Customer" when the namespace is "Model"; any other name is returned unchanged.
        /// </summary>
        private string StripNamespace(string typeName)
        {
            string nameSpace = _runtime.ConceptualModels.Schema.Namespace;
            if (typeName.StartsWith(nameSpace + "."))
                typeName = typeName.Substring(nameSpace.Length + 1);
            return typeName;
        }

        /// <summary>
        /// Returns null rather than throwing when no entity type matches, so callers skip
        /// unresolved association ends.
        /// </summary>
        private TEntityType1 FindEntityType(string typeName)
        {
            typeName = StripNamespace(typeName);

            foreach (TEntityType1 entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                if (entityType.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                    return entityType;
            }

            return null;
        }

        /// <summary>
        /// Uses the same navigation filter as GetColumns, so each foreign key column named here
        /// matches a synthetic "&lt;Name&gt;Id" column yielded there, pointing from the declaring
        /// entity's table to the target entity's table.
        /// </summary>
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SqlConnection connection)
        {
            foreach (TEntityType1 entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                foreach (TNavigationProperty navigationProperty in entityType.Items.OfType<TNavigationProperty>())
                {
                    TMultiplicity1? multiplicity = GetMultiplicity(navigationProperty.Relationship, navigationProperty.ToRole);
                    if (!multiplicity.HasValue || multiplicity.Value == TMultiplicity1.Item)
                        continue;

                    TEntityType1 relationshipType = GetEntityType(navigationProperty.Relationship, navigationProperty.ToRole);
                    // Navigations whose target end type cannot be resolved get a column in
                    // GetColumns but no foreign key.
                    if (relationshipType == null)
                        continue;

                    ForeignKeyInfo foreignKeyInfo = new ForeignKeyInfo();
                    foreignKeyInfo.ForeignKeyColumnNames.Add(navigationProperty.Name + "Id");
                    foreignKeyInfo.ForeignKeyTableName = TableNameFor(entityType);
                    foreignKeyInfo.PrimaryKeyTableName = TableNameFor(relationshipType);
                    yield return foreignKeyInfo;
                }
            }
        }

        protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            return string.IsNullOrEmpty(objectName.Owner) || DefaultSchema.Equals(objectName.Owner, StringComparison.OrdinalIgnoreCase);
        }

        public override string Name
        {
            get { return this.DatabaseName; }
        }

        public override string DefaultDatabase
        {
            get { return this.Name; }
        }

        public override bool CanRenameTable
        {
            get { return false; }
        }

        public override bool CanRenameColumn
        {
            get { return false; }
        }

        /// <summary>
        /// Switches on EDM primitive type names, matched case-sensitively; DateTimeOffset logs a
        /// warning and maps to TimeSpan, and any unlisted name falls back to Object.
        /// </summary>
        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            switch (columnInfo.TypeName)
            {
                case "Binary": return ModelDataType.Blob;
                case "Boolean": return ModelDataType.Boolean;
                case "Byte": return ModelDataType.Byte;
                case "DateTime": return ModelDataType.DateTime;
                case "DateTimeOffset": 
                        Log.LogWarning(columnInfo.ColumnName + ": can't convert DateTimeOffset");
                        return ModelDataType.TimeSpan;
                case "Decimal": return ModelDataType.Decimal;
                case "Double": return ModelDataType.Double;
                case "Guid": return ModelDataType.Guid;
                case "Int16": return ModelDataType.Int16;
                case "Int32": return ModelDataType.Int32;
                case "Int64": return ModelDataType.Int64;
                case "SByte": return ModelDataType.SByte;
                case "Single": return ModelDataType.Single;
                case "String": return ModelDataType.String;
                case "Time": return ModelDataType.TimeSpan;
                case "UInt16": return ModelDataType.UInt16;
                case "UInt32": return ModelDataType.UInt32;
                case "UInt64": return ModelDataType.UInt64;
                default: return ModelDataType.Object;
            }
        }

        public override ThirdPartyModelExtractor.Position GetPosition(string tableName)
        {
            // Returns the coordinates of the first shape in the first diagram whose generated
            // entity name ends with the table name, ignoring case; with no match, the default
            // Position is returned.
            foreach (TEntityTypeShape shape in _designer.Diagrams[0].Items.OfType<TEntityTypeShape>())
            {
                string entityTypeName = shape.EntityType;
                string entityName = GenerateEntityName(entityTypeName);

                if (entityName.EndsWith(tableName, StringComparison.OrdinalIgnoreCase))
                    return new ThirdPartyModelExtractor.Position(shape.PointX, shape.PointY);
            }

            return default(ThirdPartyModelExtractor.Position);
        }

        public override ProviderType ProviderTypeForAssociation
        {
            get { return ProviderType.Npgsql; }
        }

        /// <summary>
        /// Given a config value like metadata=...;provider connection string="Data Source=db", the
        /// 26-character key plus one following character is skipped, leaving "Data Source=db" in
        /// quotes, and the quotes are then trimmed; with no config value or no key, an empty string
        /// is returned.
        /// </summary>
        public override string ConnectionStringForAssociation
        {
            get
            {
                string metadataString = GetMetadataString();

                if (metadataString != null)
                {
                    int index = metadataString.IndexOf(ProviderConnectionStringSpoor, StringComparison.OrdinalIgnoreCase);
                    if (index >= 0)
                    {
                        string result = metadataString.Substring(index + ProviderConnectionStringSpoor.Length + 1).Trim();
                        result = result.Trim('=', '"').Trim();
                        return result;
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// The container name from the mapping section is the key looked up among the config file's
        /// connection strings.
        /// </summary>
        private string GetMetadataString()
        {
            try
            {
                string setName = this._runtime.Mappings.Mapping.EntityContainerMapping.CdmEntityContainer;

                // Look for a project
                string currentDirectory = Path.GetDirectoryName(ConnectionString);
                DirectoryInfo currentDirectoryInfo = new DirectoryInfo(currentDirectory);
                // Climbs from the EDMX file's directory toward the root until a directory contains
                // a .csproj or .vbproj file; reaching the root without one gives null.
                while (currentDirectoryInfo.GetFiles("*.csproj").Length + currentDirectoryInfo.GetFiles("*.vbproj").Length == 0)
                {
                    currentDirectoryInfo = currentDirectoryInfo.Parent;

                    if (currentDirectoryInfo == null)
                        return null;
                }

                // Found project, search for config file in the project directory
                foreach (FileInfo configFileInfo in currentDirectoryInfo.GetFiles("*.config"))
                {
                    XDocument document = XDocument.Load(configFileInfo.FullName);

                    string connectionString = null;
                    try
                    {
                        // A config file lacking the configuration or connectionStrings element, or
                        // an add element lacking name or connectionString, throws here and is
                        // skipped by the empty catch below.
                        connectionString = (from e in document.Element("configuration").Element("connectionStrings").Elements("add")
                                            where e.Attribute("name").Value == setName
                                            select e.Attribute("connectionString").Value).FirstOrDefault();
                    }
                    catch
                    {
                        // ignore errors
                    }

                    // The first config file in the project directory that yields a match wins;
                    // files are searched in the order GetFiles returns them.
                    if (connectionString != null)
                        return connectionString;
                }

                return null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (SecurityException)
            {
                return null;
            }
        }
    }
}
