using System.Windows;
using MinoTia;

namespace GarlaLio
{
    /// <summary>
    /// Ties the controls of a page to the values stored for its document: PersistenceId is the key
    /// under which a control's value is saved (WpDocumentValue.PersistenceId).
    /// </summary>
    public static partial class DocumentPersistenceManager
    {
        public static readonly DependencyProperty PersistenceIdProperty =
            DependencyProperty.RegisterAttached("PersistenceId", typeof(string), typeof(DocumentPersistenceManager), new PropertyMetadata(null));

        public static string GetPersistenceId(DependencyObject element) => (string)element.GetValue(PersistenceIdProperty);

        public static void SetPersistenceId(DependencyObject element, string value) => element.SetValue(PersistenceIdProperty, value);

        /// <summary>
        /// The value an option box stands for when it is chosen: its label text.
        /// </summary>
        public static string GetPersistenceValue(SynRadioCheckBox checkBox) => checkBox.Text;
    }
}
