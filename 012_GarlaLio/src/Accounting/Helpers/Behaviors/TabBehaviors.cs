using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GarlaLio.Accounting.Helpers.Behaviors {
	public static class TabBehaviors {

		static TabBehaviors() {
#if DEBUG
			var MouseAutoSelect = true;
#else
			var MouseAutoSelect = false;
#endif
			IsTabMouseAutoSelectProperty = DependencyProperty.RegisterAttached("IsTabMouseAutoSelect", typeof(bool), typeof(TabBehaviors), new PropertyMetadata(MouseAutoSelect, IsTabMouseAutoSelectChanged));

		}

		public static void SetIsTabMouseAutoSelect(TabItem target, bool value) {
			target.SetValue(IsTabMouseAutoSelectProperty, value);
		}
		public static bool GetIsTabMouseAutoSelect(TabItem target) {
			return (bool)target.GetValue(IsTabMouseAutoSelectProperty);
		}

		public static readonly DependencyProperty IsTabMouseAutoSelectProperty;

		static bool IsSwitchLocked;

		public static void IsTabMouseAutoSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			TabItem tab = (TabItem)d;
			tab.AllowDrop = true;
			DragEventHandler handler = (sender, args) => {
				if(IsSwitchLocked) return;
				DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal);
				timer.Interval = TimeSpan.FromMilliseconds(400);
				timer.Tick += delegate {
					IsSwitchLocked = false;
					var p = GetParentTab(tab);
					if(p != null)
						p.SelectedItem = tab;
					IsSwitchLocked = false; //restore flag state
					timer.Stop();
				};
				timer.Start();
			};
			if((bool)e.NewValue)
				tab.DragEnter += handler;
			else
				tab.DragEnter -= handler;
		}

		//Walk up the parents to find the owning tab control.
		static TabControl GetParentTab(object tab) {
			if(tab is TabControl || tab == null)
				return tab as TabControl;

			var newParent = tab.GetType().GetProperty("Parent").GetValue(tab, null);

			return GetParentTab(newParent);

		}
	}
}
