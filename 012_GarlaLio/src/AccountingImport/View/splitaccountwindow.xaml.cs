/*
 * Splits one account into two new accounts whose values must add up to the original.
 * ShowSplitWindow sets the old account's SplitSuffix to 0, creates split accounts 1 and 2, and
 * shows them in a modal dialog. OK is allowed only when every new account is valid and named and
 * the sum matches within 0.00001. If the dialog ends without OK, SplitSuffix is reset to null and
 * null is returned, otherwise the list of new accounts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.View
{
    /// <summary>
    /// Interaction logic for SplitAccountWindow.xaml
    /// </summary>
    public partial class SplitAccountWindow : Window
    {
        ItemViewModel oldAccount;

        // neue Konten, die hier zurückgegeben werden
        public List<ItemViewModel> NewAccounts { get; private set; }

        private bool OkPressed;

        public SplitAccountWindow()
        {
            InitializeComponent();
            KeyEventHandler KeyDownHandler = delegate (object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    // Return accepts only when the values pass, matching the enabled state of the
                    // OK button.
                    if (valuesAreValid())
                    {
                        Button_Ok(this, null);
                    }
                }
                else if (e.Key == Key.Escape)
                {
                    Button_Cancel(this, null);
                }
            };
            AddHandler(KeyDownEvent, KeyDownHandler, handledEventsToo: true);
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            OkPressed = true;
            Close();
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var txb = sender as TextBox;
            if (txb != null)
            {
                var be = txb.GetBindingExpression(TextBox.TextProperty);
                // UpdateTarget refreshes the text box from its bound ItemViewModel, so it shows
                // the value as the source now holds it.
                be.UpdateTarget();

                // wenn das vorletzte TextInput verlassen wird und die Summe der TextInputs
                // nicht übereinstimmt, wird der Rest in das letzte TextInput geschrieben
                var itemViewModel = be.DataItem as ItemViewModel;
                int z = NewAccounts.Count;
                // For example, an old value of 100 with new values 30 and 50 sums to 80, so 20 is
                // added to the last account, making it 70 and the total 100.
                if (z >= 2 && NewAccounts.IndexOf(itemViewModel) == z - 2)
                { 
                    double sum = 0;
                    NewAccounts.ForEach(a => { sum += a.Value; });
                    if (sum != oldAccount.Value)
                    {
                        NewAccounts[z - 1].Value += oldAccount.Value - sum;
                    }
                }
            }
        }

        private void textValueChanged(object sender, RoutedEventArgs e)
        {
            buttonOk.IsEnabled = valuesAreValid();
        }

        private bool valuesAreValid()
        {
            var valid = true;
            double sum = 0;
            foreach (var a in NewAccounts)
            {
                // An account counts only if it is valid and has a non-empty name, and any failure
                // keeps valid false for the rest of the loop.
                valid = valid && a.IsValid && a.Name.Length > 0;
                sum += a.Value;
            }
            // The tolerance absorbs floating-point rounding, so a sum such as 0.1 + 0.2 checked
            // against 0.3 still passes.
            valid = valid && Math.Abs(sum - oldAccount.Value) < 0.00001;

            // Besides validating, this updates the displayed total, so each call from
            // textValueChanged keeps the sum on screen current.
            total.Text = string.Format("{0:n}", sum);
            return valid;
        }

        public static List<ItemViewModel> ShowSplitWindow(ItemViewModel accountViewModel)
        {
            var win = new SplitAccountWindow();
            win.oldAccount = accountViewModel;
            win.oldNr.Text = accountViewModel.Number.ToString();
            win.oldName.Text = accountViewModel.Name;
            win.oldValue.Text = string.Format("{0:n}", accountViewModel.Value);
            win.total.Text = string.Format("{0:n}", 0.0);
            accountViewModel.Account.SplitSuffix = 0;
            win.NewAccounts = new List<ItemViewModel>()
                {
                    accountViewModel.CreateSplitAccount(1),
                    accountViewModel.CreateSplitAccount(2)
                };
            win.buttonOk.IsEnabled = win.valuesAreValid();
            win.DataContext = new
            {
                NewAccounts = win.NewAccounts
            };

            win.ShowDialog();

            if (!win.OkPressed)
            {
                win.oldAccount.Account.SplitSuffix = null;
                win.NewAccounts.Clear();
            }
            return win.NewAccounts.Count>0?win.NewAccounts:null;
        }
    }
}
