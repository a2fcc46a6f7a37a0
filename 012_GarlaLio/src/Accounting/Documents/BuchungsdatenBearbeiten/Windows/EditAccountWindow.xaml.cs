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
			Current = new AccountInfo(viewModel, item);

			InitializeComponent();

			InitializeButtons(SaveButton, CancelButton, viewModel, item);

			Loaded += new RoutedEventHandler((sender, e) =>
				{
						PrimaryTextBox.Focus();
						PrimaryTextBox.SelectAll(); 
				});
		}

		public AccountInfo Current { get; set; }

		public static WpDocAssignmentTreeItem ShowCreateWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem item)
		{

			return ShowEditWindow(viewModel, item, Ressource.tt_createAccount);
		}
		public static WpDocAssignmentTreeItem ShowEditWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem item, string title = null)
		{
			if (viewModel == null || item == null)
			{
				return null;
			}
			else
			{
				var window = new EditAccountWindow(viewModel, item, false);
				if (title != null)
					window.Title = title;
				window.PrimaryTextBox.IsEnabled = item.Account.Nr == null;
				window.Owner = OwnerWindow;
				window.ShowDialog();
				return window.Result;
			}
		}

		protected override void StoreValues(IList<WpDocAssignmentTreeItem> targetItems, BuchungsdatenBearbeitenViewModel viewModel)
		{
			var current = targetItems.Single();
			current.Name = Current.Name;
			if (!string.IsNullOrEmpty(Current.Nr) && int.TryParse(Current.Nr, out int nr))
			{
				current.Nr = nr;
			}
		}

		protected override bool GetIsValid()
		{
			return Current.IsValid;
		}
	}
}
