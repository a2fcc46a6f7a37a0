/*
 * Drives a report-critique page with a waiver option and an execution option that feed a signature
 * control. InitPage hooks every SynRadioCheckBox, so option changes and RefreshResult both pass
 * through UpdateUI, which lets the signature be finished only while the waiver is checked. The two
 * Needed properties read the checkboxes once the page is initialized and the stored settings
 * before that. CheckCanBeFinished rebuilds the signature's open-task list and demands at least one
 * of the two options.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using WpSoft.Properties;

namespace GarlaLio.Documents.Berichtskritik
{
    public partial class BerichtskritikPage : WpBasicPage
    {
        public BerichtskritikPage()
        {
            InitializeComponent();

            // The second argument is true only when no debugger is attached and debuginruntime is
            // not 1.
            NativeMethods.DisableFormClosing(this, (Debugger.IsAttached || Properties.Settings.Default.debuginruntime == 1) ? false : true);
        }

        /// <summary>
        /// Initialisieren der Komponenten für die UI
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            foreach (var cSynRadioCheckBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList())
            {
                // Each option change updates the signature state at once rather than waiting for
                // the next result refresh.
                cSynRadioCheckBox.ValueChanged += BerichtskritikRCB_ValueChanged;
            }

            RaiseResultChangedEvent();
        }

        /// <summary>
        /// Erstellen der Dokument-Vorschau
        /// </summary>
        public override void RefreshResult()
        {
            UpdateUI();

            RaiseResultChangedEvent();
        }

        /// <summary>
        /// Before initialization any nonzero BK_Verzicht_aktuell counts as true, so 1 gives true
        /// and 0 gives false.
        /// </summary>
        public bool IsVerzichtBerichtskritikNeeded
        {
            get
            {
                if (IsPageInitialized)
                {
                    return WaiverCheckBox.Checked;
                }
                else
                {
                    return Settings.Default.BK_Verzicht_aktuell != 0;
                }
            }
        }

        public bool IsDurchfuehrungBerichtskritikNeeded
        {
            get
            {
                if (IsPageInitialized)
                {
                    return ExecutionCheckBox.Checked;
                }
                else
                {
                    return Settings.Default.BK_Durchfuehrung_aktuell != 0;
                }
            }
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first keeps repeated calls from stacking the same open task.
            SignatureControl.ClearOpenTasks();
            if (ExecutionCheckBox.Checked == false && WaiverCheckBox.Checked == false)
            {
                SignatureControl.AddOpenTask("Bitte treffen Sie eine Auswahl.");
            }

            // The last argument is true only when BK_Art equals 2.
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, SignatureControl, Settings.Default.BK_Art == 2);
        }

        private void BerichtskritikRCB_ValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The execution option plays no part in this flag.
            SignatureControl.CanBeFinished = IsVerzichtBerichtskritikNeeded;
        }
    }
}
