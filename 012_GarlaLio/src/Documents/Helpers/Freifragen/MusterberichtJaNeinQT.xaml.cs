/*
 * Couples a question text field with a named group of radio checkboxes inside a moveable group
 * box. When a text box handled on key-up holds text, the checkboxes with empty Text in the
 * enclosing group's CheckBoxGroup border are unchecked. While the question field has text, any
 * mouse-down on a checkbox is cancelled with a message. Key-up also remembers the last box and its
 * has-text state, and raises QuestionHasTextChanged only when either one changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Converters;
using MinoTia;
using MinoTia.Moveable;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaction logic for MusterberichtJaNeinQT.xaml
    /// </summary>
    public partial class MusterberichtJaNeinQT : SynMoveableGroupBox
    {
        /// <summary>
        /// By default the question field is hidden in print.
        /// </summary>
        public MusterberichtJaNeinQT(PrintType questionTextFieldPrintType = PrintType.Hidden)
        {
            InitializeComponent();
            // The print type is set after InitializeComponent, because questionTextField exists
            // only once that call has built the layout.
            questionTextField.SetValue(WpProperties.PrintTypeProperty, questionTextFieldPrintType);
        }
        private const string KeyQuestionTextField = @"QuestionTextField";
        private const string KeyTextField = @"TextField1";
        MoveableRegion _parentRegion;
        public MoveableRegion ParentRegion { get => _parentRegion; set => _parentRegion = value; }

        private const string KeyCheckBoxGroup = @"CheckBoxGroup";

        private void Checkbox_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (questionTextField.HasText)
            {
                // Marking the event handled stops the checkbox from toggling, so a checkbox choice
                // can't be made while field 1 still holds text.
                e.Handled = true;
                MessageBox.Show("Bitte entfernen Sie vor dem Umschalten den Text aus Feld 1!");
            }
        }

        public bool HasQuestionText
        {
            get { return questionTextField.HasText; }
        }

        /// <summary>
        /// Box and has-text state from the previous key-up; it starts as (null, false), so the
        /// first key-up on any box always raises the event.
        /// </summary>
        private KeyValuePair<SynRichTextBox, bool> _lastTextBoxWithText = new KeyValuePair<SynRichTextBox, bool>(null, false);

        private void QuestionTextField_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (sender is SynRichTextBox syn)
            {
                var hasText = syn.HasText;

                if (hasText)
                {
                    var synGroupBox = syn.TryFindParent<SynGroupBox>();

                    if (synGroupBox != null)
                    {
                        // The checkbox group is looked up by name from the enclosing SynGroupBox,
                        // not from this control, so it only has to share that ancestor.
                        var border = LogicalTreeHelper.FindLogicalNode(synGroupBox, KeyCheckBoxGroup) as Border;

                        if (border != null)
                        {
                            // Only checkboxes with empty Text are unchecked; checkboxes that carry
                            // a label keep their state.
                            var synRadioCheckboxes = border.FindLogicalChildren<SynRadioCheckBox>().Where(r => string.IsNullOrEmpty(r.Text)).ToList();

                            foreach (var checkbox in synRadioCheckboxes)
                            {
                                checkbox.IsChecked = false;
                            }
                        }
                    }
                }

                // Example: typing into box A raises once; later keys leave (A, true) unchanged and
                // raise nothing; clearing A gives (A, false) and raises again.
                if (!Equals(_lastTextBoxWithText.Key, syn) || _lastTextBoxWithText.Value != hasText)
                {
                    OnQuestionHasTextChanged(syn);
                }

                _lastTextBoxWithText = new KeyValuePair<SynRichTextBox, bool>(syn, hasText);
            }


        }

        public event EventHandler<EventArgs<SynRichTextBox>> QuestionHasTextChanged;
        private void OnQuestionHasTextChanged(SynRichTextBox synRichTextBox)
        {
            QuestionHasTextChanged?.Invoke(this, new EventArgs<SynRichTextBox>(synRichTextBox));
        }
    }
}
