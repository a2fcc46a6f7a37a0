using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// English word forms for names: plural and singular by suffix rules (the last rule added
    /// wins), irregular words and words without a plural, plus case conversions.
    /// </summary>
    internal static class Inflector
    {
        private static readonly List<KeyValuePair<Regex, string>> _plurals = new List<KeyValuePair<Regex, string>>();
        private static readonly List<KeyValuePair<Regex, string>> _singulars = new List<KeyValuePair<Regex, string>>();
        private static readonly HashSet<string> _uncountables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static Inflector()
        {
            // Rules are tried from the last added to the first, so the catch-all "$" → "s" only
            // applies when nothing later matches. For example, "box" hits "(x|ch|ss|sh)$" first
            // and gives "boxes".
            AddPlural("$", "s");
            AddPlural("s$", "s");
            AddPlural("(ax|test)is$", "$1es");
            AddPlural("(octop|vir)us$", "$1i");
            AddPlural("(alias|status)$", "$1es");
            AddPlural("(bu)s$", "$1ses");
            AddPlural("(buffal|tomat)o$", "$1oes");
            AddPlural("([ti])um$", "$1a");
            AddPlural("sis$", "ses");
            AddPlural("(?:([^f])fe|([lr])f)$", "$1$2ves");
            AddPlural("(hive)$", "$1s");
            AddPlural("([^aeiouy]|qu)y$", "$1ies");
            AddPlural("(x|ch|ss|sh)$", "$1es");
            AddPlural("(matr|vert|ind)(?:ix|ex)$", "$1ices");
            AddPlural("([m|l])ouse$", "$1ice");
            AddPlural("^(ox)$", "$1en");
            AddPlural("(quiz)$", "$1zes");

            // The same order holds for singulars. "s$" is the fallback, and "ss$", added last,
            // keeps "class" as "class".
            AddSingular("s$", "");
            AddSingular("(n)ews$", "$1ews");
            AddSingular("([ti])a$", "$1um");
            AddSingular("((a)naly|(b)a|(d)iagno|(p)arenthe|(p)rogno|(s)ynop|(t)he)ses$", "$1$2sis");
            AddSingular("(^analy)ses$", "$1sis");
            AddSingular("([^f])ves$", "$1fe");
            AddSingular("(hive)s$", "$1");
            AddSingular("(tive)s$", "$1");
            AddSingular("([lr])ves$", "$1f");
            AddSingular("([^aeiouy]|qu)ies$", "$1y");
            AddSingular("(s)eries$", "$1eries");
            AddSingular("(m)ovies$", "$1ovie");
            AddSingular("(x|ch|ss|sh)es$", "$1");
            AddSingular("([m|l])ice$", "$1ouse");
            AddSingular("(bus)es$", "$1");
            AddSingular("(o)es$", "$1");
            AddSingular("(shoe)s$", "$1");
            AddSingular("(cris|ax|test)es$", "$1is");
            AddSingular("(octop|vir)i$", "$1us");
            AddSingular("(alias|status)es$", "$1");
            AddSingular("^(ox)en", "$1");
            AddSingular("(vert|ind)ices$", "$1ex");
            AddSingular("(matr)ices$", "$1ix");
            AddSingular("(quiz)zes$", "$1");
            AddSingular("(alias|status)$", "$1");
            AddSingular("ss$", "ss");

            // Irregulars are added after the suffix rules, so they win. They match as suffixes
            // too: "salesperson" gives "salespeople".
            AddIrregular("person", "people");
            AddIrregular("man", "men");
            AddIrregular("child", "children");
            AddIrregular("sex", "sexes");
            AddIrregular("move", "moves");

            // These words come back unchanged in both directions, case ignored.
            foreach (var word in new[] { "equipment", "information", "rice", "money", "species", "series", "fish", "sheep", "data" })
                _uncountables.Add(word);
        }

        private static void AddPlural(string rule, string replacement)
        {
            _plurals.Add(new KeyValuePair<Regex, string>(new Regex(rule, RegexOptions.IgnoreCase), replacement));
        }

        private static void AddSingular(string rule, string replacement)
        {
            _singulars.Add(new KeyValuePair<Regex, string>(new Regex(rule, RegexOptions.IgnoreCase), replacement));
        }

        private static void AddIrregular(string singular, string plural)
        {
            // The first letter is captured, so the word keeps its own case: "(p)erson$" with
            // "$1eople" turns "Person" into "People".
            AddPlural("(" + singular[0] + ")" + singular.Substring(1) + "$", "$1" + plural.Substring(1));
            AddSingular("(" + plural[0] + ")" + plural.Substring(1) + "$", "$1" + singular.Substring(1));
        }

        public static string Pluralize(string word)
        {
            // Any string matches the "$" rule, so a non-uncountable word always gets a plural,
            // never null.
            return ApplyRules(_plurals, word);
        }

        /// <summary>
        /// Null when no rule applies, as for a word that is already singular.
        /// </summary>
        public static string Singularize(string word)
        {
            return ApplyRules(_singulars, word);
        }

        private static string ApplyRules(List<KeyValuePair<Regex, string>> rules, string word)
        {
            // Checked before any rule, so "sheep" does not become "sheeps".
            if (_uncountables.Contains(word))
                return word;
            for (int i = rules.Count - 1; i >= 0; i--)
            {
                // Only the first match of the winning rule is replaced.
                if (rules[i].Key.IsMatch(word))
                    return rules[i].Key.Replace(word, rules[i].Value, 1);
            }
            return null;
        }

        /// <summary>
        /// "order_line" gives "Order Line".
        /// </summary>
        public static string Titleize(string word)
        {
            // Underscore runs first, so Pascal input works as well: "OrderLine" → "order_line" →
            // "Order line" → "Order Line".
            return Regex.Replace(Humanize(Underscore(word)), @"\b([a-z])", m => m.Value.ToUpperInvariant());
        }

        private static string Humanize(string lowercaseAndUnderscoredWord)
        {
            string text = lowercaseAndUnderscoredWord.Replace('_', ' ');
            // Everything after the first letter is lowercased, which is why Titleize capitalizes
            // each word start again.
            return text.Length == 0 ? text : text.Substring(0, 1).ToUpperInvariant() + text.Substring(1).ToLowerInvariant();
        }

        /// <summary>
        /// "order_line" gives "OrderLine".
        /// </summary>
        public static string Pascalize(string lowercaseAndUnderscoredWord)
        {
            // Each underscore is dropped and the next character is uppercased. The rest keeps its
            // case, and a trailing underscore stays: "order_line_" gives "OrderLine_".
            return Regex.Replace(lowercaseAndUnderscoredWord, "(?:^|_)(.)", m => m.Groups[1].Value.ToUpperInvariant());
        }

        /// <summary>
        /// "OrderLine" and "Order Line" give "order_line".
        /// </summary>
        public static string Underscore(string pascalCasedWord)
        {
            // First splits a run of capitals from a following capitalized word ("XMLFile" →
            // "XML_File"), then a lowercase letter or digit from the next capital ("OrderLine" →
            // "Order_Line"). Spaces and hyphens become underscores before lowercasing.
            string text = Regex.Replace(pascalCasedWord, "([A-Z]+)([A-Z][a-z])", "$1_$2");
            text = Regex.Replace(text, @"([a-z\d])([A-Z])", "$1_$2");
            return Regex.Replace(text, @"[-\s]", "_").ToLowerInvariant();
        }
    }
}
