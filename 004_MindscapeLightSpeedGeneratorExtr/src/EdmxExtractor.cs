/*
 * Reads an Entity Framework EDMX file, whose path is held in ConnectionString, in place of a live
 * database, and hands its conceptual, mapping and storage sections to the base extractor as
 * tables, columns and foreign keys. OpenConnectionCore must run first: it deserializes the file
 * and caches the runtime and designer sections that every other member reads. Conceptual entity
 * types stand in for tables, mapping fragments give store entity set names and column renames, and
 * the storage model gives schemas. Navigation properties whose target end is not "*" become
 * synthetic Int32 "<Name>Id" columns and matching foreign keys, while diagram shapes and the
 * project's config file give layout positions and a connection string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using ModelType = Mindscape.LightSpeed.Generator.Model.ModelType;
using ModelDataType = Mindscape.LightSpeed.Generator.Model.ModelDataType;
using EntityModel = Mindscape.LightSpeed.Generator.Model.EntityModel;
using GenerationException = Mindscape.LightSpeed.Generator.Model.GenerationException;
using System.Data.SqlClient;
using System.Globalization;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    public class EdmxExtractor : ThirdPartyModelExtractor
    {
        /// <summary>
        /// Owner name that IsInDefaultSchema treats as default, alongside a null or empty owner.
        /// </summary>
        protected const string DefaultSchema = "dbo";
        /// <summary>
        /// Key searched for inside the Entity Framework metadata connection string; the text after
        /// it is the plain provider connection string.
        /// </summary>
        private const string ProviderConnectionStringSpoor = "provider connection string";
        /// <summary>
        /// These three fields stay null until OpenConnectionCore runs; if the file has several
        /// runtime or designer items, the last one of each kind wins.
        /// </summary>
        private TEdmx _edmx;
        private TRuntime _runtime;
        private TDesigner _designer;

        public override string ConnectionString { get; set; }

        /// <summary>
        /// Takes the name of the first designer diagram, or null when the designer has no diagrams.
        /// </summary>
        protected override string DatabaseName 
        {
            get { return _designer.Diagrams.Length > 0 ? _designer.Diagrams[0].Name : null; }
        }

        /// <summary>
        /// Deserializes the EDMX file at ConnectionString and picks out its runtime and designer
        /// sections; returns null because no database is opened, and all later reads come from the
        /// cached sections.
        /// </summary>
        protected override SqlConnection OpenConnectionCore()
        {
            var ser = new XmlSerializer(typeof (TEdmx));
            using (var reader = XmlReader.Create(ConnectionString))
            {
                _edmx = (TEdmx) ser.Deserialize(reader);
            }

            foreach (var item in _edmx.Items)
            {
                var runtime = item as TRuntime;
                var designer = item as TDesigner;
                if (runtime != null) _runtime = runtime;
                if (designer != null) _designer = designer;
            }

            return null;
        }

        /// <summary>
        /// Gets all the table names from the given connection
        /// </summary>	
        protected override IEnumerable<TableName> GetTableNames(SqlConnection connection)
        {
            // Deferred LINQ query, so each entity type's storage schema is looked up only when the
            // caller enumerates it.
            var q = from et in _runtime.ConceptualModels.Schema.EntityType
                    select TableNameFor(et);

            return q;
        }

        /// <summary>
        /// When the mapped store entity set name differs from the entity name, ignoring case, it is
        /// written to the entity's table attribute so the generated entity still points at the
        /// right table.
        /// </summary>
        protected override void OnEntityModelCreated(EntityModel entity, TableName sourceTable)
        {
            var et = FindEntityType(sourceTable);
            var storageEntitySet = GetStorageEntitySetFor(et);

            if (!entity.Name.Equals(storageEntitySet, StringComparison.OrdinalIgnoreCase))
            {
                var table = Provider<SqlConnection>.GetOrAddTableAttribute(entity);
                table.Name = storageEntitySet;
            }
        }

        /// <summary>
        /// Scans every entity set mapping for a type mapping that names this entity type and
        /// returns the StoreEntitySet of its first mapping fragment; returns null when no mapping
        /// matches.
        /// </summary>
        private string GetStorageEntitySetFor(TEntityType1 entityType)
        {
            foreach (var entitySetMapping in _runtime.Mappings.Mapping.EntityContainerMapping.Items.OfType<TEntitySetMapping>())
            {
                foreach (var entityTypeMapping in entitySetMapping.Items.OfType<TEntityTypeMapping>())
                {
                    if (Matches(entityTypeMapping.TypeName, entityType))
                    {
                        foreach (var mappingFragment in entityTypeMapping.MappingFragment)
                        {
                            return mappingFragment.StoreEntitySet;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Case-insensitive lookup of a store entity set by name across all storage containers;
        /// null when none matches.
        /// </summary>
        private EntityContainerEntitySet GetStorageModel(string storageEntitySet)
        {
            foreach (var container in _runtime.StorageModels.Schema.EntityContainer)
            {
                foreach (var entitySet in container.Items.OfType<EntityContainerEntitySet>())
                {
                    if (storageEntitySet.Equals(entitySet.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return entitySet;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Chains the mapping lookup and the storage lookup; returns null if either step finds
        /// nothing, leaving the schema unset.
        /// </summary>
        private string GetStorageSchema(TEntityType1 entityType)
        {
            var storageEntitySet = GetStorageEntitySetFor(entityType);

            if (storageEntitySet != null)
            {
                var entitySet = GetStorageModel(storageEntitySet);

                if (entitySet != null)
                {
                    return entitySet.Schema;
                }
            }
  
            return null;
        }

        /// <summary>
        /// The table name is the conceptual entity type name, not the store entity set name; only
        /// the schema comes from the storage model.
        /// </summary>
        private TableName TableNameFor(TEntityType1 entityType)
        {
            return new TableName(entityType.Name, GetStorageSchema(entityType));
        }

        /// <summary>
        /// Matches on the name alone, ignoring schema, and throws GenerationException when no
        /// entity type matches, unlike the string overload below, which returns null.
        /// </summary>
        private TEntityType1 FindEntityType(TableName tableName)
        {
            foreach (var et in _runtime.ConceptualModels.Schema.EntityType)
            {
                if (et.Name.Equals(tableName.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return et;
                }
            }

            throw new GenerationException("Couldn't find expected table " + tableName);
        }

        /// <summary>
        /// Parses with the invariant culture; null, empty or non-numeric text such as "Max" yields
        /// null instead of an exception.
        /// </summary>
        private static int? SafeGetInteger(string value)
        {
            int i;
            if (Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            return null;
        }

        /// <summary>
        /// Gets the column information for a given connection and table
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumns(SqlConnection connection, TableName tableName)
        {
            // The method is an iterator, so this lookup, and the exception it may throw, only
            // happens once the caller starts enumerating the columns.
            var entityType = FindEntityType(tableName);

            foreach (var entityProperty in entityType.Items.OfType<TEntityProperty1>())
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = entityProperty.Name;
                columnInfo.IsNullable = entityProperty.Nullable;
                // A property is a key column when its name is listed in the entity's Key; this
                // comparison is ordinal and case-sensitive.
                columnInfo.IsPrimaryKeyColumn = entityType.Key.Any(k => k.Name == entityProperty.Name);
                columnInfo.Length = SafeGetInteger(entityProperty.MaxLength);
                columnInfo.Precision = SafeGetInteger(entityProperty.Precision);
                columnInfo.Scale = SafeGetInteger(entityProperty.Scale);
                columnInfo.TypeName = entityProperty.Type;

                var scalarProperty = FindScalarMapping(entityType, entityProperty);
                // ColumnMappedFrom is set only when the mapped store column name differs from the
                // property name by more than letter case.
                if (scalarProperty != null && !scalarProperty.ColumnName.Equals(entityProperty.Name, StringComparison.OrdinalIgnoreCase))
                {
                    columnInfo.ColumnMappedFrom = scalarProperty.ColumnName;
                }

                yield return columnInfo;
            }

            // A navigation property whose target end is "*" is a collection and gets no column;
            // "0..1" gives a nullable column and "1" a required one. Example: "Customer" with
            // ToRole multiplicity "1" yields non-nullable Int32 "CustomerId".
            foreach (var navProperty in entityType.Items.OfType<TNavigationProperty1>())
            {
                var multiplicity = GetMultiplicity(navProperty.Relationship, navProperty.ToRole);

                // Skips navigation properties whose association or role cannot be found.
                if (!multiplicity.HasValue) continue;
                if (multiplicity.Value == TMultiplicity1.Item) continue;

                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = navProperty.Name + "Id";
                columnInfo.IsNullable = multiplicity.Value == TMultiplicity1.Item01;
                columnInfo.TypeName = "Int32";

                yield return columnInfo;
            }
        }

        /// <summary>
        /// Searches every mapping fragment of every type mapping that names this entity and returns
        /// the first scalar property whose name matches the property, ignoring case; null if none.
        /// </summary>
        private TScalarProperty FindScalarMapping(TEntityType1 entityType, TEntityProperty1 entityProperty)
        {
            foreach (var entitySetMapping in _runtime.Mappings.Mapping.EntityContainerMapping.Items.OfType<TEntitySetMapping>())
            {
                foreach (var entityTypeMapping in entitySetMapping.Items.OfType<TEntityTypeMapping>())
                {
                    if (Matches(entityTypeMapping.TypeName, entityType))
                    {
                        foreach (var mappingFragment in entityTypeMapping.MappingFragment)
                        {
                            var scalarProperty = mappingFragment.Items.OfType<TScalarProperty>()
                                .FirstOrDefault(sp => sp.Name.Equals(entityProperty.Name, StringComparison.OrdinalIgnoreCase));

                            if (scalarProperty != null) return scalarProperty;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Accepts both plain and "IsTypeOf(...)" type names from mappings. Example:
        /// "IsTypeOf(Model.Order)" loses the prefix to give "Model.Order)", the trim removes the
        /// ")", and namespace stripping leaves "Order" to compare with the entity name.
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

        /// <summary>
        /// Returns the first association in schema order that matches, or null.
        /// </summary>
        private TAssociation1 FindAssociation(string associationName)
        {
            foreach (var association in _runtime.ConceptualModels.Schema.Association)
            {
                // Uses a suffix match, so a relationship name qualified with the namespace finds
                // its association. The suffix must follow a '.' or be the whole name.
                if (associationName.Equals(association.Name, StringComparison.OrdinalIgnoreCase)
                    || associationName.EndsWith("." + association.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return association;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the multiplicity declared on the association end whose role equals the given
        /// role, ignoring case; null when the association or the role is missing.
        /// </summary>
        private TMultiplicity1? GetMultiplicity(string associationName, string role)
        {
            var association = FindAssociation(associationName);
            if (association != null)
            {
                foreach (var end in association.End)
                {
                    if (end.Role.Equals(role, StringComparison.OrdinalIgnoreCase))
                    {
                        return end.Multiplicity;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same end lookup as GetMultiplicity, but resolves the end's type to an entity type; null
        /// when the association, role or type is not found.
        /// </summary>
        private TEntityType1 GetEntityType(string associationName, string role)
        {
            var association = FindAssociation(associationName);
            if (association != null)
            {
                foreach (var end in association.End)
                {
                    if (end.Role.Equals(role, StringComparison.OrdinalIgnoreCase))
                    {
                        return FindEntityType(end.Type);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the conceptual schema namespace prefix only when it is present. Example: with
        /// namespace "Model", "Model.Order" becomes "Order", while "Other.Order" is returned
        /// unchanged; the prefix check is case-sensitive.
        /// </summary>
        private string StripNamespace(string typeName)
        {
            var schemaNamespace = _runtime.ConceptualModels.Schema.Namespace;

            if (typeName.StartsWith(schemaNamespace + "."))
            {
                typeName = typeName.Substring(schemaNamespace.Length + 1);
            }

            return typeName;
        }

        /// <summary>
        /// Resolves a possibly namespace-qualified type name to an entity type, ignoring case;
        /// returns null rather than throwing when none matches.
        /// </summary>
        private TEntityType1 FindEntityType(string typeName)
        {
            typeName = StripNamespace(typeName);

            foreach (var et in _runtime.ConceptualModels.Schema.EntityType)
            {
                if (et.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                {
                    return et;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the foreign key information for a given connection 
        /// </summary>
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SqlConnection connection)
        {
            // Follows the same navigation-property filter as GetColumns so each synthetic
            // "<Name>Id" column gets a foreign key, but also skips properties whose target entity
            // type cannot be resolved.
            var entityTypes = _runtime.ConceptualModels.Schema.EntityType;

            foreach (var entityType in entityTypes)
            {
                foreach (var navProperty in entityType.Items.OfType<TNavigationProperty1>())
                {
                    var multiplicity = GetMultiplicity(navProperty.Relationship, navProperty.ToRole);
                    if (!multiplicity.HasValue || multiplicity.Value == TMultiplicity1.Item) continue;

                    var foreignEntityType = GetEntityType(navProperty.Relationship, navProperty.ToRole);
                    if (foreignEntityType == null) continue;
                    
                    var foreignKeyInfo = new ForeignKeyInfo();
                    // The column name must match the one built in GetColumns, or the key would
                    // refer to a column that does not exist.
                    foreignKeyInfo.ForeignKeyColumnNames.Add(navProperty.Name + "Id");
                    foreignKeyInfo.ForeignKeyTableName = TableNameFor(entityType);
                    foreignKeyInfo.PrimaryKeyTableName = TableNameFor(foreignEntityType);

                    yield return foreignKeyInfo;
                }
            }                
        }

        protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            // Treats a missing owner and "dbo", in any letter case, as the default schema.
            return String.IsNullOrEmpty(objectName.Owner) || DefaultSchema.Equals(objectName.Owner, StringComparison.OrdinalIgnoreCase);
        }

        #region CodeDom Implementation

        public override string Name
        {
            get { return DatabaseName; }
        }

        public override string DefaultDatabase
        {
            get { return Name; }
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
        /// Maps EDM primitive type names by exact, case-sensitive match; any other name, including
        /// an unrecognized casing, becomes Object.
        /// </summary>
        protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
        {
            switch (columnInfo.TypeName)
            {
                case "Binary":
                    return ModelDataType.Blob;

                case "Boolean":
                    return ModelDataType.Boolean;

                case "Byte":
                    return ModelDataType.Byte;

                case "DateTime":
                    return ModelDataType.DateTime;

                case "DateTimeOffset":
                    // DateTimeOffset has no direct counterpart here, so a warning is logged and
                    // TimeSpan is used.
                    Log.LogWarning(columnInfo.ColumnName + ": can't convert DateTimeOffset");
                    return ModelDataType.TimeSpan;

                case "Decimal":
                    return ModelDataType.Decimal;

                case "Double":
                    return ModelDataType.Double;

                case "Guid":
                    return ModelDataType.Guid;

                case "Int16":
                    return ModelDataType.Int16;

                case "Int32":
                    return ModelDataType.Int32;

                case "Int64":
                    return ModelDataType.Int64;

                case "SByte":
                    return ModelDataType.SByte;

                case "Single":
                    return ModelDataType.Single;

                case "String":
                    return ModelDataType.String;

                case "Time":
                    return ModelDataType.TimeSpan;

                case "UInt16":
                    return ModelDataType.UInt16;

                case "UInt32":
                    return ModelDataType.UInt32;

                case "UInt64":
                    return ModelDataType.UInt64;

                default:
                    return ModelDataType.Object;
            }
        }

        /// <summary>
        /// Walks shapes in the first diagram and returns the position of the first one whose
        /// generated entity name ends with tableName, ignoring case; because this is a suffix
        /// match, diagram order decides between names like "Order" and "PurchaseOrder". Returns a
        /// default Position when nothing matches.
        /// </summary>
        public override ThirdPartyModelExtractor.Position GetPosition(string tableName)
        {
            foreach (var entityTypeShape in _designer.Diagrams[0].Items.OfType<TEntityTypeShape>())
            {
                var entityType = entityTypeShape.EntityType;
                var generatedEntityName = GenerateEntityName(entityType);

                if (generatedEntityName.EndsWith(tableName, StringComparison.OrdinalIgnoreCase))
                {
                    return new Position(entityTypeShape.PointX, entityTypeShape.PointY);
                }
            }

            return new ThirdPartyModelExtractor.Position();
        }

        public override ProviderType ProviderTypeForAssociation
        {
            get { return ProviderType.SqlServer2008; }
        }

        /// <summary>
        /// Pulls the provider connection string out of the project config's Entity Framework
        /// connection string, or returns an empty string when none is found.
        /// </summary>
        public override string ConnectionStringForAssociation
        {
            get 
            {
                var metadata = GetMetadataString();
                if (metadata != null)
                {
                    var index = metadata.IndexOf(ProviderConnectionStringSpoor, StringComparison.OrdinalIgnoreCase);
                    if (index >= 0)
                    {
                        // Skips the key plus one character, the "=". Example: from provider
                        // connection string="Data Source=.;Initial Catalog=Shop" this leaves the
                        // quoted value, and the next trim removes the surrounding quotes to give
                        // Data Source=.;Initial Catalog=Shop.
                        var rest = metadata.Substring(index + ProviderConnectionStringSpoor.Length + 1).Trim();
                        var value = rest.Trim('=', '"').Trim();
                        return value;
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Walks up from the EDMX file's folder to the nearest folder holding a C# or VB project
        /// file, then looks through its *.config files for a connection string named after the
        /// mapping's CdmEntityContainer. Only IOException and SecurityException are turned into
        /// null; other exceptions, such as XML parse errors, propagate.
        /// </summary>
        private string GetMetadataString()
        {
            try
            {
                var setName = _runtime.Mappings.Mapping.EntityContainerMapping.CdmEntityContainer;
                var dir = Path.GetDirectoryName(ConnectionString);
                var dirInfo = new DirectoryInfo(dir);
                while (dirInfo.GetFiles("*.csproj").Length + dirInfo.GetFiles("*.vbproj").Length == 0)
                {
                    dirInfo = dirInfo.Parent;
                    // Reaching the root of the drive without finding a project file gives null.
                    if (dirInfo == null) return null;
                }

                foreach (var file in dirInfo.GetFiles("*.config"))
                {
                    var doc = XDocument.Load(file.FullName);
                    var configuration = doc.Element("configuration");
                    var connectionStrings = configuration != null ? configuration.Element("connectionStrings") : null;
                    if (connectionStrings == null) continue;

                    var adds = connectionStrings.Elements("add");
                    // The name must equal the entity container name exactly, with case-sensitive
                    // comparison; the first match in the first config file that has one wins.
                    var connectionString = adds.Where(e => e.Attribute("name").Value == setName)
                        .Select(e => e.Attribute("connectionString").Value).FirstOrDefault();

                    if (connectionString != null) return connectionString;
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
        #endregion
    }
}
