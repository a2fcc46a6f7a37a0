/*
 * Hosts a WPF rich text box whose content is kept in the DocumentAsByte dependency property as
 * XAML bytes: the bytes are loaded on the first Loaded event, or when content is first asked for,
 * and written back when focus is lost or the editor dialog opens while IsDirty is set. Dependency
 * property callbacks and visibility changes add or remove a note marker adorner and an attachments
 * button adorner, and adjust the margin to make room for them. A context menu is built on the
 * first right-button release; it holds clipboard commands, an editor dialog, confirmation items,
 * spellcheck toggles that can reach every box on the same Page, and a note item that publishes an
 * event through the page's event aggregator. Drag and drop between boxes uses static state shared
 * by all instances, so a right-button drag ends in a Move, Copy or Cancel menu, while dropped
 * files raise FilesDropped. Boxes whose Name contains the caption suffix are treated as display
 * captions.
 */
using MinoTia.Helpers;
using MinoTia.Internal;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Automation;
using Point = System.Windows.Point;
using FontFamily = System.Windows.Media.FontFamily;
using RichTextBox = System.Windows.Controls.RichTextBox;

namespace MinoTia
{
    public partial class SynRichTextBox : RichTextBox, IDisposable, INotifyPropertyChanged, IConfirmable
    {
        /// <summary>
        /// Marks a box as a caption. Loaded strips such a box's menu and confirmation,
        /// CreateContextMenu never builds a menu for it, and the page-wide spellcheck and Confirm
        /// all actions skip boxes whose Name ends with this text.
        /// </summary>
        private const string CaptionSuffix = "_Caption";
        /// <summary>
        /// One instance is created per box. It is handed to the editor dialog, its HideMark flag
        /// decides whether the Mark item is added to the menu, and the Mark item passes the current
        /// selection to it.
        /// </summary>
        public readonly SynRichTextBoxShared SharedData;

        public SynRichTextBox()
        {
            SharedData      = new SynRichTextBoxShared();
            IsDirty         = false;
            this.TextChanged                        += SynRichTextBoxTextChanged;
            this.MouseRightButtonUp                 += SynRichTextBoxMouseRightButtonUp;
            this.UndoLimit                          = 100;
            this.Loaded                             += SynRichTextBoxLoaded;
            // Two Loaded handlers are attached. SynRichTextBoxLoaded runs on every Loaded event,
            // while SynRichTextBoxLazyLoadedOnce unsubscribes itself, so the document is loaded
            // from DocumentAsByte only once.
            this.Loaded                             += SynRichTextBoxLazyLoadedOnce;
            this.LostFocus                          += HandleLostFocus;
            this.IsVisibleChanged                   += OnIsVisibleChanged;
            this.PreviewDragOver                    += OnDragOver;
            this.PreviewMouseRightButtonDown        += OnPreviewMouseRightButtonDown;
            // The handler is added with handledEventsToo set to true, so drag continuation is
            // still decided here when another handler has already marked the event handled.
            this.AddHandler(QueryContinueDragEvent, new RoutedEventHandler(SynRichTextBox_QueryContinueDrag), true);
            SetValue(AutomationProperties.AutomationIdProperty, "SynRichTextBoxExtended");
        }

        /// <summary>
        /// Registers every dependency property of the box in one place. NoteStatus, HasNote and
        /// NeedsConfirmation re-render when they change, and DocumentAsByte binds two-way by
        /// default, so the bytes written by UpdateDocumentAsByte flow back to a bound source.
        /// </summary>
        static SynRichTextBox()
        {
            IsNoteFeatureEnabledProperty = DependencyProperty.Register("IsNoteFeatureEnabled", typeof(bool), typeof(SynRichTextBox), new PropertyMetadata(false));
            NoteStatusProperty = DependencyProperty.Register("NoteStatus", typeof(bool), typeof(SynRichTextBox),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnNoteStatusChanged));
            HasNoteProperty = DependencyProperty.Register("HasNote", typeof(bool), typeof(SynRichTextBox),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnHasNoteChanged));
            DocumentAsByteProperty = DependencyProperty.Register("DocumentAsByte", typeof(byte[]), typeof(SynRichTextBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBoundDocumentAsByteChanged));
            AllowFileDropProperty = DependencyProperty.Register("AllowFileDrop", typeof(bool), typeof(SynRichTextBox), new FrameworkPropertyMetadata(false, OnAllowFileDropChanged));
            ShowOpenAttachmentsButtonProperty = DependencyProperty.Register("ShowOpenAttachmentsButton", typeof(bool), typeof(SynRichTextBox), new FrameworkPropertyMetadata(false, OnShowOpenAttachmentsButtonChanged));
            AttachmentsIndicatorTextProperty = DependencyProperty.Register("AttachmentsIndicatorText", typeof(string), typeof(SynRichTextBox), new FrameworkPropertyMetadata(null, OnAttachmentIndicatorTextChanged));
            AdornerOrientationProperty = DependencyProperty.Register("AdornerOrientation", typeof(Orientation), typeof(SynRichTextBox), new FrameworkPropertyMetadata(Orientation.Vertical));
            NeedsConfirmationProperty = DependencyProperty.Register("NeedsConfirmation", typeof(bool), typeof(SynRichTextBox),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnNeedsConfirmationChanged));
            // The change callback raises PropertyChanged only when the value really flips, so
            // INotifyPropertyChanged listeners see one notification per transition.
            IsDirtyProperty = DependencyProperty.Register("IsDirty", typeof(bool), typeof(SynRichTextBox), new UIPropertyMetadata(false, OnIsPropertyDirtyChanged));
        }

        #region 'Note'
        public static readonly DependencyProperty IsNoteFeatureEnabledProperty;
        public static readonly DependencyProperty NoteStatusProperty;
        public static readonly DependencyProperty HasNoteProperty;

        public static readonly DependencyProperty DocumentAsByteProperty;
        /// <summary>
        /// Non-null only while HasNote is true and an adorner layer was found. UpdateNoteAdorner is
        /// the only place that creates or removes it.
        /// </summary>
        NoteAdorner NoteAdorner;

        public bool IsNoteFeatureEnabled
        {
            get { return (bool)GetValue(IsNoteFeatureEnabledProperty); }
            set { SetValue(IsNoteFeatureEnabledProperty, value); }
        }

        /// <summary>
        /// Forwards a status change to the note adorner if one exists. When there is none, nothing
        /// is lost: UpdateNoteAdorner passes the current NoteStatus to a new adorner when it
        /// creates it. Writing the same value back into NoteStatus does not raise this callback
        /// again, because a dependency property only reports real changes.
        /// </summary>
        private static void OnNoteStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            if (box == null)
            {
                return;
            }

            var newValue = (bool)e.NewValue;
            var oldValue = (bool)e.OldValue;
            if (newValue != oldValue)
            {
                box.NoteStatus = newValue;
                // Dispatcher.Invoke at Send priority runs the delegate before this callback
                // returns, so the adorner shows the new status at once.
                var statusSet = box.Dispatcher.Invoke(new Action(() =>
                {
                    var notAdorner = box.NoteAdorner;
                    if (notAdorner == null)
                    {
                        return;
                    }

                    notAdorner.SetNoteStatus(newValue);
                }), DispatcherPriority.Send, new object[0]);
            }
        }

        public bool NoteStatus
        {
            get { return (bool)GetValue(NoteStatusProperty); }
            set { SetValue(NoteStatusProperty, value); }
        }

        public bool HasNote
        {
            get { return (bool)GetValue(HasNoteProperty); }
            set { SetValue(HasNoteProperty, value); }
        }

        /// <summary>
        /// Does nothing when the box has no adorner layer above it. While HasNote is true, it
        /// creates the adorner once, seeds it with NoteStatus and pushes the top margin to 12 to
        /// make room. For example, a margin of (5,2,5,0) becomes (5,12,5,0). When HasNote is false,
        /// it removes the adorner, detaches the click handler and sets the top margin back to 2.
        /// </summary>
        private void UpdateNoteAdorner()
        {
            var adnl = AdornerLayer.GetAdornerLayer(this);
            if (adnl != null)
            {
                if (HasNote)
                {
                    if (NoteAdorner == null)
                    {
                        NoteAdorner = new NoteAdorner(this);
                        NoteAdorner.SetNoteStatus(NoteStatus);
                        NoteAdorner.OnNoteButtonClick += NoteAdorner_OnNoteButtonClick;
                        adnl.Add(NoteAdorner);

                    }

                    // The top margin is set on every call while a note exists, even when the
                    // adorner was already there. The margin is restored to 2 only in the branch
                    // that actually removes an adorner.
                    Margin = new Thickness(Margin.Left, 12, Margin.Right, Margin.Bottom);
                }
                else
                {
                    if (NoteAdorner != null)
                    {
                        adnl.Remove(NoteAdorner);
                        NoteAdorner.OnNoteButtonClick -= NoteAdorner_OnNoteButtonClick;
                        NoteAdorner = null;
                        Margin = new Thickness(Margin.Left, 2, Margin.Right, Margin.Bottom);
                    }
                }

                // The note menu item only exists after the context menu has been built with the
                // note feature enabled. Its header switches between Add Note and Edit Note to
                // follow HasNote.
                if (_editNote != null)
                {
                    _editNote.Header = MenuHeaderOfEditNote;
                }
            }
        }

        string MenuHeaderOfEditNote
        {
            get
            {
                if (!HasNote)
                {
                    return "Add Note";
                }

                return "Edit Note";
            }
        }

        void NoteAdorner_OnNoteButtonClick(object sender, EventArgs e)
        {
            OpenEditNoteWindow();
        }

        /// <summary>
        /// Nothing happens unless the Page returned by TryFindParent implements
        /// IHasEventAggregator. Whoever subscribes to EditNoteEvent receives both the page and this
        /// box.
        /// </summary>
        void OpenEditNoteWindow()
        {
            // First we need to find the current page
            var page = this.TryFindParent<Page>();
            var hasEventAggregator = page as IHasEventAggregator;
            if (hasEventAggregator != null)
            {
                var editNoteEvent = new EditNoteEvent()
                {
                    Page          = page,
                    SynRichTextBox = this
                };
                hasEventAggregator.EventAggregator.GetEvent<EditNoteEvent>().Publish(editNoteEvent);
            }
        }

        public static readonly DependencyProperty NeedsConfirmationProperty;

        /// <summary>
        /// Runs UpdateNoteAdorner through the dispatcher at Background priority. Dispatcher.Invoke
        /// waits until it has run, so the adorner and margin match HasNote when the callback ends.
        /// </summary>
        private static void OnHasNoteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            if (box == null)
            {
                return;
            }

            var newValue = (bool)e.NewValue;
            var oldValue = (bool)e.OldValue;
            // A note change on a hidden box is ignored here. The marker is brought in line later,
            // when the box is shown again or SynRichTextBoxLazyLoadedOnce calls UpdateNoteAdorner.
            if (box.IsVisible)
            {
                if (newValue != oldValue)
                {
                    box.HasNote = newValue;
                    var noteSet = box.Dispatcher.Invoke(new Action(() => box.UpdateNoteAdorner()), DispatcherPriority.Background, new object[0]);
                }
            }
        }
        #endregion

        #region AllowFileDrop;

        public static readonly DependencyProperty AllowFileDropProperty;
        public bool AllowFileDrop
        {
            get { return (bool)GetValue(AllowFileDropProperty); }
            set
            {
                // The handlers are updated before the DP changes, because EnableFileDrop reads the
                // current value to decide whether to attach or detach. Setting the DP from a
                // binding or style skips this setter, and then the change callback attaches them.
                EnableFileDrop(value);
                SetValue(AllowFileDropProperty, value);
            }
        }

        /// <summary>
        /// Compares whether the drop handlers are currently attached (_dropEventHandler is
        /// non-null) with the new value, and only calls EnableFileDrop when they differ. For
        /// example, when a binding sets true while no handlers are attached, false differs from
        /// true, so the handlers are attached. After the property setter has already attached them,
        /// true equals true and the call is skipped, so handlers are never attached twice.
        /// </summary>
        private static void OnAllowFileDropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            var value = (bool)e.NewValue;
            if (box != null && (box._dropEventHandler != null) != value)
            {
                box.EnableFileDrop(value, true);
            }
        }

        /// <summary>
        /// With always false, the current AllowFileDrop value is taken as the old state. With
        /// always true, the old state is assumed to be the opposite of value, which forces the
        /// change. Handlers are added with handledEventsToo set to true so file drops reach them
        /// even if the text box handled the event. Calling this directly changes the handlers and
        /// AllowDrop but leaves the AllowFileDrop property as it was.
        /// </summary>
        public void EnableFileDrop(bool value, bool always = false)
        {
            var oldValue = !always ? (bool)GetValue(AllowFileDropProperty) : !value;
            if (oldValue != value)
            {
                if (oldValue)
                {
                    RemoveHandler(DragOverEvent, _dragOverEventHandler);
                    _dragOverEventHandler = null;
                    RemoveHandler(DropEvent, _dropEventHandler);
                    _dropEventHandler = null;
                }
                else
                {
                    _dragOverEventHandler = new DragEventHandler(RichTextBox_DragOver);
                    _dropEventHandler = new DragEventHandler(SynRichTextBox_PreviewDrop);
                    AddHandler(DragOverEvent, _dragOverEventHandler, true);
                    AddHandler(DropEvent, _dropEventHandler, true);
                }
                AllowDrop = value;
            }
        }
        /// <summary>
        /// Raised with the paths of the dropped files, and only when at least one path was found.
        /// </summary>
        public delegate void FilesDroppedHandler(object sender, List<string> filesList);
        public event FilesDroppedHandler FilesDropped;
        /// <summary>
        /// Raised by UpdateDocumentAsByte with the bytes it has just stored in DocumentAsByte.
        /// </summary>
        public delegate void DocumentValueChangedHandler(object sender, byte[] newValue);
        public event DocumentValueChangedHandler DocumentValueChanged;

        private DragEventHandler _dragOverEventHandler;
        private DragEventHandler _dropEventHandler;

        /// <summary>
        /// These items are filled in by GetContextMenu and stay null until the menu is first built.
        /// The spellcheck and confirmation code checks or assumes them, and Dispose detaches their
        /// handlers.
        /// </summary>
        private MenuItem _confirm;
        private MenuItem _confirmAll;
        private MenuItem _copy;
        private MenuItem _cut;
        private MenuItem _edit;
        private MenuItem _mark;
        private MenuItem _paste;
        private MenuItem _undo;
        private MenuItem _enableSpellCheck;
        private MenuItem _enableSpellCheckForPage;
        /// <summary>
        /// The drop menu items are created once, by the first call to GetDropMenu.
        /// </summary>
        private MenuItem _dropCopy;
        private MenuItem _dropMove;
        private MenuItem _dropCancel;
        private MenuItem _editNote;

        /// <summary>
        /// Attached to the bubbling Drop event when file drop is enabled. Paths come from the
        /// FileDrop format; otherwise a "FileName" entry is used only if it holds a FileInfo. A
        /// missing or empty list raises no event. OnDrop returns without handling file drops, so
        /// they reach this handler untouched.
        /// </summary>
        private void SynRichTextBox_PreviewDrop(object sender, DragEventArgs e)
        {
            List<String> filesList = null;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Note that you can have more than one file.
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                filesList = new List<string>(files.Count());
                filesList.AddRange(files);
            }
            else
            {
                var file = (e.Data.GetData("FileName") as FileInfo);
                if (file != null)
                {
                    filesList    = new List<string> { file.FullName };
                }
            }

            if (filesList != null)
            {
                if (filesList.Any())
                {
                    FilesDropped?.Invoke(this, filesList);
                }
            }
        }

        /// <summary>
        /// Always marks the event handled. The Copy effect is set only for file drags, and the
        /// effects of any other data are left as given.
        /// </summary>
        void RichTextBox_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            e.Handled = true;
        }

        #endregion

        #region AttachmentButton

        public static readonly DependencyProperty ShowOpenAttachmentsButtonProperty;
        public static readonly DependencyProperty AttachmentsIndicatorTextProperty;
        public static readonly DependencyProperty AdornerOrientationProperty;
        /// <summary>
        /// Created on the first show and kept after it is hidden, so showing the button again
        /// reuses the same adorner with its text and orientation.
        /// </summary>
        private AttachmentsAdorner _attachmentsArdorner;

        public bool ShowOpenAttachmentsButton
        {
            get { return (bool)GetValue(ShowOpenAttachmentsButtonProperty); }
            // The attachment adorner is added or removed by the change callback, so a binding
            // that sets the DP directly also shows the button.
            set
            {
                SetValue(ShowOpenAttachmentsButtonProperty, value);
            }
        }

        private static void OnShowOpenAttachmentsButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SynRichTextBox)?.UpdateAttachmentsAdorner((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Hiding detaches the click handler, removes the adorner from the layer and sets the
        /// bottom margin to 22. Showing creates the adorner if needed from the current
        /// AdornerOrientation and AttachmentsIndicatorText, adds it, and for vertical orientation
        /// sets the bottom margin to 35. For example, a margin of (5,2,5,0) becomes (5,2,5,35) when
        /// shown and (5,2,5,22) when hidden. When no adorner layer exists, the add is skipped
        /// through the null-conditional call.
        /// </summary>
        private void UpdateAttachmentsAdorner(bool oldValue, bool value)
        {
                if (oldValue != value)
                {
                    if (oldValue)
                    {
                        _attachmentsArdorner.ExpandButtonClicked -= AttachmentsArdorner_ExpandButtonClicked;
                        AdornerLayer.GetAdornerLayer(this)?.Remove(_attachmentsArdorner);
                        Margin = new Thickness(Margin.Left, Margin.Top, Margin.Right, 22);
                    }
                    else
                    {
                        if (_attachmentsArdorner == null)
                        {
                            _attachmentsArdorner = new AttachmentsAdorner(this)
                            {
                                Orientation = AdornerOrientation
                            };
                            _attachmentsArdorner.NotificationText = AttachmentsIndicatorText;
                        }
                        AdornerLayer.GetAdornerLayer(this)?.Add(_attachmentsArdorner);
                        // Horizontal orientation rebuilds the margin from its own values, so only
                        // the vertical layout reserves space below the text.
                        if (AdornerOrientation == Orientation.Horizontal)
                        {
                            Margin = new Thickness(Margin.Left, Margin.Top, Margin.Right, Margin.Bottom);
                        }
                        else
                        {
                            Margin = new Thickness(Margin.Left, Margin.Top, Margin.Right, 35);
                        }
                        _attachmentsArdorner.ExpandButtonClicked += AttachmentsArdorner_ExpandButtonClicked;
                    }
                }
        }

        /// <summary>
        /// Keeps an existing adorner's text in step when the property is set through a binding or
        /// style. Such a set bypasses the CLR setter, which does the same update directly.
        /// </summary>
        private static void OnAttachmentIndicatorTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            if (box == null)
            {
                return;
            }

            if (box._attachmentsArdorner != null)
            {
                box._attachmentsArdorner.NotificationText = (string) e.NewValue;
            }
        }

        public string AttachmentsIndicatorText
        {
            get { return (string)GetValue(AttachmentsIndicatorTextProperty); }
            set
            {
                SetValue(AttachmentsIndicatorTextProperty, value);
                if (_attachmentsArdorner != null)
                {
                    _attachmentsArdorner.NotificationText = value;
                }
            }
        }

        public event EventHandler OpenAttachmentWindowClicked;

        /// <summary>
        /// Raises OpenAttachmentWindowClicked with null event args, so subscribers must not read
        /// the args.
        /// </summary>
        private void AttachmentsArdorner_ExpandButtonClicked(object sender, EventArgs e)
        {
            OpenAttachmentWindowClicked?.Invoke(this, null);
        }

        /// <summary>
        /// No change callback is registered for this property. An existing adorner follows it only
        /// through this setter. The margin is chosen from the orientation only at the moment the
        /// adorner is shown.
        /// </summary>
        public Orientation AdornerOrientation
        {
            get { return (Orientation)GetValue(AdornerOrientationProperty); }
            set
            {
                SetValue(AdornerOrientationProperty, value);
                if (_attachmentsArdorner != null)
                {
                    _attachmentsArdorner.Orientation = value;
                }
            }
        }

        /// <summary>
        /// When the box becomes visible, the note adorner is refreshed, which catches HasNote
        /// changes that OnHasNoteChanged skipped while the box was hidden. The attachments adorner
        /// is collapsed together with the box, and when the box shows again it is added to the
        /// layer if its Parent is null.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue)
            {
                UpdateNoteAdorner();
            }
            if (ShowOpenAttachmentsButton)
            {
                if (_attachmentsArdorner != null)
                {
                    _attachmentsArdorner.Visibility = (bool) e.NewValue ? Visibility.Visible : Visibility.Collapsed;
                    if ((bool) e.NewValue)
                    {
                        var adnl = AdornerLayer.GetAdornerLayer(this);
                        if (_attachmentsArdorner.Parent == null)
                        {
                            adnl?.Add(_attachmentsArdorner);
                        }
                    }
                }
            }
        }

        #endregion

        #region Drag DropTarget

        /// <summary>
        /// The drag state is static, so it is shared by every instance. That sharing is what lets
        /// the box receiving a drop read the selection of the box the drag came from.
        /// </summary>
        protected static SynRichTextBox DragSource { get; set; }
        /// <summary>
        /// Set to Pressed while a right-button drag is running. OnDrop reads and resets it to
        /// choose between the drop menu and a direct insert.
        /// </summary>
        private static MouseButtonState RightMouseButtonState { get; set; }
        /// <summary>
        /// True once QueryContinueDrag has fired on a box, which tells OnDrop that the drag data
        /// came from one of these boxes rather than from outside.
        /// </summary>
        private static bool DragFromBox { get; set; }

        /// <summary>
        /// Resets all three shared drag fields. It is queued through the dispatcher rather than run
        /// inline, so the drop handling that follows a Drop action can still read DragFromBox and
        /// RightMouseButtonState.
        /// </summary>
        private static void ClearDragState()
        {
            DragSource = null;
            DragFromBox = false;
            RightMouseButtonState = MouseButtonState.Released;
        }

        /// <summary>
        /// DoDragDrop blocks until the drag ends. Only the plain text of the source selection is
        /// dragged, with Copy as the only allowed effect; whether the text is moved or copied is
        /// decided later in OnDrop or the drop menu.
        /// </summary>
        private void StartDnD()
        {
            var result = System.Windows.DragDrop.DoDragDrop(this, DragSource.Selection.Text, DragDropEffects.Copy);
        }

        /// <summary>
        /// Raised repeatedly on the dragging element while the drag lasts. Escape cancels the drag.
        /// A held right button continues it and records Pressed, and a held left button continues
        /// it. When neither button is held, the drag drops. Cancel and drop both queue
        /// ClearDragState.
        /// </summary>
        private void SynRichTextBox_QueryContinueDrag(object sender, RoutedEventArgs e)
        {
            var qcdea = e as QueryContinueDragEventArgs;
            if (qcdea == null)
            {
                return;
            }

            e.Handled = true;
            // This event is raised only on the element that started the drag.
            DragSource = this;
            DragFromBox = true;
            if (qcdea.EscapePressed)
            {
                qcdea.Action = DragAction.Cancel;
                Dispatcher.BeginInvoke(new Action(ClearDragState), new object[0]);
                return;
            }

            if ((qcdea.KeyStates & DragDropKeyStates.RightMouseButton) == DragDropKeyStates.RightMouseButton)
            {
                qcdea.Action = DragAction.Continue;
                RightMouseButtonState = MouseButtonState.Pressed;
                return;
            }

            if ((qcdea.KeyStates & DragDropKeyStates.LeftMouseButton) == DragDropKeyStates.LeftMouseButton)
            {
                qcdea.Action = DragAction.Continue;
                return;
            }

            qcdea.Action = DragAction.Drop;
            Dispatcher.BeginInvoke(new Action(ClearDragState), new object[0]);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            DoDragOver(sender, e);
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DoPreviewRightMouseButtonDown(sender, e);
        }

        /// <summary>
        /// File drags get the Copy effect and leave the shared drag state alone. In practice
        /// DragSource is usually already set by QueryContinueDrag or by a right-button press inside
        /// the selection before this runs.
        /// </summary>
        protected virtual void DoDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
                return;
            }

            // Only the box under the drag can become the drag source, and only when no drag is
            // already recorded. A drag from outside the boxes records none, so it leaves no stale
            // source behind when it is dropped elsewhere or cancelled.
            if (sender != this)
            {
                return;
            }
            if (DragSource != null || !DragFromBox)
            {
                return;
            }

            DragSource = this;
        }

        /// <summary>
        /// Replaces the text box's own drop handling for text. A point outside any text position is
        /// ignored. The right-button flag is consumed before branching, so it never carries over to
        /// the next drop. For a left-button drag of "abc" from box A to box B without Ctrl, B gets
        /// "abc" at the drop point and A's selection text is cleared; with Ctrl held, A keeps
        /// "abc".
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // If file was dropped nothing has to be done
                return;
            }

            var newPointer = GetPositionFromPoint(e.GetPosition(this), true);
            if (newPointer == null)
            {
                return;
            }

            e.Handled = true;

            var lastMouseButtonState = RightMouseButtonState;
            RightMouseButtonState = MouseButtonState.Released;
            // Data dragged in from outside the boxes is inserted as it is, and no selection is
            // removed.
            if (!DragFromBox)
            {
                newPointer.InsertTextInRun(e.Data.GetData(DataFormats.UnicodeText) as string ?? String.Empty);
                DragSource = null;
                return;
            }
            // Both values are captured before DragSource is set to null below, because the menu
            // and the source-clearing step still need them.
            var selection = DragSource.Selection;
            var dragSource = DragSource;
            if (lastMouseButtonState == MouseButtonState.Pressed) // Rigth Button was pressed = show context Menu
            {
                DragSource = null;

                // A right-button drag that ends inside its own selection opens the normal context
                // menu instead of the drop menu.
                if (dragSource == this)
                {
                    if (selection.Contains(newPointer))
                    {
                        OnMouseRightButtonUp();
                        return;
                    }
                }

                var dropMenu = GetDropMenu();
                // The Tag holds the source selection and the target pointer. DropMenuCopyClicked
                // or DropMenuMoveClicked reads them when an item is chosen, and every drop menu
                // action clears the Tag.
                dropMenu.Tag = new object[] {selection, newPointer};
                dropMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                dropMenu.IsOpen    = true;
                return;
            }

            newPointer.InsertTextInRun(selection.Text);
            DragSource = null;

            if ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey)
            {
                return;
            }

            dragSource.Selection.Text = "";
        }

        /// <summary>
        /// Starts a right-button drag only when no drag is recorded and the press falls strictly
        /// inside the selection. For example, if the selection runs from position 3 to 8, a press
        /// at 5 starts a drag, while a press at 3 does not, because CompareTo with the start must
        /// be above zero. The event is marked handled, and DoDragDrop is queued with BeginInvoke so
        /// this handler returns first.
        /// </summary>
        protected virtual void DoPreviewRightMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DragSource != null)
            {
                return;
            }
            if (Selection.Start == null || Selection.End == null)
            {
                return;
            }

            var newPointer = GetPositionFromPoint(e.GetPosition(this), true);
            if (newPointer == null)
            {
                return;
            }

            if (newPointer.CompareTo(Selection.Start) > 0)
            {
                if (newPointer.CompareTo(Selection.End) < 0)
                {
                    if (Selection.Text != null)
                    {
                        DragSource = this;
                        e.Handled = true;
                        RightMouseButtonState = MouseButtonState.Pressed;
                        var result = Dispatcher.BeginInvoke(
                            new StartDnDDelegate(StartDnD), new object[0]);
                    }
                }
            }
        }

        private delegate void StartDnDDelegate();

        #endregion

        #region DocumentAsByte

        /// <summary>
        /// Holds the document content as the XAML bytes produced by WriteBytes. The property is
        /// virtual so derived boxes can change how it is read or written.
        /// </summary>
        public virtual byte[] DocumentAsByte
        {
            get { return (byte[])GetValue(DocumentAsByteProperty); }
            set { SetValue(DocumentAsByteProperty, value); }
        }

        /// <summary>
        /// The document is reloaded only when the new array is a different reference, is not null,
        /// and the box has already run its lazy load; before that, SynRichTextBoxLazyLoadedOnce
        /// reads the current value instead. Null never clears the text. UpdateDocumentAsByte always
        /// stores a fresh array, so writing the content back also reloads the document from those
        /// bytes.
        /// </summary>
        private static void OnBoundDocumentAsByteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            if (box == null)
            {
                return;
            }

            var newValue = (byte[])e.NewValue;
            var oldValue = (byte[])e.OldValue;
            if (newValue != oldValue)
            {
                if (newValue != null)
                {
                    if (box._isLoaded)  //isLoaded defines if LazyLoadOnece event is already happend!!!
                    {
                        LoadDocumentAsByte(box, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Forces the lazy load first, so the answer reflects DocumentAsByte even before Loaded has
        /// fired. Text made only of whitespace counts as no text.
        /// </summary>
        public bool HasNoText
        {
            get
            {
                if (!_isLoaded)
                {
                    SynRichTextBoxLazyLoadedOnce(this, null);
                }

                TextRange textRange = new TextRange(Document.ContentStart, Document.ContentEnd);
                return string.IsNullOrWhiteSpace(textRange.Text);
            }
        }

        /// <summary>
        /// Set by the first lazy load. From then on, changes to DocumentAsByte are loaded into the
        /// document right away.
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Each call reloads the document from DocumentAsByte and refreshes the note adorner.
        /// Unsubscribing the Loaded handler again is harmless.
        /// </summary>
        public void ForceLoad()
        {
            SynRichTextBoxLazyLoadedOnce(this, null);
        }

        /// <summary>
        /// Sets _isLoaded before loading and removes itself from Loaded, so adding the box to a
        /// tree again does not reload the content. The note adorner is updated last, once the box
        /// may have an adorner layer.
        /// </summary>
        void SynRichTextBoxLazyLoadedOnce(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
            Loaded -= SynRichTextBoxLazyLoadedOnce;
            var document = DocumentAsByte;
            if (document != null)
            {
                LoadDocumentAsByte(this, document);
            }
            UpdateNoteAdorner();
        }

        #endregion

        /// <summary>
        /// Runs on every Loaded event and only changes caption boxes. TextChanged is detached while
        /// alignment is changed, so the change does not mark the box dirty. NeedsConfirmation is
        /// cleared before the background is set, because its callback sets the background to white
        /// and the transparent brush must win.
        /// </summary>
        private void SynRichTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (Name.Contains(CaptionSuffix))
            {
                TextChanged         -= SynRichTextBoxTextChanged;
                ContextMenu         = null;
                NeedsConfirmation   = false;
                foreach (var block in Document.Blocks)
                {
                    block.TextAlignment = TextAlignment.Left;
                }

                Background          = Brushes.Transparent;
                TextChanged         += SynRichTextBoxTextChanged;
            }
        }

        private void SynRichTextBoxMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnMouseRightButtonUp();
        }

        /// <summary>
        /// Virtual so derived boxes can replace right-click behaviour. OnDrop also calls it when a
        /// right-button drag ends inside the box's own selection.
        /// </summary>
        protected virtual void OnMouseRightButtonUp()
        {
            CreateContextMenu();
        }

        /// <summary>
        /// The menu is built once and then reused. Caption boxes never get one here, but a menu
        /// assigned from outside is still opened.
        /// </summary>
        private void CreateContextMenu()
        {
            if (ContextMenu == null)
            {
                if (!Name.Contains(CaptionSuffix))
                {
                    ContextMenu = GetContextMenu();
                }
            }
            if (ContextMenu != null)
            {
                ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Static, so the handler can be shared and detached by LoadDocumentAsByte around loads. It
        /// only flips IsDirty from false to true; the LostFocus handler or the editor handler sets
        /// it back to false after saving.
        /// </summary>
        private static void SynRichTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var srtb = sender as SynRichTextBox;
            if (srtb == null)
            {
                return;
            }
            if (srtb.IsDirty == false)
            {
                srtb.IsDirty = true;
            }
        }

        /// <summary>
        /// Clearing the flag lets OnNeedsConfirmationChanged reset the background and hide the
        /// Confirm items.
        /// </summary>
        private void ConfirmChangesClick(object sender, RoutedEventArgs e)
        {
            NeedsConfirmation = false;
        }

        /// <summary>
        /// Builds a new set of items on every call and overwrites the item fields, so callers only
        /// call it while ContextMenu is null. Items appear in this order: Edit, Undo, Cut, Copy,
        /// Paste, an optional Mark, Confirm, Confirm all, the two spellcheck toggles, then an
        /// optional note item, with separators between the groups. The clipboard commands target
        /// this box explicitly.
        /// </summary>
        protected virtual ContextMenu GetContextMenu()
        {
            var contextMenu = new ContextMenu();
            _cut        = new MenuItem
            {
                Header = "Cut",
                Command = ApplicationCommands.Cut,
                CommandTarget = this
            };

            _copy       = new MenuItem
            {
                Header = "Copy",
                Command = ApplicationCommands.Copy,
                CommandTarget = this
            };

            _paste      = new MenuItem
            {
                Header = "Paste",
                Command = ApplicationCommands.Paste,
                CommandTarget = this
            };

            _undo       = new MenuItem
            {
                Header = "Undo",
                Command = ApplicationCommands.Undo,
                CommandTarget = this
            };

            _edit       = new MenuItem
            {
                Header = "Edit",
                FontWeight = FontWeights.Bold
            };
            _edit.Click += MenuItemClickOpenEditor;

            // Confirm and Confirm all take their visibility from NeedsConfirmation when the menu
            // is built. Later changes are applied by OnNeedsConfirmationChanged.
            _confirm    = new MenuItem
            {
                Header = "Confirm",
                Visibility = NeedsConfirmation ? Visibility.Visible : Visibility.Collapsed
            };
            _confirm.Click += ConfirmChangesClick;

            _confirmAll = new MenuItem
            {
                Header = "Confirm all",
                Visibility = NeedsConfirmation ? Visibility.Visible : Visibility.Collapsed
            };
            _confirmAll.Click += ConfirmAllChangesClick;

            var index   = contextMenu.Items.Add(_edit);
            var index0  = contextMenu.Items.Add(new Separator());
            var index01 = contextMenu.Items.Add(_undo);
            var index02 = contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(_cut);
            contextMenu.Items.Add(_copy);
            var index1  = contextMenu.Items.Add(_paste);
            // The Mark item is added only when SharedData exists and HideMark is false, so _mark
            // stays null otherwise.
            if (SharedData != null)
            {
                if (!SharedData.HideMark)
                {
                    _mark = new MenuItem
                    {
                        Header = "Mark",
                    };
                    _mark.Click += MarkText_OnClick;
                    var index2 = contextMenu.Items.Add(_mark);
                }
            }
            var index3  = contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(_confirm);
            var index4  = contextMenu.Items.Add(_confirmAll);
            _confirm.Click += ConfirmChangesClick;

            _enableSpellCheck = new MenuItem
            {
                Header = "Enable spellcheck",
                IsCheckable = true,
            };

            _enableSpellCheck.Click += EnableSpellCheckClick;

            var index5 = contextMenu.Items.Add(_enableSpellCheck);

            _enableSpellCheckForPage = new MenuItem
            {
                Header = "Enable spellcheck for page",
                IsCheckable = true,
            };

            _enableSpellCheckForPage.Click += EnableDisableSpellCheckForPageClick;

            contextMenu.Items.Add(_enableSpellCheckForPage);

            // The note item is created only when the note feature is enabled. Its header comes
            // from MenuHeaderOfEditNote and is updated by UpdateNoteAdorner afterwards.
            if (IsNoteFeatureEnabled)
            {
                contextMenu.Items.Add(new Separator());
                _editNote = new MenuItem
                {
                    Header = MenuHeaderOfEditNote,
                    IsCheckable = false
                };

                _editNote.Click += EditNoteClick;

                contextMenu.Items.Add(_editNote);
            }

            return contextMenu;
        }

        /// <summary>
        /// HasNote is set first, so when the box is visible the marker appears and the header reads
        /// Edit Note before the edit event is published.
        /// </summary>
        void EditNoteClick(object sender, RoutedEventArgs e)
        {
            HasNote = true;
            OpenEditNoteWindow();
        }

        /// <summary>
        /// Built once and reused for every right-button drop onto this box. Its Tag carries the
        /// pending selection and target between the drop and the menu click.
        /// </summary>
        ContextMenu _dropMenu;

        protected ContextMenu GetDropMenu()
        {
            if (_dropMenu != null)
            {
                return _dropMenu;
            }

            _dropMenu = new ContextMenu();

            _dropMove = new MenuItem { Header = "Move here" };
            _dropMove.Click += DropMove_Click;
            _dropMenu.Items.Add(_dropMove);
            _dropCopy = new MenuItem { Header = "Copy here" };
            _dropCopy.Click += DropCopy_Click;
            var index1 = _dropMenu.Items.Add(_dropCopy);
            var index2 = _dropMenu.Items.Add(new Separator());
            _dropCancel = new MenuItem { Header = "Cancel" };
            _dropCancel.Click += DropCancel_Click;
            _dropMenu.Items.Add(_dropCancel);
            
            return _dropMenu;
        }

        private void DropCopy_Click(object sender, RoutedEventArgs e)
        {
            DropMenuCopyClicked();
        }

        private void DropMove_Click(object sender, RoutedEventArgs e)
        {
            DropMenuMoveClicked();
        }

        private void DropCancel_Click(object sender, RoutedEventArgs e)
        {
            DropMenuCancelClicked();
        }

        /// <summary>
        /// Takes the pending pair and clears the Tag right away, so a second click cannot repeat
        /// the drop. The source text is inserted at the forward insertion position of the drop
        /// point, and a missing selection inserts empty text.
        /// </summary>
        protected virtual void DropMenuCopyClicked()
        {
            var items = GetDropMenu().Tag as object[];
            if (items == null)
            {
                return;
            }
            GetDropMenu().Tag = null;

            var selection = items[0] as TextRange;
            var text = selection?.Text ?? String.Empty;

            var newPointer = items[1] as TextPointer;
            var insertPointer = newPointer?.GetInsertionPosition(LogicalDirection.Forward);
            insertPointer?.InsertTextInRun(text);
        }

        /// <summary>
        /// Removes the source text before inserting it. The target is a TextPointer, which moves
        /// with edits to its document, so the insert still lands at the dropped spot.
        /// </summary>
        protected virtual void DropMenuMoveClicked()
        {
            var items = GetDropMenu().Tag as object[];
            if (items == null)
            {
                return;
            }
            GetDropMenu().Tag = null;

            var selection = items[0] as TextRange;
            var text = selection?.Text ?? String.Empty;
            if (selection != null)
            {
                selection.Text = String.Empty;
            }

            var newPointer = items[1] as TextPointer;
            var insertPointer = newPointer?.GetInsertionPosition(LogicalDirection.Forward);
            insertPointer?.InsertTextInRun(text);
        }

        /// <summary>
        /// Discards the pending pair without changing any text.
        /// </summary>
        protected virtual void DropMenuCancelClicked()
        {
            GetDropMenu().Tag = null;
        }

        /// <summary>
        /// Exposes the page toggle item so other boxes can uncheck it. It stays null until this
        /// box's menu has been built.
        /// </summary>
        public MenuItem EnableSpellCheckForPage
        {
            get { return _enableSpellCheckForPage; }
            set { _enableSpellCheckForPage = value; }
        }

        /// <summary>
        /// Applies the checked state to every non-caption box on the page, this one included. Each
        /// box builds its menu first if it has none, so its toggle fields exist before they are
        /// set.
        /// </summary>
        private void EnableDisableSpellCheckForPageClick(object sender, RoutedEventArgs e)
        {
            var page = this.TryFindParent<Page>();
            var enable = _enableSpellCheckForPage.IsChecked;
            foreach (var displayBox in UIHelper.FindLogicalChildren<SynRichTextBox>(page).Where(srtb => srtb.Name.EndsWith(CaptionSuffix) == false).ToList())
            {
                displayBox.ActivateDeactivateSpellCheckForPage(enable);
            }
        }

        /// <summary>
        /// Sets both checkmarks and the actual spellcheck state together, so the menu reflects the
        /// page-wide choice.
        /// </summary>
        private void ActivateDeactivateSpellCheckForPage(bool enable)
        {
            if (ContextMenu == null)
            {
                ContextMenu = GetContextMenu();
            }
            _enableSpellCheck.IsChecked = enable;
            SpellCheck.IsEnabled        = enable;
            _enableSpellCheckForPage.IsChecked = enable;
        }

        /// <summary>
        /// Turning spellcheck off also unchecks the page toggle on this box. Turning it on leaves
        /// the page toggle as it was.
        /// </summary>
        private void ActivateDeactivateSpellCheck(bool enable)
        {
            if (ContextMenu == null)
            {
                ContextMenu = GetContextMenu();
            }
            _enableSpellCheck.IsChecked = enable;
            SpellCheck.IsEnabled        = enable;

            if (!enable)
            {
            _enableSpellCheckForPage.IsChecked = false;
            }
        }

        /// <summary>
        /// After this box is switched off, the page toggle is unchecked on every non-caption box on
        /// the page. Only that checkmark changes; the spellcheck state of the other boxes stays as
        /// it was.
        /// </summary>
        private void EnableSpellCheckClick(object sender, RoutedEventArgs e)
        {
            var enable = _enableSpellCheck.IsChecked;
            ActivateDeactivateSpellCheck(enable);
            if (!enable)
            {
                // We have to disable checkForPageManually => event doesnt fire..
                var page = this.TryFindParent<Page>();
                if (page != null)
                {
                    foreach (var srtb in UIHelper.FindLogicalChildren<SynRichTextBox>(page).Where(box => box.Name.EndsWith(CaptionSuffix) == false).ToList())
                    {
                        // EnableSpellCheckForPage is null on a box whose context menu has not been
                        // built yet. Such boxes are skipped.
                        if (srtb.EnableSpellCheckForPage != null)
                        {
                            srtb.EnableSpellCheckForPage.IsChecked = false;
                        }
                    }
                }
            }
        }

        private void MarkText_OnClick(object sender, RoutedEventArgs e)
        {
            SharedData.MarkSelection(Selection);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool NeedsConfirmation
        {
            get { return (bool)GetValue(NeedsConfirmationProperty); }
            set { SetValue(NeedsConfirmationProperty, value); }
        }

        public static readonly DependencyProperty IsDirtyProperty;

        /// <summary>
        /// When the flag is true, the background comes from the application resource
        /// "ConfirmNeeded", which must exist as a SolidColorBrush, and Confirm becomes visible.
        /// When false, the background turns white and both Confirm items are hidden. Confirm all is
        /// never made visible here.
        /// </summary>
        private static void OnNeedsConfirmationChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            if (box == null)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                box.Background = (SolidColorBrush)Application.Current.Resources["ConfirmNeeded"];
                if (box._confirm != null)
                {
                    box._confirm.Visibility = Visibility.Visible;
                }
            }
            else
            {
                box.Background = Brushes.White;
                if (box._confirm != null)
                {
                    box._confirm.Visibility = Visibility.Collapsed;
                }

                if (box._confirmAll != null)
                {
                    box._confirmAll.Visibility = Visibility.Collapsed;
                }
            }
            box.OnPropertyChanged("NeedsConfirmation");
        }

        /// <summary>
        /// Returns early when the value has not really changed. Otherwise it notifies listeners
        /// under both the "IsDirty" and "Modified" names.
        /// </summary>
        private static void OnIsPropertyDirtyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBox;
            if (box == null || e.OldValue.Equals(e.NewValue))
            {
                return;
            }
            box.OnPropertyChanged("IsDirty");
            box.OnPropertyChanged("Modified");
        }

        public bool IsDirty
        {
            get { return (bool)GetValue(IsDirtyProperty); }
            set { SetValue(IsDirtyProperty, value); }
        }

        /// <summary>
        /// Collects every IConfirmable control among the page's logical children, drops rich text
        /// boxes whose Name ends with the caption suffix, and clears NeedsConfirmation on the rest.
        /// Without a page, nothing happens.
        /// </summary>
        private void ConfirmAllChangesClick(object sender, RoutedEventArgs e)
        {
            var page        = this.TryFindParent<Page>();
            var confirmables = page?.FindLogicalChildren<Control>().OfType<IConfirmable>().ToList();
            confirmables?.RemoveAll(c =>
            {
                var box = c as RichTextBox;
                if (box != null)
                {
                    return box.Name.EndsWith(CaptionSuffix);
                }
                return false;
            });
            confirmables?.ForEach(c => c.NeedsConfirmation = false);
        }

        /// <summary>
        /// Pending edits are saved first, so the dialog opens with the current content. Only a true
        /// dialog result writes the dialog's document back; false or null leaves DocumentAsByte
        /// unchanged. The dialog is disposed in both cases.
        /// </summary>
        protected virtual void MenuItemClickOpenEditor(object sender, RoutedEventArgs e)
        {
            if (IsDirty)
            {
                UpdateDocumentAsByte(this);
                IsDirty = false;
            }

            var srtbe = new SynRichTextBoxExtended(SharedData);
            srtbe.Document = DocumentAsByte;
            srtbe.IsReadonly = IsReadOnly;
            var result = srtbe.ShowDialog();
            if (result != null)
            {
                if ((bool)result)
                {
                    DocumentAsByte = srtbe.Document;
                }
            }
            srtbe.Dispose();
            srtbe = null;
        }

        /// <summary>
        /// Saves the content when focus leaves a dirty box, which pushes the bytes to any two-way
        /// binding and raises DocumentValueChanged, then clears the dirty flag.
        /// </summary>
        private static void HandleLostFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as SynRichTextBox;
            if (box != null)
            {
                if (box.IsDirty)
                {
                    UpdateDocumentAsByte(box);
                    box.IsDirty = false;
                }
            }
        }

        #region private methods

        /// <summary>
        /// The TextChanged handler is detached for the length of the load, so replacing the content
        /// does not mark the box dirty.
        /// </summary>
        public static void LoadDocumentAsByte(SynRichTextBox rtb, byte[] value)
        {
            rtb.TextChanged -= SynRichTextBoxTextChanged;
            rtb.ReadBytes(value);
            rtb.TextChanged += SynRichTextBoxTextChanged;
            rtb.OnPropertyChanged("DocumentAsByte");
        }

        /// <summary>
        /// Serializes the document, stores the bytes in DocumentAsByte, which also reaches any
        /// bound source, then raises DocumentValueChanged with the stored array.
        /// </summary>
        public static void UpdateDocumentAsByte(SynRichTextBox rtb)
        {
            rtb.DocumentAsByte = rtb.WriteBytes();
            rtb.DocumentValueChanged?.Invoke(rtb, rtb.DocumentAsByte);
        }

        /// <summary>
        /// Applies the box's font family, font size and language to all content and sets every
        /// block margin to 1. It runs after each load and before each save, so the stored bytes
        /// always carry these values.
        /// </summary>
        public virtual void ResetDocumentText()
        {
            var richTextBox = this;
            var textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);

            textRange.ApplyPropertyValue(TextElement.FontFamilyProperty, richTextBox.FontFamily);
            textRange.ApplyPropertyValue(TextElement.FontSizeProperty, richTextBox.FontSize);
            textRange.ApplyPropertyValue(FrameworkContentElement.LanguageProperty, richTextBox.Language);
            foreach (var block in richTextBox.Document.Blocks)
            {
                block.Margin = new Thickness(1);
            }
        }

        /// <summary>
        /// Replaces the whole document with the XAML in value, then normalizes it. A null value
        /// would make the MemoryStream constructor throw, so callers check for null first.
        /// </summary>
        protected virtual void ReadBytes(byte[] value)
        {
            var richTextBox = this;
            TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            using (var stream = new MemoryStream(value))
            {
                textRange.Load(stream, DataFormats.Xaml);
            }
            richTextBox.ResetDocumentText();
        }

        /// <summary>
        /// Normalizes the document before saving, so the bytes match what ReadBytes would show. The
        /// stream is then saved as XAML with preserveTextElements set to false.
        /// </summary>
        protected virtual byte[] WriteBytes()
        {
            byte[] value = null;
            var richTextBox = this;
            var textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            richTextBox.ResetDocumentText();
            using (var stream = new MemoryStream())
            {
                textRange.Save(stream, DataFormats.Xaml, false);
                value = stream.ToArray();
            }

            return value;
        }

        #endregion private methods
        #region IDisposable

        /// <summary>
        /// Clears command targets and click handlers on the menu items that were built, drops both
        /// menus, and detaches the TextChanged, right-button, visibility and drag-over handlers
        /// added in the constructor.
        /// </summary>
        public void Dispose()
        {
            if (ContextMenu != null)
            {
                if (_cut != null)
                {
                    _cut.Command = null;
                    _cut.CommandTarget = null;
                }
                if (_copy != null)
                {
                    _copy.Command = null;
                    _copy.CommandTarget = null;
                }
                if (_paste != null)
                {
                    _paste.Command = null;
                    _paste.CommandTarget = null;
                }
                if (_edit != null)
                {
                    _edit.Command = null;
                    _edit.CommandTarget = null;
                    _edit.Click -= MenuItemClickOpenEditor;
                }
                if (_undo != null)
                {
                    _undo.Command = null;
                    _undo.CommandTarget = null;
                }
                if (_confirm != null)
                {
                    _confirm.CommandTarget = null;
                    _confirm.Click -= ConfirmChangesClick;
                }
                if (_enableSpellCheck != null)
                {
                    _enableSpellCheck.CommandTarget = null;
                    _enableSpellCheck.Click -= EnableSpellCheckClick;
                }
                if (_enableSpellCheckForPage != null)
                {
                    _enableSpellCheckForPage.CommandTarget = null;
                    _enableSpellCheckForPage.Click -= EnableDisableSpellCheckForPageClick;
                }
                if (_editNote != null)
                {
                    _editNote.CommandTarget = null;
                    _editNote.Click -= EditNoteClick;

                }
                ContextMenu = null;
            }

            if (_dropMenu != null)
            {
                if (_dropMove != null)
                {
                    _dropMove.CommandTarget = null;
                    _dropMove.Click -= DropMove_Click;
                }
                if (_dropCopy != null)
                {
                    _dropCopy.CommandTarget = null;
                    _dropCopy.Click -= DropCopy_Click;
                }
                if (_dropCancel != null)
                {
                    _dropCancel.CommandTarget = null;
                    _dropCancel.Click -= DropCancel_Click;
                }

                _dropMenu = null;
            }
            TextChanged -= SynRichTextBoxTextChanged;
            MouseRightButtonUp -= SynRichTextBoxMouseRightButtonUp;
            IsVisibleChanged -= OnIsVisibleChanged;
            PreviewDragOver -= OnDragOver;
            PreviewMouseRightButtonDown -= OnPreviewMouseRightButtonDown;
        }

        #endregion IDisposable

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
