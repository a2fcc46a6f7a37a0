/*
 * Extends SynRichTextBox with a resettable original text, variable insertion and refresh, forced
 * page breaks, and drag-and-drop of selected text, with most document work delegated to a
 * RichTextBoxExtVariables helper. Mouse-up and Shift or arrow key-up record the selection bounds
 * and its inline text. A later mouse move inside that unchanged selection, with a button held,
 * marks this box as DragSource and queues a copy drag. On drop, the recorded text is inserted at
 * the drop point, removing the source range unless Ctrl is held. A right-button drag instead opens
 * the drop menu, whose Copy and Move handlers read the details stored in its Tag. Serialization
 * goes through the helper, with ResetDocumentText applied after reading and before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using MinoTia.Internal;

namespace MinoTia
{
    public partial class SynRichTextBoxResetable : SynRichTextBox
    {
        /// <summary>
        /// Created in the constructor before any handler is attached, because the edit handler,
        /// insertion, serialization and menu building all go through it.
        /// </summary>
        internal readonly RichTextBoxExtVariables Ext;
        /// <summary>
        /// This field and the two below hold the text and bounds of the selection last captured by
        /// key-up or mouse-up. A drag starts only while the live selection still equals these
        /// bounds.
        /// </summary>
        private string _textSelection;
        private TextPointer _selStart;
        private TextPointer _selEnd;
        /// <summary>
        /// Static, so it is shared by every instance. The box that receives the drop reads the
        /// right-button state recorded by the box where the drag began.
        /// </summary>
        private static MouseButtonState _dragRightMouseButton;
        public SynRichTextBoxResetable()
        {
            Ext = new RichTextBoxExtVariables();
            Ext.AddEditHandler(this);

            // Registered with handledEventsToo set to true, so this handler still runs when the
            // base RichTextBox has already marked mouse moves as handled.
            AddHandler(MouseMoveEvent, new RoutedEventHandler(SynRichTextBoxResetable_PreviewMouseMove), true);
            PreviewMouseUp += SynRichTextBoxResetable_PreviewMouseUp;
            PreviewKeyUp += SynRichTextBoxResetable_PreviewKeyUp;
            AllowDrop = true;
        }

        public static readonly DependencyProperty AdditionalSuffixProperty = DependencyProperty.Register("AdditionalSuffix", typeof(object), typeof(SynRichTextBoxResetable));

        public object AdditionalSuffix
        {
            get { return GetValue(AdditionalSuffixProperty); }
            set { SetValue(AdditionalSuffixProperty, value); }
        }

        private void SynRichTextBoxResetable_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Shift+Enter inserts a forced page break through the helper when the key is released.
            if (e.Key == Key.Enter)
            {
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    Ext.InsertForcedPageBreak(this);                 
                }
            }

            // Selection capture only follows keyboard selection: a held Shift key, or the release
            // of Down or Right. Any other key returns here.
            if (!Keyboard.IsKeyDown(Key.LeftShift)
                && !Keyboard.IsKeyDown(Key.RightShift)
                && e.Key != Key.Down
                && e.Key != Key.Right)
            {
                return;
            }

            if (Selection.IsEmpty)
            {
                return;
            }

            _selStart = Selection.Start;
            _selEnd = Selection.End;

            // The helper's inline text is preferred. If it trims to empty, the trimmed plain
            // selection text is used instead.
            RichTextBoxHelper.GetInlineText(this, new TextRange(Selection.Start, Selection.End), out _textSelection);
            _textSelection = _textSelection.Trim();
            if (String.IsNullOrEmpty(_textSelection))
            {
                _textSelection = Selection.Text.Trim();
            }
        }

        #region Dragging

        private void SynRichTextBoxResetable_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // While a drag is in progress, the mouse-up belongs to that drag, so the captured
            // selection is kept.
            if (DragSource != null)
            {
                return;
            }

            // Cleared first, so an empty selection leaves no stale text that could start a drag.
            _textSelection = null;



            if (Selection.IsEmpty)
            {
                return;
            }

            RichTextBoxHelper.GetInlineText(this, new TextRange(Selection.Start, Selection.End), out _textSelection);
            _selStart = Selection.Start;
            _selEnd = Selection.End;

            _textSelection = _textSelection.Trim();
            if (string.IsNullOrEmpty(_textSelection))
            {
                // Unlike the key-up path, this fallback keeps the plain text untrimmed.
                _textSelection = Selection.Text;
            }
        }

        protected override void DoDragOver(object sender, DragEventArgs e)
        {
        }

        protected override void OnDrop(DragEventArgs e)
        {
            // DragSource is read here, before it is cleared below. A SynRichTextBoxResetable
            // source supplies its captured inline text, while any other source supplies its plain
            // selection text.
            var dragSource = DragSource;
            var sourceBox = dragSource as SynRichTextBoxResetable;
            var textSel = sourceBox != null ? sourceBox._textSelection : dragSource?.Selection.Text;
            // With no DragSource set, nothing is inserted and this box's captured text is dropped.
            if (dragSource == null)
            {
                _textSelection = null;
                return;
            }
            var rangeSource = new TextRange(dragSource.Selection.Start, dragSource.Selection.End);

            // Both boxes forget their captured text and DragSource is cleared before the early
            // returns below, so the next drag needs a fresh capture.
            _textSelection = null;
            if (sourceBox != null)
            {
                sourceBox._textSelection = null;
            }
            DragSource = null;

            if (e == null)
            {
                return;
            }

            if (String.IsNullOrEmpty(textSel))
            {
                return;
            }

            // With snapToText set to true, the nearest insertion position is returned. A null
            // result means no position could be found, and the drop is ignored without being
            // handled.
            var pos = GetPositionFromPoint(e.GetPosition(this), true);
            if (pos == null)
            {
                return;
            }

            e.Handled = true;
            // Dropping strictly inside this box's own selection does nothing, but the event is
            // still marked handled.
            if (pos.CompareTo(Selection.Start) > 0 && pos.CompareTo(Selection.End) < 0)
            {
                return;
            }

            // A right-button drag defers the choice to the menu. The Tag stores the source range,
            // drop position and text in that order, and the Copy and Move handlers read them back
            // by index 0, 1 and 2.
            if (_dragRightMouseButton == MouseButtonState.Pressed)
            {
                var buttonPopupMenu = GetDropMenu();
                buttonPopupMenu.Placement = PlacementMode.Mouse;
                buttonPopupMenu.Tag = new object[] { rangeSource, pos, textSel };
                buttonPopupMenu.IsOpen = true;
                return;
            }

            // Without Ctrl the drop is a move, so the source range is emptied before the text is
            // inserted. With Ctrl held it is a copy.
            if ((e.KeyStates & DragDropKeyStates.ControlKey) == 0)
            {
                rangeSource.Text = string.Empty;
            }

            Ext.InsertText(this, pos, textSel);
        }

        protected override void DoPreviewRightMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        protected override void DropMenuCopyClicked()
        {
            // Reads the Tag stored by OnDrop. Copy uses only the position at index 1 and the text
            // at index 2, leaving the source range at index 0 untouched. The Tag is then cleared,
            // so a second click cannot repeat the drop.
            var tag = GetDropMenu().Tag as object[];
            if (tag == null)
            {
                return;
            }

            // Don't delete this line
            GetDropMenu().Tag = null;

            var textPointer = tag[1] as TextPointer;
            var textSelection = tag[2] as string;

            if (textPointer == null || textSelection == null)
            {
                return;
            }

            Ext.InsertText(this, textPointer, textSelection);
        }

        protected override void DropMenuMoveClicked()
        {
            var tag = GetDropMenu().Tag as object[];
            if (tag == null)
            {
                return;
            }

            // Don't delete this line
            GetDropMenu().Tag = null;

            // Move empties the stored source range first. The insertion still needs a valid
            // position and text, so a bad tag after this point has already deleted the source.
            var textRange = tag[0] as TextRange;
            if (textRange != null)
            {
                textRange.Text = string.Empty;
            }

            var textPointer = tag[1] as TextPointer;
            var textSelection = tag[2] as string;

            if (textPointer == null || textSelection == null)
            {
                return;
            }

            Ext.InsertText(this, textPointer, textSelection);
        }

        private void SynRichTextBoxResetable_PreviewMouseMove(object sender, RoutedEventArgs e)
        {
            // Marked handled at once, even when no drag starts below.
            e.Handled = true;
            var mouseArgs = e as MouseEventArgs;
            if (mouseArgs == null)
            {
                return;
            }

            // Only moves with the left or right button held can start a drag.
            if (mouseArgs.LeftButton != MouseButtonState.Pressed && mouseArgs.RightButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (DragSource != null)
            {
                return;
            }

            if (Selection.Start == null || Selection.End == null)
            {
                return;
            }

            // The selection may not have been captured yet, so capture it now.
            if (string.IsNullOrEmpty(_textSelection))
            {
                // Calls the mouse-up handler with null arguments to capture the selection now;
                // that handler never reads its arguments.
                SynRichTextBoxResetable_PreviewMouseUp(this, null);
            }
            
            // If the selection differs from the captured bounds, the user is still selecting
            // rather than dragging.
            if (!Selection.Start.Equals(_selStart) || !Selection.End.Equals(_selEnd))
            {
                return;
            }

            var pos = GetPositionFromPoint(mouseArgs.GetPosition(this), true);
            if (pos == null)
            {
                return;
            }

            // A drag starts only when the pointer lies strictly inside the selection and text was
            // captured.
            if (pos.CompareTo(Selection.Start) > 0 && pos.CompareTo(Selection.End) < 0 && _textSelection != null)
            {
                DragSource = this;
                _dragRightMouseButton = mouseArgs.RightButton;
                e.Handled = true;
                // DoDragDrop runs a blocking loop until the drop ends, so it is queued on the
                // dispatcher to let this handler return first.
                Dispatcher.BeginInvoke(new StartDnDDelegate(StartDnD));
            }
        }

        private void StartDnD()
        {
            // The data is the captured string offered as a Copy. Removing the source text for a
            // move is done by OnDrop, not by the drag effect.
            DragDrop.DoDragDrop(this, _textSelection, DragDropEffects.Copy);
        }
        #endregion

        delegate void StartDnDDelegate();

        /// <summary>
        /// The helper parses the bytes into the document before ResetDocumentText runs.
        /// </summary>
        protected override void ReadBytes(byte[] value)
        {
            Ext.ReadBytes(this, value);
            ResetDocumentText();
        }

        /// <summary>
        /// ResetDocumentText runs before the helper serializes the document.
        /// </summary>
        protected override byte[] WriteBytes()
        {
            ResetDocumentText();
            return Ext.WriteBytes(this);
        }

        /// <summary>
        /// Reset Document will used by the main class to get the variable replacement values.
        /// </summary>
        /// <param name="replaceFunction"></param>
        public void SetVariableReplace(Func<RichTextBox, string, string> replaceFunction)
        {
            Ext.GetVariableText = replaceFunction;
        }

        public void SetVariablesToBeInserted(Dictionary<string, string> variableDisplayValues)
        {
            Ext.VariablesToBeInserted = variableDisplayValues;
        }

        /// <summary>
        /// The original text comes from either a string or a loader callback. LoadOriginalText
        /// prefers the callback when both are set.
        /// </summary>
        private string originalTextAsStr;
        public void SetOriginalText(string originalText)
        {
            originalTextAsStr = originalText;
        }

        private Action<SynRichTextBoxResetable> loadOriginalTextOverride;
        public void SetOriginalText(Action<SynRichTextBoxResetable> loadOriginalTextOverride)
        {
            this.loadOriginalTextOverride = loadOriginalTextOverride;
        }

        public void LoadOriginalText()
        {
            if (loadOriginalTextOverride != null)
            {
                this.loadOriginalTextOverride.Invoke(this);
                return;
            }

            // The string becomes a single block through the helper and replaces every existing
            // block, then UpdateDocumentAsByte refreshes the stored bytes. With neither source
            // set, nothing happens.
            if (originalTextAsStr != null)
            {
                Document.Blocks.Clear();
                Document.Blocks.Add(Ext.StringToBlock(this, originalTextAsStr));
                UpdateDocumentAsByte(this);
            }
        }

        public void RefreshVariableValues()
        {
            Ext.RefreshValues(this);
        }

        public override byte[] DocumentAsByte
        {
            get
            {
                return base.DocumentAsByte;
            }
            set
            {
                // Writes through only when the bytes differ. A null value, or a null current
                // value, always writes. Otherwise equal length and content skip the set; for
                // example, assigning [1,2,3] while [1,2,3] is stored does nothing.
                if (value == null || DocumentAsByte == null ||
                    value.Length != DocumentAsByte.Length || !value.SequenceEqual(DocumentAsByte))
                {
                    base.DocumentAsByte = value;
                }
            }
        }

        protected override ContextMenu GetContextMenu()
        {
            var contextMenu = base.GetContextMenu();

            // Reset Text goes to the top of the menu only when an original string or loader
            // exists.
            if (originalTextAsStr != null || loadOriginalTextOverride != null)
            {
                var resetOriginalText = new MenuItem();
                resetOriginalText.Header = "Reset Text";
                resetOriginalText.Click += this.resetOriginalText_Click;
                contextMenu.Items.Insert(0, resetOriginalText);
            }

            if (Ext != null)
            {
                var insertVariableMenuItems = Ext.CreateInsertVariablesMenuItems(this);

                // Variable items start at index 1, behind a separator. That places them below
                // Reset Text when present, otherwise after the base menu's first item.
                var idx = 1;
                if (insertVariableMenuItems.Any())
                {
                    contextMenu.Items.Insert(idx++, new Separator());
                    insertVariableMenuItems.ForEach(mi => contextMenu.Items.Insert(idx++, mi));
                }

                // The page-break item goes just after an item whose Header is "Open Editor...". If
                // no such item is found, no page-break item is added.
                var itemOpenEditor = contextMenu.Items.OfType<MenuItem>().FirstOrDefault(mi => mi.Header == "Open Editor...");
                if (itemOpenEditor != null)
                {
                    contextMenu.Items.Insert(contextMenu.Items.IndexOf(itemOpenEditor) + 1, Ext.CreateForcedPageBreakMenuItem(this));
                }
            }

            return contextMenu;
        }

        protected override void MenuItemClickOpenEditor(object sender, RoutedEventArgs e)
        {
            // Pending edits are written to DocumentAsByte first, so the editor opens with the
            // current content.
            if (IsDirty)
            {
                UpdateDocumentAsByte((SynRichTextBoxResetable)this);
                IsDirty = false;
            }

            // The editor shares Ext and SharedData and receives the current bytes and read-only
            // state. Its result is copied back only when the dialog returns true.
            var textEditor = new Internal.SynRichTextBoxVariablesExtended(Ext, SharedData) { Document = DocumentAsByte, IsReadonly = this.IsReadOnly };
            var result = textEditor.ShowDialog();

            if (result.HasValue && result.Value)
            {
                DocumentAsByte = textEditor.Document;
            }
        }

        private void resetOriginalText_Click(object sender, RoutedEventArgs e)
        {
            if (ShowConfirmationMsgBox())
            {
                this.LoadOriginalText();
            }
        }

        public static bool ShowConfirmationMsgBox()
        {
            // Returns true only when the user answers Yes.
            return SynMessageBox.Show("Replace whole document with original?", "Replace with original?", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question) == SynMessageBoxResult.Yes;
        }
    }
}
