using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Mindscape.LightSpeed.MetaData.Model;
using Mindscape.LightSpeed.Model;

namespace Mindscape.LightSpeed.MetaData
{
    /// <summary>
    /// Provides direct access to metadata for a field in a LightSpeed entity.
    /// </summary>
    [DebuggerDisplay("LightSpeed Field {FieldName}")]
    public class FieldInfo
    {
        private readonly FieldModel _field;
        private IList<ValidationInfo> _validations;

        /// <summary>
        /// Wraps the model without copying it, so every property reads the live FieldModel.
        /// </summary>
        internal FieldInfo(FieldModel field)
        {
            _field = field;
        }

        /// <summary>
        /// Gets a value indicating whether this field is readonly.
        /// </summary>
        /// <value><c>true</c> if this field is readonly; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get { return _field.IsReadOnly; }
        }

        /// <summary>
        /// Gets a value indicating whether this field is nullable.
        /// </summary>
        /// <value><c>true</c> if this field is nullable; otherwise, <c>false</c>.</value>
        public bool IsNullable
        {
            get { return _field.IsNullable; }
        }

        /// <summary>
        /// Gets a value indicating whether this is the identity field.
        /// </summary>
        /// <value><c>true</c> if this is the identity field; otherwise, <c>false</c>.</value>
        public bool IsIdentityField
        {
            get { return _field is IdFieldModel; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="FieldInfo"/> is managed field.
        /// </summary>
        /// <value><c>true</c> if this is a managed field; otherwise, <c>false</c>.</value>
        public bool IsManagedField
        {
            get { return _field.IsManagedField; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="FieldInfo"/> is transient.
        /// </summary>
        /// <value><c>true</c> if this is a transient field; otherwise, <c>false</c>.</value>
        public bool IsTransient
        {
            get { return _field.IsTransient; }
        }

        /// <summary>
        /// Gets the <see cref="System.Reflection.FieldInfo"/> object for this field.
        /// </summary>
        /// <value>The <see cref="System.Reflection.FieldInfo"/> object for this field.</value>
        public System.Reflection.FieldInfo Field
        {
            get { return _field.FieldInfo; }
        }

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        public string FieldName
        {
            get { return _field.FieldInfo.Name; }
        }

        /// <summary>
        /// Gets the name of the property to use in a LightSpeed query (typically the name of the C# property, but can vary according to the mappings in use).
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName
        {
            get { return _field.FieldName; }
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        /// <value>The type of the field.</value>
        public Type FieldType
        {
            get { return _field.FieldType; }
        }

        /// <summary>
        /// Gets the human-readable name of this field - example "Second Name" for "SecondName" and so on.
        /// </summary>
        public string HumanName
        {
            get { return _field.HumanName; }
        }

        /// <summary>
        /// Gets the names of the properties to include in a query for this whenever a set of children are queried for.
        /// </summary>
        public IList<string> QueryProperties
        {
            get { return _field.QueryProperties; }
        }

        /// <summary>
        /// Determines whether this field exists on the specified entity object.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// 	<c>true</c> if the field exists on the specified entity; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDefined(Entity entity)
        {
            // Membership is by the exact FieldModel instance, so a field with the same name on
            // another type does not count.
            return entity.TypeModel.FieldModels.Contains(_field);
        }

        /// <summary>
        /// Determines whether the field exists on objects of the specified <see cref="EntityInfo"/> type.
        /// </summary>
        /// <param name="entityType">The entity type info.</param>
        /// <returns>
        /// 	<c>true</c> if the field exists on objects of the specified entity type; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDefined(EntityInfo entityType)
        {
            return entityType.TypeModel.FieldModels.Contains(_field);
        }

        /// <summary>
        /// Attempts to get the value of the field for the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Users will rarely call this directly: they will instead call GetValue, where casting the return value is no less convenient than providing a generic version")]
        public bool TryGetValue(Entity entity, out object value)
        {
            // Only the entity's own FieldModels are checked, so a FieldInfo taken from one type
            // reports false for an entity of another type.
            bool result = entity.TypeModel.FieldModels.Contains(_field);

            if (result)
            {
                value = FieldUtils.GetValue(_field, entity);
            }
            else
            {
                // An out parameter must be assigned on every path; null here does not mean the
                // field holds null.
                value = null;
            }

            return result;
        }

        /// <summary>
        /// Attempts to set the value of the field for the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool TrySetValue(Entity entity, object value)
        {
            bool result = entity.TypeModel.FieldModels.Contains(_field);

            if (result)
            {
                // The return value says whether the field exists, not whether the stored value
                // changed, since equal values are skipped inside SetValue.
                FieldUtils.SetValue(_field, entity, value);
            }

            return result;
        }

        /// <summary>
        /// Gets the value of the field for the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        public object GetValue(Entity entity)
        {
            object value;

            if (TryGetValue(entity, out value))
            {
                return value;
            }
            else
            {
                // Thrown only when the field is not defined on the entity; a defined field holding
                // null returns null.
                throw new LightSpeedException("Field " + PropertyName + " not defined on entity " + entity);
            }
        }

        /// <summary>
        /// Sets the value of the field for the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="value">The value.</param>
        public void SetValue(Entity entity, object value)
        {
            if (TrySetValue(entity, value) == false)
            {
                throw new LightSpeedException("Field " + PropertyName + " not defined on entity " + entity);
            }
        }

        /// <summary>
        /// Gets the set of validations applied to this field.
        /// </summary>
        public IList<ValidationInfo> Validations
        {
            // Built on first access and cached; two threads may both build it, and the last
            // assignment wins.
            get { return _validations ?? (_validations = GetValidations()); }
        }

        private IList<ValidationInfo> GetValidations()
        {
            List<ValidationInfo> validations = new List<ValidationInfo>();

            foreach (var validation in _field.ValidationRules)
            {
                var info = new ValidationInfo(validation.GetType());

                // Every public instance property of the rule, inherited ones included, is read
                // into Details by name.
                foreach (System.Reflection.PropertyInfo field in validation.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy))
                {
                    // A property that throws when read is left out of Details, so Details can hold
                    // fewer entries than the rule has properties.
                    try
                    {
                        info.Details.Add(field.Name, field.GetValue(validation, null));
                    }
                    catch (System.Reflection.TargetException)
                    {
                    }
                    catch (System.Reflection.TargetInvocationException)
                    {
                    }
                }

                validations.Add(info);
            }

            // Callers cannot add or remove rules, though each rule's Details dictionary can still
            // be changed.
            return validations.AsReadOnly();
        }
    }
}
