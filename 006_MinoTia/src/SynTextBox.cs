namespace MinoTia
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Documents;

    /// <summary>
    /// Textbox mit Unterstützung für das Ablegen von Dateien
    /// </summary>
    public class SynTextBox : TextBox
    {
        #region ClassVariables
        DragEventHandler _dragOverEventHandler;
        DragEventHandler _dropEventHandler;
        #endregion ClassVariables

        #region DependencyPropertys
        /// <summary>
        /// Registered under the name AllowFileDropTextBox, which must match the CLR wrapper below
        /// for XAML bindings to reach it.
        /// </summary>
        public static readonly DependencyProperty AllowFileDropTextBoxProperty = 
            DependencyProperty.Register("AllowFileDropTextBox",typeof(bool), typeof(SynTextBox), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(AllowFileDropTextBoxPropertyChanged)));
        #endregion DependencyPropertys
        public SynTextBox()
        {
            _dragOverEventHandler = new DragEventHandler(TextBox_DragOver);
            AddHandler(TextBox.DragOverEvent, _dragOverEventHandler, true);
            _dropEventHandler = new DragEventHandler(TextBox_PreviewDrop);
            AddHandler(TextBox.DropEvent, _dropEventHandler, true);
        }

        public delegate void FilesDroppedHandler(object sender, List<string> filesList);
        public event FilesDroppedHandler FilesDropped;

        /// <summary>
        /// Handlers are attached only on a change from false to true and detached on a change from
        /// true to false; the registered default never raises this callback by itself.
        /// </summary>
        static void AllowFileDropTextBoxPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;

            SynTextBox txtbox = d as SynTextBox;
            if (txtbox == null)
                return;
            // WPF does not normally raise the callback for an unchanged value; this keeps a
            // repeated value from attaching or detaching twice.
            if (oldValue == newValue)
                return;
            if (oldValue == true)
            {
                txtbox.RemoveHandler(TextBox.DragOverEvent, txtbox._dragOverEventHandler);
                txtbox._dragOverEventHandler = null;
                txtbox.RemoveHandler(TextBox.DropEvent, txtbox._dropEventHandler);
                txtbox._dropEventHandler = null;
            }
            else
            {
                // The null checks keep each handler from being registered more than once on the
                // same control.
                if (txtbox._dragOverEventHandler == null)
                {
                    txtbox._dragOverEventHandler = new DragEventHandler(txtbox.TextBox_DragOver);
                    // handledEventsToo is true, so this runs even after the TextBox's own drag
                    // handling has marked the event handled.
                    txtbox.AddHandler(TextBox.DragOverEvent, txtbox._dragOverEventHandler, true);
                }
                if (txtbox._dropEventHandler == null)
                {
                    txtbox._dropEventHandler = new DragEventHandler(txtbox.TextBox_PreviewDrop);
                    txtbox.AddHandler(TextBox.DropEvent, txtbox._dropEventHandler, true);
                }
            }
        }

        #region DependencyPropertys
        public bool AllowFileDropTextBox
        {
            get { return (bool)GetValue(AllowFileDropTextBoxProperty); }
            set { SetValue(AllowFileDropTextBoxProperty, value); }
        }
        #endregion DependencyPropertys
        #region DragDropEvents
        /// <summary>
        /// Überschreibung des DragOver-Ereignisses
        /// behandelt wird bei Disable der komplette Ereignispfad
        /// Ziehen aller Dateien insbesondere bei Normalbetrieb ist die Textbox aller Regel nach falsch!!
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }

            // Always marking it handled keeps the TextBox's built-in text drag logic from
            // overriding the effect chosen here; for non-file data the effect stays as the event
            // supplied it.
            e.Handled = true;
        }

        /// <summary>
        /// Die Dateiliste ist in einem String im Drag-Object als
        /// "string[]" hinterlegt ... bei Vorsicht!!! Das ist kein "StringArray"
        /// muss explizit in String-Array umgewandelt werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // For the FileDrop format the data is a string array of full paths, one per
                // dropped file or folder.
                string[] filesDropped = (string[])(e.Data.GetData(DataFormats.FileDrop));
                List<String> list = new List<string>(filesDropped.Length);
                list.AddRange(filesDropped);
                // Subscribers receive a new list and can change it without touching the drag data;
                // nothing is raised when no subscriber is attached.
                FilesDropped?.Invoke(this, list);
            }
        }
        #endregion  DragDropEvents
    }
}
