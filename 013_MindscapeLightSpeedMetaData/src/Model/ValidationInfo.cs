using System;

using System.Collections.Generic;

namespace Mindscape.LightSpeed.MetaData.Model
{
    /// <summary>
    /// Provides information about a validation
    /// </summary>
    public class ValidationInfo
    {
        /// <summary>
        /// RuleName is the short type name without its namespace, so two rule types with the same
        /// name in different namespaces cannot be told apart by it.
        /// </summary>
        internal ValidationInfo(Type ruleType)
        {
            RuleType = ruleType;
            RuleName = ruleType.Name;
            // Starts empty; FieldInfo fills it with the rule's readable public properties.
            Details = new Dictionary<string, object>();
        }

        /// <summary>
        /// The validation rule name
        /// </summary>
        public string RuleName { get; private set; }

        /// <summary>
        /// The validation rule type
        /// </summary>
        public Type RuleType { get; private set; }

        /// <summary>
        /// The details of the validation rule (read-only properties on the rule type)
        /// </summary>
        public Dictionary<string, object> Details { get; private set; }
    }
}
