/*
 * Code-behind for a user control that shows one accounting record bound to an
 * AccountingRecordItemViewModel. The constructor wires file drops and a one-time Loaded handler,
 * which binds the view model's attachment indicator text and button-visibility flag onto this
 * control and its FileDropTextBox. Changes to that flag run a static callback that walks up to the
 * enclosing control, adds or removes an AttachmentsAdorner over the text box and moves the box's
 * right margin by 95. The adorner's expand button and dropped files are handed to the view model,
 * and other handlers filter account-number typing and push text to its binding on focus loss.
 */
using GarlaLio.Documents.Umbuchungsliste.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Data;
using GarlaLio.Models.Entities;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Controls;
using MinoTia;
using System.Windows.Controls.Primitives;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    /// <summary>
    /// Interaction logic for AccountingRecord.xaml
    /// </summary>
    public partial class AccountingRecord : UserControl
    {
        //for attachments
        private AttachmentsAdorner attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager = null;
        /// <summary>DP property.</summary>
        #region ShowOpenAttachmentsButtonTextBox

        public static readonly DependencyProperty ShowOpenAttachmentsButtonTextBoxProperty = DependencyProperty.Register(
            "ShowOpenAttachmentsButtonTextBox",
            typeof(bool),
            typeof(SynTextBox),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(ShowOpenAttachmentsButtonTextBoxPropertyChanged))
        );
        #endregion
        /// <summary>DP property.</summary>
        #region AttachmentsIndicatorAccountingRecordText

        public static readonly DependencyProperty AttachmentsIndicatorAccountingRecordTextProperty = DependencyProperty.Register(
            "AttachmentsIndicatorAccountingRecordText",
            typeof(string),
            typeof(SynRichTextBox),
            new FrameworkPropertyMetadata(@"", new PropertyChangedCallback(OnAttachmentIndicatorTextChanged))
        );
        #endregion
        /// <summary>
        /// Event wiring happens only at run time, so the designer gets a bare control with no view
        /// model access.
        /// </summary>
        public AccountingRecord()
        {
            InitializeComponent();

            if (this.IsInDesigntimeOrXamlDesignerLoadedInVisualStudio())
            {
                //do nothing, do not instantiate and init the viewmodel, 
                //because otherwise the viewmodel initialisation will block desing time view initialisation. 
            }
            else
            {
                this.FileDropTextBox.FilesDropped += FileDropTextBox_FilesDropped;
                // Bindings to the view model are set in Loaded rather than here because
                // DataContext is read there and cast to the view model.
                Loaded += AccountingRecord_Loaded;
            }
        }

        /// <summary>
        /// When an account box loads with a selection, this shows the selected account's number as
        /// its text, skipping a missing list, a selection not found in the list and the empty
        /// account.
        /// </summary>
        private void AutoCompleteBox_Loaded(object sender, RoutedEventArgs e)
        {
            var autoCompleteBox = sender as AutoCompleteBox;
            if (autoCompleteBox == null) return;

            if (autoCompleteBox.ItemsSource != null)
            {
                List<Account> allAccounts = AccountingRecordItemViewModel.AllAccountsGlobal;
                if (allAccounts == null) return;
                // Only an account that equals the current SelectedItem is taken, so a box without
                // a selection gets null and is left unchanged.
                Account account = allAccounts.FirstOrDefault(candidate => candidate == (autoCompleteBox.SelectedItem as Account));
                if (account != null && account != Account.EmptyAccount)
                {
                    autoCompleteBox.Text = account.AccountNumber ?? "";
                    autoCompleteBox.SelectedItem = account;
                }
            }
        }

        /// <summary>
        /// Blocks a keystroke unless the text it would produce exactly equals the AccountNumber of
        /// some account in the box's current item list.
        /// </summary>
        private void AutoCompleteBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var autoCompleteBox = sender as AutoCompleteBox;
            if (autoCompleteBox == null || autoCompleteBox.ItemsSource == null) return;
            if (autoCompleteBox.ItemsSource as IList<Account> != null)
            {
                IList<Account> filteredList = autoCompleteBox.ItemsSource as IList<Account>;
                var textBox = e.Device.Target as TextBox;
                // Builds the would-be text by replacing the selected part with the typed
                // characters, e.g. text "12", caret at 2, nothing selected, typed "3" gives "123".
                string text = autoCompleteBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);
                if (!filteredList.Any(account => account.AccountNumber == text))
                {
                    // Marking the event handled stops the character from reaching the text box.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Writes the text box's current text back to its bound source as soon as focus leaves, so
        /// the source holds that value at this point.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                BindingExpression expression = textBox.GetBindingExpression(TextBox.TextProperty);
                expression.UpdateSource();
            }
        }

        /// <summary>
        /// Shows a translated warning with a stop icon before the checkbox handles the click; the
        /// box's result is not used and the click is not cancelled.
        /// </summary>
        private void CheckBox_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var result = GarlaLio.Language.LanguageManager.Instance.ShowMessageBoxExWithTranslatedTexts(@"Achtung!!!", @"Dieses Ausgangsdokument ist bereits verbucht. Mit der Löschung der Zahlung wird die Buchung trotzdem nicht gelöscht.", Settings.SettingsManager.Instance.SelectedLanguageItem, SynMessageBoxIcons.Stop);
        }

        private void AccountingRecord_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the bindings below be created only once, even if the
            // control is loaded again.
            Loaded -= AccountingRecord_Loaded;

            var dataContext = this.DataContext as AccountingRecordItemViewModel;

            var binding = new Binding();
            binding.Source = dataContext;
            binding.Path = new PropertyPath(@"AttachmentsIndicatorText");
            binding.Mode = BindingMode.TwoWay;
            // Two-way, so the indicator text flows between this control's property and the view
            // model's AttachmentsIndicatorText.
            var b = BindingOperations.SetBinding(this, AttachmentsIndicatorAccountingRecordTextProperty, binding);

            var binding2 = new Binding();
            binding2.Source = dataContext;
            binding2.Path = new PropertyPath(@"IsOpenAttachmentsButtonVisible");
            binding2.Mode = BindingMode.OneWay;
            // The visibility flag drives ShowOpenAttachmentsButtonTextBoxPropertyChanged, which
            // adds or removes the adorner.
            var bin = BindingOperations.SetBinding(FileDropTextBox, ShowOpenAttachmentsButtonTextBoxProperty, binding2);

            var binding3 = new Binding();
            binding3.Source = dataContext;
            binding3.Path = new PropertyPath(@"IsOpenAttachmentsButtonVisible");
            binding3.Mode = BindingMode.OneWay;
            // The same flag also controls whether the text box accepts dropped files.
            var bind = BindingOperations.SetBinding(FileDropTextBox, MinoTia.SynTextBox.AllowFileDropTextBoxProperty, binding3);

            Guid resultGuid = Guid.Empty;
            // A ResourcesFolder that is not a GUID turns file dropping off, overriding the value
            // from the binding just set.
            if (!Guid.TryParse(dataContext.ResourcesFolder, out resultGuid))
            {
                FileDropTextBox.AllowFileDropTextBox = false;
            }
        }

        /// <summary>
        /// Forwards the dropped paths to the view model, which is expected to be the DataContext.
        /// </summary>
        private void FileDropTextBox_FilesDropped(object sender, List<string> droppedFiles)
        {
            AccountingRecordItemViewModel AccountingRecordItemViewModel = this.DataContext as AccountingRecordItemViewModel;
            AccountingRecordItemViewModel.FilesDropped(droppedFiles);
        }

        /// <summary>
        /// Static callback for the flag; it is set on FileDropTextBox, so it must search upward for
        /// the AccountingRecord that owns that box.
        /// </summary>
        private static void ShowOpenAttachmentsButtonTextBoxPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = (bool)e.OldValue;
            var newValue = (bool)e.NewValue;

            var textBox = d as SynTextBox;
            if (textBox == null) return;
            // Walks logical parents, e.g. a panel, until an AccountingRecord or the top of the
            // tree is reached.
            DependencyObject parent = LogicalTreeHelper.GetParent(textBox);
            while (parent != null && parent as AccountingRecord == null) //for example panel
                parent = LogicalTreeHelper.GetParent(parent);

            AccountingRecord ownerWindow = parent as AccountingRecord;
            if (parent == null)
            {
                //parent was never set yet, just exit, 
                //but hopefully the property will be hit again, when the owner window sets the property again. 
                return;
            }

            // Runs only on a real change, so the margin shifts stay paired.
            if (oldValue != newValue)
            {
                // Going from true to false, the existing adorner is subscribed, added to the
                // control's adorner layer and the margin grows by 95.
                if (oldValue == true)
                {
                    ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager.ExpandButtonClicked += ownerWindow.AttachmentsAdorner_ExpandButtonClicked;

                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(ownerWindow);
                    if (adornerLayer != null) adornerLayer.Add(ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager);

                    Thickness thicknes = ownerWindow.FileDropTextBox.Margin;
                    ownerWindow.FileDropTextBox.Margin = new Thickness(thicknes.Left, thicknes.Top, thicknes.Right + 95, thicknes.Bottom);
                }
                else
                {
                    // Going from false to true, the adorner is created on first use with the
                    // current indicator text, removed from the layer, the margin shrinks by 95 and
                    // the handler is detached.
                    if (ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager == null)
                    {
                        ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager = new AttachmentsAdorner(ownerWindow.FileDropTextBox);
                        ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager.IndicatorText = ownerWindow.AttachmentsIndicatorAccountingRecordText;
                    }
                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(ownerWindow);
                    if (adornerLayer != null) adornerLayer.Remove(ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager);

                    Thickness thicknes = ownerWindow.FileDropTextBox.Margin;
                    ownerWindow.FileDropTextBox.Margin = new Thickness(thicknes.Left, thicknes.Top, thicknes.Right - 95, thicknes.Bottom);

                    ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager.ExpandButtonClicked -= ownerWindow.AttachmentsAdorner_ExpandButtonClicked;
                }
            }
        }

        /// <summary>
        /// Reads and writes the flag on this control itself; the change callback then returns early
        /// because this control is not a SynTextBox.
        /// </summary>
        public bool EnableAttachmentsButtonTextBox
        {
            get { return (bool)this.GetValue(ShowOpenAttachmentsButtonTextBoxProperty); }
            set { this.SetValue(ShowOpenAttachmentsButtonTextBoxProperty, value); }
        }

        /// <summary>
        /// Bindings set the value directly, bypassing the property setter, so this callback keeps
        /// the adorner's text in step with the view model.
        /// </summary>
        private static void OnAttachmentIndicatorTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ownerWindow = d as AccountingRecord;
            if (ownerWindow == null) return;
            if (ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager != null)
            {
                ownerWindow.attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager.IndicatorText = (string)e.NewValue;
            }
        }

        /// <summary>Gets or sets the attachments indicator text.</summary>
        public string AttachmentsIndicatorAccountingRecordText
        {
            get { return (string)this.GetValue(AttachmentsIndicatorAccountingRecordTextProperty); }
            // Direct code assignments also copy the text to the adorner, if one already exists.
            set
            {
                this.SetValue(AttachmentsIndicatorAccountingRecordTextProperty, value);
                if (attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager != null)
                {
                    attachmentsAdornerForTemporaryOpeningsOfAttachmentsInDocumentManager.IndicatorText = value;
                }
            }
        }

        /// <summary>
        /// The adorner's expand button opens the record's attachments through the view model, if
        /// DataContext is one.
        /// </summary>
        private void AttachmentsAdorner_ExpandButtonClicked(object sender, EventArgs e)
        {
            AccountingRecordItemViewModel AccountingRecordItemViewModel = this.DataContext as AccountingRecordItemViewModel;
            if (AccountingRecordItemViewModel != null)
            {
                AccountingRecordItemViewModel.OpenAttachmentsCommand();
            }
        }
    }
}
