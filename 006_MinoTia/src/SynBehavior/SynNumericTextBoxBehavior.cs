/*
 * Restricts a TextBox to digits by marking typed text as handled, so it is not inserted, unless
 * every character is a digit.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace MinoTia.SynBehavior
{
    public class SynNumericTextBoxBehavior : Behavior<TextBox>
    {
        public SynNumericTextBoxBehavior() { }

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.PreviewTextInput += OnPreviewTextInput;
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // char.IsDigit accepts any Unicode decimal digit but rejects signs and separators, so
            // text such as "-" or "," is blocked.
            e.Handled = !(!string.IsNullOrEmpty(e.Text) && e.Text.All(char.IsDigit));
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
        }
    }
}
