using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia
{
    /// <summary>
    /// Wraps SynMessageBox.ShowEx and injects the list and end text through a populate action that
    /// edits the box's rich-text StackPanel.
    /// </summary>
    public static class SynMessageBoxEx
    {
        #region ShowList

        /// <summary>
        /// Shows a message box with text above and below a list of text
        /// </summary>
        public static SynMessageBoxResult ShowList(string textBegin, string listElements, string textEnd,
            string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            var parentWindow = default(Window);
            var maxWidth = default(int?);
            var showTextBeginBold = false;
            return ShowList(parentWindow, textBegin, listElements, textEnd, title, buttons, icon, maxWidth, showTextBeginBold);
        }

        /// <summary>
        /// Shows a message box with text above and below a list of text
        /// </summary>
        public static SynMessageBoxResult ShowList(string textBegin, string[] listElements, string textEnd,
            string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            // A width of 1500 caps how wide long list items can stretch the box.
            var textEndModel = GetPopulateAction(listElements, textEnd, 1500);
            return SynMessageBox.ShowEx(null, textBegin, textEndModel, 
                title, buttons, icon, null, null, false);
        }

        /// <summary>
        /// Shows a message box with text above and below a list of text
        /// </summary>
        public static SynMessageBoxResult ShowListBoldIntro(string textBegin, string[] listElements, string textEnd,
            string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
        {
            var textEndModel = GetPopulateAction(listElements, textEnd, 1500, showTextBeginBold: true);
            return SynMessageBox.ShowEx(null, textBegin, textEndModel,
                title, buttons, icon, null, null, false);
        }

        /// <summary>
        /// Shows a message box with text above and below a list of text, allows caller to specify the owner
        /// and other Ex options.
        /// </summary>
        private static SynMessageBoxResult ShowList(Window owner, string textBegin, string listElements, string textEnd,
            string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon, int? autoCloseInterval,
            bool waitForWindowClose)
        {
            var textEndModel = GetPopulateAction(listElements, textEnd, null);
            return SynMessageBox.ShowEx(owner, textBegin, textEndModel,
                title, buttons, icon, null, autoCloseInterval, waitForWindowClose);
        }
        #endregion

        #region ShowListTimed

        /// <summary>
        /// Shows a simple Information style message box with an OK button that closes automatically, 
        /// displaying text above and below a list of text.
        /// </summary>
        public static SynMessageBoxResult ShowListTimed(string textBegin, string listElements, string textEnd,
            string title, SynMessageBoxIcons icon, int autoCloseInterval)
        {
            var parentWindow = default(Window);
            // Passing null buttons leaves the button set to SynMessageBox.ShowEx.
            return ShowList(parentWindow, textBegin, listElements, textEnd, title, null, icon, autoCloseInterval, false);
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Returns a lambda expression suitable for the SynMessageBox'es PopulateOverrideTextEndAction
        /// </summary>
        private static Action<SynMessageBox> GetPopulateAction(string listElements, string textEnd, int? maxWidth)
        {
            // The returned action does not run here. It captures its arguments and runs later
            // against the SynMessageBox instance it is given, so each call builds fresh controls.
            return new Action<SynMessageBox>
                (smb =>
                {
                    // A null width leaves the box's MaxWidth at whatever value it already has.
                    if (maxWidth != null)
                        smb.MaxWidth = maxWidth.Value;

                    // Only the first StackPanel named StackPanels.RichText is used. If there is
                    // none, the action returns early and the box shows without the list or the end
                    // text.
                    var stackPanel = UIHelper.FindLogicalChildren<StackPanel>(smb)
                                             .FirstOrDefault(sp => sp.Name == StackPanels.RichText);
                    if (stackPanel == null) //shouldn't happen, but safety first
                        return;

                    // The intro is the last child of the panel, the message text. If that child
                    // is not a TextBlock, the intro is left as it is.
                    var textBlockIntro = stackPanel.Children[stackPanel.Children.Count - 1] as TextBlock;
                    if (textBlockIntro != null)
                    {
                        textBlockIntro.Margin = new Thickness(4, 2, 4, 2);
                        textBlockIntro.FontWeight = FontWeights.Normal;
                    }

                    // The left margin of 10, against 4 for the other blocks, indents the list
                    // beneath the intro.
                    stackPanel.Children.Add(new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10, 2, 4, 2), Text = listElements });
                    stackPanel.Children.Add(new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4, 2, 4, 2), Text = textEnd });
                }
            );
        }

        /// <summary>
        /// Returns a lambda expression suitable for the SynMessageBox'es PopulateOverrideTextEndAction
        /// </summary>
        private static Action<SynMessageBox> GetPopulateAction(string[] listElements, string textEnd, int? maxWidth, bool showTextBeginBold = false)
        {
            return new Action<SynMessageBox>
                (smb =>
                {
                    if (maxWidth != null)
                        smb.MaxWidth = maxWidth.Value;

                    var stackPanel = UIHelper.FindLogicalChildren<StackPanel>(smb)
                                             .FirstOrDefault(sp => sp.Name == StackPanels.RichText);
                    if (stackPanel == null) //shouldn't happen, but safety first
                        return;

                    // Here the intro is taken to be the last child of the panel. An empty panel
                    // makes the indexer throw, so the panel is expected to be filled before this
                    // action runs.
                    var textBlockIntro = stackPanel.Children[stackPanel.Children.Count - 1] as TextBlock;
                    if (textBlockIntro != null)
                    {
                        textBlockIntro.Margin = new Thickness(4, 2, 4, 2);
                        // The intro is set to normal weight unless bold was asked for, so it never
                        // keeps a weight given by the box.
                        textBlockIntro.FontWeight = showTextBeginBold ? FontWeights.Bold : FontWeights.Normal;
                    }
                    var richTextBox = new RichTextBox() { Margin = new Thickness(4, 2, 4, 2), BorderThickness = new Thickness(0) };
                    var normalFontDocument = new FlowDocument();
                    // A null array throws here. An empty array still adds an empty RichTextBox to
                    // the panel.
                    foreach (var item in listElements)
                    {
                        // Each element gets its own Paragraph, so every item starts on a new line
                        // whether or not it contains line breaks.
                        var paragraph = new Paragraph() { Margin = new Thickness(4, 2, 4, 2), TextIndent = 0 };
                        paragraph.Inlines.Add(new Run { Text = item });
                        normalFontDocument.Blocks.Add(paragraph);
                    }
                    richTextBox.Document = normalFontDocument;
                    stackPanel.Children.Add(richTextBox);

                    // An empty or null end text adds no block here, while the single-string
                    // overload always appends its end TextBlock.
                    if (!String.IsNullOrEmpty(textEnd))
                    {
                        stackPanel.Children.Add(new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4, 2, 4, 2), Text = textEnd });
                    }
                }
            );
        }
        #endregion
    }  
}
