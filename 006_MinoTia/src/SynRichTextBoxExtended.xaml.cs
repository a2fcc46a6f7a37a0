/*
 * Hosts a rich text editor inside a dialog window and exposes its content as XAML-serialized bytes
 * in two ways: a plain Document property that reads and writes the inner box on each access, and a
 * two-way bindable dependency property. When the bound value changes, OnBoundDocumentChanged loads
 * the bytes into FormatAbleRTB. When the box loses focus under a LostFocus-style binding,
 * HandleLostFocus serializes the content and writes it back into the dependency property. Most
 * other dependency properties just copy a new value to the inner box or the toolbar in their
 * change callbacks. The context menu is rebuilt on every opening so its spelling items match the
 * caret, and the accept button adjusts font attributes before the window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;
using System.ComponentModel;
using System.Data;
using MinoTia.Internal;

namespace MinoTia
{
    /// <summary>
    /// Interaction logic for SynRichTextBoxExtended.xaml
    /// This 'extended' version of the control supports variables and document properties for when the control does not sit within a document (for example a dialog).
    /// For a control contained by a document, if controls are accessed between documents using 'Save As', the 'Sharedobject' param should be used to share
    /// variables, dictionaries etc.
    /// </summary>
    public partial class SynRichTextBoxExtended : Window, IDisposable
    {
        #region members

        /// <summary>
        /// Optional, and null when the window is built without shared data. When present it
        /// supplies the variable replacement function, the HideMark setting read on load, and the
        /// marking action used by MarkText_OnClick.
        /// </summary>
        readonly SynRichTextBoxShared SharedData;
        /// <summary>
        /// Created once in the constructor and never replaced. AttachEventHandler registers its
        /// copy and paste handler against this window whenever a binding on DocumentProperty
        /// exists.
        /// </summary>
        readonly RichTextBoxExtVariables _ext;

        /// <summary>
        /// Reassigned each time GetContextMenu builds a new menu, so these always refer to the
        /// items of the most recently built menu.
        /// </summary>
        MenuItem undo;
        MenuItem cut;
        MenuItem copy;
        MenuItem paste;

        #endregion

        #region ctors

        /// <summary>
        /// Each public overload fills one or two slots of the private constructor and passes null
        /// for the rest.
        /// </summary>
        public SynRichTextBoxExtended()
            : this(null, null, null, null, null)
        {
        }
        public SynRichTextBoxExtended(SynRichTextBoxShared sharedData)
            : this(null, null, null, null, sharedData)
        {
        }
        public SynRichTextBoxExtended(String userDictionary)
            : this(userDictionary, null, null, null, null)
        {
        }
        public SynRichTextBoxExtended(List<String> userDictionary)
            : this(null, userDictionary, null, null, null)
        {
        }
        public SynRichTextBoxExtended(DataRowCollection userDictionary)
            : this(null, null, userDictionary, null, null)
        {
        }
        public SynRichTextBoxExtended(FlowDocument fDoc)
            : this(null, null, null, fDoc, null)
        {
        }
        public SynRichTextBoxExtended(String userDictionary, FlowDocument fDoc)
            : this(userDictionary, null, null, fDoc, null)
        {
        }
        public SynRichTextBoxExtended(List<String> userDictionary, FlowDocument fDoc)
            : this(null, userDictionary, null, fDoc, null)
        {
        }
        public SynRichTextBoxExtended(DataRowCollection userDictionary, FlowDocument fDoc)
            : this(null, null, userDictionary, fDoc, null)
        {
        }
        /// <summary>
        /// InitializeComponent must run first because every following line touches FormatAbleRTB,
        /// which exists only after the XAML is loaded. The initial spell check state comes from
        /// IsSpellCheckEnabled here, not from the SpellCheck dependency property, whose callback
        /// does not run for its default value.
        /// </summary>
        SynRichTextBoxExtended(String stringUD, List<String> listUD, DataRowCollection drcUD, FlowDocument fDoc,
            SynRichTextBoxShared sharedData)
        {
            InitializeComponent();
            SharedData = sharedData;
            FormatAbleRTB.UndoLimit = RTBUndoLimit;
            FormatAbleRTB.SpellCheck.IsEnabled = IsSpellCheckEnabled;
            // VariablesToBeInserted is read from the SynRichTextBoxShared type itself, so it does
            // not depend on which sharedData instance, if any, is passed in.
            _ext = new RichTextBoxExtVariables()
            {
                VariablesToBeInserted = SynRichTextBoxShared.VariablesToInsert,
            };
            // Without shared data, GetVariableText is not assigned here.
            if (SharedData != null)
            {
                _ext.GetVariableText = SharedData.VariableReplaceFunction;
            }
        }

        #endregion

        #region document property

        /// <summary>
        /// This property is not backed by DocumentProperty, even though both use the name Document.
        /// Every get serializes the current content into a new array, and every set reloads the
        /// box, so two reads return two distinct arrays.
        /// </summary>
        public Byte[] Document
        {
            get { return WriteBytes(); }
            set { ReadBytes(value); }
        }

        /// <summary>
        /// Updates the RTB when the document property changes
        /// </summary>
        protected virtual void ReadBytes(Byte[] value)
        {
            // The range spans the whole document, so loading replaces all existing content instead
            // of inserting at the caret.
            var textRange = new TextRange(FormatAbleRTB.Document.ContentStart, FormatAbleRTB.Document.ContentEnd);
            // A null value clears the content, since there are no bytes to load.
            if (value == null)
            {
                textRange.Text = String.Empty;
                return;
            }
            // The bytes must be in the XAML format that WriteBytes produces. The stream is
            // disposed once Load has consumed it.
            using (var ms = new MemoryStream(value))
            {
                textRange.Load(ms, DataFormats.Xaml);
            }
        }

        /// <summary>
        /// Writes out the content of the RTB when the document property is read
        /// </summary>
        protected virtual Byte[] WriteBytes()
        {
            // Serializes the same full-document range that ReadBytes fills, so the two methods
            // round-trip through DataFormats.Xaml.
            var textRange = new TextRange(FormatAbleRTB.Document.ContentStart, FormatAbleRTB.Document.ContentEnd);
            using (var ms = new MemoryStream())
            {
                // The third argument asks Save to preserve text elements in the output. ToArray
                // then copies the buffer, so the returned array outlives the disposed stream.
                textRange.Save(ms, DataFormats.Xaml, true);
                return ms.ToArray();
            }
        }

        #endregion

        #region properties

        public RichTextBox RTB
        {
            get { return FormatAbleRTB; }
        }

        public RichTextBoxExtVariables Ext { get { return _ext; } }

        /// <summary>
        /// Content made only of whitespace counts as no text because of the Trim. For example, a
        /// document holding only empty paragraphs yields just line breaks, which Trim removes, so
        /// this returns true.
        /// </summary>
        public Boolean HasNoText
        {
            get
            {
                var textRange = new TextRange(FormatAbleRTB.Document.ContentStart, FormatAbleRTB.Document.ContentEnd);

                return (textRange.Text.Trim() == "");
            }
        }

        #endregion

        #region Dependency Properties

        #region DependencyProperty BoundDocument

        /// <summary>
        /// Registered under the name Document with two-way binding by default. Arrays compare by
        /// reference, so any newly created byte array counts as a change and runs
        /// OnBoundDocumentChanged.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register("Document", typeof(byte[]), typeof(SynRichTextBoxExtended),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBoundDocumentChanged));

        /// <summary>
        /// The LostFocus push-back is detached while the new bytes are loaded and attached again
        /// afterwards, so this callback leaves at most one such handler registered. Targets that
        /// are not SynRichTextBoxExtended are ignored.
        /// </summary>
        static void OnBoundDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as SynRichTextBoxExtended;
            if (box == null) return;

            RemoveEventHandler(box);
            box.Document = (byte[])e.NewValue;
            AttachEventHandler(box);
        }

        /// <summary>
        /// Removing an event handler that was never added is a no-op, so this is harmless on the
        /// first change. Only bindings whose trigger is Default or LostFocus are affected, matching
        /// the condition in AttachEventHandler.
        /// </summary>
        static void RemoveEventHandler(SynRichTextBoxExtended box)
        {
            var binding = BindingOperations.GetBinding(box, DocumentProperty);
            if (binding != null)
            {
                if (binding.UpdateSourceTrigger == UpdateSourceTrigger.Default ||
                    binding.UpdateSourceTrigger == UpdateSourceTrigger.LostFocus)
                {
                    box.LostFocus -= HandleLostFocus;
                }
            }
        }

        /// <summary>
        /// With no binding on DocumentProperty nothing is attached, not even the copy and paste
        /// handler. For PropertyChanged or Explicit triggers, only the copy and paste handler is
        /// added.
        /// </summary>
        static void AttachEventHandler(SynRichTextBoxExtended box)
        {
            var binding = BindingOperations.GetBinding(box, DocumentProperty);
            if (binding == null)
                return;

            if (binding.UpdateSourceTrigger == UpdateSourceTrigger.Default ||
                binding.UpdateSourceTrigger == UpdateSourceTrigger.LostFocus)
            {
                box.LostFocus += HandleLostFocus;
            }
            if (box._ext != null)
            {
                box._ext.AddCopyPasteHandler(box);
            }
        }

        /// <summary>
        /// Writes the current content back into DocumentProperty so the binding can update its
        /// source. WriteBytes returns a new array, so this also re-enters OnBoundDocumentChanged,
        /// which loads the same bytes into the box again.
        /// </summary>
        static void HandleLostFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as SynRichTextBoxExtended;
            if (box != null)
            {
                SetBoundDocument(box, box.Document);
            }
        }

        #endregion

        #region IsDirty implementation

        /// <summary>
        /// Bubbling routed event carrying old and new bool values, raised only through
        /// OnValueChanged.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged",
             RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(SynRichTextBoxExtended));

        /// <summary>
        /// Defaults to false. The only place this class sets it is OnValueChanged, which sets it to
        /// true.
        /// </summary>
        public static readonly DependencyProperty IsDirtyProperty = DependencyProperty.Register("IsDirty",
            typeof(bool), typeof(SynRichTextBoxExtended), new UIPropertyMetadata((false)));

        /// <summary>
        /// Dirty bit for block changed since last save
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return (bool)GetValue(IsDirtyProperty);
            }
            set
            {
                SetValue(IsDirtyProperty, value);
            }
        }

        /// <summary>
        /// Only the first change while IsDirty is false marks the control dirty and raises the
        /// event. Later calls while IsDirty is true do nothing, so listeners get one notification
        /// per clean-to-dirty transition.
        /// </summary>
        protected void OnValueChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            if (!IsDirty)
            {
                IsDirty = true;
                RaiseEvent(args);
            }
        }

        /// <summary>
        /// Static accessors in the attached-property style. They accept any DependencyObject, but
        /// OnBoundDocumentChanged acts only when the object is a SynRichTextBoxExtended.
        /// </summary>
        public static Byte[] GetBoundDocument(DependencyObject dp)
        {
            return (byte[])dp.GetValue(DocumentProperty);
        }

        public static void SetBoundDocument(DependencyObject dp, byte[] value)
        {
            dp.SetValue(DocumentProperty, value);
        }
        #endregion

        #region Theme rtb

        //controlls if automatic saves should perform
        bool shouldSaved = false;

        /// <summary>
        /// Each value maps to a style key that OnThemeChanged looks up in the window's own
        /// Resources.
        /// </summary>
        public enum theme { Default, DefaultToolBarAnimation }

        public static readonly DependencyProperty ThemeProperty =
                DependencyProperty.Register("Theme", typeof(theme), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(theme.Default, OnThemeChanged));

        [DesignOnly(true), Browsable(true)]
        public theme Theme
        {
            get
            {
                return (theme)GetValue(ThemeProperty);
            }
            set
            {
                SetValue(ThemeProperty, value);
            }
        }

        /// <summary>
        /// Uses the Resources indexer rather than FindResource, so ancestors and application
        /// resources are not searched. The callback does not run for the Default value at startup,
        /// so the initial style comes from the XAML.
        /// </summary>
        static void OnThemeChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            var thisCtrl = (property as SynRichTextBoxExtended);
            theme newStyle = (theme)args.NewValue;

            switch (newStyle)
            {
                case theme.Default: //I´m switching this to default theme...
                    thisCtrl.Style = (Style)thisCtrl.Resources["MainStyleRichtTextBox"];
                    break;
                case theme.DefaultToolBarAnimation: //I´m switching this to default theme with toolbar animation...
                    thisCtrl.Style = (Style)thisCtrl.Resources["MainStyleRichtTextBoxToolBarAnimation"];
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region ToolBarVisibility Properties
        /// <summary>
        /// Copies the new value to the toolbar on change. Change callbacks do not run for default
        /// values, so the toolbar starts with whatever the XAML gives it.
        /// </summary>
        public static readonly DependencyProperty ToolBarVisibilityProperty =
                DependencyProperty.Register("ToolBarVisibility", typeof(Visibility), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(Visibility.Visible, OnToolBarVisibilityChanged));

        public Visibility ToolBarVisibility
        {
            get
            {
                return (Visibility)GetValue(ToolBarVisibilityProperty);
            }
            set
            {
                SetValue(ToolBarVisibilityProperty, value);
            }
        }

        static void OnToolBarVisibilityChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).ToolBarRTB.Visibility = (Visibility)args.NewValue;
        }
        #endregion

        #region ToolBarOpacity Properties
        /// <summary>
        /// The 0.0 default is never pushed to the toolbar, because the callback runs only on an
        /// actual change. Setting 0.0 while the value is already 0.0 likewise does nothing.
        /// </summary>
        public static readonly DependencyProperty ToolBarOpacityProperty =
                DependencyProperty.Register("ToolBarOpacity", typeof(double), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(0.0, OnToolBarOpacityChanged));

        public double ToolBarOpacity
        {
            get
            {
                return (double)GetValue(ToolBarOpacityProperty);
            }
            set
            {
                SetValue(ToolBarOpacityProperty, value);
            }
        }

        static void OnToolBarOpacityChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).ToolBarRTB.Opacity = (double)args.NewValue;
        }
        #endregion

        #region Spell Properties
        public static readonly DependencyProperty SpellCheckProperty =
                DependencyProperty.Register("SpellCheck", typeof(bool), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(true, OnSpellCheckChanged));

        public bool SpellCheck
        {
            get
            {
                return (bool)GetValue(SpellCheckProperty);
            }
            set
            {
                SetValue(SpellCheckProperty, value);
            }
        }

        /// <summary>
        /// Enabling starts a BackgroundWorker and then switches the inner box's spell checker on.
        /// Disabling only switches it off.
        /// </summary>
        static void OnSpellCheckChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            var curCtrl = (property as SynRichTextBoxExtended);

            if ((bool)args.NewValue)
            {
                var bw = new System.ComponentModel.BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.RunWorkerAsync();
            }
            curCtrl.FormatAbleRTB.SpellCheck.IsEnabled = (bool)args.NewValue;
        }

        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            var curCtrl = (sender as SynRichTextBoxExtended);
            curCtrl.FormatAbleRTB.SpellCheck.IsEnabled = true;
        }
        #endregion

        #region Spellproofing settings Properties
        /// <summary>
        /// The Postreform default is not applied to the inner box until the value changes. The
        /// callback then copies new values to FormatAbleRTB.SpellCheck.SpellingReform.
        /// </summary>
        public static readonly DependencyProperty SpellingReformProperty =
                DependencyProperty.Register("SpellingReform", typeof(SpellingReform), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(SpellingReform.Postreform, OnSpellingReformChanged));

        public System.Windows.Controls.SpellingReform SpellingReform
        {
            get
            {
                return (SpellingReform)GetValue(SpellingReformProperty);
            }
            set
            {
                SetValue(SpellingReformProperty, value);
            }
        }

        static void OnSpellingReformChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.SpellCheck.SpellingReform = (SpellingReform)args.NewValue;
        }

        /// <summary>
        /// Changes are applied to the inner box's Language, which the WPF spell checker uses to
        /// pick its dictionary. The en-US default itself is not pushed there.
        /// </summary>
        public static readonly DependencyProperty SpellingLanguageProperty =
                DependencyProperty.Register("SpellingLanguage", typeof(System.Windows.Markup.XmlLanguage), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(XmlLanguage.GetLanguage("en-US"), OnSpellingLanguageChanged));

        public System.Windows.Markup.XmlLanguage SpellingLanguage
        {
            get
            {
                return (XmlLanguage)GetValue(SpellingLanguageProperty);
            }
            set
            {
                SetValue(SpellingLanguageProperty, value);
            }
        }

        static void OnSpellingLanguageChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.Language = (XmlLanguage)args.NewValue;
        }
        #endregion

        #region RTB Font settings Properties
        /// <summary>
        /// The font properties below share one pattern: each callback copies the new value to the
        /// matching property of FormatAbleRTB. That sets the box-wide value inherited by text
        /// without its own local formatting. Defaults such as Arial and 10.0 are only registered
        /// metadata and reach the box only after a change.
        /// </summary>
        public static readonly DependencyProperty RTBFontFamilyProperty =
                DependencyProperty.Register("RTBFontFamily", typeof(System.Windows.Media.FontFamily), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(new System.Windows.Media.FontFamily("Arial"), OnRTBFontFamilyChanged));

        public System.Windows.Media.FontFamily RTBFontFamily
        {
            get
            {
                return (FontFamily)GetValue(RTBFontFamilyProperty);
            }
            set
            {
                SetValue(RTBFontFamilyProperty, value);
            }
        }

        static void OnRTBFontFamilyChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.FontFamily = (FontFamily)args.NewValue;
        }


        public static readonly DependencyProperty RTBFontSizeProperty =
                DependencyProperty.Register("RTBFontSize", typeof(double), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(10.0, OnRTBFontSizeChanged));

        public double RTBFontSize
        {
            get
            {
                return (double)GetValue(RTBFontSizeProperty);
            }
            set
            {
                SetValue(RTBFontSizeProperty, value);
            }
        }

        static void OnRTBFontSizeChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.FontSize = (double)args.NewValue;
        }


        public static readonly DependencyProperty RTBFontStretchProperty =
                DependencyProperty.Register("RTBFontStretch", typeof(FontStretch), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(FontStretches.Normal, OnRTBFontStretchChanged));

        public FontStretch RTBFontStretch
        {
            get
            {
                return (FontStretch)GetValue(RTBFontStretchProperty);
            }
            set
            {
                SetValue(RTBFontStretchProperty, value);
            }
        }

        static void OnRTBFontStretchChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.FontStretch = (FontStretch)args.NewValue;
        }

        public static readonly DependencyProperty RTBFontStyleProperty =
                DependencyProperty.Register("RTBFontStyle", typeof(FontStyle), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(FontStyles.Normal, OnRTBFontStyleChanged));

        public FontStyle RTBFontStyle
        {
            get
            {
                return (FontStyle)GetValue(RTBFontStyleProperty);
            }
            set
            {
                SetValue(RTBFontStyleProperty, value);
            }
        }

        static void OnRTBFontStyleChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.FontStyle = (FontStyle)args.NewValue;
        }


        public static readonly DependencyProperty RTBFontWeightProperty =
                DependencyProperty.Register("RTBFontWeight", typeof(FontWeight), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(FontWeights.Normal, OnRTBFontWeightChanged));

        public FontWeight RTBFontWeight
        {
            get
            {
                return (FontWeight)GetValue(RTBFontWeightProperty);
            }
            set
            {
                SetValue(RTBFontWeightProperty, value);
            }
        }

        static void OnRTBFontWeightChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.FontWeight = (FontWeight)args.NewValue;
        }


        public static readonly DependencyProperty RTBFontColorProperty =
                DependencyProperty.Register("RTBFontColor", typeof(System.Windows.Media.Color), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(System.Windows.Media.Colors.Black, OnRTBFontColorChanged));

        public System.Windows.Media.Color RTBFontColor
        {
            get
            {
                return (System.Windows.Media.Color)GetValue(RTBFontColorProperty);
            }
            set
            {
                SetValue(RTBFontColorProperty, value);
            }
        }

        /// <summary>
        /// Applies the picker's color as a foreground brush to the current selection without
        /// checking whether the selection is empty, unlike BackgroundColorPicker_Click.
        /// </summary>
        private void FontColorPicker_Click(object sender, RoutedEventArgs e)
        {
            FormatAbleRTB.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(FontColorPicker.SelectedColor));
        }

        /// <summary>
        /// Background is applied only to a non-empty selection, so clicking with just a caret
        /// leaves the document unchanged.
        /// </summary>
        private void BackgroundColorPicker_Click(object sender, RoutedEventArgs e)
        {
            if (!FormatAbleRTB.Selection.IsEmpty)
            {
                FormatAbleRTB.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, new SolidColorBrush(BackgroundColorPicker.SelectedColor));
            }
        }

        static void OnRTBFontColorChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        #region RTB Ressources Properties
        /// <summary>
        /// The default ResourceDictionary instance is created once at registration and is the
        /// default for every instance of this window. The callback replaces the inner box's
        /// Resources with the new dictionary as a whole.
        /// </summary>
        public static readonly DependencyProperty RTBRessourcesProperty =
                DependencyProperty.Register("RichTextBoxResources", typeof(ResourceDictionary), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(new ResourceDictionary(), OnRTBRessourcesChanged));

        public ResourceDictionary RichTextBoxResources
        {
            get
            {
                return (ResourceDictionary)GetValue(RTBRessourcesProperty);
            }
            set
            {
                SetValue(RTBRessourcesProperty, value);
            }
        }

        static void OnRTBRessourcesChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            (property as SynRichTextBoxExtended).FormatAbleRTB.Resources = (ResourceDictionary)args.NewValue;
        }
        #endregion

        #region Readonly Properties
        public static readonly DependencyProperty IsReadonlyProperty =
                DependencyProperty.Register("IsReadonly", typeof(bool), typeof(SynRichTextBoxExtended),
                new PropertyMetadata(false, OnIsReadonlyPropertyChanged));

        public bool IsReadonly
        {
            get
            {
                return (bool)GetValue(IsReadonlyProperty);
            }
            set
            {
                SetValue(IsReadonlyProperty, value);
            }
        }

        /// <summary>
        /// Read-only mode locks the editor and disables the AcceptChanges button. Window_Closing
        /// also skips its save prompt while IsReadonly is true.
        /// </summary>
        static void OnIsReadonlyPropertyChanged(DependencyObject property,
                     DependencyPropertyChangedEventArgs args)
        {
            var curCtrl = (property as SynRichTextBoxExtended);
            var isTrue = (bool)args.NewValue;
            curCtrl.RTB.IsReadOnly = isTrue;
            curCtrl.AcceptChanges.IsEnabled = (isTrue == false);
        }
        #endregion

        #endregion

        void DSUserDictionary_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each pass searches from the start of the document for the first spelling error and calls
        /// IgnoreAll on it, so that word is no longer reported and the next pass reaches the next
        /// distinct misspelled word. For example, countOfChecks 3 with two misspelled words ignores
        /// both, and the third pass finds nothing and does nothing.
        /// </summary>
        private void IgnoreAllSpellingErrors(int countOfChecks)
        {
            for (int i = 0; i < countOfChecks; i++)
            {
                var formatIt = FormatAbleRTB.GetNextSpellingErrorPosition(FormatAbleRTB.Document.ContentStart,
                    LogicalDirection.Forward);
                if (formatIt != null)
                {
                    var spellingError = FormatAbleRTB.GetSpellingError(formatIt);
                    if (spellingError != null)
                    {
                        spellingError.IgnoreAll();
                    }
                }
            }
        }
        /// <summary>
        /// Toggles the inner box's spell checker directly, without touching the SpellCheck
        /// dependency property, so SpellCheck keeps its previous value.
        /// </summary>
        private void SpellCheck_Click(object sender, RoutedEventArgs e)
        {
            if (FormatAbleRTB.SpellCheck.IsEnabled)
            {
                FormatAbleRTB.SpellCheck.IsEnabled = false;
            }
            else
            {
                FormatAbleRTB.SpellCheck.IsEnabled = true;
            }
        }

        #region rtb events
        /// <summary>
        /// HideMark hides the background color picker with Hidden, which keeps its layout space,
        /// but collapses the mark button so it takes none. Without shared data, both stay as the
        /// XAML defines them.
        /// </summary>
        private void FormatAbleRTB_Loaded(object sender, RoutedEventArgs e)
        {
            if (SharedData != null)
            {
                BackgroundColorPicker.Visibility = (SharedData.HideMark) ? Visibility.Hidden : Visibility.Visible;
                MarkButton.Visibility = (SharedData.HideMark) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// returns an preconfigured RichTextBoxContextMenu
        /// </summary>
        /// <returns></returns>
        ContextMenu GetContextMenu()
        {
            // Builds fresh items on each call and stores them in the undo, cut, copy and paste
            // fields. Every command targets FormatAbleRTB, so it acts on the editor even while the
            // menu has focus. The resulting order is Undo, separator, Cut, Copy, Paste, and
            // FormatAbleRTB_ContextMenuOpening counts on it when computing insert positions.
            ContextMenu contextMenu = new ContextMenu();
            undo = new MenuItem() { Header = Translation_Resources.Undo, Command = ApplicationCommands.Undo, CommandTarget = FormatAbleRTB };
            cut = new MenuItem() { Header = Translation_Resources.Cut, Command = ApplicationCommands.Cut, CommandTarget = FormatAbleRTB };
            copy = new MenuItem() { Header = Translation_Resources.Copy, Command = ApplicationCommands.Copy, CommandTarget = FormatAbleRTB };
            paste = new MenuItem() { Header = Translation_Resources.Paste, Command = ApplicationCommands.Paste, CommandTarget = FormatAbleRTB };

            contextMenu.Items.Add(undo);
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(cut);
            contextMenu.Items.Add(copy);
            contextMenu.Items.Add(paste);

            return contextMenu;
        }
        /// <summary>
        /// The old menu is torn down and a new one built on every opening, because the spelling
        /// items depend on the caret position at that moment.
        /// </summary>
        private void FormatAbleRTB_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            DisposeContextMenu();

            FormatAbleRTB.ContextMenu = GetContextMenu();
            var carretPosition = FormatAbleRTB.CaretPosition;
            // Suggestions are inserted at index 0 one by one, so they appear above the base items
            // in reverse order, and itemIndex grows by one for each. With two suggestions s1 and
            // s2, the menu reads s2, s1, Undo, separator, Cut, Copy, Paste, and itemIndex reaches
            // 5. The separator, Ignore item and closing separator are then inserted at positions
            // 5, 6 and 7, between Cut and Copy.
            int itemIndex = 3;
            var spellingError = FormatAbleRTB.GetSpellingError(carretPosition);
            // When the caret is not on a misspelled word, no spelling items are added and the menu
            // keeps its five base entries.
            if (spellingError != null)
            {

                foreach (var word in spellingError.Suggestions)
                {
                    MenuItem spellItem = new MenuItem();
                    spellItem.Header = word;
                    spellItem.FontWeight = FontWeights.Bold;
                    spellItem.Command = EditingCommands.CorrectSpellingError;
                    spellItem.CommandParameter = word;
                    spellItem.CommandTarget = FormatAbleRTB;
                    FormatAbleRTB.ContextMenu.Items.Insert(0, spellItem);
                    itemIndex++;
                }

                Separator separator = new Separator();
                FormatAbleRTB.ContextMenu.Items.Insert(itemIndex, separator);
                itemIndex++;
                var ignoreItem = new MenuItem() { Header = Translation_Resources.Ignore, Command = EditingCommands.IgnoreSpellingError, CommandTarget = FormatAbleRTB };
                FormatAbleRTB.ContextMenu.Items.Insert(itemIndex, ignoreItem);
                itemIndex++;
                FormatAbleRTB.ContextMenu.Items.Insert(itemIndex, new Separator());
            }
        }

        /// <summary>
        /// Returns the whole buffer of signCount characters, read from the caret's text run in the
        /// given direction and stopping at the run's boundary. Slots that are not filled stay '\0'.
        /// For example, signCount 5 with three characters available returns those three followed by
        /// two '\0'.
        /// </summary>
        private char[] GetText(System.Windows.Documents.LogicalDirection direction, int signCount,
            TextPointer carretPosition)
        {
            char[] buffer = new char[signCount];
            var count = carretPosition.GetTextInRun(direction, buffer, 0, signCount);
            return buffer;
        }

        /// <summary>
        /// Scans every entry of UserDictionaryManager.BreakSigns. The loop does not stop at the
        /// first match, but the result is just whether any entry equals the character.
        /// </summary>
        private bool IsBreakSign(char signToCheck)
        {
            var isBreakSign = false;
            var breakSigns = UserDictionaryManager.BreakSigns;
            for (int i = 0; i < breakSigns.Length; i++)
            {
                char breakSign = breakSigns[i];
                if (signToCheck == breakSign)
                {
                    isBreakSign = true;
                }
            }
            return isBreakSign;
        }

        #endregion rtb events

        /// <summary>
        /// shouldSaved is set before DialogResult and Close, so Window_Closing treats this close as
        /// accepted and does not prompt.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            shouldSaved = true;
            DialogResult = true;

            #region Remove trailing OpenXML properties from RTB-Richtext
            // Every text element found under the document is passed through CleanFontAttributes,
            // so a later read of Document serializes the adjusted formatting.
            if (RTB.Document != null)
            {
                //if I cast it to a list, I don´f have to be worry about a collection-modification
                UIHelper.FindLogicalChildren<TextElement>(RTB.Document).ToList().ForEach(te =>
                {
                    CleanFontAttributes(te);
                });
            }
            #endregion

            this.Close();
        }

        /// <summary>
        /// A non-normal weight or style is kept only if no text element that
        /// UIHelper.FindLogicalChildren returns under the element differs from it; otherwise it is
        /// reset to Normal. For example, a Bold Paragraph containing a Run explicitly set to Normal
        /// weight is reset to Normal, while the Run keeps its own value. A Bold Paragraph whose
        /// Runs all inherit Bold stays Bold.
        /// </summary>
        private void CleanFontAttributes(TextElement _element)
        {
            if (_element != null)
            {
                //Get rid of certain trialing attributes...
                if (_element.FontWeight != System.Windows.FontWeights.Normal)
                {
                    if (UIHelper.FindLogicalChildren<TextElement>(_element).Any(te => te.FontWeight != _element.FontWeight))
                    {
                        _element.FontWeight = System.Windows.FontWeights.Normal;
                    }
                }
            }

            if (_element != null)
            {
                //Get rid of certain trialing attributes...
                if (_element.FontStyle != System.Windows.FontStyles.Normal)
                {
                    // Same rule as for FontWeight, applied independently to FontStyle, so an
                    // element can lose its italic while keeping its bold.
                    if (UIHelper.FindLogicalChildren<TextElement>(_element).Any(te => te.FontStyle != _element.FontStyle))
                    {
                        _element.FontStyle = System.Windows.FontStyles.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Closing by any route other than Button_Click prompts, unless the editor is read-only.
        /// Answering No keeps the window open. Any other answer lets it close with shouldSaved
        /// still false and no DialogResult set here.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (IsReadonly != true)
            {
                if (!shouldSaved)
                {
                    // Configure the message box to be displayed
                    SynMessageBoxResult result = SynMessageBox.Show(Translation_Resources.Save_Prompt, Translation_Resources.Save_Title, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question, SynMessageBoxResult.No);

                    if (result == SynMessageBoxResult.No)
                    {
                        // Cancel the Closing event from closing the form.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Save: the whole instance IDisposable
        /// </summary>
        public void Dispose()
        {
            DisposeContextMenu();
        }

        /// <summary>
        /// Clears the ContextMenu completly and will be removed in RTB
        /// </summary>
        private void DisposeContextMenu()
        {
            // Command and CommandTarget are cleared on each MenuItem before the items are removed,
            // so the discarded items no longer reference FormatAbleRTB or its commands. Separators
            // are skipped because they carry neither. Called before each rebuild on context menu
            // opening and from Dispose.
            if (FormatAbleRTB.ContextMenu != null)
            {
                foreach (var item in FormatAbleRTB.ContextMenu.Items)
                {
                    if (item is MenuItem)
                    {
                        MenuItem mi = (item as MenuItem);

                        mi.Command = null;
                        mi.CommandTarget = null;
                    }
                }
                FormatAbleRTB.ContextMenu.Items.Clear();
                FormatAbleRTB.ContextMenu = null;
            }
        }

        /// <summary>
        /// Requires shared data. The marking action comes from SharedData and is applied to the
        /// current selection, which may be empty.
        /// </summary>
        private void MarkText_OnClick(object sender, RoutedEventArgs e)
        {
            SharedData.MarkSelection(FormatAbleRTB.Selection);
        }
    }
}
