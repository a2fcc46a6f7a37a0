// Stands in for AvalonDock 1.x (DockingManager, DocumentPane, DocumentContent): the tabbed document area of the main window.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>Hosts one DocumentPane as its content.</summary>
    public class DockingManager : ContentControl
    {
        /// <summary>The selected document of the pane.</summary>
        public DocumentContent ActiveDocument
        {
            get { return (Content as DocumentPane)?.SelectedItem as DocumentContent; }
            set { if (Content is DocumentPane pane) pane.SelectedItem = value; }
        }

        public DocumentContent[] Documents
        {
            get { return (Content as DocumentPane)?.Items.OfType<DocumentContent>().ToArray() ?? new DocumentContent[0]; }
        }
    }

    /// <summary>A tab strip of DocumentContent items.</summary>
    public class DocumentPane : TabControl
    {
        public DockingManager Manager
        {
            get { return Parent as DockingManager; }
        }
    }

    /// <summary>One document tab.</summary>
    public class DocumentContent : TabItem
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(DocumentContent), new PropertyMetadata(null, (d, e) => ((DocumentContent)d).Header = e.NewValue));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>Raised before the document closes; setting Cancel keeps it open.</summary>
        public event EventHandler<CancelEventArgs> Closing;

        /// <summary>Removes the document from its pane unless a Closing handler cancels. Returns whether it closed.</summary>
        public bool Close()
        {
            var e = new CancelEventArgs();
            Closing?.Invoke(this, e);
            if (e.Cancel)
            {
                return false;
            }

            (Parent as DocumentPane)?.Items.Remove(this);
            return true;
        }

        /// <summary>Makes this the selected document of its pane.</summary>
        public void Activate()
        {
            if (Parent is DocumentPane pane)
            {
                pane.SelectedItem = this;
            }

            Focus();
        }
    }
}
