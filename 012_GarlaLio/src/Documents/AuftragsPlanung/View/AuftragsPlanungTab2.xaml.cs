/*
 * Links the second order-planning tab to its view model: a data context change registers a
 * callback and calls OnLoaded. Once the callback has seen a true value and the static Main page is
 * set, it rebuilds the signature's open-task list from the view model's check results, shows or
 * collapses the signature by whether Main uses it, and restores the enabled and finished flags.
 */
using System.Collections.Generic;
using System.Windows;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Helpers.Readonly;
using GarlaLio.MVVM.View;


namespace GarlaLio.Documents.AuftragsPlanung.View
{
    /// <summary>
    /// Interaktionslogik für AuftragsPlanungTab2.xaml
    /// </summary>
    public partial class AuftragsPlanungTab2 : WpTabView
    {
        /// <summary>
        /// Latches: once a true callback value sets it, later false values cannot clear it.
        /// </summary>
        private bool _IsLoaded;

        public AuftragsPlanungTab2()
        {
            InitializeComponent();

            if (WpSingleton.Instance.IsMandantReadonly)
                ReadonlyHelpers.MakeChildrenReadonly(this);

            this.DataContextChanged += AuftragsPlanungTab2_DataContextChanged;
        }

        /// <summary>
        /// Static, so shared by every instance; the callback does nothing while it is null.
        /// </summary>
        static public AuftragsplanungPage Main { get; set; }

        private void AuftragsPlanungTab2_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = this.DataContext as AuftragsPlanungTab2ViewModel;
            if (vm == null)
                return;

            // Assigned rather than added, so this view replaces any earlier handler.
            vm.CanBeFinishedChanged = this.OnCanBeFinishedChanged;
            vm.OnLoaded();
        }

        private void OnCanBeFinishedChanged(bool value)
        {
            if (Main == null)
                return;

            var vm = this.DataContext as AuftragsPlanungTab2ViewModel;
            if (vm == null)
                return;

            // Values false, true, false: the first call returns, the second latches and proceeds,
            // the third also proceeds.
            if (this._IsLoaded == false)
                this._IsLoaded = value;

            if (this._IsLoaded == false)
                return;

            // Enabled and done are captured before ClearOpenTasks, which may clear them, and are
            // restored below.
            bool isEnabled = vm.Signature.CanBeFinished;
            bool isDone = vm.Signature.IsFinished;

            this.Signature.ClearOpenTasks();

            List<string> results = new List<string>();
            vm.CheckCanBeFinished(results);

            results.ForEach(
                info => this.Signature.AddOpenTask(info)
                );

            bool? showSignature = Main?.IsUsed(this.Signature);
            this.Signature.Visibility = showSignature.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;

            // Flags are restored only for a visible signature; finished is restored only if
            // enabled.
            if (showSignature == true)
            {
                vm.Signature.CanBeFinished = isEnabled;
                if (isEnabled)
                    vm.Signature.IsFinished = isDone;
            }
        }
    }
}
