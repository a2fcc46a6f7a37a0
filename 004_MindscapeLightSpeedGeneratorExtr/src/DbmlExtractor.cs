/*
 * Reads a LINQ to SQL DBML file, whose path is held in ConnectionString, and supplies its tables,
 * inheritance types, columns and foreign-key associations to the ThirdPartyModelExtractor base as
 * if they were read from a database. OpenConnectionCore must run first: it deserializes the DBML
 * and an optional ".layout" diagram and builds one type-hierarchy tree per table. It returns a
 * null connection, and the overrides shown here never use the connection argument. Each derived
 * type is reported as its own TableName carrying its storage table's owner, and FindTable maps
 * such names back to the table and type. OnEntityModelCreated links each entity to a base entity
 * only if that base entity was created earlier, and GetPosition reads diagram coordinates.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Mindscape.LightSpeed.Generator.Extraction.DbmlSchema;
using Mindscape.LightSpeed.Generator.ExtensionMethods;
using Mindscape.LightSpeed.Generator.Model;
using Mindscape.LightSpeed.Generator.Model.Attributes;
using Type = Mindscape.LightSpeed.Generator.Extraction.DbmlSchema.Type;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	/// <summary>
	/// Extracts the model from a LINQ to SQL DBML file
	/// </summary>
	public class DbmlExtractor : ThirdPartyModelExtractor
	{
		/// <summary>
		/// Schema that IsInDefaultSchema treats as default, along with an empty or null owner.
		/// </summary>
		protected const string DefaultSchema = "dbo";

		/// <summary>
		/// Set by OpenConnectionCore; DatabaseName and the table, column and key overrides
		/// dereference it, so they need that call first.
		/// </summary>
		private Database _database;
		/// <summary>
		/// Stays null when no layout file exists, a case GetPosition handles.
		/// </summary>
		private ORDesignerObjectsDiagram _diagram;
		/// <summary>
		/// One root entry per table, each the top of a tree built from nested Type1 subtypes.
		/// </summary>
		private List<TypeHierarchyEntry> _typeHierarchy;

		public override string ConnectionString { get; set; }

		protected override string DatabaseName
		{
			get { return _database.Name; }
		}

		protected override SqlConnection OpenConnectionCore()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Database));
			using (XmlReader reader = XmlReader.Create(this.ConnectionString))
			{
				_database = (Database) serializer.Deserialize(reader);
			}
			serializer = new XmlSerializer(typeof(ORDesignerObjectsDiagram));
			// The layout path is the DBML path plus ".layout", so "Model.dbml" pairs with
			// "Model.dbml.layout".
			if ((File.Exists(this.ConnectionString + ".layout")))
			using (XmlReader reader = XmlReader.Create(this.ConnectionString + ".layout"))
			{
				_diagram = (ORDesignerObjectsDiagram) serializer.Deserialize(reader);
			}

			// Rebuilt on each call, so repeated opens do not duplicate entries.
			_typeHierarchy = new List<TypeHierarchyEntry>();
			foreach (Table table in this._database.Table)
			{
				_typeHierarchy.Add(TypeHierarchyEntry.Create(table.Type, null));
			}

			return null;
		}

		/// <summary>
		/// Matching is by reference, so the argument must come from the currently loaded _database;
		/// throws GenerationException when no tree holds it.
		/// </summary>
		private TypeHierarchyEntry FindType(Type type)
		{
			foreach (TypeHierarchyEntry typeHierarchyEntry in _typeHierarchy)
			{
				TypeHierarchyEntry entry = typeHierarchyEntry.Find(type);
				if (entry != null)
					return entry;
			}

			throw new GenerationException("Type not found: " + type.Name);
		}

		/// <summary>
		/// Yields each table's own type, followed by all of its derived types depth first.
		/// </summary>
		protected override IEnumerable<TableName> GetTableNames(SqlConnection connection)
		{
			foreach (Table table in this._database.Table)
			{
				TableName tableName = GetTableName(table);
				yield return tableName;

				foreach (TableName derivedTableName in GetDerivedTypes(table.Type, tableName))
					yield return derivedTableName;
			}
		}

		private IEnumerable<TableName> GetDerivedTypes(Type type, TableName storageTable)
		{
			foreach (Type derivedType in GetDerivedTypes(type, false))
			{
				yield return new TableName(derivedType.Name, storageTable.Owner);
			}
		}

		/// <summary>
		/// Pre-order walk: for A with subtypes B (which has subtype C) and D, this yields B, C, D,
		/// with A first when includeBaseType is true.
		/// </summary>
		private IEnumerable<Type> GetDerivedTypes(Type type, bool includeBaseType)
		{
			if (includeBaseType)
				yield return type;

			if (type.Type1 != null)
			{
				foreach (Type derivedType in type.Type1)
				{
					yield return derivedType;
					foreach (Type subDerivedType in GetDerivedTypes(derivedType, false))
						yield return subDerivedType;
				}
			}
		}

		/// <summary>
		/// Keyed by DBML type so that a derived type can find the entity already built for its base
		/// type.
		/// </summary>
		private Dictionary<Type, EntityModel> _createdEntities = new Dictionary<Type, EntityModel>();

		/// <summary>
		/// The table name loses its schema prefix, so "dbo.Orders" becomes "Orders"; every type in
		/// a hierarchy gets its storage table's name.
		/// </summary>
		protected override void OnEntityModelCreated(EntityModel entity, TableName sourceTable)
		{
			Type type;
			Table table = FindTable(sourceTable, out type);

			string tableName = table.Name;
			int schemeMarker = tableName.IndexOf('.');
			if (schemeMarker >= 0)
				tableName = tableName.Substring(schemeMarker +  1);
			TableAttributeModel tableAttributeModel = GetOrAddTableAttribute(entity);
			tableAttributeModel.Name = tableName;

			TypeHierarchyEntry typeHierarchy = FindType(type);
			// If the base type's entity has not been created yet, no base link or discriminator is
			// added.
			if (typeHierarchy.BaseType != null && _createdEntities.ContainsKey(typeHierarchy.BaseType.ImplementationType))
			{
				entity.BaseEntity = _createdEntities[typeHierarchy.BaseType.ImplementationType];

				// The discriminator column is read from the hierarchy's root type, and its value
				// is this type's InheritanceCode.
				Column discriminatorColumn = typeHierarchy.RootType.Items.OfType<Column>().FirstOrDefault(c => c.IsDiscriminator);
				if (discriminatorColumn != null)
				{
					entity.Attributes.Add(new DiscriminatorAttributeModel() {DiscriminatorName = GetPropertyName(discriminatorColumn), Value = type.InheritanceCode});
				}
			}

			// Clearing the visibility bits leaves NotPublic, which has the value zero.
			if (type.AccessModifier == AccessModifier.Internal)
				entity.TypeAttributes = entity.TypeAttributes & (~TypeAttributes.VisibilityMask);

			if (type.Modifier == ClassModifier.Abstract)
				entity.TypeAttributes |= TypeAttributes.Abstract;

			// Fields are matched to columns by property name using case-sensitive equality;
			// unmatched fields keep their attributes.
			foreach (Field field in entity.Fields)
			{
				Column column = type.Items.OfType<Column>().FirstOrDefault(c => GetPropertyName(c) == field.Name);

				if (column != null)
				{
					// Only the member-access bits are replaced; the other property attribute bits
					// are kept.
					field.PropertyAttributes = GetAccessModifier(column.AccessModifier) | (field.PropertyAttributes & (~MethodAttributes.MemberAccessMask));

					if (column.Modifier == MemberModifier.Virtual)
						field.PropertyAttributes |= MethodAttributes.Virtual;
				}
			}

			_createdEntities[type] = entity;
		}

		/// <summary>
		/// Any value not listed maps to Public.
		/// </summary>
		private static MethodAttributes GetAccessModifier(AccessModifier accessModifier)
		{
			switch (accessModifier)
			{
				case AccessModifier.Internal:
					return MethodAttributes.Assembly;
				case AccessModifier.Private:
					return MethodAttributes.Private;
				case AccessModifier.Protected:
					return MethodAttributes.Family;
				case AccessModifier.ProtectedInternal:
					return MethodAttributes.FamORAssem;
				case AccessModifier.Public:
				default:
					return MethodAttributes.Public;
			}
		}

		/// <summary>
		/// The name is the type name, not the table name; the owner is the text before the first
		/// dot, or null. A table "dbo.Order" with type "Customer" gives ("Customer", "dbo").
		/// </summary>
		private static TableName GetTableName(Table table)
		{
			string owner = null;
			string tableName = table.Name;
			int schemeMarker = tableName.IndexOf('.');
			if (schemeMarker >= 0)
				owner = tableName.Substring(0, schemeMarker);
			TableName name = new TableName(table.Type.Name, owner);
			return name;
		}

		/// <summary>
		/// Searches each table's whole hierarchy, base type included, ignoring case; the first
		/// table in DBML order wins. Throws GenerationException when nothing matches.
		/// </summary>
		private Table FindTable(TableName tableName, out Type type)
		{
			foreach (Table table2 in this._database.Table)
			{
				IEnumerable<Type> derivedTypes = this.GetDerivedTypes(table2.Type, true);

				var foundType = derivedTypes.FirstOrDefault(t => t.Name.Equals(tableName.Name, StringComparison.OrdinalIgnoreCase));
				if (foundType != null)
				{
					type = foundType;
					return table2;
				}
			}

			throw new GenerationException("Couldn't find expected table " + tableName);
		}

		/// <summary>
		/// Same search by bare type name, returning only the storage table.
		/// </summary>
		private Table FindTable(string typeName)
		{
			foreach (Table table2 in this._database.Table)
			{
				IEnumerable<Type> derivedTypes = this.GetDerivedTypes(table2.Type, true);

				var foundType = derivedTypes.FirstOrDefault(t => t.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase));
				if (foundType != null)
				{
					return table2;
				}
			}

			throw new GenerationException("Couldn't find expected table " + typeName);
		}

		/// <summary>
		/// Columns come from the named type's own Items only, so a derived type's columns do not
		/// include those declared on its base type.
		/// </summary>
		protected override IEnumerable<ColumnInfo> GetColumns(SqlConnection connection, TableName tableName)
		{
			Type type;
			FindTable(tableName, out type);

			foreach (Column column in type.Items.OfType<Column>())
			{
				string propertyName = GetPropertyName(column);

				var columnInfo = new ColumnInfo();
				columnInfo.ColumnName = propertyName;
				// Nullable and primary-key flags are true only when the DBML both specifies the
				// attribute and sets it true.
				columnInfo.IsNullable = column.CanBeNullSpecified && column.CanBeNull;
				columnInfo.IsPrimaryKeyColumn = column.IsPrimaryKeySpecified && column.IsPrimaryKey;
				// The DBML gives no length here, so zero is always reported.
				columnInfo.Length = 0;
				columnInfo.TypeName = column.Type;
				
				// For example, Member "CustomerName" on column Name "Name" records "Name" as the
				// source column.
				if (!columnInfo.ColumnName.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
				{
					// mapped property
					columnInfo.ColumnMappedFrom = column.Name;
				}

				yield return columnInfo;
			}
		}

		/// <summary>
		/// Prefers the Member (property) name and falls back to the column name when Member is null
		/// or empty.
		/// </summary>
		private static string GetPropertyName(Column column)
		{
			string propertyName = column.Member;
			if (string.IsNullOrEmpty(propertyName))
				propertyName = column.Name;
			return propertyName;
		}


		/// <summary>
		/// Visits associations on each table's root type only, and skips those not marked as
		/// foreign keys.
		/// </summary>
		protected override IEnumerable<ForeignKeyInfo> GetForeignKeys(SqlConnection connection)
		{
			foreach (Table table in this._database.Table)
			{
				foreach (Association association in table.Type.Items.OfType<Association>())
				{
					if (!association.IsForeignKey)
						continue;

					ForeignKeyInfo foreignKeyInfo = new ForeignKeyInfo();
					foreignKeyInfo.ForeignKeyTableName = GetTableName(table);
					if (association.ThisKey != null)
					{
						// ThisKey is comma-separated, so "OrderId, LineNo" yields "OrderId" and
						// "LineNo".
						foreach (string columnName in association.ThisKey.Split(','))
							foreignKeyInfo.ForeignKeyColumnNames.Add(columnName.Trim());
					}
					// The association's Type may name a derived type; FindTable resolves it to its
					// storage table.
					foreignKeyInfo.PrimaryKeyTableName = GetTableName(FindTable(association.Type));

					yield return foreignKeyInfo;
				}
			}
		}

		protected override bool IsInDefaultSchema(DatabaseObjectName objectName)
		{
			return String.IsNullOrEmpty(objectName.Owner) || DefaultSchema.Equals(objectName.Owner, StringComparison.OrdinalIgnoreCase);
		}


        /// <summary>
        /// Minimal layout schema: only classShape elements under nestedChildShapes are read, each
        /// with its moniker name and bounds string.
        /// </summary>
        [XmlRoot("ordesignerObjectsDiagram")]
        public class ORDesignerObjectsDiagram
        {
            [XmlArray("nestedChildShapes")]
            [XmlArrayItem("classShape")]
            public ClassShape[] NestedChildShapes { get; set; }
        }

        public class ClassShape
        {
            public DataClassMoniker DataClassMoniker { get; set; }

            [XmlAttribute("absoluteBounds")]
            public string AbsoluteBounds { get; set; }
        }

        public class DataClassMoniker
        {
            [XmlAttribute]
            public string Name { get; set; }
        }

        /// <summary>
        /// Tree node mirroring the nested Type1 structure, with a back-link to the parent for
        /// base-type and root lookups.
        /// </summary>
        private class TypeHierarchyEntry
        {
            private List<TypeHierarchyEntry> _derivedTypes = new List<TypeHierarchyEntry>();

	        public Type ImplementationType { get; private set; }
            public TypeHierarchyEntry BaseType { get; private set; }
            public IList<TypeHierarchyEntry> DerivedTypes { get { return this._derivedTypes;  } }

            public static TypeHierarchyEntry Create(Type type, TypeHierarchyEntry baseType)
            {
                TypeHierarchyEntry returnObject = new TypeHierarchyEntry() {ImplementationType = type, BaseType = baseType};

                if (type.Type1 != null)
                {
                    foreach (var subType in type.Type1)
                    {
                        returnObject.DerivedTypes.Add(Create(subType, returnObject));
                    }
                }

                return returnObject;
            }

            /// <summary>
            /// Walks BaseType links upward until it reaches an entry with no parent.
            /// </summary>
            public Type RootType
            {
                get
                {
                    if (this.BaseType == null)
                        return this.ImplementationType;

                    return this.BaseType.RootType;
                }
            }

            /// <summary>
            /// Depth-first search by reference; returns null when neither this node nor any
            /// descendant holds the type.
            /// </summary>
            public TypeHierarchyEntry Find(Type type)
            {
                if (ReferenceEquals(ImplementationType, type))
                    return this;

                foreach (TypeHierarchyEntry entry in this.DerivedTypes)
                {
                    TypeHierarchyEntry searchedEntry = entry.Find(type);
                    if (searchedEntry != null)
                        return searchedEntry;
                }

                return null;
            }
        }

		public override string Name
		{
			// Returns an empty string until OpenConnectionCore has loaded the database.
			get { return this._database == null ? String.Empty : this._database.Name; }
		}

		public override string DefaultDatabase
		{
			get { return this.Name; }
		}

		/// <summary>
		/// Renaming is reported as unsupported for both tables and columns.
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
		/// Matching is exact and case-sensitive on the CLR type name from the DBML; any unlisted
		/// name becomes Object.
		/// </summary>
		protected override ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo)
		{
			switch (columnInfo.TypeName)
			{
				case "System.Data.Linq.Binary":
					return ModelDataType.Blob;
				case "System.Boolean":
					return ModelDataType.Boolean;
				case "System.Byte":
					return ModelDataType.Byte;
				case "System.DateTime":
					return ModelDataType.DateTime;
				case "System.Decimal":
					return ModelDataType.Decimal;
				case "System.Double":
					return ModelDataType.Double;
				case "System.Guid":
					return ModelDataType.Guid;
				case "System.Int16":
					return ModelDataType.Int16;
				case "System.Int32":
					return ModelDataType.Int32;
				case "System.Int64":
					return ModelDataType.Int64;
				case "System.SByte":
					return ModelDataType.SByte;
				case "System.Single":
					return ModelDataType.Single;
				case "System.String":
					return ModelDataType.String;
				case "System.TimeSpan":
					return ModelDataType.TimeSpan;
				case "System.UInt16":
					return ModelDataType.UInt16;
				case "System.UInt32":
					return ModelDataType.UInt32;
				case "System.UInt64":
					return ModelDataType.UInt64;
				case "Object":
				default:
					return ModelDataType.Object;
			}
		}

		/// <summary>
		/// A shape matches when its moniker name ends with tableName, ignoring case, and the first
		/// match in diagram order wins. The bounds "1.5,2.25,3,1" give the position (1.5, 2.25).
		/// Parsing uses the current culture.
		/// </summary>
		public override ThirdPartyModelExtractor.Position GetPosition(string tableName)
		{
			if (_diagram == null || _diagram.NestedChildShapes == null)
				return new ThirdPartyModelExtractor.Position();

			foreach (ClassShape shape in _diagram.NestedChildShapes)
			{
				if (shape.DataClassMoniker.Name.EndsWith(tableName, StringComparison.OrdinalIgnoreCase))
				{
					string[] positions = shape.AbsoluteBounds.Split(new[] {','});
					return new ThirdPartyModelExtractor.Position( double.Parse(positions[0]), double.Parse(positions[1]));
				}
			}

			return new ThirdPartyModelExtractor.Position();
		}

		public override ProviderType ProviderTypeForAssociation
		{
			get { return ProviderType.MsSql; }
		}

		public override string ConnectionStringForAssociation
		{
			// Null when the DBML has no Connection element.
			get { return this._database.Connection != null ? this._database.Connection.ConnectionString : null; }
		}
	}
}
