using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;

namespace MinoTia
{
    /// <summary>
    /// The list of a page's attachments. The box holds no files itself: it reports what the user
    /// does (files dropped or chosen, attachments removed, moved, opened, selected) through its
    /// events, and the page does the work.
    /// </summary>
    public class SynAttachmentBox : UserControl
    {
        public delegate void FilesDroppedHandler(SynAttachmentBox sender, List<string> filesList);

        public delegate void AttachmentMovedHandler(SynAttachmentBox sender, int oldIndex, int newIndex);

        public delegate void AttachmentsRemovedHandler(SynAttachmentBox sender, IList<ISynAttachment> removedAttachments);

        private readonly ListBox listBox;
        private readonly Button addButton;
        private readonly Button removeButton;
        private Point? dragStart;

        public SynAttachmentBox()
        {
            listBox = new ListBox { SelectionMode = SelectionMode.Extended, AllowDrop = true };
            listBox.SelectionChanged += (s, e) => OnAttachmentAction(AttachmentAction.SelectionChanged, listBox.SelectedItems);
            listBox.MouseDoubleClick += (s, e) => OnAttachmentAction(AttachmentAction.DoubleClicked, listBox.SelectedItems);
            listBox.KeyDown += ListBox_KeyDown;
            // Recorded in list coordinates; a drag starts only after the mouse moves the system
            // drag distance from here.
            listBox.PreviewMouseLeftButtonDown += (s, e) => dragStart = e.GetPosition(listBox);
            listBox.PreviewMouseMove += ListBox_PreviewMouseMove;
            listBox.DragOver += ListBox_DragOver;
            listBox.Drop += ListBox_Drop;

            addButton = new Button { Content = "Hinzufügen", Margin = new Thickness(2) };
            addButton.Click += AddButton_Click;
            removeButton = new Button { Content = "Entfernen", Margin = new Thickness(2) };
            removeButton.Click += (s, e) => RemoveSelected();
            var windowButton = new Button { Content = "Anhänge", Margin = new Thickness(2) };
            windowButton.Click += (s, e) => OpenAttachmentWindowClicked?.Invoke(this, EventArgs.Empty);
            var reportButton = new Button { Content = "Auflistung", Margin = new Thickness(2) };
            reportButton.Click += (s, e) => OpenAttachmentReportClicked?.Invoke(this, EventArgs.Empty);
            var tagButton = new Button { Content = "Schlagworte", Margin = new Thickness(2) };
            // The tag window gets the current selection with action Undefined.
            tagButton.Click += (s, e) => OpenTagWindowClicked?.Invoke(this, new AttachmentActionEventArgs(AttachmentAction.Undefined, listBox.SelectedItems));

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var button in new[] { addButton, removeButton, windowButton, reportButton, tagButton })
                buttons.Children.Add(button);
            DockPanel.SetDock(buttons, Dock.Top);

            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(listBox);
            Content = panel;
        }

        /// <summary>True while attachments are printed, so pages keep the boxes out of print.</summary>
        public static bool IsPrinting { get; set; }

        /// <summary>The list of attachments.</summary>
        public ListBox AttachmentListBox
        {
            get { return listBox; }
        }

        /// <summary>Same as AttachmentListBox.</summary>
        public ListBox AttachmentList
        {
            get { return listBox; }
        }

        /// <summary>Name of the box, the context its new attachments are created in.</summary>
        public string BoxName { get; set; }

        public object AttachmentType { get; set; }

        public object AttachmentContextId { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        /// <summary>Whether files can be dropped on the box and attachments moved by dragging.</summary>
        public bool EnableDragAndDrop { get; set; } = true;

        public bool ShowAddAttachmentButton
        {
            get { return addButton.Visibility == Visibility.Visible; }
            set { addButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool ShowRemoveButton
        {
            get { return removeButton.Visibility == Visibility.Visible; }
            set { removeButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>Called instead of FilesDropped when set: the page attaches the files itself.</summary>
        public FilesDroppedHandler RequestPageReAttach { get; set; }

        /// <summary>Called instead of AttachmentsRemoved when set.</summary>
        public AttachmentsRemovedHandler AttachmentSelectionChanged { get; set; }

        public event FilesDroppedHandler FilesDropped;

        public event AttachmentMovedHandler AttachmentMoved;

        public event AttachmentsRemovedHandler AttachmentsRemoved;

        public event EventHandler<AttachmentActionEventArgs> AttachmentActionChanged;

        public event EventHandler<AttachmentActionEventArgs> OpenTagWindowClicked;

        public event EventHandler OpenAttachmentWindowClicked;

        public event EventHandler OpenAttachmentReportClicked;

        /// <summary>
        /// Takes the attachments the page created for the given files into the list.
        /// </summary>
        public void AttachmentCreated(object result)
        {
            // result may be a single ISynAttachment or an enumerable of them. Anything else counts
            // as empty, and null items are not added to the list.
            var attachments = result is ISynAttachment ? new[] { result } : (result as IEnumerable ?? new object[0]).Cast<object>();
            foreach (var attachment in attachments.Where(a => a != null))
                listBox.Items.Add(attachment);
            OnAttachmentAction(AttachmentAction.Add, attachments.ToList());
        }

        private void OnAttachmentAction(AttachmentAction action, IList attachments)
        {
            AttachmentActionChanged?.Invoke(this, new AttachmentActionEventArgs(action, attachments));
        }

        private void OnFiles(List<string> files)
        {
            // An empty file list raises nothing.
            if (files.Count == 0)
                return;
            // RequestPageReAttach takes precedence; FilesDropped is raised only when it is unset.
            if (RequestPageReAttach != null)
                RequestPageReAttach(this, files);
            else
                FilesDropped?.Invoke(this, files);
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = true };
            // ShowDialog returns bool?, so only a confirmed dialog counts.
            if (dialog.ShowDialog() == true)
                OnFiles(dialog.FileNames.ToList());
        }

        private void RemoveSelected()
        {
            // Copied to a list because removing items below changes SelectedItems while it is
            // walked. Selected items that are not ISynAttachment stay.
            var removed = listBox.SelectedItems.OfType<ISynAttachment>().ToList();
            if (removed.Count == 0)
                return;
            // The page is told before the items leave the list, so it can still find them there.
            if (AttachmentSelectionChanged != null)
                AttachmentSelectionChanged(this, removed);
            else
                AttachmentsRemoved?.Invoke(this, removed);
            foreach (var attachment in removed)
                listBox.Items.Remove(attachment);
            OnAttachmentAction(AttachmentAction.Remove, removed);
        }

        private void ListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                RemoveSelected();
                // Handled, so Delete does not go on to other handlers.
                e.Handled = true;
            }
        }

        private void ListBox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag needs the button still held, a press recorded in this list and a selected
            // item.
            if (!EnableDragAndDrop || e.LeftButton != MouseButtonState.Pressed || dragStart == null || listBox.SelectedItem == null)
                return;
            var moved = e.GetPosition(listBox) - dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            // Cleared so that one press starts at most one drag.
            dragStart = null;
            // The payload is only SelectedIndex, keyed by this type, so with several items
            // selected only the first one moves.
            DragDrop.DoDragDrop(listBox, new DataObject(typeof(SynAttachmentBox), listBox.SelectedIndex), DragDropEffects.Move);
        }

        private void ListBox_DragOver(object sender, DragEventArgs e)
        {
            // Accepts files from outside and moved attachments; anything else shows no-drop.
            var accepted = EnableDragAndDrop && (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(SynAttachmentBox)));
            e.Effects = accepted ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void ListBox_Drop(object sender, DragEventArgs e)
        {
            if (!EnableDragAndDrop)
                return;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // FileDrop data is a string array of paths.
                OnFiles(((string[])e.Data.GetData(DataFormats.FileDrop)).ToList());
            }
            else if (e.Data.GetDataPresent(typeof(SynAttachmentBox)))
            {
                var oldIndex = (int)e.Data.GetData(typeof(SynAttachmentBox));
                var target = UIHelper.TryFindParent<ListBoxItem>(e.OriginalSource as DependencyObject);
                // A drop on empty space below the items moves to the end: with 5 items, index 4.
                // An empty list gives -1, which the next check skips.
                var newIndex = target != null ? listBox.ItemContainerGenerator.IndexFromContainer(target) : listBox.Items.Count - 1;
                if (newIndex >= 0 && newIndex != oldIndex)
                {
                    // Raised before the list is reordered: the page reads both items by these indexes.
                    AttachmentMoved?.Invoke(this, oldIndex, newIndex);
                    // Remove, then insert at newIndex, so the item ends up there: moving 1 to 3 in
                    // A,B,C,D,E gives A,C,D,B,E.
                    var moved = listBox.Items[oldIndex];
                    listBox.Items.RemoveAt(oldIndex);
                    listBox.Items.Insert(newIndex, moved);
                }
            }
            e.Handled = true;
        }
    }
}
