/*
 * A list item container with brush and highlight dependency properties for styling, plus a way to
 * close the SynPopup around it. When AutoCloseSynPopup is true, releasing the mouse over the item
 * searches up the visual tree for a SynPopupTemplate and shuts the SynPopup that owns it.
 * SynListBox creates these items as its containers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyterix.Wpf.Controls.Windows;
using Cyterix.Wpf.Mvvm.Helpers;

namespace Cyterix.Wpf.Controls.Lists
{

    public class SynListBoxItem : ListBoxItem
	{
		public bool AutoCloseSynPopup
		{
			get { return (bool)GetValue(AutoCloseSynPopupProperty); }
			set { SetValue(AutoCloseSynPopupProperty, value); }
		}

		public static readonly DependencyProperty AutoCloseSynPopupProperty =
			DependencyProperty.Register("AutoCloseSynPopup", typeof(bool), typeof(SynListBoxItem));

		/// <summary>
		/// Not set anywhere in this class; it is state for styles or callers to drive, alongside
		/// HighlightBrush.
		/// </summary>
		public bool IsHighlighted
		{
			get { return (bool)GetValue(IsHighlightedProperty); }
			set { SetValue(IsHighlightedProperty, value); }
		}

		public static readonly DependencyProperty IsHighlightedProperty =
			DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(SynListBoxItem));

		public SolidColorBrush HoverBrush
		{
			get { return (SolidColorBrush)GetValue(HoverBrushProperty); }
			set { SetValue(HoverBrushProperty, value); }
		}

		public static readonly DependencyProperty HoverBrushProperty =
			DependencyProperty.Register("HoverBrush", typeof(SolidColorBrush), typeof(SynListBoxItem));

		public SolidColorBrush SelectionBrush
		{
			get { return (SolidColorBrush)GetValue(SelectionBrushProperty); }
			set { SetValue(SelectionBrushProperty, value); }
		}

		public static readonly DependencyProperty SelectionBrushProperty =
			DependencyProperty.Register("SelectionBrush", typeof(SolidColorBrush), typeof(SynListBoxItem));

		public SolidColorBrush SelectionForeground
		{
			get { return (SolidColorBrush)GetValue(SelectionForegroundProperty); }
			set { SetValue(SelectionForegroundProperty, value); }
		}

		public static readonly DependencyProperty SelectionForegroundProperty =
			DependencyProperty.Register("SelectionForeground", typeof(SolidColorBrush), typeof(SynListBoxItem));

		public SolidColorBrush HighlightBrush
		{
			get { return (SolidColorBrush)GetValue(HighlightBrushProperty); }
			set { SetValue(HighlightBrushProperty, value); }
		}

		public static readonly DependencyProperty HighlightBrushProperty =
			DependencyProperty.Register("HighlightBrush", typeof(SolidColorBrush), typeof(SynListBoxItem));

		/// <summary>
		/// The popup is closed before the base mouse handling is called.
		/// </summary>
		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			if (AutoCloseSynPopup)
				CloseSynPopup();
			base.OnPreviewMouseUp(e);
		}

		/// <summary>
		/// Can be called directly, whatever AutoCloseSynPopup is. Does nothing if no
		/// SynPopupTemplate lies above this item in the visual tree. Otherwise the template's
		/// Parent must be a SynPopup, because the cast below throws for any other type.
		/// </summary>
		public void CloseSynPopup()
		{
			var synPopup = Cyterix.Wpf.Mvvm.Helpers.UIHelper.FindVisualParent<SynPopupTemplate>(this);
			if (synPopup != null)
				((SynPopup)synPopup.Parent).IsOpen = false;
		}
	}
}
