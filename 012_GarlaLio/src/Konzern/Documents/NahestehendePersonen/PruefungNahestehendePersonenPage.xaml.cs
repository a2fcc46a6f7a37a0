/*
 * Code-behind for a WPF page where finishing depends on the signature control's open tasks: once
 * the document has attachments, one of the two confirmation boxes must be checked. InitPage
 * subscribes the page's radio-check boxes to a change handler and runs the finish check once.
 * UpdateVisibility shows either the result group or its placeholder, depending on whether there
 * are attachments.
 */
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models.Entities;
using MinoTia;
using System.Linq;
using GarlaLio.Documents;
using System.Reflection;
using System.Windows.Controls;
using log4net;

namespace GarlaLio.Konzern.Documents.NahestehendePersonen
{
    public partial class PruefungNahestehendePersonenPage : KonzernBasicPage
    {
        public PruefungNahestehendePersonenPage()
        {
            InitializeComponent();

            IsEnabled = true;
        }

        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void InitPage()
        {
            base.InitPage();

            // Every SynRadioCheckBox found among the page's logical children gets the handler.
            foreach (var xC in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                xC.ValueChanged += Cb_ValueChanged;
            }

            // Runs the check once at start, so open tasks reflect the state the page was loaded
            // with.
            CheckCanBeFinished();
        }



        protected override void UpdateVisibility()
        {
            if (WpDocument.Attachments.Any())
            {
                ResultGroup.Visibility = System.Windows.Visibility.Visible;
                ResultPlaceholder.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                ResultGroup.Visibility = System.Windows.Visibility.Collapsed;
                ResultPlaceholder.Visibility = System.Windows.Visibility.Visible;
            }

            SignatureControl.IsEnabled = IsEnabled;
        }

        public override bool CheckCanBeFinished()
        {
            bool Ergebnis = base.CheckCanBeFinished();

            if (WpDocument.Attachments.Any())
            {
                // Either box satisfies the rule. Without attachments, no confirmation is required.
                if(!( ConfirmYesCheckBox.IsChecked || ConfirmNoCheckBox.IsChecked )) {
                    SignatureControl.AddOpenTask(Res.ErrorNotSelected);
                }
            }

            // True only when the signature control holds no open task, including one added above.
            return !SignatureControl.HasOpenTasks;
        }
    }
}
