// Stand-in for the option attributes of Mindscape.LightSpeed.CommandLine (LightSpeed core, not served by any registry).
using System;

namespace Mindscape.LightSpeed.CommandLine
{
    /// <summary>
    /// Common part of the option attributes: the name typed after the slash and the help text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class CommandLineOptionAttribute : Attribute
    {
        protected CommandLineOptionAttribute(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>
    /// An option given as /name:value.
    /// </summary>
    public sealed class NamedCommandLineOptionAttribute : CommandLineOptionAttribute
    {
        public NamedCommandLineOptionAttribute(string name, string description)
            : base(name, description)
        {
        }

        public NamedCommandLineOptionAttribute(string name, string description, Type evaluatorType)
            : base(name, description)
        {
            EvaluatorType = evaluatorType;
        }

        /// <summary>
        /// An ICommandLineArgumentEvaluator type, or null to convert the text to the property type.
        /// </summary>
        public Type EvaluatorType { get; private set; }

        public bool Mandatory { get; set; }

        /// <summary>
        /// Removes one pair of surrounding double quotes from the value.
        /// </summary>
        public bool StripQuotes { get; set; }
    }

    /// <summary>
    /// An option given as /name alone; sets a bool property to true.
    /// </summary>
    public sealed class SwitchCommandLineOptionAttribute : CommandLineOptionAttribute
    {
        public SwitchCommandLineOptionAttribute(string name, string description)
            : base(name, description)
        {
        }
    }
}
