/*
 * Edits one account's name and number through an AccountInfo built from the tree item; GetIsValid
 * defers to it, and StoreValues copies its values back onto the item's account.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
	public partial class EditAccountWindow : BaseEditAccountWindow
	{
		public static Window OwnerWindow;

		private EditAccountWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem item, bool isNewAccount)
		{
			// Assigned before InitializeComponent, so Current is already set while the window's
			// components are built.
			Current = new AccountInfo(viewModel, item);

			InitializeComponent();

			Init(SaveButton, CancelButton, viewModel, item);

			Loaded += new RoutedEventHandler((sender, e) =>
				{
						PrimaryTextBox.Focus();
						PrimaryTextBox.SelectAll(); 
				});
		}

		public AccountInfo Current { get; set; }

		protected override void StoreValues(IList<WpDocAssignmentTreeItem> targetItems, BuchungsdatenBearbeitenViewModel viewModel)
		{
			// Single throws unless exactly one target item is passed.
			var current = targetItems.Single();
			current.Account.Name = Current.Name;
			// Only a parsable number replaces the old one: "12a" or an empty string keeps it,
			// while the name is always overwritten.
			if (!string.IsNullOrEmpty(Current.Number) && int.TryParse(Current.Number, out int nr))
			{
				current.Account.Number = nr;
			}
		}

		protected override bool GetIsValid()
		{
			return Current.GetIsValid();
		}
	}
}
