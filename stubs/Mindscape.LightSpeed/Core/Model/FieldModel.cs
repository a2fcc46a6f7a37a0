// Stand-in for Mindscape.LightSpeed.Model.FieldModel and IdFieldModel (LightSpeed core, not served by any registry).
using System;
using System.Collections.Generic;
using System.Text;

namespace Mindscape.LightSpeed.Model
{
    /// <summary>
    /// The model of one field of an entity type.
    /// </summary>
    internal class FieldModel
    {
        private static readonly IList<string> NoQueryProperties = new string[0];
        private static readonly IList<object> NoValidationRules = new object[0];
        private static readonly string[] ManagedFieldNames = { "CreatedOn", "UpdatedOn", "DeletedOn", "LockVersion" };

        internal FieldModel(TypeModel declaringTypeModel, System.Reflection.FieldInfo fieldInfo)
        {
            DeclaringTypeModel = declaringTypeModel;
            FieldInfo = fieldInfo;
        }

        internal TypeModel DeclaringTypeModel { get; private set; }

        internal System.Reflection.FieldInfo FieldInfo { get; private set; }

        /// <summary>
        /// The property name: the field name without its leading underscore, first letter upper
        /// case ("_customerId" gives "CustomerId").
        /// </summary>
        internal virtual string FieldName
        {
            get
            {
                string name = FieldInfo.Name.TrimStart('_');
                return name.Length == 0 ? name : char.ToUpperInvariant(name[0]) + name.Substring(1);
            }
        }

        internal Type FieldType
        {
            get { return FieldInfo.FieldType; }
        }

        /// <summary>
        /// The property name split into words: "SecondName" gives "Second Name".
        /// </summary>
        internal string HumanName
        {
            get
            {
                string name = FieldName;
                var human = new StringBuilder();
                for (int i = 0; i < name.Length; i++)
                {
                    if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                    {
                        human.Append(' ');
                    }

                    human.Append(name[i]);
                }

                return human.ToString();
            }
        }

        /// <summary>
        /// No eager-load aggregates are named in this stand-in, so no extra properties are queried.
        /// </summary>
        internal IList<string> QueryProperties
        {
            get { return NoQueryProperties; }
        }

        /// <summary>
        /// A readonly value field is set by the ORM only.
        /// </summary>
        internal virtual bool IsReadOnly
        {
            get { return FieldInfo.IsInitOnly; }
        }

        internal bool IsNullable
        {
            get { return !FieldType.IsValueType || Nullable.GetUnderlyingType(FieldType) != null; }
        }

        /// <summary>
        /// The fields the ORM fills itself: CreatedOn, UpdatedOn, DeletedOn and LockVersion.
        /// </summary>
        internal bool IsManagedField
        {
            get { return Array.IndexOf(ManagedFieldNames, FieldName) >= 0; }
        }

        internal bool IsTransient
        {
            get { return FieldInfo.IsDefined(typeof(TransientAttribute), false); }
        }

        /// <summary>
        /// Only an association cascades.
        /// </summary>
        internal virtual bool Cascade
        {
            get { return false; }
        }

        /// <summary>
        /// No validation attributes are read in this stand-in, so a field has no rules.
        /// </summary>
        internal IEnumerable<object> ValidationRules
        {
            get { return NoValidationRules; }
        }

        internal object GetValue(Entity entity)
        {
            return FieldInfo.GetValue(entity);
        }

        internal void SetValueSlow(Entity entity, object value)
        {
            FieldInfo.SetValue(entity, value);
        }
    }

    /// <summary>
    /// The identity field (Entity&lt;TId&gt;'s id), shown as property "Id".
    /// </summary>
    internal class IdFieldModel : FieldModel
    {
        internal IdFieldModel(TypeModel declaringTypeModel, System.Reflection.FieldInfo fieldInfo)
            : base(declaringTypeModel, fieldInfo)
        {
        }
    }
}
