/*
 * Provides XAML attached properties that connect tree and element events to view-model commands
 * and objects. Each property's change callback installs an event handler on the element it is set
 * on. Delete key presses and left mouse releases run an ICommand, tree selection changes are
 * pushed into an ITreeViewSelectedItemManager, and a right-click can move focus to the item under
 * the pointer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.AccountingImport.ViewModels;
using MinoTia;

namespace GarlaLio.Accounting.Helpers.Behaviors {
	public static class TreeViewBehaviors {

		public static readonly DependencyProperty DelKeyPressedProperty =
			DependencyProperty.RegisterAttached("DelKeyPressed", typeof(ICommand), typeof(TreeViewBehaviors), new PropertyMetadata(null, DelKeyPressedChanged));

		public static void SetDelKeyPressed(UIElement target, ICommand value) {
			target.SetValue(DelKeyPressedProperty, value);
		}

		public static ICommand GetDelKeyPressed(UIElement target) {
			return (ICommand)target.GetValue(DelKeyPressedProperty);
		}

		/// <summary>
		/// The static OnDelKeyDown is removed before it is added again, so setting the property
		/// repeatedly leaves at most one subscription, and a null value just leaves it removed.
		/// </summary>
		public static void DelKeyPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			UIElement uiElement = (UIElement)d;
			uiElement.KeyDown -= OnDelKeyDown;
			ICommand command = e.NewValue as ICommand;
			if(command != null)
				UpdateCommand(uiElement, command);
		}

		/// <summary>
		/// One shared handler reads the current command on each key press, so a new or null
		/// value replaces the old command instead of running beside it.
		/// </summary>
		private static void UpdateCommand(UIElement uiElement, ICommand command) {
			uiElement.KeyDown += OnDelKeyDown;
		}

		private static void OnDelKeyDown(object sender, KeyEventArgs args) {
			if(args.Key == Key.Delete) {
				// The command is read from the property at press time rather than captured when
				// the handler was attached.
				ICommand command = GetDelKeyPressed((UIElement)sender);
				// Commands are always queried and run with a null parameter, so they cannot rely
				// on a CommandParameter.
				if(command != null && command.CanExecute(null)) {
					command.Execute(null);
				}
			}
		}

		public static readonly DependencyProperty PostItemSelectedProperty =
			DependencyProperty.RegisterAttached("PostItemSelected", typeof(ICommand), typeof(TreeViewBehaviors), new PropertyMetadata(null, PostItemSelectedChanged));

		public static void SetPostItemSelected(UIElement target, ICommand value) {
			target.SetValue(PostItemSelectedProperty, value);
		}

		public static ICommand GetPostItemSelected(UIElement target) {
			return (ICommand)target.GetValue(PostItemSelectedProperty);
		}

		public static void PostItemSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			UIElement uiElement = (UIElement)d;
			ICommand command = e.NewValue as ICommand;
			if(command != null)
				UpdateItemSelectCommand(uiElement, command);
		}

		private static void UpdateItemSelectCommand(UIElement uiElement, ICommand command) {
			// This lambda captures the command passed in, so it keeps running that instance even
			// if the property later changes; setting null adds nothing and removes nothing.
			uiElement.MouseLeftButtonUp += (sender, args) => {
				if(command.CanExecute(null)) {
					command.Execute(null);
				}
			};
		}

		public static readonly DependencyProperty SelectedItemManagerProperty =
			DependencyProperty.RegisterAttached("SelectedItemManager", typeof(ITreeViewSelectedItemManager), typeof(TreeViewBehaviors), new PropertyMetadata(null, SelectedItemManagerChanged));

		public static void SetSelectedItemManager(TreeView target, ITreeViewSelectedItemManager value) {
			target.SetValue(SelectedItemManagerProperty, value);
		}
		public static ITreeViewSelectedItemManager GetSelectedItemManager(TreeView target) {
			return (ITreeViewSelectedItemManager)target.GetValue(SelectedItemManagerProperty);
		}

		public static void SelectedItemManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			TreeView treeView = (TreeView)d;
			ITreeViewSelectedItemManager manager = e.NewValue as ITreeViewSelectedItemManager;
			if(manager != null)
				InstallSelectedItemManager(treeView, manager);
		}

		/// <summary>
		/// Selection flows one way only. Setting manager.TreeViewSelectedItem does not change the tree's
		/// selection.
		/// </summary>
		private static void InstallSelectedItemManager(TreeView treeView, ITreeViewSelectedItemManager manager) {
			// The manager passed in is captured, and treeView.SelectedItem is the data item for
			// bound trees, not the TreeViewItem container.
			treeView.SelectedItemChanged += (sender, args) => {
				manager.TreeViewSelectedItem = treeView.SelectedItem;
			};
		}

		public static readonly DependencyProperty RightClickSelectProperty =
			DependencyProperty.RegisterAttached("RightClickSelect", typeof(bool), typeof(TreeViewBehaviors), new PropertyMetadata(false, RightClickSelectChanged));

		public static void SetRightClickSelect(TreeView target, bool value) {
			target.SetValue(RightClickSelectProperty, value);
		}
		public static bool GetRightClickSelect(TreeView target) {
			return (bool)target.GetValue(RightClickSelectProperty);
		}

		public static void RightClickSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			TreeView tree = (TreeView)d;
			var value = (bool)e.NewValue;
			// Both branches use the same static method, so false removes exactly the handler that
			// true added.
			if(value) 
				tree.MouseRightButtonUp += treeView_MouseRightButtonUp;
			else
				tree.MouseRightButtonUp -= treeView_MouseRightButtonUp;
			
		}

		static void treeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
			// OriginalSource is the innermost element hit, for example a TextBlock inside an
			// item's template, so the code walks up from it to the enclosing TreeViewItem.
			var dep = e.OriginalSource as DependencyObject;

			if(dep != null) {
				var treeViewItem = UIHelper.TryFindParent<TreeViewItem>(dep);
				if(treeViewItem != null) {
					// In WPF, a TreeViewItem that gets focus also becomes selected, which is how a
					// right-click changes the selection.
					treeViewItem.Focus();
				}
			}
		}
	}
}
