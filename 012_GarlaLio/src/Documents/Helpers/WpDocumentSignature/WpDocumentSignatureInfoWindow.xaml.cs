using System.Collections.Specialized;
using System.Windows;

namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    /// <summary>
    /// Interaktionslogik für WpDocumentSignatureInfoWindow.xaml
    /// </summary>
    public partial class WpDocumentSignatureInfoWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the WpDocumentSignatureInfoWindow.
        /// </summary>
        public WpDocumentSignatureInfoWindow()
        {
            // InitializeComponent must run first so SignatureListBox exists before its Items
            // collection is hooked for change notifications.
            InitializeComponent();

            // Add Event to close the window when there are no entries left
            ((INotifyCollectionChanged)SignatureListBox.Items).CollectionChanged += WpDocumentSignatureInfoWindow_CollectionChanged;
        }

        /// <summary>
        /// Event that is fired when the list of entries is changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void WpDocumentSignatureInfoWindow_CollectionChanged(object sender,
            NotifyCollectionChangedEventArgs e)
        {
            // only remove item is triggered
            if (e.Action != NotifyCollectionChangedAction.Remove)
            {
                // Adds, resets and moves are ignored, so a window opened with no entries stays
                // open until the user closes it.
                return;
            }

            // close window when list is empty
            if (SignatureListBox.Items.Count == 0)
            {
                // Closes only once the last entry has been removed, whether one at a time or the
                // list was emptied one removal after another.
                Close();
            }
        }

        /// <summary>
        /// Close the window.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            // The close button also works while entries remain; removing them is not required
            // first.
            Close();
        }
    }
}
