/*
 * Column data types for migrations: twenty-two built-in types exposed as static fields, plus
 * custom names resolved through FromName. FromName scans the standard list case-insensitively
 * first, then falls back to a cache that creates one NamedTypeModelDataType per distinct name.
 * Each instance converts itself to the generator model's type through ToDb and reports through
 * IsVariableSize whether it is variable size. The static fields must be initialised before the
 * standard list that gathers them, and their textual order guarantees this.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using db = Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Migrations
{
    public abstract class ModelDataType
    {
        /// <summary>
        /// Set once by the constructor: for standard types it is the enum member's name, and for
        /// custom types it is the caller's spelling.
        /// </summary>
        private readonly string _name;

        /// <summary>
        /// Subclasses map themselves to the generator model's data type, standard types by enum
        /// value and named types by name.
        /// </summary>
        internal abstract db.ModelDataType ToDb();
        /// <summary>
        /// True only for the String and Blob standard types; named types always report false.
        /// </summary>
        internal abstract bool IsVariableSize { get; }

        protected ModelDataType(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Standard types win over custom ones: "int32" or "INT32" returns the shared Int32
        /// instance, because names are compared ordinally while ignoring case. Any other name is
        /// cached, so "Money" and "money" return the same object, whose Name keeps the spelling
        /// from the first call. A null name matches no standard type and then throws
        /// ArgumentNullException from the dictionary lookup.
        /// </summary>
        public static ModelDataType FromName(string name)
        {
            foreach (ModelDataType dataType in _standardTypes)
            {
                if (dataType.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return dataType;
            }

            ModelDataType modelDataType;
            // Creates and stores an entry the first time a name is seen, so later calls return
            // that same instance.
            if (!_customTypes.TryGetValue(name, out modelDataType))
            {
                modelDataType = new NamedTypeModelDataType(name);
                _customTypes[name] = modelDataType;
            }
            
            return modelDataType;
        }

        /// <summary>
        /// Keys are case-insensitive, matching the standard-type comparison in FromName. As a
        /// static initialiser it is set up before any FromName call can run.
        /// </summary>
        private static Dictionary<string, ModelDataType> _customTypes = new Dictionary<string, ModelDataType>(StringComparer.OrdinalIgnoreCase);

        public string Name { get { return _name; } }
        
        /// <summary>
        /// Each standard field wraps one generator enum value, and its Name is that value's enum
        /// member name.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Blob = new StandardTypeModelDataType(db.StandardModelDataType.Blob);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Boolean = new StandardTypeModelDataType(db.StandardModelDataType.Boolean);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Byte = new StandardTypeModelDataType(db.StandardModelDataType.Byte);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Char = new StandardTypeModelDataType(db.StandardModelDataType.Char);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType DateTime = new StandardTypeModelDataType(db.StandardModelDataType.DateTime);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Decimal = new StandardTypeModelDataType(db.StandardModelDataType.Decimal);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Double = new StandardTypeModelDataType(db.StandardModelDataType.Double);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Guid = new StandardTypeModelDataType(db.StandardModelDataType.Guid);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Int16 = new StandardTypeModelDataType(db.StandardModelDataType.Int16);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Int32 = new StandardTypeModelDataType(db.StandardModelDataType.Int32);

        /// <summary>
        /// Hidden from editor completion but still public and included in the standard list, so
        /// FromName still resolves it by name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Int32Array = new StandardTypeModelDataType(db.StandardModelDataType.Int32Array);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Int64 = new StandardTypeModelDataType(db.StandardModelDataType.Int64);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Object = new StandardTypeModelDataType(db.StandardModelDataType.Object);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType SByte = new StandardTypeModelDataType(db.StandardModelDataType.SByte);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Single = new StandardTypeModelDataType(db.StandardModelDataType.Single);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType String = new StandardTypeModelDataType(db.StandardModelDataType.String);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly ModelDataType StringArray = new StandardTypeModelDataType(db.StandardModelDataType.StringArray);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType TimeSpan = new StandardTypeModelDataType(db.StandardModelDataType.TimeSpan);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType UInt16 = new StandardTypeModelDataType(db.StandardModelDataType.UInt16);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType UInt32 = new StandardTypeModelDataType(db.StandardModelDataType.UInt32);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType UInt64 = new StandardTypeModelDataType(db.StandardModelDataType.UInt64);

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's not mutable")]
        public static readonly ModelDataType Time = new StandardTypeModelDataType(db.StandardModelDataType.Time);

        /// <summary>
        /// Must stay below the static fields it lists: static initialisers run in textual order, so
        /// placing it above them would fill it with nulls, and FromName would then throw on the
        /// first Name access. The order inside the list only decides which match FromName reaches
        /// first, and since enum names are distinct, no two entries can match the same name.
        /// </summary>
        private static ReadOnlyCollection<ModelDataType> _standardTypes = new List<ModelDataType>
        {        
            Blob,
            Boolean,
            Byte,
            Char,
            DateTime,
            Decimal,
            Double,
            Guid,
            Int16,
            Int32,
            Int32Array,
            Int64,
            Object,
            SByte,
            Single,
            String,
            StringArray,
            TimeSpan,
            Time,
            UInt16,
            UInt32,
            UInt64
        }.AsReadOnly();
    }
}
