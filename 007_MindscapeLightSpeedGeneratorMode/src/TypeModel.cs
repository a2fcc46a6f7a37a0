/*
 * Holds the model's entities, value object types and procedures in mutable lists, with
 * case-insensitive lookup by name. AddRelationship wires both ends of a link in one call, and
 * ApplySelection parses a pattern string and prunes every entity and field it does not name.
 */
using System;
using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model
{
    public class TypeModel
    {
        private readonly IList<EntityModel> _entities = new List<EntityModel>();
        public IList<EntityModel> Entities { get { return _entities; } }

        private readonly IList<ValueObjectType> _valueObjectTypes = new List<ValueObjectType>();
        public IList<ValueObjectType> ValueObjectTypes { get { return _valueObjectTypes;  } }

        private readonly IList<ProcedureModel> _procedures = new List<ProcedureModel>();
        public IList<ProcedureModel> Procedures { get { return _procedures; } }

        /// <summary>
        /// Linear scan returning the first case-insensitive match or null; "order" finds an entity
        /// named "Order".
        /// </summary>
        public EntityModel FindEntity(string name)
        {
            foreach (var entity in Entities)
            {
                if (entity.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return entity;
            }
            return null;
        }

        public ValueObjectType FindValueObjectType(string name)
        {
            foreach (var valueObjectType in ValueObjectTypes)
            {
                if (valueObjectType.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return valueObjectType;
            }
            return null;
        }

        /// <summary>
        /// Adds the many-to-one side to from and the one-to-many side to to, both keyed by
        /// sourceFieldName.
        /// </summary>
        public static void AddRelationship(EntityModel from, EntityModel to, string sourceFieldName, string collectionName)
        { 
            Invariant.ArgumentNotNull(from, "from");
            Invariant.ArgumentNotNull(to, "to");

            from.Relationships.Add(new ManyToOneRelationship(from, to, sourceFieldName));
            to.Relationships.Add(new OneToManyRelationship(to, from, sourceFieldName, collectionName));
        }

        /// <summary>
        /// The pattern is semicolon-separated Entity:Field,Field entries; "Order:Id,Total;Customer"
        /// keeps Order with only Id and Total, and Customer with all its fields removed.
        /// </summary>
        public void ApplySelection(string selectionPattern)
        {
            // Parse the selection pattern
            var selection = new Dictionary<string, IList<string>>();
            // A null pattern throws here; an empty one yields no entries, so every entity is
            // removed.
            var entities = selectionPattern.Split(';');
            foreach (var entityString in entities)
            {
                if (string.IsNullOrEmpty(entityString.Trim()))
                    continue;
                var parts = entityString.Split(':');
                // An entry without a colon gets a single empty field name; entries with two or
                // more colons are dropped.
                if (parts.Length == 1)
                    parts = new[] {parts[0], ""};
                else if (parts.Length != 2)
                    continue;
                var entityName = parts[0].Trim();
                var fields = new List<string>(parts[1].Split(','));
                for (var i = 0; i < fields.Count; i++)
                    fields[i] = fields[i].Trim();
                // A repeated entity name makes Add throw ArgumentException.
                selection.Add(entityName, fields);
            }

            // Remove anything not specified in the selection
            for (var entityIndex = Entities.Count - 1; entityIndex >= 0; entityIndex--)
            {
                // Walking backwards keeps indexes valid during removal; this name match is
                // case-sensitive, unlike FindEntity.
                if (!selection.ContainsKey(Entities[entityIndex].Name))
                {
                    Entities.RemoveAt(entityIndex);
                    continue;
                }
                for (var fieldIndex = Entities[entityIndex].Fields.Count - 1; fieldIndex >= 0; fieldIndex--)
                {
                    // Field names must also match exactly and case-sensitively.
                    if (!selection[Entities[entityIndex].Name].Contains(Entities[entityIndex].Fields[fieldIndex].Name))
                    {
                        Entities[entityIndex].Fields.RemoveAt(fieldIndex);
                        continue;
                    }
                }
            }
        }
}
}
