using System.Windows;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
	// Nothing calls these members (only the moved tree-editing members of
	// BuchungsdatenBearbeitenViewModel did); they need Account.Nr and EditAccountWindow.Result,
	// which exist nowhere.
	public partial class EditAccountWindow
	{
		public static WpDocAssignmentTreeItem ShowCreateWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem item)
		{

			// Creating is the edit dialog shown under the create title.
			return ShowEditWindow(viewModel, item, Ressource.tt_createAccount);
		}
		public static WpDocAssignmentTreeItem ShowEditWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem item, string title = null)
		{
			// Without a view model or an item, no window opens and null is returned.
			if (viewModel == null || item == null)
			{
				return null;
			}
			else
			{
				var window = new EditAccountWindow(viewModel, item, false);
				if (title != null)
					window.Title = title;
				// The number field stays editable only while the account has no number.
				window.PrimaryTextBox.IsEnabled = item.Account.Nr == null;
				window.Owner = OwnerWindow;
				// Modal, so Result is read only after the window has closed.
				window.ShowDialog();
				return window.Result;
			}
		}

	}
}
