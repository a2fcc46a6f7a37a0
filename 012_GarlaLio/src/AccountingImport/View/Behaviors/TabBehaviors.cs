/*
 * Lets a `TabItem` be selected by dragging something over it. Setting the attached bool
 * `IsTabMouseAutoSelect` enables drop and hooks `DragEnter`. Each `DragEnter` starts a one-shot
 * 500 ms dispatcher timer, whose tick finds the owning `TabControl` through the `Parent` chain and
 * selects the tab. The static `changingTab` flag is shared by every tab.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.AccountingImport.View.Behaviors {
    public static class TabBehaviors {

        /// <summary>
        /// True only while a tick is setting `SelectedItem`; a `DragEnter` raised during that time
        /// starts no timer.
        /// </summary>
        private static bool changingTab = false;
 
 
        public static readonly DependencyProperty IsTabMouseAutoSelectProperty = DependencyProperty.RegisterAttached("IsTabMouseAutoSelect", typeof(bool), typeof(TabBehaviors), new UIPropertyMetadata(false, IsTabMouseAutoSelectChanged));

        public static void SetIsTabMouseAutoSelect(TabItem target, bool value) {
            target.SetValue(IsTabMouseAutoSelectProperty, value);
        }

        public static bool GetIsTabMouseAutoSelect(TabItem target) {
            return (bool)target.GetValue(IsTabMouseAutoSelectProperty);
        }

        /// <summary>
        /// The cast throws for anything but a `TabItem`. `AllowDrop` is needed for `DragEnter` to
        /// be raised at all.
        /// </summary>
        public static void IsTabMouseAutoSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            TabItem tabItem = (TabItem)d;
            tabItem.AllowDrop = true;
            // Each accepted `DragEnter` creates its own timer, so several entries within 500 ms
            // queue several selections of the same tab.
            DragEventHandler dragDelegate = delegate(object sender, DragEventArgs ex) {
                if (!changingTab){
                    var timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                    timer.Tick += (_, __) => {
                        changingTab = true;
                        TabControl tabControl = FindTabControlFromTabItem(tabItem);
                        if (tabControl != null){
                            tabControl.SelectedItem = tabItem;
                        }
                        changingTab = false;
                        // Stopping inside the tick makes the timer fire only once.
                        timer.Stop();
                    };
                    timer.Start();
                }
            };
 
            if ((bool)e.NewValue == true) {
                tabItem.DragEnter += dragDelegate;
            } else {
                tabItem.DragEnter -= dragDelegate;
            }
        }

        /// <summary>
        /// Follows the `Parent` property upward by reflection until a `TabControl` is found, and
        /// returns null when the chain ends.
        /// </summary>
        private static TabControl FindTabControlFromTabItem(object t) {
            if(t is TabControl || t == null) {
                return t as TabControl;
            } else {
                object parent = t.GetType().GetProperty("Parent").GetValue(t, null);
                return FindTabControlFromTabItem(parent);
            }
            
        }
    }
}
