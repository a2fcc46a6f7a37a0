using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia.Internal
{
    /// <summary>
    /// Class with the shared data of SynRichTextBox and all extensions
    /// </summary>
    public class SynRichTextBoxShared
    {
        /// <summary>
        /// Label text for the command that sets or clears the mark on the current selection.
        /// </summary>
        public const string MarkText = "Markierung setzen/aufheben";
        /// <summary>
        /// Identifier for a page break
        /// </summary>
        public const string ForcedPageBreak = "ForcedPageBreak";
        /// <summary>
        /// "nonbreaking space" identifier for replacing <br/> text inside a <see cref="MinoTia.Internal.SynRichTextBoxShared .VariablesToInsert"/> replace text from being splitted</br>
        /// </summary> 
        public const string NonBreakingSpace = "º";

        #region Markieren
        /// <summary>
        /// Shared by all instances; MarkSelection compares against any solid background, not only
        /// this brush.
        /// </summary>
        public static readonly SolidColorBrush MarkColor = new SolidColorBrush(Colors.Orange);
        public bool HideMark { get; set; }

        /// <summary>
        /// Toggles the mark: a selection with no uniform solid background gets MarkColor, otherwise
        /// its background is cleared. Null or empty selections are ignored.
        /// </summary>
        public void MarkSelection(TextSelection selection)
        {
            if (selection != null && !selection.IsEmpty)
            {
                // GetPropertyValue returns a non-brush value when the selection mixes backgrounds,
                // so the cast gives null and the whole range is marked.
                var oldColor = selection.GetPropertyValue(TextElement.BackgroundProperty) as SolidColorBrush;
                selection.ApplyPropertyValue(TextElement.BackgroundProperty, oldColor == null ? MarkColor : null);
            }
        }
        #endregion

        /// <summary>
        /// Collection of the text that should be replaced before being saved.
        /// <para/>
        /// If you insert a <br/> it will be replace with <see cref="MinoTia.Internal.SynRichTextBoxShared .NonBreakingSpace"/> for extnernal inidentification.
        /// </summary>
        public static readonly Dictionary<string, string> VariablesToInsert = new Dictionary<string, string>() {
            {"-biztupel\r\nvariable", "-biztupelº–st-«@»-biztupelºrábito"},
            {"-biztupel\r\nvariable-biztupel", "-biztupelº–st-«@»-biztupelºátulat"},
            {"~~/\r\n//~~", "~~/º//~~"},
            {"//\r\n~~//", "//º~~//"},
            {"@\r\n@@", "@º@@"},
            {"@@\r\n@", "@@º@"},
            {"~~/\r\n//ö~", "~~/º//ö~"},
            {"\\\\\r\nö~~", "\\\\ºö~~"},
            {"&¬ö#ß", "&¬ö#ß"}
        };

        /// <summary>
        /// Caller-supplied hook taking the editor and a text and returning a replacement text; may
        /// be left unset.
        /// </summary>
        public Func<RichTextBox, string, string> VariableReplaceFunction { get; set; }
    }
}
