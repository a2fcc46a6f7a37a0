namespace MinoTia
{
    public partial class SynRichTextBoxExtended
    {
        /// <summary>
        /// Undo steps the editor keeps; -1 keeps every step (the RichTextBox default).
        /// </summary>
        public static int RTBUndoLimit { get; set; } = -1;

        /// <summary>
        /// Whether a new editor starts with spell checking on, as the SpellCheck property's default.
        /// </summary>
        public static bool IsSpellCheckEnabled { get; set; } = true;
    }
}
