/*
 * A TextBox that offers completions after a dot. Whenever the text or ItemsSource changes,
 * RefreshFilteredItems takes the text before the caret and splits it at its last dot into a prefix
 * word and a partial suffix. It keeps the items whose Prefix equals that word and whose Value
 * starts with the suffix, compared in lower case, drops duplicate Values, and opens the popup if
 * any remain. While the popup is open, Up and Down move the selection in the template's PART_LIST,
 * and Return or Tab commit an item through IntellisenseItemSelectedCommand, which replaces the
 * suffix with the item's Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyterix.Wpf.Controls.Lists;
using Cyterix.Wpf.Mvvm.Commands;
using MoreLinq;

namespace Cyterix.Wpf.Controls.Editors
{
    public class IntellisenseItem
    {
        public string Prefix { get; set; }
        public string Value { get; set; }
        public bool IsHighlighted { get; set; }
    }

    public class TextBoxIntellisense : TextBox
    {
        #region Events & Handlers
        #region ItemsSourceChanged Methods
        private static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TextBoxIntellisense)d).RefreshFilteredItems();
        }
        #endregion

        #region FilteredItemsChanged Methods
        /// <summary>
        /// Counting enumerates the newly assigned query, so HasFilteredItems follows each new
        /// FilteredItems value; a null or empty result gives false.
        /// </summary>
        private static void FilteredItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (TextBoxIntellisense)d;
            var items = (IEnumerable<IntellisenseItem>)e.NewValue;
            obj.HasFilteredItems = items != null && items.Count() > 0;
        }
        #endregion
        #endregion

        #region Dependency Properties
        public static DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable<IntellisenseItem>), typeof(TextBoxIntellisense), new PropertyMetadata(null, ItemsSourceChanged));

        public IEnumerable<IntellisenseItem> ItemsSource
        {
            get { return (IEnumerable<IntellisenseItem>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Holds the deferred filter query rather than a list, so each enumeration (the Count calls
        /// here and whatever the popup binds to) re-runs the filter over ItemsSource.
        /// </summary>
        public static DependencyProperty FilteredItemsProperty =
            DependencyProperty.Register("FilteredItems", typeof(IEnumerable<IntellisenseItem>), typeof(TextBoxIntellisense), new PropertyMetadata(null, FilteredItemsChanged));

        public IEnumerable<IntellisenseItem> FilteredItems
        {
            get { return (IEnumerable<IntellisenseItem>)GetValue(FilteredItemsProperty); }
            private set { SetValue(FilteredItemsProperty, value); }
        }

        public static DependencyProperty HasFilteredItemsProperty =
            DependencyProperty.Register("HasFilteredItems", typeof(bool), typeof(TextBoxIntellisense));

        public bool HasFilteredItems
        {
            get { return (bool)GetValue(HasFilteredItemsProperty); }
            private set { SetValue(HasFilteredItemsProperty, value); }
        }

        public static readonly DependencyProperty FocusBrushProperty =
            DependencyProperty.Register("FocusBrush", typeof(SolidColorBrush), typeof(TextBoxIntellisense));
        public SolidColorBrush FocusBrush
        {
            get { return (SolidColorBrush)GetValue(FocusBrushProperty); }
            set { SetValue(FocusBrushProperty, value); }
        }

        public static readonly DependencyProperty ErrorBrushProperty =
            DependencyProperty.Register("ErrorBrush", typeof(SolidColorBrush), typeof(TextBoxIntellisense));
        public SolidColorBrush ErrorBrush
        {
            get { return (SolidColorBrush)GetValue(ErrorBrushProperty); }
            set { SetValue(ErrorBrushProperty, value); }
        }

        /// <summary>
        /// Any non-null Watermark, an empty string included, sets ShowWatermark to true; setting it
        /// back to null sets it to false.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(TextBoxIntellisense),
            new PropertyMetadata(null, (d, e) =>
            {
                var textbox = (TextBoxIntellisense)d;
                textbox.ShowWatermark = e.NewValue != null;
            }));
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public static readonly DependencyProperty ShowWatermarkProperty =
            DependencyProperty.Register("ShowWatermark", typeof(bool), typeof(TextBoxIntellisense));
        public bool ShowWatermark
        {
            get { return (bool)GetValue(ShowWatermarkProperty); }
            set { SetValue(ShowWatermarkProperty, value); }
        }

        public static readonly DependencyProperty WatermarkForegroundProperty =
            DependencyProperty.Register("WatermarkForeground", typeof(SolidColorBrush), typeof(TextBoxIntellisense));
        public SolidColorBrush WatermarkForeground
        {
            get { return (SolidColorBrush)GetValue(WatermarkForegroundProperty); }
            set { SetValue(WatermarkForegroundProperty, value); }
        }

        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(TextBoxIntellisense));
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        /// <summary>
        /// Nothing in this class assigns a non-null value here; when one is set from outside,
        /// Return and Tab commit it in preference to the list's selection.
        /// </summary>
        public static readonly DependencyProperty HighlightedItemProperty =
            DependencyProperty.Register("HighlightedItem", typeof(IntellisenseItem), typeof(TextBoxIntellisense));
        public IntellisenseItem HighlightedItem
        {
            get { return (IntellisenseItem)GetValue(HighlightedItemProperty); }
            set { SetValue(HighlightedItemProperty, value); }
        }
        #endregion


        #region Private Members
        /// <summary>
        /// Found in OnApplyTemplate; key navigation uses it directly, so the template must supply a
        /// SynListBox under this name.
        /// </summary>
        SynListBox PART_LIST;
        private readonly object _Sync = new object();
        #endregion

        public TextBoxIntellisense()
        {
            TextChanged += TextBoxIntellisense_TextChanged;
            PreviewKeyUp += TextBoxIntellisense_PreviewKeyUp;
        }

        #region Public Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            PART_LIST = Template.FindName("PART_LIST", this) as SynListBox;
        }
        #endregion

        #region Private Methods
        private void TextBoxIntellisense_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only these four keys are handled, and only while the popup is open; this handler
            // never marks the event handled.
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (IsPopupOpen)
                    HandleAutocompleteNavigation(e);
            }
        }

        private void HandleAutocompleteNavigation(KeyEventArgs e)
        {
            // Up and Down drop any external highlight so the list selection takes over; Return and
            // Tab keep it so it can be committed below.
            if (e.Key != Key.Return && e.Key != Key.Tab && HighlightedItem != null)
            {
                HighlightedItem.IsHighlighted = false;
                HighlightedItem = null;
            }
            if (e.Key == Key.Down)
            {
                // From -1 (no selection), this selects the first entry.
                PART_LIST.SelectedIndex++;
                return;
            }
            if (e.Key == Key.Up)
            {
                // Stops at -1, meaning no selection; Up with nothing selected does nothing and
                // leaves the popup open.
                if (PART_LIST.SelectedIndex > -1)
                {
                    PART_LIST.SelectedIndex--;
                    return;
                }
            }
            else
            {
                // Return or Tab: commit the highlighted item, else the list selection, then close
                // the popup even when neither exists.
                if (HighlightedItem != null)
                    IntellisenseItemSelectedCommand.Execute(HighlightedItem);
                else if(PART_LIST.SelectedItem != null)
                    IntellisenseItemSelectedCommand.Execute(PART_LIST.SelectedItem);
                IsPopupOpen = false;
            }
        }

        private void TextBoxIntellisense_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshFilteredItems();
        }

        /// <summary>
        /// This function has to run on the UI Thread!
        /// </summary>
        private void RefreshFilteredItems()
        {
            // Needs a source, non-blank text and a caret past the start. If any of these fails, or
            // no dot precedes the caret, the popup closes but FilteredItems keeps its last value.
            if (ItemsSource != null && !string.IsNullOrWhiteSpace(Text) && CaretIndex > 0)
            {
                // Only text before the caret counts, so typing in the middle of a line completes
                // the word at the caret.
                var text = Text.Substring(0, CaretIndex);
                if (text.Contains("."))
                {
                    // For 'var x = foo.Ba' with the caret at the end, the prefix is 'foo' and the
                    // suffix is 'ba'; an empty suffix, as right after a dot, matches every item
                    // with that prefix.
                    var prefix = GetPrefix(text);
                    var suffix = GetSuffix(text);

                    var results = ItemsSource.Where(x => x.Prefix.ToLowerInvariant() == prefix);
                    if (suffix != null)
                        results = results.Where(x => x.Value.ToLowerInvariant().StartsWith(suffix));

                    // Duplicates are judged by Value alone, so items that share a Value collapse
                    // to the first one met.
                    FilteredItems = results.DistinctBy(x => x.Value);
                    IsPopupOpen = FilteredItems != null && FilteredItems.Count() > 0;
                    return;
                }
            }
            IsPopupOpen = false;
        }

        private static string GetPrefix(string content)
        {
            // Everything before the last dot, cut back to the last space-delimited word: 'var x =
            // foo' becomes ' foo' and then 'foo'. For 'a.b.c' the prefix is 'a.b', earlier dots
            // included.
            var prefix = content.Substring(0, content.LastIndexOf("."));
            if (prefix.Contains(" "))
                prefix = prefix.Substring(prefix.LastIndexOf(" "));
            return prefix.Trim().ToLowerInvariant();
        }

        private static string GetSuffix(string content)
        {
            return content.Substring(content.LastIndexOf(".") + 1).ToLowerInvariant();
        }
        #endregion

        #region Commands & Events
        /// <summary>
        /// A new command is built on each read. It detaches the TextChanged handler while it edits
        /// Text, so its own edit does not re-run filtering and reopen the popup. A null item clears
        /// the text; otherwise the Value replaces the suffix and the caret moves to the end of the
        /// whole text.
        /// </summary>
        public System.Windows.Input.ICommand IntellisenseItemSelectedCommand
        {
            get
            {
                return new DelegateCommand<IntellisenseItem>(item =>
                {
                    lock (_Sync)
                    {
                        IsPopupOpen = false;

                        TextChanged -= TextBoxIntellisense_TextChanged;

                        if (item == null)
                            Text = null;
                        else
                        {
                            InsertIntellisenseItem(item.Value);
                            CaretIndex = Text.Length;
                        }
                        TextChanged += TextBoxIntellisense_TextChanged;
                    }
                });
            }
        }

        /// <summary>
        /// Replaces the partial word between the last dot before the caret and the caret, keeping
        /// any text after the caret. For 'foo.Ba xyz' with the caret after 'Ba', the suffix
        /// position is 4 and its length 2, so inserting 'Bar' gives 'foo.Bar xyz'.
        /// </summary>
        private void InsertIntellisenseItem(string value)
        {
            var content = Text.Substring(0, CaretIndex);
            var suffix = GetSuffix(content);
            var suffixPos = content.LastIndexOf(".") + 1;
            Text = Text.Remove(suffixPos, suffix.Length).Insert(suffixPos, value);
        }
        #endregion
    }
}
