/*
 * A ListBox that always wraps its items in SynListBoxItem containers. When AutoClosePopup is set,
 * releasing a mouse button over it closes every Popup that contains it in the logical tree, before
 * normal ListBox handling runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyterix.Wpf.Controls.Lists
{
	public class SynListBox : ListBox
	{
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new SynListBoxItem();
		}

		/// <summary>
		/// Returning false makes WPF generate a new SynListBoxItem for every entry, even one that
		/// is already a ListBoxItem.
		/// </summary>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return false;
		}

		

		public double VerticalScrollBarHeight
		{
			get { return (double)GetValue(VerticalScrollBarHeightProperty); }
			set { SetValue(VerticalScrollBarHeightProperty, value); }
		}

		public static readonly DependencyProperty VerticalScrollBarHeightProperty =
			DependencyProperty.Register("VerticalScrollBarHeight", typeof(double), typeof(SynListBox));

		public bool AutoClosePopup
		{
			get { return (bool)GetValue(AutoClosePopupProperty); }
			set { SetValue(AutoClosePopupProperty, value); }
		}

		public static readonly DependencyProperty AutoClosePopupProperty =
			DependencyProperty.Register("AutoClosePopup", typeof(bool), typeof(SynListBox));

		protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
		{
			if (AutoClosePopup)
			{
				var par = (FrameworkElement)this;
				// Walks up FrameworkElement.Parent, which is the logical parent. It does not stop
				// at the first Popup, so nested popups are all closed.
				while ((par = par.Parent as FrameworkElement) != null)
				{
					if (par is System.Windows.Controls.Primitives.Popup)
					{
						((System.Windows.Controls.Primitives.Popup)par).IsOpen = false;
					}
				}
			}
			base.OnPreviewMouseUp(e);
		}

	}
}
