using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
    // Nothing calls these members; they need TextBox.Value(), which exists nowhere.
    public abstract partial class BaseEditWindow<T>
    {
         protected void AddNumberFormating(TextBox textBox) {
            textBox.LostFocus += textBoxNumberFormating_LostFocus;
            // Also runs on Loaded so the initial text is formatted before the first focus loss.
            textBox.Loaded += textBoxNumberFormating_LostFocus;
         }

         private static void textBoxNumberFormating_LostFocus(object sender, RoutedEventArgs e) {
            var textBox = sender as TextBox;
            // "0.#" keeps at most one decimal and drops ".0", so 12.34 shows as "12.3" and 5.0 as
            // "5".
            if (textBox != null) textBox.Text = string.Format("{0:0.#}", textBox.Value());
         }
    }
}
