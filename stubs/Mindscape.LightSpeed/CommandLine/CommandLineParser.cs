// Stand-in for Mindscape.LightSpeed.CommandLine.CommandLineParser (LightSpeed core, not served by any registry).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.CommandLine
{
    /// <summary>
    /// Fills a CommandLineOptions object from arguments of the form /name:value (named options) and /name
    /// (switches). Option names ignore case.
    /// </summary>
    public static class CommandLineParser
    {
        /// <summary>
        /// Logs every error it finds and returns true only when there was none. A named option with an
        /// evaluator that is left out is evaluated with null.
        /// </summary>
        public static bool InitializeFromCommandLine(CommandLineOptions options, string[] args, IGenerationLog log)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool ok = true;

            foreach (string arg in args)
            {
                if (arg.Length < 2 || arg[0] != '/')
                {
                    log.LogError(Format("Unexpected argument '{0}'", arg));
                    ok = false;
                    continue;
                }

                int colon = arg.IndexOf(':');
                values[colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1)] = colon < 0 ? null : arg.Substring(colon + 1);
            }

            var known = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (PropertyInfo property in options.GetType().GetProperties())
            {
                var named = (NamedCommandLineOptionAttribute)Attribute.GetCustomAttribute(property, typeof(NamedCommandLineOptionAttribute));
                var switchOption = (SwitchCommandLineOptionAttribute)Attribute.GetCustomAttribute(property, typeof(SwitchCommandLineOptionAttribute));

                if (named != null)
                {
                    known.Add(named.Name);
                    ok &= SetNamedOption(options, property, named, values, log);
                }
                else if (switchOption != null)
                {
                    known.Add(switchOption.Name);
                    string text;
                    if (values.TryGetValue(switchOption.Name, out text))
                    {
                        if (text != null)
                        {
                            log.LogError(Format("Option /{0} takes no value", switchOption.Name));
                            ok = false;
                        }
                        else
                        {
                            property.SetValue(options, true, null);
                        }
                    }
                }
            }

            foreach (string name in values.Keys)
            {
                if (!known.Contains(name))
                {
                    log.LogError(Format("Unrecognised option /{0}", name));
                    ok = false;
                }
            }

            return ok;
        }

        private static bool SetNamedOption(CommandLineOptions options, PropertyInfo property, NamedCommandLineOptionAttribute option, Dictionary<string, string> values, IGenerationLog log)
        {
            string text;
            bool given = values.TryGetValue(option.Name, out text);

            if (given && text == null)
            {
                log.LogError(Format("Option /{0} needs a value: /{0}:<value>", option.Name));
                return false;
            }

            if (!given && option.Mandatory)
            {
                log.LogError(Format("Missing mandatory option /{0} ({1})", option.Name, option.Description));
                return false;
            }

            if (given && option.StripQuotes && text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }

            if (option.EvaluatorType != null)
            {
                var evaluator = (ICommandLineArgumentEvaluator)Activator.CreateInstance(option.EvaluatorType);
                try
                {
                    property.SetValue(options, evaluator.Evaluate(text), null);
                }
                catch (Exception)
                {
                    log.LogError(Format("Option /{0}: {1}", option.Name, evaluator.ErrorMessage));
                    return false;
                }
            }
            else if (given)
            {
                try
                {
                    property.SetValue(options, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text), null);
                }
                catch (Exception ex)
                {
                    log.LogError(Format("Option /{0}: invalid value '{1}' ({2})", option.Name, text, ex.Message));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// One line per option of the given options type, in declaration order.
        /// </summary>
        public static IEnumerable<string> GetCommandLineSummary(Type optionsType)
        {
            yield return "Options:";
            foreach (PropertyInfo property in optionsType.GetProperties())
            {
                var named = (NamedCommandLineOptionAttribute)Attribute.GetCustomAttribute(property, typeof(NamedCommandLineOptionAttribute));
                var switchOption = (SwitchCommandLineOptionAttribute)Attribute.GetCustomAttribute(property, typeof(SwitchCommandLineOptionAttribute));

                if (named != null)
                {
                    yield return Format("  /{0,-12} {1}{2}", named.Name + ":<value>", named.Description, named.Mandatory ? " (mandatory)" : string.Empty);
                }
                else if (switchOption != null)
                {
                    yield return Format("  /{0,-12} {1}", switchOption.Name, switchOption.Description);
                }
            }
        }

        private static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
