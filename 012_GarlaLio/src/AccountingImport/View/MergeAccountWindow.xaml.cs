/*
 * Asks for a name under which several accounts are merged into one. ShowMergeWindow binds the old
 * accounts, their summed Value and the first account's number for display, then blocks on the
 * dialog. It returns the merged account, or null if the dialog was cancelled or closed without OK.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.View
{
    /// <summary>
    /// Interaction logic for MergeAccountWindow.xaml
    /// </summary>
    public partial class MergeAccountWindow : Window
    {
        private ItemViewModel newAccount;
        IList<ItemViewModel> oldAccounts;


        public MergeAccountWindow()
        {
            InitializeComponent();
        }

        private void textValueChanged(object sender, RoutedEventArgs e)
        {
            buttonOk.IsEnabled = newName.Text.Length > 0;
        }

        private void Button_Ok(object sender, RoutedEventArgs e)
        {
            // The merge is delegated to the first old account, which receives the whole list, so
            // oldAccounts must be non-empty or First throws.
            newAccount = oldAccounts.First().CreateMergeAccount(newName.Text, oldAccounts);

            this.Close();
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            newAccount = null;
            this.Close();
        }

        public static ItemViewModel ShowMergeWindow(ItemViewModel target, IList<ItemViewModel> oldAccounts)
        {
            var win = new MergeAccountWindow();
            win.oldAccounts = oldAccounts;
            win.DataContext = new
            {
                OldAccounts = win.oldAccounts,
                Sum = oldAccounts.Sum(a => a.Value),
                FirstNumber = oldAccounts.First().Number
            };
            win.ShowDialog();
            return win.newAccount;
        }
    }
}
