/*
 * Window listing attachments; the constructor swaps in a resource template for the list items, and
 * the close handler shuts the window.
 */
using System.Windows;
using GarlaLio.Windows;

namespace GarlaLio.Windows {
    /// <summary>
    /// Interaction logic for AttachmentWindow.xaml
    /// </summary>
    public partial class AttachmentWindow : Window {
        public AttachmentWindow() {
            InitializeComponent();

            // FindResource throws if the key is missing; the null check only covers a resource
            // that is not a DataTemplate.
            var template = FindResource("AttachmentFileListItemTemplate") as DataTemplate;

            if(template != null) {
                this.attachmentBox.AttachmentListBox.ItemTemplate = template;
            }

        }

        private void Close_OnClick(object sender, RoutedEventArgs e) {
            this.Close();
        }
    }
}
