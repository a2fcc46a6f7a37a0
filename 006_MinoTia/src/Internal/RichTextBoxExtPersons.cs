/*
 * Holds the placeholder strings, mostly in start and end pairs, that mark citations, their values
 * and person entries in copied text; the class has only constants and no logic.
 */
namespace MinoTia.Internal
{
    /// <summary>
    /// Marks around citations and person entries in copied text with placeholders.
    /// </summary>
    internal static class RichTextBoxExtPersons
    {
        /// <summary>
        /// Unlike the tag-like markers below, these are bare double brackets.
        /// </summary>
        public const string civitasMarkStart = "[[";
        public const string civitasMarkEnd = "]]";
        public const string zitateStart = "[Zitat]";
        public const string zitateEnd = "[/Zitat]";
        public const string zitateValueStart = "[ZitatWert]";
        public const string zitateValueEnd = "[/ZitatWert]";
        public const string personenStart = "[Personen]";
        public const string personenValueStart = "[PersonenWert]";
        public const string personenValueEnd = "[/PersonenWert]";
    }
}
