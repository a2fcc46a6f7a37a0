/*
 * Reads an Entity Framework EDMX file and presents its conceptual model as if it were a database
 * schema, so the generic extractor base can build LightSpeed entities from it. The
 * ConnectionString property holds the path of the EDMX file, not a database connection string.
 * OpenConnectionCore deserialises that file and keeps its runtime and designer sections. Every
 * other member reads from those two sections, so it must run first. Table names and columns come
 * from the conceptual entity types. Schemas, renamed tables and columns come from the mapping and
 * storage sections, diagram positions come from the designer, and an association connection string
 * comes from a project config file.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using Mindscape.LightSpeed.Generator.Extraction.Edmx1;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;

using Encoding = System.Text.Encoding;
using XmlSerializer = System.Xml.Serialization.XmlSerializer;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    public class Edmx1Extractor : ThirdPartyModelExtractor
    {

        /// <summary>
        /// Owner name treated as the default schema by IsInDefaultSchema, alongside an empty owner.
        /// </summary>
        protected const string DefaultSchema = "dbo";

        /// <summary>
        /// Key text searched for inside an Entity Framework metadata connection string; the
        /// provider's own connection string follows it.
        /// </summary>
        private const string ProviderConnectionStringSpoor = "provider connection string";

        /// <summary>
        /// Root of the deserialised EDMX document, set by OpenConnectionCore.
        /// </summary>
        private TEdmx _edmx;
        /// <summary>
        /// Runtime section holding the conceptual, storage and mapping models; nearly every lookup
        /// below reads it and fails if it is still null.
        /// </summary>
        private TRuntime _runtime;
        /// <summary>
        /// Designer section; its first diagram supplies the database name and the entity shape
        /// positions.
        /// </summary>
        private TDesigner _designer;


        public override string ConnectionString { get; set; }


        /// <summary>
        /// Uses the name of the first designer diagram, or null when there are no diagrams.
        /// </summary>
        protected override string DatabaseName
        {
            get
            {
                if (_designer.Diagrams.Length > 0)
                {
                    return _designer.Diagrams[0].Name;
                }

                return null;
            }
        }


        /// <summary>
        /// Fills _edmx, _runtime and _designer from the file named by ConnectionString. If the file
        /// holds several runtime or designer items, the last one of each kind wins because the loop
        /// overwrites the fields.
        /// </summary>
        protected override SqlConnection OpenConnectionCore()
        {
            // Deserialise the XML into object model
            var serialiser = new XmlSerializer(typeof(TEdmx));
            using (var reader = XmlReader.Create(this.ConnectionString))
            {
                _edmx = (TEdmx)serialiser.Deserialize(reader);
            }

            foreach (var item in _edmx.Items)
            {
                var runtimeItem = item as TRuntime;
                var designerItem = item as TDesigner;

                if (runtimeItem != null)
                {
                    _runtime = runtimeItem;
                }

                if (designerItem != null)
                {
                    _designer = designerItem;
                }
            }

            // We don't actually have a database connection for the edmx1 file, so just return null
            return null;
        }


        /// <summary>
        /// Yields one table name per conceptual entity type, in document order, each paired with
        /// the schema of its storage entity set when the mapping leads to one.
        /// </summary>
        protected override IEnumerable<TableName> GetTableNames(SqlConnection connection)
        {
            foreach (var entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                yield return TableNameFor(entityType);
            }
        }


        /// <summary>
        /// When the mapped storage entity set's name differs from the generated entity name,
        /// ignoring case, the entity gets a table attribute naming that store set. For example,
        /// entity Order mapped to store set Orders gets a table name of Orders.
        /// </summary>
        protected override void OnEntityModelCreated(EntityModel entity, TableName sourceTable)
        {
            var entityType = FindEntityType(sourceTable);
            var storageEntitySet = GetStorageEntitySetFor(entityType);

            if (!entity.Name.Equals(storageEntitySet, StringComparison.OrdinalIgnoreCase))
            {
                var tableAttribute = GetOrAddTableAttribute(entity);
                tableAttribute.Name = storageEntitySet;
            }
        }


        /// <summary>
        /// Walks every entity set mapping and type mapping. It returns the StoreEntitySet of the
        /// first mapping fragment of the first type mapping that matches the entity, or null if
        /// none matches or the match has no fragments.
        /// </summary>
        private string GetStorageEntitySetFor(TEntityType1 entityType)
        {
            foreach (var entitySetMapping in _runtime.Mappings.Mapping.EntityContainerMapping.Items.OfType<TEntitySetMapping>())
            {
                foreach (var entityTypeMapping in entitySetMapping.Items.OfType<TEntityTypeMapping>())
                {
                    if (this.Matches(entityTypeMapping.TypeName, entityType))
                    {
                        foreach (var storageEntitySet in entityTypeMapping.MappingFragment.Select(f => f.StoreEntitySet))
                        {
                            return storageEntitySet;
                        }
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Looks through every storage entity container for an entity set with this name, ignoring
        /// case, and returns null when none exists.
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
        /// Chains the mapping lookup and the storage model lookup; null at either step yields a
        /// null schema rather than an error.
        /// </summary>
        private string GetStorageSchema(TEntityType1 entityType)
        {
            var storageEntitySet = this.GetStorageEntitySetFor(entityType);

            if (storageEntitySet != null)
            {
                var storageModel = this.GetStorageModel(storageEntitySet);
                if (storageModel != null)
                {
                    return storageModel.Schema;
                }
            }

            return null;
        }


        /// <summary>
        /// The table keeps the conceptual entity name, not the store name; the store name is
        /// applied later by OnEntityModelCreated.
        /// </summary>
        private TableName TableNameFor(TEntityType1 entityType)
        {
            return new TableName(entityType.Name, GetStorageSchema(entityType));
        }


        /// <summary>
        /// Matches the conceptual entity name against the table name, ignoring case. Unlike the
        /// string overload below, this one throws when nothing matches, because every table name it
        /// receives was produced from an entity type.
        /// </summary>
        private TEntityType1 FindEntityType(TableName tableName)
        {
            foreach (var entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                if (entityType.Name.Equals(tableName.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return entityType;
                }
            }

            throw new GenerationException("Couldn't find expected table " + tableName);
        }


        /// <summary>
        /// Returns null for any text that is not an invariant-culture integer, including null. For
        /// example, "50" gives 50 and "Max" gives null.
        /// </summary>
        private static int? SafeGetInteger(string value)
        {
            int result;
            if (Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return null;
        }


        /// <summary>
        /// First yields one column per scalar property, then one synthetic foreign key column per
        /// qualifying navigation property. GetForeignKeys builds the same column names, so the two
        /// must stay in step.
        /// </summary>
        protected override IEnumerable<ColumnInfo> GetColumns(SqlConnection connection, TableName tableName)
        {
            var entityType = this.FindEntityType(tableName);
            foreach (var entityProperty in entityType.Items.OfType<TEntityProperty1>())
            {
                var column = new ColumnInfo()
                {
                    ColumnName = entityProperty.Name,
                    IsNullable = entityProperty.Nullable,
                    IsPrimaryKeyColumn = entityType.Key.Any(k => k.Name == entityProperty.Name),
                    Length = SafeGetInteger(entityProperty.MaxLength),
                    Precision = SafeGetInteger(entityProperty.Precision),
                    Scale = SafeGetInteger(entityProperty.Scale),
                    TypeName = entityProperty.Type
                };

                // A column is marked as mapped from another name only when the store column
                // differs from the property name, ignoring case.
                var scalarMapping = this.FindScalarMapping(entityType, entityProperty);
                if (scalarMapping != null && !scalarMapping.ColumnName.Equals(entityProperty.Name, StringComparison.OrdinalIgnoreCase))
                {
                    column.ColumnMappedFrom = scalarMapping.ColumnName;
                }

                yield return column;
            }

            // Each navigation property whose target end has a multiplicity other than
            // TMultiplicity1.Item gets an Int32 column named after it plus "Id". For example,
            // Customer gives CustomerId. The column is nullable only for TMultiplicity1.Item01.
            // Ends whose association cannot be found are skipped.
            foreach (var navProperty in entityType.Items.OfType<TNavigationProperty1>())
            {
                var multiplicity = GetMultiplicity(navProperty.Relationship, navProperty.ToRole);
                if (multiplicity != null && multiplicity != TMultiplicity1.Item)
                {
                    // Generate a foreign key for the navigation property
                    ColumnInfo column = new ColumnInfo
                    {
                        ColumnName = navProperty.Name + "Id",
                        IsNullable = multiplicity == TMultiplicity1.Item01,
                        TypeName = "Int32"
                    };

                    yield return column;
                }
            }
        }


        /// <summary>
        /// Uses the same walk as GetStorageEntitySetFor. It searches every fragment of each
        /// matching type mapping and returns the first scalar property whose name equals the entity
        /// property's name, ignoring case, or null.
        /// </summary>
        private TScalarProperty FindScalarMapping(TEntityType1 entityType, TEntityProperty1 entityProperty)
        {
            foreach (var entitySetMapping in _runtime.Mappings.Mapping.EntityContainerMapping.Items.OfType<TEntitySetMapping>())
            {
                foreach (var entityTypeMapping in entitySetMapping.Items.OfType<TEntityTypeMapping>())
                {
                    if (this.Matches(entityTypeMapping.TypeName, entityType))
                    {
                        foreach (var fragment in entityTypeMapping.MappingFragment)
                        {
                            var query = from p in fragment.Items.OfType<TScalarProperty>() where p.Name.Equals(entityProperty.Name, StringComparison.OrdinalIgnoreCase) select p;
                            foreach (var scalar in query)
                            {
                                return scalar;
                            }
                        }
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Accepts both plain and IsTypeOf type names. For example, "IsTypeOf(Ns.Order)" loses its
        /// prefix to give "Ns.Order)", the parentheses are trimmed to give "Ns.Order", and
        /// stripping namespace "Ns" leaves "Order", which is then compared with the entity name
        /// ignoring case.
        /// </summary>
        private bool Matches(string typeName, TEntityType1 entityType)
        {
            if (typeName.StartsWith("IsTypeOf(", StringComparison.OrdinalIgnoreCase))
            {
                typeName = typeName.Substring("IsTypeOf(".Length);
                typeName = typeName.Trim('(', ')');
            }

            typeName = this.StripNamespace(typeName);

            return typeName.Equals(entityType.Name, StringComparison.OrdinalIgnoreCase);
        }


        private TAssociation1 FindAssociation(string associationName)
        {
            foreach (var association in _runtime.ConceptualModels.Schema.Association)
            {
                // The match is by suffix, so "Ns.FK_Order_Customer" finds "FK_Order_Customer". The
                // suffix must follow a '.' or be the whole name.
                if (associationName.Equals(association.Name, StringComparison.OrdinalIgnoreCase)
                    || associationName.EndsWith("." + association.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return association;
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the multiplicity of the association end whose role matches, ignoring case, or
        /// null when the association or the role is not found.
        /// </summary>
        private TMultiplicity1? GetMultiplicity(string associationName, string role)
        {
            var association = this.FindAssociation(associationName);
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
        /// Resolves the entity type at the named end of the association through the string overload
        /// of FindEntityType, so an unknown type yields null instead of an exception.
        /// </summary>
        private TEntityType1 GetEntityType(string associationName, string role)
        {
            var association = this.FindAssociation(associationName);
            if (association != null)
            {
                foreach (var end in association.End)
                {
                    if (end.Role.Equals(role, StringComparison.OrdinalIgnoreCase))
                    {
                        return this.FindEntityType(end.Type);
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Removes the conceptual schema namespace plus its dot only when it is a prefix. This
        /// comparison is case-sensitive, unlike the name comparisons around it. For example, with
        /// namespace "Ns", "Ns.Order" becomes "Order" and "Other.Order" is returned unchanged.
        /// </summary>
        private string StripNamespace(string typeName)
        {
            string prefix = _runtime.ConceptualModels.Schema.Namespace;
            if (typeName.StartsWith(prefix + "."))
            {
                typeName = typeName.Substring(prefix.Length + 1);
            }
            return typeName;
        }


        /// <summary>
        /// Looks up an entity type by its optionally namespace-qualified name and returns null on
        /// no match.
        /// </summary>
        private TEntityType1 FindEntityType(string typeName)
        {
            typeName = this.StripNamespace(typeName);

            foreach (var entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                if (entityType.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                {
                    return entityType;
                }
            }

            return null;
        }


        /// <summary>
        /// For every navigation property that would get a synthetic column in GetColumns, yields a
        /// key from the owning entity's table to the target entity's table. The key uses that same
        /// "&lt;name&gt;Id" column. Properties whose target type cannot be resolved are skipped.
        /// </summary>
        protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SqlConnection connection)
        {
            foreach (var entityType in _runtime.ConceptualModels.Schema.EntityType)
            {
                foreach (var navProperty in entityType.Items.OfType<TNavigationProperty1>())
                {
                    var multiplicity = GetMultiplicity(navProperty.Relationship, navProperty.ToRole);
                    if (multiplicity != null && multiplicity != TMultiplicity1.Item)
                    {
                        var refType = GetEntityType(navProperty.Relationship, navProperty.ToRole);
                        if (refType == null)
                        {
                            continue;
                        }

                        var foreignKey = new ForeignKeyInfo();
                        foreignKey.ForeignKeyColumnNames.Add(navProperty.Name + "Id");
                        foreignKey.ForeignKeyTableName = TableNameFor(entityType);
                        foreignKey.PrimaryKeyTableName = TableNameFor(refType);
                        yield return foreignKey;
                    }
                }
            }
        }


        /// <summary>
        /// An owner counts as the default schema when it is null, empty or equal to DefaultSchema,
        /// ignoring case.
        /// </summary>
        protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
        {
            return string.IsNullOrEmpty(objectName.Owner) || string.Equals(Edmx1Extractor.DefaultSchema, objectName.Owner, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Name and DefaultDatabase both resolve to the first diagram's name, so both are null when
        /// the designer has no diagrams.
        /// </summary>
        public override string Name
        {
            get { return this.DatabaseName; }
        }

        public override string DefaultDatabase
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Tables and columns come from the model file, so the extractor reports that neither can
        /// be renamed.
        /// </summary>
        public override bool CanRenameTable
        {
            get { return false; }
        }

        public override bool CanRenameColumn
        {
            get { return false; }
        }


        /// <summary>
        /// Maps conceptual EDM primitive type names to model types. The match is case-sensitive,
        /// and any name not listed falls back to Object.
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
                    // DateTimeOffset has no direct counterpart here; a warning naming the column
                    // is logged and the column is typed as TimeSpan.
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
        /// Finds the first shape in the first diagram whose generated entity name ends with the
        /// table name, ignoring case, and returns its coordinates. Because the test is a suffix
        /// match, table "Order" also matches a shape for "PurchaseOrder" if that comes first. No
        /// match gives default(Position).
        /// </summary>
        public override Position GetPosition(string tableName)
        {
            foreach (var entityTypeShape in _designer.Diagrams[0].Items.OfType<TEntityTypeShape>())
            {
                var entityName = entityTypeShape.EntityType;
                var generatedName = this.GenerateEntityName(entityName);
                if (generatedName.EndsWith(tableName, StringComparison.OrdinalIgnoreCase))
                {
                    return new Position(entityTypeShape.PointX, entityTypeShape.PointY);
                }
            }

            return default(Position);
        }


        /// <summary>
        /// Always reports SQL Server 2008 as the provider for the association connection.
        /// </summary>
        public override ProviderType ProviderTypeForAssociation
        {
            get
            {
                return ProviderType.SqlServer2008;
            }
        }


        /// <summary>
        /// Pulls the provider's connection string out of the Entity Framework metadata string. For
        /// example, a metadata string ending with provider connection string="Data Source=.;Initial
        /// Catalog=Shop" is cut after the key text and one more character. The remaining leading
        /// and trailing '=', quote characters and spaces are trimmed, giving Data Source=.;Initial
        /// Catalog=Shop. Without a metadata string or the key text, the result is empty.
        /// </summary>
        public override string ConnectionStringForAssociation
        {
            get
            {
                var metadataString = this.GetMetadataString();
                if (metadataString != null)
                {
                    var connectionStringIndex = metadataString.IndexOf(ProviderConnectionStringSpoor, StringComparison.OrdinalIgnoreCase);
                    if (connectionStringIndex >= 0)
                    {
                        var adoConnection = metadataString.Substring(connectionStringIndex + ProviderConnectionStringSpoor.Length + 1).Trim();
                        var connectionString = adoConnection.Trim('=', '"').Trim();
                        return connectionString;
                    }
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Finds the configuration entry for the model's container name. It returns null when there
        /// is no project directory, no matching entry, or an IO or security error.
        /// </summary>
        private string GetMetadataString()
        {
            try
            {
                // The config entry is looked up under the conceptual entity container name given
                // in the mapping.
                string setName = _runtime.Mappings.Mapping.EntityContainerMapping.CdmEntityContainer;

                // The search starts in the EDMX file's own directory.
                var fileDirectory = Path.GetDirectoryName(this.ConnectionString);
                var directory = new DirectoryInfo(fileDirectory);

                // Search back for .csproj to find project root
                while (directory.GetFiles("*.csproj").Length + directory.GetFiles("*.vbproj").Length == 0)
                {
                    // Reaching the file system root without finding a C# or VB project file ends
                    // the search with null.
                    directory = directory.Parent;
                    if (directory == null)
                    {
                        return null;
                    }
                }

                // Each *.config file in the project directory is checked in the order the file
                // system returns them, and the first matching entry wins.
                foreach (var configFile in directory.GetFiles("*.config"))
                {
                    XDocument config;
                    // DTDs are parsed but no XmlResolver is set, so external resources they
                    // reference are not loaded.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                    using (var configReader = XmlReader.Create(configFile.FullName, settings))
                    {
                        config = XDocument.Load(configReader);
                    }
                    // Only add elements directly under configuration/connectionStrings are
                    // considered; the name comparison is exact and case-sensitive.
                    var connections = config.Elements("configuration").Elements("connectionStrings").Elements("add");
                    var found = connections.Where(e => e.Attribute("name").Value == setName)
                                           .Select(e => e.Attribute("connectionString").Value)
                                           .FirstOrDefault();

                    if (found != null)
                    {
                        return found;
                    }
                }

                return null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (System.Security.SecurityException)
            {
                return null;
            }
        }
    }
}
