using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	public abstract class Provider : IEntityNameGenerator
	{
        /// <summary>
        /// These values are copied into the mapping context once, at construction; overriding them
        /// later has no effect on an existing context.
        /// </summary>
        protected virtual bool DatabaseRepresentsGuidsAsStrings { get { return true; } }
        protected virtual bool DatabaseSupportsOwners { get { return true; } }
		
		public Provider()
		{
            // Virtual members are called from the base constructor, so a subclass override runs
            // before that subclass's own constructor body and must not depend on its fields.
            _mappingContext.DatabaseRepresentsGuidsAsStrings = DatabaseRepresentsGuidsAsStrings;			
            _mappingContext.DatabaseSupportsOwners = DatabaseSupportsOwners;
		}

        public ProviderType ProviderType
        {
            get;
            private set;
        }

        private string _connectionStringImpl;
        protected string ConnectionStringRawText
        {
            get { return _connectionStringImpl; }
            set { _connectionStringImpl = value; }
        }

        private string _server;
        public string Server
        {
            get { return _server; }
            protected set { _server = value; }
        }

        private string _databaseName;
        public string Database
        {
            get { return _databaseName; }
            protected set { _databaseName = value; }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            protected set { _userName = value; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            protected set { _password = value; }
        }

        private IGenerationLog _log = NullGenerationLog.Instance;
        public IGenerationLog Log
        {
            get { return _log; }
            set { Invariant.ArgumentNotNull(value, "value"); _log = value; }
        }

        private IDesignTimeNamingStrategy _namingStrategy = DefaultExtractionNamingStrategy.Instance;
        private IOverrideClrConventions _clrNamingStrategy = StringUtils.DefaultClrConventions;
        public IDesignTimeNamingStrategy NamingStrategy
        {
            get { return _namingStrategy; }
            set
            {
                Invariant.ArgumentNotNull(value, "value");
                _namingStrategy = value;
                // The CLR convention overrides follow the naming strategy only when it also
                // implements IOverrideClrConventions; otherwise the defaults are put back, so a
                // strategy set earlier leaves nothing behind.
                _clrNamingStrategy = value as IOverrideClrConventions ?? StringUtils.DefaultClrConventions;
            }
        }

		DatabaseMappingContext _mappingContext = new DatabaseMappingContext();
		public DatabaseMappingContext MappingContext
		{
            get { return _mappingContext; }
		}

        /// <summary>
        /// Extracts an entity model from the database. Entity model will be pluralized.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="GenerationException">Thrown when ConnectionString is empty.</exception>
        public TypeModel ExtractModel()
        {
            // This check reads the abstract ConnectionString, not ConnectionStringRawText, so it
            // depends on what the subclass returns.
            if (String.IsNullOrEmpty(ConnectionString))
                throw new GenerationException("No connection string specified");
            // The parameterless overload always passes true to ExtractModel(bool).
            return ExtractModel(true);
        }

        public string GenerateEntityName(string actualName)
		{
            string name = GenerateNonSingularizedName(actualName);
            // Singularization is decided from the raw database name, while it is applied to the
            // already mapped name, so the naming strategy's mapping does not change the decision.
            if (_clrNamingStrategy.ShouldSingularize(actualName))
                name = StringUtils.Singularize(name) ?? name;
            if (NamingStrategy.UseClrNamingConventions)
                name = StringUtils.Pascalize(name) ?? name;
            return name;
		}

        public string GenerateNonSingularizedName(string actualName)
        {
            Invariant.ArgumentNotNull(actualName, "actualName");
            string name = NamingStrategy.GetEntityName(actualName);
            if (NamingStrategy.UseClrNamingConventions)
                name = GeneratePascalCasedName(name);
            return name;
        }

        public static string GeneratePascalCasedName(string actualName)
        {
            string memberName = StringUtils.Pascalize(
                            StringUtils.Underscore(
                            StringUtils.Titleize(actualName)));
            return memberName;
        }

        public static string GenerateCamelCasedName(string actualName)
        {
            string memberName = GeneratePascalCasedName(actualName);
            // Throws IndexOutOfRangeException when the Pascal-cased name is empty; "order_line"
            // gives "OrderLine" and then "orderLine".
            return Char.ToLower(memberName[0], CultureInfo.InvariantCulture) + memberName.Substring(1);
        }

		/// <summary>
		/// Instantiates a provider with a particular log to be used for logging information during the extraction.
		/// </summary>
		public static Provider CreateProvider(ProviderType providerType, IGenerationLog log)
		{
			Provider provider = CreateProvider(providerType);
			  // A null log makes the Log setter throw after the provider has been created.
			  provider.Log = log;
			return provider; 
		}

		/// <summary>
		/// Instantiates a provider with a <see cref="NullGenerationLog"/>.
		/// </summary>
		/// <param name="providerType"></param>
		/// <returns></returns>
		public static Provider CreateProvider(ProviderType providerType)
		{
            Provider provider = ProviderFactory.CreateProvider(providerType);
            // ProviderType has a private setter, so it is only set here; a provider made some
            // other way reports the enum's default value.
            provider.ProviderType = providerType;
            return provider;
		}

        /// <summary>
        /// Throws an exception if the connection string parts for the specific provider cannot be generated from the available data.
        /// </summary>
        /// <param name="userName">If true, validate the User Name.</param>
        /// <param name="password">If true, validate the Password.</param>
        /// <param name="server">If true, validate the Server.</param>
        /// <param name="failureReason">The reason the connection string cannot be formed.</param>
        /// <returns><c>False</c> if some combination of Database, UserName, Password or Server cannot be used to generate a connection string.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public bool CanFormConnectionString(bool userName, bool password, bool server, out string failureReason)
        {
            // The checks run server, then user name, then password, and only the first missing
            // value is reported, so the failure reason names one field even when several are
            // absent.
            if (server && String.IsNullOrEmpty(_server))
            {
                failureReason = Properties.Resources.NoServerSupplied;
                return false;
            }
            
            if (userName && String.IsNullOrEmpty(_userName))
            {
                failureReason = Properties.Resources.NoUserNameSupplied;
                return false;
            }

            if (password && String.IsNullOrEmpty(_password))
            {
                failureReason = Properties.Resources.NoPasswordSupplied;
                return false;
            }

            {
                failureReason = null;
                return true;
            };
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static Dictionary<string, string> ParseConnectionString(string connectionString)
        {
            // A null connection string yields an empty dictionary here, while "" goes through the
            // parse and also yields an empty one, but keyed case-insensitively.
            if (connectionString == null)
                return new Dictionary<string, string>();

            // Splitting on every ';' means a quoted value holding ';' is cut apart; empty parts
            // such as the one after a trailing ';' have no '=' and are skipped below.
            string[] stringParts = connectionString.Trim().Split(';');

            var parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (string part in stringParts)
            {
                if (part.IndexOf('=') != -1)
                {
                    string[] bits = part.Trim().Split(new[] { '=' }, 2);
                    // Unrecognised keys stay lowercased, so "Port=5432" is stored as "port"; the
                    // dictionary itself compares keys ignoring case, so lookups still work either
                    // way.
                    string partName = bits[0].ToLowerInvariant();
                    switch (partName)
                    {
                        default:
                            break;

                        case "data source":
                        case "server":
                            partName = "Server";
                            break;
                            
                        case "initial catalog":
                        case "database":
                            partName = "Database";
                            break;
                            
                        case "user id":
                        case "uid":
                        case "username":
                            partName = "UserName";
                            break;
                            
                        case "password":
                        case "pwd":
                            partName = "Password";
                            break;
                    }
                    // A key seen twice, such as both "server" and "data source", makes
                    // Dictionary.Add throw ArgumentException. Everything after the first '=' is
                    // kept, so "Password=a=b" stores "a=b".
                    parts.Add(partName, bits[1]);
                }
            }
            return parts;
        }

        protected static ParameterDirection TranslateParameterDirection(ProcedureArgumentDirection direction)
        {
            switch (direction)
            {
                // Any direction outside the three named values falls back to Input.
                default:
                    return ParameterDirection.Input;

                case ProcedureArgumentDirection.In:
                    return ParameterDirection.Input;

                case ProcedureArgumentDirection.Out:
                    return ParameterDirection.Output;

                case ProcedureArgumentDirection.Ref:
                    return ParameterDirection.InputOutput;
            }
        }

        public static object GetDefaultValue(ModelDataType dataType)
        {
            switch (dataType.DataType)
            {
                case StandardModelDataType.Decimal:
                case StandardModelDataType.Double:
                case StandardModelDataType.Int16:
                case StandardModelDataType.Int32:
                case StandardModelDataType.Int64:
                case StandardModelDataType.Single:
                case StandardModelDataType.SByte:
                case StandardModelDataType.UInt16:
                case StandardModelDataType.UInt32:
                case StandardModelDataType.UInt64:
                case StandardModelDataType.Byte:
                    // All numeric types share a boxed Int32 zero, not a zero of their own CLR
                    // type, so callers that unbox to the exact type would fail for anything but
                    // Int32.
                    return 0;

                case StandardModelDataType.String:
                    return String.Empty;
                
                case StandardModelDataType.Guid:
                    return Guid.Empty;

                case StandardModelDataType.Boolean:
                    return false;

                case StandardModelDataType.Char:
                    return '\0';

                case StandardModelDataType.DateTime:
                    // DateTime gets 2000-01-01 rather than DateTime.MinValue.
                    return new DateTime(2000, 1, 1);

                case StandardModelDataType.Blob:
                    // Large and binary types have no default value and return null.
                    return null;

                case StandardModelDataType.TimeSpan:
                    return TimeSpan.Zero;
            }
            // Types not listed, including Object and custom types, reach this throw.
            throw new ArgumentException("Unable to determine default value for " + dataType.Name, "dataType");
        }

        /// <summary>
        /// Only exact type matches count; Nullable&lt;int&gt; or an enum is not matched and throws,
        /// and a null clrType throws NullReferenceException while the message is being built.
        /// </summary>
        public static ModelDataType GetModelDataType(Type clrType)
        {
            if (clrType == typeof(byte[]))
                return ModelDataType.Blob;
            if (clrType == typeof(bool))
                return ModelDataType.Boolean;
            if (clrType == typeof(byte))
                return ModelDataType.Byte;
            if (clrType == typeof(char))
                return ModelDataType.Char;
            if (clrType == typeof(DateTime))
                return ModelDataType.DateTime;
            if (clrType == typeof(decimal))
                return ModelDataType.Decimal;
            if (clrType == typeof(double))
                return ModelDataType.Double;
            if (clrType == typeof(Guid))
                return ModelDataType.Guid;
            if (clrType == typeof(short))
                return ModelDataType.Int16;
            if (clrType == typeof(int))
                return ModelDataType.Int32;
            if (clrType == typeof(long))
                return ModelDataType.Int64;
            if (clrType == typeof(sbyte))
                return ModelDataType.SByte;
            if (clrType == typeof(float))
                return ModelDataType.Single;
            if (clrType == typeof(string))
                return ModelDataType.String;
            if (clrType == typeof(TimeSpan))
                return ModelDataType.TimeSpan;
            if (clrType == typeof(ushort))
                return ModelDataType.UInt16;
            if (clrType == typeof(uint))
                return ModelDataType.UInt32;
            if (clrType == typeof(ulong))
                return ModelDataType.UInt64;

            throw new ArgumentException("Unknown type " + clrType.FullName, "clrType");
        }

        /// <summary>
        /// The name of the provider shown to the user.
        /// </summary>
		public abstract string Name { get; }

        /// <summary>
        /// The connection string for the database.
        /// </summary>
		public abstract string ConnectionString { get; set; }

        /// <summary>
        /// The names of all databases available via the connection string.
        /// </summary>
        public abstract ICollection<string> Databases { get; }

        public abstract string DefaultDatabase { get; }

        /// <summary>
        /// By default these return the provider's own type and connection string; subclasses
        /// override them to associate with something else.
        /// </summary>
        public virtual ProviderType ProviderTypeForAssociation { get { return this.ProviderType; } }
        public virtual string ConnectionStringForAssociation { get { return this.ConnectionString; } }

        /// <summary>
        /// True if the data source has a concept of stored procedures which can be extracted.
        /// </summary>
        public abstract bool CanExtractProcedures { get; }
        /// <summary>
        /// True if the data source has a concept of views which can be extracted.
        /// </summary>
		public abstract bool CanExtractViews { get; }
        /// <summary>
        /// True if the renaming a table in external schema changes is supported.
        /// </summary>
        public abstract bool CanRenameTable { get; }
        /// <summary>
        /// True if the renaming a column in external schema changes is supported.
        /// </summary>
        public abstract bool CanRenameColumn { get; }

        /// <summary>
        /// Extract the model from the data source. Entity names will only be pluralized if <paramref name="pluralize"/> is true. Stored procedures and views wille be extracted when supported by the provider.
        /// </summary>
        /// <param name="pluralize"></param>
        /// <returns></returns>
        public abstract TypeModel ExtractModel(bool pluralize);

        /// <summary>
        /// Extracts procedures for the specified procedure names. Not meaningful for providers where CanExtractProcedures is not set.
        /// </summary>
        /// <param name="procedureNames"></param>
        /// <returns></returns>
        public abstract System.Collections.ObjectModel.ReadOnlyCollection<ProcedureModel> ExtractProcedures(IEnumerable<ProcedureName> procedureNames);

        /// <summary>
        /// Extracts views for the specified view names. Not meaningful for providers where CanExtractViews is not set.
        /// </summary>
        /// <param name="viewNames"></param>
        /// <returns></returns>
        public abstract System.Collections.ObjectModel.ReadOnlyCollection<ViewModelWithSchema> ExtractViews(IEnumerable<ViewName> viewNames);

		/// <summary>
		/// The base provider contributes no custom database types.
		/// </summary>
		public virtual IEnumerable<ModelDataType> DbCustomDataTypes
		{
			get
			{
				yield break;
	}
		}

		/// <summary>
		/// Without an override every database type maps to ClrCustomDataType.Object.
		/// </summary>
		public virtual ClrCustomDataType GetClrType(ModelDataType dbType )
		{
            return ClrCustomDataType.Object;
		}

        public abstract TypeModel ExtractModel(bool pluralize, IList<TableName> tablesToFullyPopulate);

        protected abstract ModelDataType TranslateDatabaseTypeNameCore(ColumnInfo columnInfo);

        public IDbDataTypeResolver DbDataTypeResolver
        {
            get;
            set;
        }

		public ModelDataType TranslateDatabaseTypeName(ColumnInfo columnInfo)
		{
            ModelDataType result = TranslateDatabaseTypeNameCore(columnInfo);
            // The resolver is asked only when the provider's own translation gave Object; a
            // non-null answer replaces it, and a null answer keeps Object.
            if (DbDataTypeResolver != null && result == ModelDataType.Object)
            {
                ModelDataType extendedType = DbDataTypeResolver.GetDataType(columnInfo);
                if (extendedType != null)
                    return extendedType;
            }
            return result;
		}
	}
}
