/*
 * Reports whether the page view model held in DataContext is finished or approved, and raises
 * PropertyChanged whenever that view model signals a change, so bindings on this control refresh;
 * with no such view model, both properties read true.
 */
#region

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.MVVM.ViewModel;

#endregion

namespace GarlaLio.MVVM.View
{
    public class WpTabView : UserControl, INotifyPropertyChanged
    {
        public WpTabView()
        {
            DataContextChanged += WpTabView_DataContextChanged;
        }

        private void WpTabView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooks the previous view model so that, once replaced, it can no longer raise
            // notifications on this control.
            if (e.OldValue is WpViewModel oldWpvm)
            {
                oldWpvm.IsFinishedChanged -= Pvm_IsFinishedChanged;
                oldWpvm.IsApprovedChanged -= Pvm_IsApprovedChanged;
            }

            // Both values are recomputed from the new DataContext, so bindings must be refreshed
            // even when it is not a WpViewModel.
            NotifyPropertyChanged(nameof(IsPageFinished));
            NotifyPropertyChanged(nameof(IsPageApproved));

            var pvm = DS;

            if (pvm != null)
            {
                pvm.IsFinishedChanged += Pvm_IsFinishedChanged;
                pvm.IsApprovedChanged += Pvm_IsApprovedChanged;
            }
        }

        private void Pvm_IsFinishedChanged(WpViewModel viewModel, bool isFinished)
        {
            NotifyPropertyChanged(nameof(IsPageFinished));
        }

        private void Pvm_IsApprovedChanged(WpViewModel viewModel, bool isApproved)
        {
            NotifyPropertyChanged(nameof(IsPageApproved));
        }

        private WpViewModel DS => DataContext as WpViewModel;

        /// <summary>
        /// Any DataContext that is not a WpViewModel, including null, counts as finished.
        /// </summary>
        public bool IsPageFinished => DS == null || DS.IsFinished();

        public bool IsPageApproved => DS == null || DS.IsApproved();

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        #endregion
    }
}
