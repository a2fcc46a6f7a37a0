/*
 * Shows consolidation impacts through its own view model and swaps an info display in when there
 * is nothing to show. It also passes mouse-wheel scrolling up to an enclosing ScrollViewer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Konzern.Models;
using GarlaLio.Models.Entities;
using MinoTia;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// Interaction logic for ConsolidationImpactsControl.xaml
    /// </summary>
    public partial class ConsolidationImpactsControl : UserControl
    {
        private readonly ConsolidationImpactsControlViewModel vm = new ConsolidationImpactsControlViewModel();

        public ConsolidationImpactsControl()
        {
            InitializeComponent();
            this.DataContext = vm;
        }

        public Dictionary<string, List<WpDocument>> AllConsolidationImpacts
        {
            // Write-only: the value goes straight to the view model. Hidden keeps the info
            // display's layout space while impacts exist. Null or an empty dictionary makes it
            // visible.
            set
            {
                vm.AllConsolidationImpacts = value;
                if (vm.AllConsolidationImpacts != null
                    && vm.AllConsolidationImpacts.Count > 0)
                    ImpactsInfoDisplay.Visibility = System.Windows.Visibility.Hidden;
                else
                    ImpactsInfoDisplay.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The search starts at this control. Without an ancestor ScrollViewer the event stays
            // unhandled and scrolls as usual.
            ScrollViewer svMain = UIHelper.TryFindParent<ScrollViewer>(this);
            if (svMain != null)
            {
                // Marking the preview event handled stops the inner scroller from consuming the
                // wheel. The outer one moves one line per event whatever the size of Delta: 120
                // and 240 both give one LineUp.
                e.Handled = true;
                if (e.Delta > 0)
                    svMain.LineUp();
                else
                    svMain.LineDown();
            }
        }
    }
}
