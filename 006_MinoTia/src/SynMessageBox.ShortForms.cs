using System;
using System.Collections.Generic;
using System.Windows;

namespace MinoTia
{
    /// <summary>
    /// Short forms of Show for the usual kinds of message.
    /// </summary>
    public partial class SynMessageBox
    {
        /// <summary>
        /// ShowDialog and ShowMB are plain aliases of Show with the same four arguments.
        /// </summary>
        public static SynMessageBoxResult ShowDialog(string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            return Show(text, title, buttons, icon);
        }

        public static SynMessageBoxResult ShowMB(string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            return Show(text, title, buttons, icon);
        }

        public static SynMessageBoxResult ShowError(string text, string title)
        {
            // A single OK button under the Error icon.
            return Show(text, title, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
        }

        public static SynMessageBoxResult ShowError(string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            // The icon is the one passed, not fixed to Error.
            return Show(text, title, buttons, icon);
        }

        public static SynMessageBoxResult ShowError(string text, string title, Window owner, IEnumerable<SynMessageBoxButton> buttons)
        {
            // Shown over owner, always with the Error icon.
            return Show(owner, text, title, buttons, SynMessageBoxIcons.Error);
        }

        public static SynMessageBoxResult ShowInternalError(string text, string title)
        {
            // Gives the same box as ShowError(text, title).
            return Show(text, title, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
        }

        public static SynMessageBoxResult ShowWarning(string text, string title)
        {
            return Show(text, title, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
        }

        /// <summary>A warning over the owner; NoCheckBox shows it without the option check box.</summary>
        public static SynMessageBoxResult ShowWarning(string text, string title, Window owner, SynMessageBoxCheckBoxOptions checkBoxOptions)
        {
            return Show(owner, text, title, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
        }

        /// <summary>A question under a heading, answered with OK or Cancel.</summary>
        public static SynMessageBoxResult ShowMessage(string title, string heading, string text, SynMessageBoxIcons icon)
        {
            // Heading and text are separated by one empty line, e.g. "Save?", a blank line, then
            // the text.
            return Show(heading + Environment.NewLine + Environment.NewLine + text, title, SynMessageBoxButtons.OKCancel, icon);
        }

        /// <summary>As ShowMessage, with Cancel as the default button.</summary>
        public static SynMessageBoxResult ShowMessageOKCancelWithCancelButtonDefault(string title, string heading, string text, SynMessageBoxIcons icon)
        {
            return Show(heading + Environment.NewLine + Environment.NewLine + text, title, SynMessageBoxButtons.OKCancel, icon, SynMessageBoxResult.Cancel);
        }

        public static SynMessageBoxResult ShowInformation(string text, string title)
        {
            return Show(text, title, SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
        }

        public static SynMessageBoxResult ShowOkCancel(string text)
        {
            // No title, with OK and Cancel under the Question icon.
            return Show(text, string.Empty, SynMessageBoxButtons.OKCancel, SynMessageBoxIcons.Question);
        }

        /// <summary>A box whose only button is Cancel.</summary>
        public static SynMessageBoxResult ShowCancel(string text)
        {
            // No icon is passed, and the single Cancel button has false as its third argument.
            return Show(text, string.Empty, new[] { new SynMessageBoxButton(SynMessageBoxResult.Cancel, "_Abbrechen", false) });
        }
    }
}
