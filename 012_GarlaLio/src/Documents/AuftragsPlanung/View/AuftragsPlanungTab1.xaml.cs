using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers.Readonly;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;


namespace GarlaLio.Documents.AuftragsPlanung.View
{
    /// <summary>
    /// Interaktionslogik für AuftragsPlanungTab1.xaml
    /// </summary>
    public partial class AuftragsPlanungTab1 : WpTabView
    {
        private AuftragsPlanungMain _Main;
        private int _TextBlockLostFocusCount;

        private bool _IsLoaded;

        /// <summary>Whether the signing checks of the new document signature are switched on; nothing sets it (default null: off).</summary>
        public static bool? NewDocumentSignature { get; set; }

        /// <summary>
        /// Read-only installations disable every input right after the controls are built, so the
        /// handlers below can still run but the user cannot type.
        /// </summary>
        public AuftragsPlanungTab1()
        {
            InitializeComponent();

            if (WpSingleton.Instance.IsMandantReadonly)
                ReadonlyHelpers.MakeChildrenReadonly(this);

            bool? show = NewDocumentSignature;
            // The signing checks are wired only when the config value is exactly true; null or
            // false leaves the hours input and data context unhooked.
            if (show == true)
            {
                HoursInput.UsedHoursChanged += (sender, args) =>
                {
                    CheckSwedishSugningDone();
                };
                this.DataContextChanged += (sender, args) =>
                {
                    // The signing check runs before the view model callback is attached, so on the
                    // first context change it uses the new context without a registered handler.
                    CheckSwedishSugningDone();
                    AuftragsPlanungTab1_DataContextChanged(sender, args);
                };
                HoursInput.remarkTextBox.KeyUp += (sender, args) =>
                {
                    CheckSwedishSugningDone();
                };
            }
        }


        private void AuftragsPlanungTab1_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = this.DataContext as AuftragsPlanungTab1ViewModel;
            if (vm == null)
                return;

            vm.startCheckHandler = this.StartCheck;
        }

        private void StartCheck(bool value)
        {
            this.CheckDonePng(value);
        }

        // Refreshes the done image after a check; the view has no such image, so there is nothing
        // to refresh.
        private void CheckDonePng(bool value)
        {
        }

        public AuftragsPlanungMain Main
        {
            get { return this._Main; }
            set { this._Main = value; }
        }

        /// <summary>
        /// The signature is enabled from the hours validity on every call from the second onward
        /// (counter at least 1) and only once the hours input is loaded; the first call just
        /// advances the counter and refreshes the done image.
        /// </summary>
        private void CheckSwedishSugningDone()
        {
            var vm = this.DataContext as AuftragsPlanungTab1ViewModel;
            if (vm != null)
            {
                if (this._TextBlockLostFocusCount >= 1)
                {
                    if (this.HoursInput.IsLoaded)
                        vm.Signature.CanBeFinished = this.HoursInput.CheckCanBeFinished();
                }

                // The counter is incremented on every call with a view model, so from the second
                // call on the enable step runs each time.
                this._TextBlockLostFocusCount += 1;

                this.CheckDonePng(true);
            }
        }


        private void TextBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBlock_LostFocusImpl(sender);
        }




        /// <summary>
        /// Tab moves focus, so the binding is pushed to the source here as well as on LostFocus;
        /// any other key is ignored.
        /// </summary>
        private void TextBlock_KeyUp(object sender, KeyEventArgs e)
        {
            if (e == null)
                return;

            if (e.Key == Key.Tab)
            {
                TextBlock_LostFocusImpl(sender);
            }
        }

        private void TextBlock_LostFocusImpl(object sender)
        {
            // Only TextBox senders with a Text binding are written back; anything else is a no-op.
            var element = sender as TextBox;
            if (element != null)
            {
                var binding = element.GetBindingExpression(TextBox.TextProperty);
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            }
        }
    }
}
