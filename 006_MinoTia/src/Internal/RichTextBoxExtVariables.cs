/*
 * Manages "variables" in a WPF RichTextBox, which are coloured TextBlocks inside
 * InlineUIContainers. It creates them from a dictionary through menu items and buttons, turns
 * marker-delimited text into them, recomputes their text, and loads or saves the document as XAML
 * bytes. Static key, copy, paste and setting-data handlers keep these containers from being
 * deleted by keys and give them their own copy/paste path. That path links CopyCommand to
 * PasteCommand through two static fields shared by every box. A box gets this handling only after
 * AddEditHandler or AddCopyPasteHandler has been called for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.IO;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using MinoTia.Internal;

namespace MinoTia.Internal
{
    public partial class RichTextBoxExtVariables
    {
        /// <summary>
        /// Maps a label, used as a menu header or button content, to the variable string that gets
        /// inserted. The entry whose value equals UmbruchSeite is the forced page break. The list
        /// builders accept null here, but CreateForcedPageBreakMenuItem reads it without a check.
        /// </summary>
        public Dictionary<string, string> VariablesToBeInserted;
        /// <summary>
        /// GetVariableTextSafe calls this with the box and the variable string. If the delegate is
        /// null, or it returns null, DefaultVariableText formatted with the variable is used
        /// instead.
        /// </summary>
        public Func<RichTextBox, string, string> GetVariableText;
        /// <summary>
        /// Static, so one colour is shared by all instances. It is read each time CreateVariable
        /// builds a TextBlock, so a change affects only variables created afterwards.
        /// </summary>
        static public Brush DefaultVariableColor = Brushes.DarkRed;
        /// <summary>
        /// GenericParse uses these markers when StringToBlock and XmlWithVariablesToXAML parse
        /// text; the text between them becomes the variable string.
        /// </summary>
        public string VariableStart = "«";
        public string VariableEnd = "»";

        /// <summary>
        /// Static and shared by every box. CopyCommand records the placeholder text here and
        /// PasteCommand consumes it; null or empty means the next paste runs the default WPF
        /// behaviour.
        /// </summary>
        static string _selectionWithPlaceholders = null;
        /// <summary>
        /// Holds the clipboard text read right after CopyCommand set it. PasteCommand compares the
        /// current clipboard text with this to detect that something else was copied since then.
        /// </summary>
        static string _oldClipBoardText = null;

        /// <summary>
        /// Each handler is removed before it is added, so repeated calls on the same box leave one
        /// of each attached instead of stacking duplicates. The handlers are static and find their
        /// extension through the box when they run.
        /// </summary>
        public void AddEditHandler(RichTextBox rtb)
        {
            DataObject.RemoveCopyingHandler(rtb, CopyCommand);
            DataObject.RemovePastingHandler(rtb, PasteCommand);
            DataObject.RemoveSettingDataHandler(rtb, SettingDataCommand);
            DataObject.AddCopyingHandler(rtb, CopyCommand);
            DataObject.AddPastingHandler(rtb, PasteCommand);
            DataObject.AddSettingDataHandler(rtb, SettingDataCommand);
            rtb.PreviewKeyDown -= Rtb_PreviewKeyDown;
            rtb.PreviewKeyDown += Rtb_PreviewKeyDown;
        }

        /// <summary>
        /// Uses the same remove-then-add pattern as AddEditHandler, but attaches only copy and
        /// paste, to the wrapper's RTB, with no key guard and no setting-data handler.
        /// </summary>
        public void AddCopyPasteHandler(SynRichTextBoxExtended rtbExt)
        {
            DataObject.RemoveCopyingHandler(rtbExt.RTB, CopyCommand);
            DataObject.RemovePastingHandler(rtbExt.RTB, PasteCommand);
            DataObject.AddCopyingHandler(rtbExt.RTB, CopyCommand);
            DataObject.AddPastingHandler(rtbExt.RTB, PasteCommand);
        }

        /// <summary>
        /// Passing pos as both start and end gives PasteDoParagraphs an empty range, so no existing
        /// content is replaced.
        /// </summary>
        public void InsertText(RichTextBox rtb, TextPointer pos, string text)
        {
            Paragraph pnew = new Paragraph();
            PasteDoParagraphs(this, rtb, pos, pos, pnew, text);
        }

        /// <summary>
        /// Always returns false. Every caller treats false as "do not allow", so each path that
        /// consults it blocks the change it guards.
        /// </summary>
        private static bool CanDeleteUiContainerMsg() {
            return false;
        }

        private static void Rtb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var rtb = sender as RichTextBox;
            if (rtb == null) return;
            // With a selection, Delete or Backspace is swallowed if any InlineUIContainer lies
            // inside it. Without a selection, it is swallowed only if a container sits directly
            // after the caret (Delete) or directly before it (Backspace).
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                if (!rtb.Selection.IsEmpty)
                {
                    var selectedContainers = RichTextBoxHelper.FindSelectedInlines<InlineUIContainer>(rtb, rtb.Selection);
                    if (selectedContainers.Any())
                    {
                        var retVal = CanDeleteUiContainerMsg();
                        e.Handled = retVal == false;
                    }
                }
                else if (e.Key == Key.Delete)
                {
                    if (RichTextBoxHelper.FindInlineAfter<InlineUIContainer>(rtb, rtb.Selection) != null)
                    {
                        var retVal = CanDeleteUiContainerMsg();
                        e.Handled = retVal == false;
                    }
                }
                else if (e.Key == Key.Back)
                {
                    if (RichTextBoxHelper.FindInlineBefore<InlineUIContainer>(rtb, rtb.Selection) != null)
                    {
                        var retVal = CanDeleteUiContainerMsg();
                        e.Handled = retVal == false;
                    }
                }

            }
            else if (e.Key == Key.Down || e.Key == Key.Right)
            {
                var caretPosition = rtb.CaretPosition;
                var caretParagraph = caretPosition.Paragraph;
                if (caretParagraph != null)
                {
                    // Only a paragraph whose direct parent is a SynCollapsibleSection qualifies;
                    // in any other case nothing happens and the key works normally.
                    var caretSection = caretParagraph.Parent as SynCollapsibleSection;
                    if (caretSection != null)
                    {
                        var elementStart = caretSection.ElementStart;
                        var elementEnd = caretSection.ElementEnd;
                        // The names stand crossed: diffEnd measures the distance to ElementStart
                        // and diffDown the distance to ElementEnd. The checks below accept an
                        // offset of -1, 0 or 1 as being at that edge.
                        var diffEnd = caretPosition.GetOffsetToPosition(elementStart);
                        var diffDown = caretPosition.GetOffsetToPosition(elementEnd);
                        var newPar = null as Paragraph;
                        // The end edge is tested first, so when the caret is within 1 of both
                        // edges the paragraph goes after the section. Down and Right both insert
                        // before the section when the caret is at its start.
                        if (Math.Abs(diffDown) <= 1) 
                        {
                            newPar = new Paragraph();
                            newPar.Margin = new Thickness(30);
                            newPar.Padding = new Thickness(3);
                            rtb.Document.Blocks.InsertAfter(caretSection, newPar);
                        }
                        else if (Math.Abs(diffEnd) <= 1)
                        {
                            newPar = new Paragraph();
                            newPar.Margin = new Thickness(30);
                            newPar.Padding = new Thickness(3);
                            rtb.Document.Blocks.InsertBefore(caretSection, newPar);
                        }
                        // Moving the caret into the new paragraph and setting Handled keeps the
                        // key from also moving the caret on its own.
                        if (newPar != null)
                        {
                            rtb.CaretPosition = newPar.ContentStart;
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs while WPF fills the data object for a copy. When the selection holds a container,
        /// the false from CanDeleteUiContainerMsg cancels the command.
        /// </summary>
        private static void SettingDataCommand(object sender, DataObjectSettingDataEventArgs e)
        {
            var rtb = sender as RichTextBox;
            if (rtb == null) return;
            var selectedContainers = RichTextBoxHelper.FindSelectedInlines<InlineUIContainer>(rtb, rtb.Selection);
            if (selectedContainers.Any())
            {
                if (CanDeleteUiContainerMsg() == false)
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Overrides a paste only when CopyCommand earlier recorded placeholder text and the
        /// clipboard still returns exactly what it put there. Otherwise the method returns without
        /// setting Handled and the normal paste runs.
        /// </summary>
        private static void PasteCommand(object sender, DataObjectPastingEventArgs e)
        {
            var rtb = sender as RichTextBox;
            if (rtb == null) return;
            if (string.IsNullOrEmpty(_selectionWithPlaceholders)) return;
            // Clearing the field means later pastes skip the comparison until the next copy that
            // includes containers.
            if (Clipboard.GetText() != _oldClipBoardText) {
                _selectionWithPlaceholders = null;
                return;
            }
            // Uses the box's own Ext when the box is a SynRichTextBoxResetable, otherwise the Ext
            // of an ancestor Window that is a SynRichTextBoxExtended. If neither exists, the
            // default paste goes ahead.
            var ext = GetExtVariables(rtb) ?? (UIHelper.TryFindParent<Window>(rtb) as SynRichTextBoxExtended)?.Ext;
            if (ext == null) return;
            // BeginChange and EndChange bracket the paste so that all of its document changes form
            // a single undo unit.
            rtb.BeginChange();
            var selStart = rtb.Selection.Start;
            var selEnd = rtb.Selection.End;
            Paragraph p = new Paragraph();

            PasteDoParagraphs(ext, rtb, selStart, selEnd, p, _selectionWithPlaceholders);

            rtb.EndChange();
            // Handled together with CancelCommand stops WPF from also pasting the plain clipboard
            // text on top of the inserted content.
            e.Handled = true;
            e.CancelCommand();
        }

        /// <summary>
        /// Walks a snapshot of currPar's inlines and appends each one to p. It stops at the first
        /// inline whose content ends at or after insertStart; a container counts only if it starts
        /// after insertStart. From that inline only the run text before insertStart is copied, as a
        /// new Run, and it is skipped if it is whitespace.
        /// </summary>
        private static void AddToPointer(Paragraph currPar, TextPointer insertStart, Paragraph p)
        {
            foreach (var inl in currPar.Inlines.ToList())
            {
                if (insertStart.GetOffsetToPosition(inl.ContentEnd) >= 0
                    && ((inl as InlineUIContainer) == null || insertStart.GetOffsetToPosition(inl.ElementStart) > 0))
                {
                    string runPartText = insertStart.GetTextInRun(LogicalDirection.Backward);
                    if (string.IsNullOrWhiteSpace(runPartText)) break;
                    p.Inlines.Add(new Run(runPartText));
                    break;
                }
                p.Inlines.Add(inl);
            }
        }


        /// <summary>
        /// Inlines that end before insertEnd are skipped. The inline containing insertEnd
        /// contributes only its run text after insertEnd, unless that text is whitespace. Inlines
        /// starting after insertEnd are appended whole, and the walk never stops early.
        /// </summary>
        private static void AddFromPointer(Paragraph currPar, TextPointer insertEnd, Paragraph p)
        {
            foreach (var inl in currPar.Inlines.ToList())
            {
                if (insertEnd.GetOffsetToPosition(inl.ContentEnd) >= 0)
                {
                    if (insertEnd.GetOffsetToPosition(inl.ContentStart) <= 0)
                    {
                        if (insertEnd.GetOffsetToPosition(inl.ContentEnd) >= 0)
                        {
                            string runPartText = insertEnd.GetTextInRun(LogicalDirection.Forward);
                            if (!string.IsNullOrWhiteSpace(runPartText)) p.Inlines.Add(new Run(runPartText));
                        }
                    }
                    if (insertEnd.GetOffsetToPosition(inl.ContentStart) > 0)
                    {
                        p.Inlines.Add(inl);
                    }
                }
            }
        }

        private static void CopyCommand(object sender, DataObjectCopyingEventArgs e)
        {
            // Clearing first ensures that a copy without containers cannot leave an older
            // placeholder text for PasteCommand to use.
            _selectionWithPlaceholders = null;
            var rtb = sender as RichTextBox;
            if (rtb?.Selection == null)
            {
                return;
            }
            // Mark-colour backgrounds are stripped from the XAML format before the container
            // check, so ordinary copies lose them as well.
            RemoveMarkingBackgrounds(e);
            var selectedContainers = RichTextBoxHelper.FindSelectedInlines<InlineUIContainer>(rtb, rtb.Selection);
            // Only selections that contain a container take this path. The clipboard gets the
            // plain text from GetInlineText, the placeholder version is remembered, and the
            // default copy is cancelled.
            if (selectedContainers.Any())
            {
                string textWithPlaceholders;
                string textContainerText = RichTextBoxHelper.GetInlineText(rtb, rtb.Selection, out textWithPlaceholders);
                Clipboard.SetText(textContainerText);
                _selectionWithPlaceholders = textWithPlaceholders.Trim();
                // The clipboard is read back instead of reusing textContainerText, so PasteCommand
                // compares against what the clipboard actually returns.
                _oldClipBoardText = Clipboard.GetText();
                // This call may replace _selectionWithPlaceholders with an inner part of the text;
                // it trims its argument itself.
                RemoveCitationMarks(textWithPlaceholders);
                e.Handled = true;
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Parses the Xaml data into a TextElement and clears the background of every Run whose
        /// solid brush colour equals SynRichTextBoxShared.MarkColor. The XAML is written back only
        /// if at least one Run changed. A missing Xaml format, a root that is not a TextElement,
        /// and other brushes are all left alone.
        /// </summary>
        private static void RemoveMarkingBackgrounds(DataObjectCopyingEventArgs e)
        {
            var data = e.DataObject.GetData(DataFormats.Xaml);
            if (data != null)
            {
                var changeSomething = false;
                var xamlReader = XamlReader.Parse(Convert.ToString(data)); 
                var container = xamlReader as TextElement;
                if (container != null)
                {
                    foreach (var run in UIHelper.FindLogicalChildren<Run>(container).Where(x => x.Background != null))
                    {
                        var sbrush = run.Background as SolidColorBrush;
                        if (sbrush != null)
                        {
                            if (SynRichTextBoxShared.MarkColor.Color.Equals(sbrush.Color))
                            {
                                run.Background = null;
                                changeSomething = true;
                            }
                        }
                    }
                }
                if (changeSomething)
                {
                    e.DataObject.SetData(DataFormats.Xaml, XamlWriter.Save(xamlReader));
                }
            }
        }

        private static void RemoveCitationMarks(string textWithPlaceholders) {
            var str = textWithPlaceholders.Trim();
            bool startsWithPlaceholder = str.StartsWith(RichTextBoxExtPersons.civitasMarkStart, StringComparison.OrdinalIgnoreCase);

            int prevZi = str.IndexOf(RichTextBoxExtPersons.zitateValueStart, StringComparison.OrdinalIgnoreCase);
            int posZi = str.IndexOf(RichTextBoxExtPersons.zitateValueEnd, StringComparison.OrdinalIgnoreCase);
            int prevPs = str.IndexOf(RichTextBoxExtPersons.personenValueStart, StringComparison.OrdinalIgnoreCase);
            int posPs = str.IndexOf(RichTextBoxExtPersons.personenValueEnd, StringComparison.OrdinalIgnoreCase);


            var arr = new[] {
                prevZi,
                posZi,
                prevPs,
                posPs,
                int.MaxValue
            };
            // The int.MaxValue entry keeps the sequence from ever being empty, so Min cannot
            // throw. If no value marker occurs, minPos stays int.MaxValue and the check below
            // skips the substring.
            int minPos = arr.Where(i => i >= 0).Min();

            // The checks run in order and each match overwrites the one before, so if the string
            // ends with several markers the last one checked sets the trim length.
            int subStrEndOffset = 0;
            if (str.EndsWith(RichTextBoxExtPersons.civitasMarkEnd, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.civitasMarkEnd.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.zitateValueStart, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.zitateValueStart.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.zitateValueEnd, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.zitateValueEnd.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.zitateStart, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.zitateStart.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.zitateEnd, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.zitateEnd.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.personenStart, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.personenStart.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.personenValueStart, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.personenValueStart.Length;
            }
            if (str.EndsWith(RichTextBoxExtPersons.personenValueEnd, StringComparison.OrdinalIgnoreCase))
            {
                subStrEndOffset = RichTextBoxExtPersons.personenValueEnd.Length;
            }
            // Because && binds tighter than ||, this reads (startsWithPlaceholder && minPos > 0)
            // || minPos == 0. That is, a value marker at the very start, or anywhere after a
            // leading civitasMarkStart.
            if (startsWithPlaceholder && minPos > 0 || minPos == 0)
            {
                if (minPos < int.MaxValue)
                {
                    // For example, a 40-character str with minPos 0, a 2-character civitasMarkEnd
                    // and a 3-character trailing marker gives Substring(2, 35). The length skipped
                    // at the front is always civitasMarkEnd's, whichever marker was found.
                    _selectionWithPlaceholders = str.Substring(minPos + RichTextBoxExtPersons.civitasMarkEnd.Length, str.Length - minPos - RichTextBoxExtPersons.civitasMarkEnd.Length - subStrEndOffset);
                }
            }
        }

        /// <summary>
        /// Returns false only for an InlineUIContainer holding an Image whose source is at most 10
        /// by 10. Everything else returns true: non-containers, containers without an Image, and
        /// Images without a source.
        /// </summary>
        static bool IsFakeImage(Inline inl)
        {
            var uiContainer = inl as InlineUIContainer;
            if (uiContainer != null)
            {
                var oldImage = uiContainer.Child as Image;
                if (oldImage != null && oldImage.Source != null)
                {
                    if (oldImage.Source.Width <= 10 && oldImage.Source.Height <= 10)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        public void InsertForcedPageBreak(SynRichTextBoxResetable rtb)
        {
            // Inserts the UmbruchSeite variable through the same path as the menu inserts, using
            // the box's own Ext.
            InsertVariable(rtb.Ext, rtb, UmbruchSeite);
        }

        /// <summary>
        /// Without a selection the variable goes at the document end. With a selection, any
        /// selected content is deleted and the variable goes at the selection start. For the
        /// page-break variable, non-whitespace text on either side of that position within its run
        /// first causes a paragraph break.
        /// </summary>
        private static void InsertVariable(RichTextBoxExtVariables variableExt, RichTextBox rtb, string variables)
        {
            TextPointer pos = rtb.Document.ContentEnd;
            if (rtb.Selection != null)
            {
                if (!rtb.Selection.IsEmpty)
                {
                    rtb.Selection.Text = string.Empty;
                }
                pos = rtb.Selection.Start;
                if (UmbruchSeite.Equals(variables))
                {
                    if (pos != null)
                    {
                        bool anyText = !string.IsNullOrWhiteSpace(pos.GetTextInRun(LogicalDirection.Backward)) ||
                            !string.IsNullOrWhiteSpace(pos.GetTextInRun(LogicalDirection.Forward));
                        if (anyText)
                        {
                            var pg = pos.InsertParagraphBreak();
                        }
                    }
                }
            }
            // CreateVariable repeats the page-break paragraph check, through InsertPageBreak, on
            // the same pos.
            variableExt.CreateVariable(rtb, variables, pos);
        }


        /// <summary>
        /// Builds one item per dictionary entry except the page break, which gets its own item from
        /// CreateForcedPageBreakMenuItem. A null dictionary gives an empty list. Each handler
        /// captures its own copy of value, so each item inserts its own variable.
        /// </summary>
        public List<MenuItem> CreateInsertVariablesMenuItems(RichTextBox rtb)
        {
            var insertFields = new List<MenuItem>();
            if (VariablesToBeInserted != null)
            {
                foreach (var variable in VariablesToBeInserted.Where(va => !string.Equals(va.Value, UmbruchSeite)))
                {
                    var variableMenu = new MenuItem();
                    variableMenu.Header = variable.Key;
                    var value = variable.Value;
                    RoutedEventHandler clickHandler = (s, e) => InsertVariable(this, rtb, value);
                    variableMenu.Click += clickHandler;
                    insertFields.Add(variableMenu);
                }
            }
            return insertFields;
        }

        public MenuItem CreateForcedPageBreakMenuItem(RichTextBox rtb)
        {
            // If no entry has UmbruchSeite as its value, FirstOrDefault returns a default pair
            // whose Key and Value are null. The item then has a null header and inserts a null
            // variable.
            var page = VariablesToBeInserted.FirstOrDefault(kvp => kvp.Value == UmbruchSeite);
            var name = page.Key;
            var value = page.Value;
            var pageMenu = new MenuItem { Header = name };
            pageMenu.Click += (s, e) => InsertVariable(this, rtb, value);
            return pageMenu;
        }

        /// <summary>
        /// Unlike CreateInsertVariablesMenuItems, this also makes a button for the page-break
        /// entry.
        /// </summary>
        public List<Button> CreateInsertVariablesButtons(RichTextBox rtb)
        {
            var buttonList = new List<Button>();
            if (VariablesToBeInserted != null)
            {
                foreach (var variable in VariablesToBeInserted)
                {
                    var variableMenu = new Button();
                    variableMenu.Content = variable.Key;
                    var value = variable.Value;
                    RoutedEventHandler clickHandler = (s, e) => InsertVariable(this, rtb, value);
                    variableMenu.Click += clickHandler;
                    buttonList.Add(variableMenu);
                }
            }
            return buttonList;
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 and removes one later occurrence of the literal
        /// "&lt;Paragraph xml:space", searching from just after the first occurrence, which stays.
        /// Only those 20 characters are removed, not the rest of the tag. With no occurrence,
        /// IndexOf gives -1, so the search starts at 19 and finds nothing.
        /// </summary>
        private static byte[] RemoveDuplicateParagraphNames(byte[] value)
        {
            string xamlString = Encoding.UTF8.GetString(value);
            int startPopFirstParagraph = xamlString.IndexOf("<Paragraph xml:space", StringComparison.OrdinalIgnoreCase) + "<Paragraph xml:space".Length;
            string xamlWithClearedParagraphNames = new Regex("<Paragraph xml:space").Replace(xamlString, string.Empty, count: 1, startat: startPopFirstParagraph);
            var xamlWithClearedParagraphNamesBytes = Encoding.UTF8.GetBytes(xamlWithClearedParagraphNames);
            return xamlWithClearedParagraphNamesBytes;
        }


        /// <summary>
        /// First loads the bytes as a whole FlowDocument. If that throws, it retries once with
        /// RemoveDuplicateParagraphNames applied. A failed retry is caught and ignored, and because
        /// the assignment never happens, the box keeps its previous document.
        /// </summary>
        public void ReadBytes(RichTextBox rtb, byte[] value)
        {
            try
            {
                try
                {
                    ReadBytesIntoDocument(rtb, value);
                }
                catch (Exception)
                {
                    try
                    {
                        ReadBytesIntoDocument(rtb, RemoveDuplicateParagraphNames(value));
                    }
                    catch (Exception)
                    {
                    }                    
                }
            }
            catch (Exception)
            {
                var textRange = new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd);
                try
                {
                    ReadBytesIntoTextRange(textRange, value);
                }
                catch (Exception)
                {
                    ReadBytesIntoTextRange(textRange, RemoveDuplicateParagraphNames(value));
                }
            }
        }

        /// <summary>
        /// Loads the XAML into the given range, replacing that range's content while keeping the
        /// existing FlowDocument object.
        /// </summary>
        private static void ReadBytesIntoTextRange(TextRange textRange, byte[] value)
        {
            using (var stream = new MemoryStream(value))
            {
                textRange.Load(stream, DataFormats.Xaml);
            }
        }

        /// <summary>
        /// The XAML root must be a FlowDocument, or the cast throws. On success the box gets a new
        /// document object, so blocks held from the old document no longer belong to the box.
        /// </summary>
        private static void ReadBytesIntoDocument(RichTextBox rtb, byte[] value)
        {
            using (MemoryStream stream = new MemoryStream(value))
            {
                object loadedDocument = XamlReader.Load(stream);
                rtb.Document = (FlowDocument)loadedDocument;
            }
        }

        /// <summary>
        /// Serialises the whole document, including the variable containers, with XamlWriter;
        /// ReadBytes reads this format back.
        /// </summary>
        public byte[] WriteBytes(RichTextBox rtb)
        {
            byte[] mReturn = new byte[] { };
            using (MemoryStream stream = new MemoryStream())
            {
                XamlWriter.Save(rtb.Document, stream);
                mReturn = stream.ToArray();
            }
            return mReturn;
        }

        /// <summary>
        /// Only a null result triggers the fallback; an empty string from the delegate is kept. The
        /// variable string fills DefaultVariableText's {0} slot, if it has one.
        /// </summary>
        string GetVariableTextSafe(RichTextBox rtb, string variable)
        {
            string text = string.Empty;

            if (GetVariableText != null)
            {
                text = GetVariableText(rtb, variable);
                if (text == null)
                {
                    text = string.Format(DefaultVariableText, variable);
                }
            }
            else
            {
                text = string.Format(DefaultVariableText, variable);
            }

            return text;
        }

        /// <summary>
        /// With a non-null insertionPosition the container is inserted there at once; with null it
        /// stays detached for the caller to add. Tag keeps the raw variable string, which
        /// RefreshVariable later uses to recompute the text.
        /// </summary>
        InlineUIContainer CreateVariable(RichTextBox rtb, string variables, TextPointer insertionPosition)
        {
            var textBlock = new TextBlock();
            textBlock.Text = this.GetVariableTextSafe(rtb, variables);
            textBlock.FontStyle = FontStyles.Oblique;
            textBlock.Foreground = DefaultVariableColor;
            textBlock.TextWrapping = TextWrapping.Wrap;
            var ic = new InlineUIContainer(textBlock, insertionPosition);
            if (UmbruchSeite.Equals(variables))
            {
                InsertPageBreak(textBlock, insertionPosition);
            }
            ic.Tag = variables;
            return ic;
        }

        /// <summary>
        /// Gives the break the MarkColor background, the same colour RemoveMarkingBackgrounds
        /// clears from Runs in copied XAML. The paragraph is split when the run at insertPosition
        /// has non-whitespace text on either side.
        /// </summary>
        public void InsertPageBreak(TextBlock textBlock, TextPointer insertPosition)
        {
            textBlock.Background = SynRichTextBoxShared.MarkColor;
            if (insertPosition != null)
            {
                bool anyText = !string.IsNullOrWhiteSpace(insertPosition.GetTextInRun(LogicalDirection.Backward)) ||
                    !string.IsNullOrWhiteSpace(insertPosition.GetTextInRun(LogicalDirection.Forward));
                if (anyText)
                {
                    var pg = insertPosition.InsertParagraphBreak();
                }
            }

        }


        /// <summary>
        /// Builds a detached Paragraph in which text segments become Runs and each marker-enclosed
        /// section becomes a detached variable container.
        /// </summary>
        public Paragraph StringToBlock(RichTextBox rtb, string text)
        {
            var context = new Paragraph();
            GenericParse(context, rtb, VariableStart, VariableEnd,
                (parent, t) => parent.Inlines.Add(new Run(t)),
                (rtb2, parent, variables) =>
                {
                    InlineUIContainer inlContainer = CreateVariable(rtb2, variables, null);
                    parent.Inlines.Add(inlContainer);
                }, text);
            return context;
        }

        /// <summary>
        /// Runs the same parse but produces a string: text is copied unchanged and each variable
        /// becomes the XamlWriter output of a new container. rtb must be a SynRichTextBoxResetable
        /// with an Ext, because ext is used without a null check.
        /// </summary>
        static public string XmlWithVariablesToXAML(RichTextBox rtb, string xml)
        {
            var ext = GetExtVariables(rtb);
            var context = new StringBuilder();
            GenericParse(context, rtb, ext.VariableStart, ext.VariableEnd,
                (sb, t) => sb.Append(t),
                (rtb2, sb, variables) =>
                {
                    string text = XamlWriter.Save(
                    ext.CreateVariable(rtb2, variables, null));
                    sb.Append(text);
                }, xml);
            return context.ToString();
        }

        // A generic parsing algorithm which can be used to process the text to Inlines, XAML and back
        static void GenericParse<TContext>(TContext context, RichTextBox rtb, string variableStart, string variableEnd, Action<TContext, string> addText, Action<RichTextBox, TContext, string> addVariable, string text)
        {
            // With the default markers, "a«x»b" finds « at 1 and adds "a", finds » at 3, adds
            // variable "x" and sets curIndex to 4. The next pass finds no «, adds "b", and -1 ends
            // the loop. For "a«x" the tail "«x" is added as text, marker included.
            int curIndex = 0;
            do
            {
                int prevIndex = curIndex;
                // Get the start position fo the variable
                curIndex = text.IndexOf(variableStart, curIndex);

                if (curIndex != -1)
                {
                    // Get text between last pointer and next variable
                    string s = text.Substring(prevIndex, curIndex - prevIndex);
                    // Segments are passed even when empty, so "«x»" yields an empty text before
                    // and after the variable, which StringToBlock turns into empty Runs.
                    addText(context, s);

                    // Move past the start marker
                    curIndex += variableStart.Length;

                    // Determine which variable this is
                    int var_end = text.IndexOf(variableEnd, curIndex);
                    if (var_end == -1)
                    {
                        // Unclosed marker, take all the rest as text
                        addText(context, text.Substring(curIndex - variableStart.Length));
                        break;
                    }
                    // Only the end marker is searched for here, so a variable string may be empty
                    // ("«»") or contain the start marker: "«a«b»" gives the variable "a«b".
                    string variables = text.Substring(curIndex, var_end - curIndex);

                    // Insert the variable inline
                    addVariable(rtb, context, variables);

                    // Step past the variable string
                    curIndex = var_end + variableEnd.Length;
                }
                else
                {
                    // Last item, take all the rest of the text
                    string s = text.Substring(prevIndex, text.Length - prevIndex);
                    addText(context, s);
                }
            } while (curIndex != -1);
        }

        /// <summary>
        /// A container without a Tag is refreshed with an empty variable string. One whose child is
        /// not a TextBlock is left untouched. Each refresh also resets FontWeight to Normal.
        /// </summary>
        private void RefreshVariable(RichTextBox rtb, InlineUIContainer inlineUiContainer)
        {
            var tag = (inlineUiContainer.Tag ?? "").ToString();
            var variables = tag; // get the variables

            // Refresh the text
            var newIt = GetVariableTextSafe(rtb, variables);
            var textBlock = inlineUiContainer.Child as TextBlock;
            if (textBlock != null)
            {
                textBlock.FontWeight = FontWeights.Normal;
                textBlock.Text = newIt;
            }    
        }

        /// <summary>
        /// All InlineUIContainers are collected before any is refreshed. Every container in the
        /// document is treated as a variable, whatever created it.
        /// </summary>
        public void RefreshValues(RichTextBox rtb)
        {
            if (rtb == null) return;
            if (rtb.Document == null) return;
            var variables = UIHelper.FindLogicalChildren<InlineUIContainer>(rtb.Document).ToList();
            foreach (var inlineUiContainer in variables)
            {
                RefreshVariable(rtb, inlineUiContainer);
            }
         }

        /// <summary>
        /// Only a SynRichTextBoxResetable carries an Ext; any other box yields null, which
        /// PasteCommand checks for.
        /// </summary>
        internal static RichTextBoxExtVariables GetExtVariables(RichTextBox rtb)
        {
            var rtbe = rtb as SynRichTextBoxResetable;
            if (rtbe == null)
                return null;
            return rtbe.Ext;
        }


    }
    
    

}
