/*
 * Implements a templated WPF combo box that pairs a text editor with a drop-down list of
 * ItemsSource and an optional type-ahead popup of matching names. Assigning ItemsSource builds a
 * list of display names from each item's DisplayMemberPath property or ToString. Typing schedules
 * a deferred prefix search over those names that fills FilteredItems and opens the autocomplete
 * popup. Text and SelectedItem keep each other in step through their change callbacks: a selected
 * item writes its display text, and text matching a name case-insensitively selects the source
 * item with that name. Keyboard handlers move through whichever list is open and commit the
 * choice, and losing focus discards text that matches nothing.
 */
namespace Cyterix.Wpf.Controls.Editors
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Cyterix.Wpf.Controls.Enums;
    using Cyterix.Wpf.Controls.Lists;
    using Cyterix.Wpf.Controls.Windows;
    using Cyterix.Wpf.Mvvm.Commands;
    using Cyterix.Wpf.Mvvm.Helpers;

    public class SynComboBox : ContentControl
    {
        /// <summary>
        /// Backing field for SearchAction; stays null until the getter first runs.
        /// </summary>
        private DeferredAction _SearchAction;
        /// <summary>
        /// Lazily wraps PerformAutocompleteSearch in one DeferredAction per control, so every
        /// key-up in EditorKeyUp reschedules the same action instead of creating a new one.
        /// </summary>
        public DeferredAction SearchAction
        {
            get
            {
                if (_SearchAction == null)
                    _SearchAction = DeferredAction.Create(() => this.PerformAutocompleteSearch());

                return _SearchAction;
            }
        }

        #region Properties

        /// <summary>
        /// Display names built by the ItemsSource change callback, one per source item. It stays
        /// null until a non-null ItemsSource is assigned, and the Text callback and search both
        /// rely on it for case-insensitive matching.
        /// </summary>
        protected List<SynAutoCompleteItem> AutoCompleteItems { get; set; }

        #endregion

        #region Dependency Properties

        // Items

        public static DependencyProperty FilteredItemsProperty =
            DependencyProperty.Register("FilteredItems", typeof(ObservableCollection<SynAutoCompleteItem>), typeof(SynComboBox));
        /// <summary>
        /// Target list of the autocomplete popup; PerformAutocompleteSearch clears and refills this
        /// same instance, so bindings to it see the changes.
        /// </summary>
        public ObservableCollection<SynAutoCompleteItem> FilteredItems
        {
            get
            {
                return (ObservableCollection<SynAutoCompleteItem>)this.GetValue(FilteredItemsProperty);
            }
            set
            {
                this.SetValue(FilteredItemsProperty, value);
            }
        }

        /// <summary>
        /// Changing the source rebuilds AutoCompleteItems. DisplayMemberPath has no change callback
        /// and is read only here, so it must be set before ItemsSource for the display property to
        /// be used.
        /// </summary>
        public static DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(SynComboBox),
                new PropertyMetadata(null, new PropertyChangedCallback((d, e) =>
                {
                    SynComboBox b = (SynComboBox)d;

                    // A null source only resets FilteredItems. With DisplayMemberPath, each item's
                    // public property with exactly that name is read by reflection, converted with
                    // Convert.ToString and the names are sorted. Without it, ToString is used and
                    // source order is kept. Example: items whose Name property is "Pear" and
                    // "Apple" give names Apple, Pear.
                    if (e.NewValue == null)
                        b.FilteredItems = new ObservableCollection<SynAutoCompleteItem>();
                    else if (b.DisplayMemberPath != null)
                        b.AutoCompleteItems = ((IEnumerable)e.NewValue).Cast<object>().Select(x => x.GetType().GetProperties().FirstOrDefault(z => z.Name == b.DisplayMemberPath).GetValue(x)).Select(item => new SynAutoCompleteItem()
                        {
                            Name = Convert.ToString(item)
                        }).OrderBy(x => x.Name).ToList();
                    else
                        b.AutoCompleteItems = ((IEnumerable)e.NewValue).Cast<object>().Select(x => new SynAutoCompleteItem()
                        {
                            Name = x.ToString()
                        }).ToList();
                }))
            );
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        // Text

        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(SynComboBox), new PropertyMetadata(null,
                new PropertyChangedCallback((d, e) => ((SynComboBox)d).ShowWatermark = e.NewValue != null)));
        /// <summary>
        /// Assigning a non-null watermark sets ShowWatermark true; assigning null sets it false.
        /// </summary>
        public String Watermark
        {
            get
            {
                return (String)this.GetValue(WatermarkProperty);
            }
            set
            {
                this.SetValue(WatermarkProperty, value);
            }
        }

        public static readonly DependencyProperty ShowWatermarkProperty =
            DependencyProperty.Register("ShowWatermark", typeof(bool), typeof(SynComboBox));
        /// <summary>
        /// Set by the Watermark callback, so a direct value is replaced whenever Watermark changes.
        /// </summary>
        public bool ShowWatermark
        {
            get
            {
                return (bool)this.GetValue(ShowWatermarkProperty);
            }
            set
            {
                this.SetValue(ShowWatermarkProperty, value);
            }
        }

        public static readonly DependencyProperty WatermarkForegroundProperty =
            DependencyProperty.Register("WatermarkForeground", typeof(SolidColorBrush), typeof(SynComboBox));
        public SolidColorBrush WatermarkForeground
        {
            get
            {
                return (SolidColorBrush)this.GetValue(WatermarkForegroundProperty);
            }
            set
            {
                this.SetValue(WatermarkForegroundProperty, value);
            }
        }

        public static readonly DependencyProperty IsNumericProperty =
            DependencyProperty.Register("IsNumeric", typeof(bool), typeof(SynComboBox));
        public bool IsNumeric
        {
            get
            {
                return (bool)this.GetValue(IsNumericProperty);
            }
            set
            {
                this.SetValue(IsNumericProperty, value);
            }
        }

        public static readonly DependencyProperty InputModeProperty =
            DependencyProperty.Register("InputMode", typeof(TextBoxInputMode), typeof(SynComboBox), new FrameworkPropertyMetadata(TextBoxInputMode.None));
        /// <summary>
        /// Defaults to TextBoxInputMode.None; nothing in this class reads it.
        /// </summary>
        public TextBoxInputMode InputMode
        {
            get
            {
                return (TextBoxInputMode)this.GetValue(InputModeProperty);
            }
            set
            {
                this.SetValue(InputModeProperty, value);
            }
        }

        public static DependencyProperty AutoCompleteSearchDelayProperty =
            DependencyProperty.Register("AutoCompleteSearchDelay", typeof(double), typeof(SynComboBox));
        /// <summary>
        /// Delay in milliseconds that EditorKeyUp passes to SearchAction.Defer; it defaults to 0 as
        /// a double.
        /// </summary>
        public double AutoCompleteSearchDelay
        {
            get
            {
                return (double)this.GetValue(AutoCompleteSearchDelayProperty);
            }
            set
            {
                this.SetValue(AutoCompleteSearchDelayProperty, value);
            }
        }

        public static DependencyProperty IsAutoCompleteProperty =
            DependencyProperty.Register("IsAutoComplete", typeof(bool), typeof(SynComboBox));
        /// <summary>
        /// Gates both the deferred search in EditorKeyUp and the Text-to-SelectedItem lookup in the
        /// Text callback.
        /// </summary>
        public bool IsAutoComplete
        {
            get
            {
                return (bool)this.GetValue(IsAutoCompleteProperty);
            }
            set
            {
                this.SetValue(IsAutoCompleteProperty, value);
            }
        }

        public static DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(SynComboBox));
        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetValue(IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(IsReadOnlyProperty, value);
            }
        }

        public static DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(SynComboBox));
        /// <summary>
        /// Name of a single public property on the source items, matched by exact name through
        /// reflection; a dotted path will not match.
        /// </summary>
        public string DisplayMemberPath
        {
            get
            {
                return (string)this.GetValue(DisplayMemberPathProperty);
            }
            set
            {
                this.SetValue(DisplayMemberPathProperty, value);
            }
        }

        public static DependencyProperty IsEditingProperty =
            DependencyProperty.Register("IsEditing", typeof(bool), typeof(SynComboBox));
        /// <summary>
        /// Set true when the editor receives keyboard focus and false when it loses it, together
        /// with IsTextFocused.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return (bool)this.GetValue(IsEditingProperty);
            }
            set
            {
                this.SetValue(IsEditingProperty, value);
            }
        }

        /// <summary>
        /// The Text callback maps typed text to a source item, and only when autocomplete is on and
        /// names exist. Blank text clears SelectedItem. Otherwise the trimmed text is compared
        /// case-insensitively with each name, and the first source item whose display string equals
        /// that name exactly becomes SelectedItem. Text matching no name leaves SelectedItem
        /// unchanged.
        /// </summary>
        public static DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SynComboBox), new PropertyMetadata(null,
                new PropertyChangedCallback((d, e) =>
                {
                    var box = ((SynComboBox)d);
                    if (!box.IsAutoComplete || box.AutoCompleteItems == null) return;

                    string text = e.NewValue as string;
                    if (string.IsNullOrWhiteSpace(text))
                    {
                        d.SetValue(SelectedItemProperty, null);
                        return;
                    }

                    // Example: text " apple " matches the name "Apple". The SelectedItem callback
                    // then writes "Apple" back into Text, which re-enters this callback, finds the
                    // same item and sets an equal value, so the chain stops there.
                    var single = box.AutoCompleteItems?.FirstOrDefault(x => x.Name.ToLowerInvariant() == text.ToLowerInvariant().Trim());
                    if (single == null || box.ItemsSource == null) return;
                    // The source item is found again by comparing its display string with the
                    // stored name, which is the same string the ItemsSource callback produced for
                    // that item.
                    if (box.DisplayMemberPath == null)
                    {
                        var item = box.ItemsSource.Cast<object>().FirstOrDefault(x => x.ToString() == single.Name);
                        d.SetValue(SelectedItemProperty, item);
                    }
                    else
                    {
                        var item = box.ItemsSource.Cast<object>().FirstOrDefault(x => Convert.ToString(x.GetType().GetProperty(box.DisplayMemberPath).GetValue(x)) == single.Name);
                        d.SetValue(SelectedItemProperty, item);
                    }
                })));
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public static DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(SynComboBox));
        /// <summary>
        /// Mirrors the drop-down popup: it is set true in PART_Popup_Opened and false in
        /// PART_Popup_Closed.
        /// </summary>
        public bool IsDropDownOpen
        {
            get
            {
                return (bool)this.GetValue(IsDropDownOpenProperty);
            }
            set
            {
                this.SetValue(IsDropDownOpenProperty, value);
            }
        }

        public static DependencyProperty IsAutocompleteOpenProperty =
            DependencyProperty.Register("IsAutocompleteOpen", typeof(bool), typeof(SynComboBox));
        /// <summary>
        /// Set by PerformAutocompleteSearch, cleared on focus loss and after a commit. While it is
        /// true, Tab is swallowed on key-down and Up, Down, Return and Tab drive the autocomplete
        /// list.
        /// </summary>
        public bool IsAutocompleteOpen
        {
            get
            {
                return (bool)this.GetValue(IsAutocompleteOpenProperty);
            }
            set
            {
                this.SetValue(IsAutocompleteOpenProperty, value);
            }
        }

        /// <summary>
        /// The SelectedItem callback writes the item's display value back as Text and
        /// FormattedText.
        /// </summary>
        public static DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(SynComboBox),
            new PropertyMetadata(null, new PropertyChangedCallback((d, e) =>
            {
                SynComboBox owner = (SynComboBox)d;
                object data = e.NewValue;
                // With DisplayMemberPath, the property value is shown instead of the item.
                // GetProperty returns null for an unknown name, so the name must exist on the
                // item's runtime type.
                if (e.NewValue != null && owner.DisplayMemberPath != null)
                    data = e.NewValue.GetType().GetProperty(owner.DisplayMemberPath).GetValue(e.NewValue);

                // A null item or a null display value clears both texts. With autocomplete on, the
                // null Text sets SelectedItem to null in the Text callback.
                if (data == null)
                {
                    owner.Text = null;
                    owner.FormattedText = null;
                    return;
                }
                // FormattedText is the composite format applied to the raw value. Example:
                // StringFormat "[{0}]" with value Apple gives Text "Apple" and FormattedText
                // "[Apple]".
                owner.Text = data.ToString();
                owner.FormattedText = owner.StringFormat == null ? data.ToString() :
                    string.Format(owner.StringFormat, data);
            })));
        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        public static DependencyProperty SelectedAutoCompleteItemProperty =
            DependencyProperty.Register("SelectedAutoCompleteItem", typeof(object), typeof(SynComboBox));
        public object SelectedAutoCompleteItem
        {
            get
            {
                return this.GetValue(SelectedAutoCompleteItemProperty);
            }
            set
            {
                this.SetValue(SelectedAutoCompleteItemProperty, value);
            }
        }

        public static DependencyProperty HighlightedItemProperty =
            DependencyProperty.Register("HighlightedItem", typeof(SynAutoCompleteItem), typeof(SynComboBox));
        /// <summary>
        /// Set by the search to the first match and cleared when Up or Down moves the list
        /// selection. Return and Tab commit it ahead of the list selection. SetHighlightedItem
        /// keeps exactly one item's IsHighlighted flag set.
        /// </summary>
        public SynAutoCompleteItem HighlightedItem
        {
            get
            {
                return (SynAutoCompleteItem)this.GetValue(HighlightedItemProperty);
            }
            set
            {
                this.SetValue(HighlightedItemProperty, value);
            }
        }

        public static DependencyProperty ArrowBrushProperty =
            DependencyProperty.Register("ArrowBrush", typeof(SolidColorBrush), typeof(SynComboBox));
        public SolidColorBrush ArrowBrush
        {
            get
            {
                return (SolidColorBrush)this.GetValue(ArrowBrushProperty);
            }
            set
            {
                this.SetValue(ArrowBrushProperty, value);
            }
        }

        public static DependencyProperty ErrorBrushProperty =
            DependencyProperty.Register("ErrorBrush", typeof(SolidColorBrush), typeof(SynComboBox));
        public SolidColorBrush ErrorBrush
        {
            get
            {
                return (SolidColorBrush)this.GetValue(ErrorBrushProperty);
            }
            set
            {
                this.SetValue(ErrorBrushProperty, value);
            }
        }

        public static DependencyProperty IsTextFocusedProperty =
            DependencyProperty.Register("IsTextFocused", typeof(bool), typeof(SynComboBox));
        /// <summary>
        /// True only between the editor's preview got-focus and lost-focus events.
        /// </summary>
        public bool IsTextFocused
        {
            get
            {
                return (bool)this.GetValue(IsTextFocusedProperty);
            }
            set
            {
                this.SetValue(IsTextFocusedProperty, value);
            }
        }

        public static DependencyProperty FocusBrushProperty =
            DependencyProperty.Register("FocusBrush", typeof(SolidColorBrush), typeof(SynComboBox));
        public SolidColorBrush FocusBrush
        {
            get
            {
                return (SolidColorBrush)this.GetValue(FocusBrushProperty);
            }
            set
            {
                this.SetValue(FocusBrushProperty, value);
            }
        }


        public static DependencyProperty DropDownBorderBrushProperty =
            DependencyProperty.Register("DropDownBorderBrush", typeof(SolidColorBrush), typeof(SynComboBox));
        public SolidColorBrush DropDownBorderBrush
        {
            get
            {
                return (SolidColorBrush)this.GetValue(DropDownBorderBrushProperty);
            }
            set
            {
                this.SetValue(DropDownBorderBrushProperty, value);
            }
        }

        public static DependencyProperty IsTextEditableProperty =
            DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(SynComboBox), new PropertyMetadata(true));
        /// <summary>
        /// Defaults to true. When false, SynComboBox_PreviewKeyDown takes over all keys and Focus
        /// targets the toggle instead of the editor.
        /// </summary>
        public bool IsTextEditable
        {
            get
            {
                return (bool)this.GetValue(IsTextEditableProperty);
            }
            set
            {
                this.SetValue(IsTextEditableProperty, value);
            }
        }

        public static DependencyProperty StringFormatProperty =
            DependencyProperty.Register("StringFormat", typeof(string), typeof(SynComboBox));
        /// <summary>
        /// Composite format string applied with string.Format to the selected display value; null
        /// means plain ToString.
        /// </summary>
        public string StringFormat
        {
            get
            {
                return (string)this.GetValue(StringFormatProperty);
            }
            set
            {
                this.SetValue(StringFormatProperty, value);
            }
        }

        public static DependencyProperty FormattedTextProperty =
            DependencyProperty.Register("FormattedText", typeof(string), typeof(SynComboBox));
        /// <summary>
        /// Written by the SelectedItem callback and cleared together with Text when focus is lost.
        /// </summary>
        public string FormattedText
        {
            get
            {
                return (string)this.GetValue(FormattedTextProperty);
            }
            set
            {
                this.SetValue(FormattedTextProperty, value);
            }
        }

        public static readonly DependencyProperty ShowSymbolProperty =
            DependencyProperty.Register("ShowSymbol", typeof(bool), typeof(SynComboBox));
        public bool ShowSymbol
        {
            get
            {
                return (bool)this.GetValue(ShowSymbolProperty);
            }
            set
            {
                this.SetValue(ShowSymbolProperty, value);
            }
        }

        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(string), typeof(SynComboBox), new PropertyMetadata(null,
                new PropertyChangedCallback((d, e) => ((SynComboBox)d).ShowSymbol = e.NewValue != null)));
        /// <summary>
        /// Assigning a non-null symbol sets ShowSymbol true; assigning null sets it false.
        /// </summary>
        public string Symbol
        {
            get
            {
                return (string)this.GetValue(SymbolProperty);
            }
            set
            {
                this.SetValue(SymbolProperty, value);
            }
        }

        public static DependencyProperty FormattedTextMarginProperty =
            DependencyProperty.Register("FormattedTextMargin", typeof(Thickness), typeof(SynComboBox));
        public Thickness FormattedTextMargin
        {
            get
            {
                return (Thickness)this.GetValue(FormattedTextMarginProperty);
            }
            set
            {
                this.SetValue(FormattedTextMarginProperty, value);
            }
        }

        #endregion

        #region Controls Template

        /// <summary>
        /// Template parts resolved by name in OnApplyTemplate; each stays null until then, or when
        /// the template has no element of that name and type.
        /// </summary>
        private SynTextBox PART_Editor { get; set; }
        private SynListBox PART_ListBox { get; set; }
        private SynListBox PART_ListBoxAutocomplete { get; set; }
        private SynPopup PART_Popup { get; set; }
        private SynPopup PART_Autocomplete { get; set; }
        private SynToggleButton PART_Toggle { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// FilteredItems starts as an empty collection so the search can Clear and Add without a
        /// null check. The control-level PreviewKeyDown tunnels, so it runs before the editor's own
        /// preview handler.
        /// </summary>
        public SynComboBox()
        {
            FilteredItems = new ObservableCollection<SynAutoCompleteItem>();
            this.PreviewKeyDown += SynComboBox_PreviewKeyDown;
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Looks up the template parts and wires their events. The handlers use the list boxes,
        /// popup and toggle without null checks, so the template is expected to supply them.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            PART_ListBox = this.Template.FindName("PART_ListBox", this) as SynListBox;
            PART_ListBoxAutocomplete = this.Template.FindName("PART_ListBoxAutocomplete", this) as SynListBox;
            PART_Popup = this.Template.FindName("PART_Popup", this) as SynPopup;
            PART_Toggle = this.Template.FindName("PART_Toggle", this) as SynToggleButton;
            PART_Autocomplete = this.Template.FindName("PART_Autocomplete", this) as SynPopup;
            PART_Editor = this.Template.FindName("PART_Editor", this) as SynTextBox;

            // Single selection lets SelectedIndex stepping and SelectedItem act as a single cursor
            // for keyboard navigation.
            if (PART_ListBox != null)
                PART_ListBox.SelectionMode = SelectionMode.Single;
            if (PART_ListBoxAutocomplete != null)
                PART_ListBoxAutocomplete.SelectionMode = SelectionMode.Single;
            if (PART_Autocomplete != null)
                PART_Autocomplete.Opened += PART_Autocomplete_Opened;

            if (PART_Editor != null)
            {
                PART_Editor.PreviewGotKeyboardFocus += PART_Editor_PreviewGotKeyboardFocus;
                PART_Editor.PreviewKeyDown += PART_Editor_PreviewKeyDown;
                PART_Editor.PreviewKeyUp += EditorKeyUp;
                PART_Editor.PreviewLostKeyboardFocus += PART_Editor_PreviewLostKeyboardFocus;
                // The editor is wired for focus and keys, then given focus as soon as the template
                // is applied.
                PART_Editor.Focus();
            }

            if (PART_Popup != null)
            {
                PART_Popup.Opened += PART_Popup_Opened;
                PART_Popup.Closed += PART_Popup_Closed;
            }
        }

        /// <summary>
        /// Key-down for Tab is marked handled while the autocomplete popup is open so focus does
        /// not leave early. EditorKeyUp then commits the item and moves focus itself through
        /// TabToNextControl.
        /// </summary>
        private void PART_Editor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (IsAutocompleteOpen && e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opening the autocomplete popup clears its list selection, so the highlighted first match
        /// drives a commit. It also closes the main drop-down so only one popup shows.
        /// </summary>
        private void PART_Autocomplete_Opened(object sender, EventArgs e)
        {
            PART_ListBoxAutocomplete.SelectedItem = null;
            PART_Popup.IsOpen = false;
        }

        private void PART_Editor_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            IsTextFocused = true;
            IsEditing = true;
        }

        /// <summary>
        /// On focus loss the popup closes and editing ends. With no selection any typed text is
        /// dropped. With a selection, non-blank text that matches no name case-insensitively is
        /// also dropped, and with autocomplete on the Text callback then clears SelectedItem.
        /// </summary>
        private void PART_Editor_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            IsTextFocused = false;
            IsAutocompleteOpen = false;
            IsEditing = false;

            if (SelectedItem == null)
            {
                Text = null;
                FormattedText = null;
                return;
            }

            if (!string.IsNullOrWhiteSpace(Text) && AutoCompleteItems != null && AutoCompleteItems.FirstOrDefault(x => x.Name.ToLowerInvariant() == Text.ToLowerInvariant().Trim()) == null)
            {
                Text = null;
                FormattedText = null;
            }
        }

        /// <summary>
        /// Nothing happens when the text is not editable or is read-only.
        /// </summary>
        private void EditorKeyUp(object sender, KeyEventArgs e)
        {
            if (!IsTextEditable || IsReadOnly)
                return;

            // Navigation keys go to the autocomplete list when it is open, else to the main list
            // only while the toggle is checked; otherwise they are ignored.
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (IsAutocompleteOpen)
                {
                    HandleAutocompleteNavigation(e);
                    return;
                }

                if (PART_Toggle.IsChecked == true)
                    HandleListboxNavigation(e);
                return;
            }

            // Any other key restarts the deferred search after AutoCompleteSearchDelay
            // milliseconds, so typing quickly may run the search only once.
            if (IsAutoComplete)
                SearchAction.Defer(TimeSpan.FromMilliseconds(AutoCompleteSearchDelay));
        }

        private void HandleAutocompleteNavigation(KeyEventArgs e)
        {
            // Up and Down drop the search's highlight so the list selection becomes what Return or
            // Tab commits.
            if (e.Key != Key.Return && e.Key != Key.Tab && HighlightedItem != null)
            {
                HighlightedItem.IsHighlighted = false;
                HighlightedItem = null;
            }

            if (e.Key == Key.Down)
            {
                PART_ListBoxAutocomplete.SelectedIndex++;
            }
            else if (e.Key == Key.Up)
            {
                // Up from index 0 moves to -1, leaving nothing selected; it never goes below -1.
                if (PART_ListBoxAutocomplete.SelectedIndex > -1)
                {
                    PART_ListBoxAutocomplete.SelectedIndex--;
                }
            }
            else
            {
                // Return or Tab commits the highlight if there is one, else the list selection.
                // The popup closes even when neither exists, and Tab also moves focus onward.
                if (HighlightedItem != null)
                    AutoCompleteSelectionChangedCommand.Execute(HighlightedItem);
                else if (PART_ListBoxAutocomplete.SelectedItem != null)
                    AutoCompleteSelectionChangedCommand.Execute(PART_ListBoxAutocomplete.SelectedItem);

                if (e.Key == Key.Tab)
                {
                    TabToNextControl();
                }
                IsAutocompleteOpen = false;
            }
        }

        /// <summary>
        /// Down and Up step the main list selection, and any other key commits the current
        /// selection through SelectionChangedCommand, even when it is null.
        /// </summary>
        private void HandleListboxNavigation(KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                PART_ListBox.SelectedIndex++;
            else if (e.Key == Key.Up)
            {
                if (PART_ListBox.SelectedIndex > -1)
                    PART_ListBox.SelectedIndex--;
            }
            else
            {
                SelectionChangedCommand.Execute(PART_ListBox.SelectedItem);
            }
        }

        /// <summary>
        /// In editable mode this returns and leaves keys to the editor. Otherwise every key is
        /// consumed here: Up and Down move the selection, and all other keys, Tab and letters
        /// included, commit it.
        /// </summary>
        private void SynComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (IsTextEditable)
            {
                return;
            }

            HandleListboxNavigation(e);
            e.Handled = true;
        }

        /// <summary>
        /// Opening the drop-down preselects the source item whose name equals the current text,
        /// compared lowercase and without trimming. Blank text or no source clears the list
        /// selection. Synchronizing with the current item keeps the list's current position on the
        /// selected entry.
        /// </summary>
        private void PART_Popup_Opened(object sender, EventArgs e)
        {
            IsDropDownOpen = true;

            if (string.IsNullOrWhiteSpace(Text) || ItemsSource == null)
            {
                PART_ListBox.SelectedItem = null;
                return;
            }

            PART_ListBox.IsSynchronizedWithCurrentItem = true;
            var single = AutoCompleteItems.FirstOrDefault(x => x.Name.ToLowerInvariant() == this.Text.ToLowerInvariant());

            if (single != null)
            {
                if (DisplayMemberPath == null)
                    PART_ListBox.SelectedItem = ((IEnumerable)ItemsSource).Cast<object>().FirstOrDefault(x => x.ToString() == single.Name);
                else
                    PART_ListBox.SelectedItem = ((IEnumerable)ItemsSource).Cast<object>().FirstOrDefault(x => Convert.ToString(x.GetType().GetProperty(DisplayMemberPath).GetValue(x)) == single.Name);
            }
            else
            {
                PART_ListBox.SelectedItem = null;
            }
            SetCaretPosition();
        }

        /// <summary>
        /// Closing writes the selected item's display text into Text. With autocomplete on, the
        /// Text callback then resolves SelectedItem from it. Synchronization is turned off again
        /// afterwards.
        /// </summary>
        private void PART_Popup_Closed(object sender, EventArgs e)
        {
            IsDropDownOpen = false;

            if (PART_ListBox.SelectedItem != null)
            {
                if (DisplayMemberPath == null)
                    this.Text = PART_ListBox.SelectedItem.ToString();
                else
                    this.Text = PART_ListBox.SelectedItem.GetType().GetProperty(DisplayMemberPath).GetValue(PART_ListBox.SelectedItem)?.ToString();
            }

            PART_ListBox.IsSynchronizedWithCurrentItem = false;
        }

        #endregion

        #region Comands

        /// <summary>
        /// A new command instance is returned on each access. It sets Text to the item's name,
        /// selects the source item whose display string equals that text exactly, then moves the
        /// caret to the end.
        /// </summary>
        public ICommand AutoCompleteSelectionChangedCommand
        {
            get
            {
                return new DelegateCommand<SynAutoCompleteItem>(item =>
                {
                    this.Text = item.Name;

                    if (DisplayMemberPath != null)
                        PART_ListBox.SelectedItem = ((IEnumerable)ItemsSource).Cast<object>()
                            .FirstOrDefault(x => Convert.ToString(x.GetType().GetProperty(DisplayMemberPath).GetValue(x)) == this.Text);
                    else
                        PART_ListBox.SelectedItem = ((IEnumerable)ItemsSource).Cast<object>()
                            .FirstOrDefault(x => x.ToString() == this.Text);

                    SetCaretPosition();
                });
            }
        }

        /// <summary>
        /// With DisplayMemberPath set, the display value is written as text; a null display value
        /// gives null text, which clears the selection when autocomplete is on.
        /// </summary>
        public ICommand SelectionChangedCommand
        {
            get
            {
                // Text is written before the list selection changes, and unchecking the toggle
                // follows. A null item yields null text.
                return new DelegateCommand<object>(changedItem =>
                {
                    string text = null;

                    if (changedItem != null)
                    {
                        if (DisplayMemberPath != null)
                            text = changedItem.GetType().GetProperty(DisplayMemberPath).GetValue(changedItem)?.ToString();
                        else
                            text = changedItem.ToString();
                    }

                    this.Text = text;
                    PART_ListBox.SelectedItem = changedItem;
                    PART_Toggle.IsChecked = false;
                });
            }
        }

        /// <summary>
        /// Moves the caret to the end of the editor text, then focuses the editor or toggle through
        /// the class's own Focus method.
        /// </summary>
        public ICommand ToggleCheckedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SetCaretPosition();
                    Focus();
                });
            }
        }

        /// <summary>
        /// Runs when the deferred action fires. The finally block writes IsAutocompleteOpen on
        /// every exit, so blank text or a missing source closes the popup.
        /// </summary>
        private void PerformAutocompleteSearch()
        {
            bool isOpen = false;
            try
            {
                string search = Text;

                if (ItemsSource == null || string.IsNullOrWhiteSpace(search))
                    return;

                search = search.ToLowerInvariant();

                // Case-insensitive prefix match in AutoCompleteItems order. Example: names Apple,
                // Apricot, Banana with text "Ap" give Apple and Apricot in FilteredItems, with
                // Apple highlighted and the popup opened.
                var filtered = AutoCompleteItems.Where(x => x.Name.ToLowerInvariant().StartsWith(search));
                // The query is lazy and is enumerated again by Count, ToList and First. When
                // nothing matches, FilteredItems keeps its previous contents and only the popup
                // closes.
                if (filtered != null && filtered.Count() > 0)
                {
                    FilteredItems.Clear();
                    filtered.ToList().ForEach(x => FilteredItems.Add(x));

                    SetHighlightedItem(filtered.First());
                    isOpen = true;
                }
                else
                    isOpen = false;
            }
            finally
            {
                IsAutocompleteOpen = isOpen;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Moves the caret after the last character, but only when the editor holds non-blank text.
        /// </summary>
        private void SetCaretPosition()
        {
            if (this.PART_Editor != null && !string.IsNullOrWhiteSpace(this.PART_Editor.Text))
            {
                this.PART_Editor.CaretIndex = this.PART_Editor.Text.Length;
            }
        }

        /// <summary>
        /// Clears the flag on the previous highlight before marking the new one.
        /// </summary>
        private void SetHighlightedItem(SynAutoCompleteItem item)
        {
            if (HighlightedItem != null)
                HighlightedItem.IsHighlighted = false;

            item.IsHighlighted = true;
            HighlightedItem = item;
        }

        /// <summary>
        /// Requests the next element in tab order starting from whatever currently has keyboard
        /// focus; nothing happens if that is not a UIElement.
        /// </summary>
        private void TabToNextControl()
        {
            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
            UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;

            if (keyboardFocus != null)
                keyboardFocus.MoveFocus(tRequest);
        }

        /// <summary>
        /// This method hides the base Focus, so calls inside the class land here. Editable mode
        /// focuses the editor, otherwise the toggle, whenever the part exists.
        /// </summary>
        public void Focus()
        {
            if (IsTextEditable)
            {
                if (PART_Editor != null)
                    PART_Editor.Focus();
                return;
            }

            if (this.PART_Toggle != null)
                this.PART_Toggle.Focus();
        }

        #endregion
    }
}
