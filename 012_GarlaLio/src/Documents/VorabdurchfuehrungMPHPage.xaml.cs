/*
 * Code-behind for a document page that shows or hides group boxes depending on which documents
 * already exist for the current Jahresabschluss, and decides whether the signature control may be
 * finished. InitPage hooks every SynRadioCheckBox to a handler that collapses the reason controls
 * and recalculates. RefreshResult and a key handler also recalculate. CalculateResult reads the
 * current, non-deleted documents, sets visibility by each document's RootElementName, and then
 * stores the result of CheckCanBeFinished in SignatureControl.CanBeFinished.
 */
using System.Windows.Controls;
using System.Windows;
using GarlaLio.Models;
using System.Linq;
using MinoTia;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using LinqToDB;
using System.Diagnostics;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für VorabdurchfuehrungMPHPage.xaml
    /// </summary>
    public partial class VorabdurchfuehrungMPHPage : WpBasicPage
    {
        public VorabdurchfuehrungMPHPage()
        {
            InitializeComponent();
            // The attached-debugger flag is read once here, but IsDebug reads it again on each
            // call.
            this.DebugText(Debugger.IsAttached);
        }

        // The program's pages show no debug text: this step does nothing.
        private void DebugText(bool isAttached)
        {
        }

        // Debug mode is the attached debugger the constructor reads.
        private bool IsDebug() => Debugger.IsAttached;

        // WpBasicPage loads and stores the page's values itself: these steps do nothing.
        private void LoadEntity()
        {
        }

        private void SaveEntity()
        {
        }
        public override void InitPage()
        {
            base.InitPage();
            // ToList gathers every checkbox in the logical tree before subscribing. These
            // subscriptions happen after base.InitPage has run.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(
                chk => chk.ValueChanged += CheckBox_ValueChanged);
            this.LoadEntity();
        }
        /// <summary>
        /// The result is calculated before SaveEntity, so the save follows the refreshed visibility
        /// and finish state.
        /// </summary>
        public override void RefreshResult()
        {
            CalculateResult();
            this.SaveEntity();
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            // These three controls are collapsed before recalculating. In debug mode,
            // CalculateResult shows ReasonGroupBox and DummyResultControl again; otherwise they
            // stay collapsed.
            ReasonGroupBox.Visibility = Visibility.Collapsed;
DummyResultControl.Visibility = Visibility.Collapsed;
            OtherReasonGroupBox.Visibility = Visibility.Collapsed;
            CalculateResult();
        }
        private void CalculateResult()
        {
            // Each calculation opens its own database connection, which is released when the using
            // block ends.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var templates = db.WpDefaultDocuments.ToList();
                // ToList runs the query once, so the Any checks below run in memory on the loaded
                // rows.
                var docs = db.WpDocuments
                    .Where(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                    d.IsDeleted == false).ToList();

                // If any loaded document has root "vertmphvbb.WPVM", only the warning box is
                // shown; otherwise only the main box is. The notice box is collapsed in both
                // cases.
                if (docs.Any(d => d.RootElementName == "vertmphvbb.WPVM"))
                {
                    this.ExistingDocumentsGroupBox.Visibility = Visibility.Collapsed;
                    this.ExistingDocumentsWarningGroupBox.Visibility = Visibility.Visible;
                    this.ExistingDocumentsNoticeGroupBox.Visibility = Visibility.Collapsed;
                }
                else if (!docs.Any(d => d.RootElementName == "vertmphvbb.WPVM"))
                {
                    this.ExistingDocumentsGroupBox.Visibility = Visibility.Visible;
                    this.ExistingDocumentsWarningGroupBox.Visibility = Visibility.Collapsed;
                    this.ExistingDocumentsNoticeGroupBox.Visibility = Visibility.Collapsed;
                }

                // This check and the next one are independent of each other and of the check
                // above, so each pair of boxes is toggled on its own.
                if (docs.Any(d => d.RootElementName == "vertmphvbb.WPMA-2024"))
                {
                    this.DefaultDocumentsGroupBox.Visibility = Visibility.Collapsed;
                    this.DefaultDocumentsNoticeGroupBox.Visibility = Visibility.Visible;
                }
                else
                {
                    this.DefaultDocumentsGroupBox.Visibility = Visibility.Visible;
                    this.DefaultDocumentsNoticeGroupBox.Visibility = Visibility.Collapsed;
                }

                if (docs.Any(d => d.RootElementName == "vertmphvbb.WPMV-2023"))
                {
                    this.MissingDocumentsGroupBox.Visibility = Visibility.Collapsed;
                    this.MissingDocumentsNoticeGroupBox.Visibility = Visibility.Visible;
                }
                else
                {
                    this.MissingDocumentsGroupBox.Visibility = Visibility.Visible;
                    this.MissingDocumentsNoticeGroupBox.Visibility = Visibility.Collapsed;
                }
            }

            if (this.IsDebug())
            {
this.ReasonGroupBox.Visibility = Visibility.Visible;
this.DummyResultControl.Visibility = Visibility.Visible;
            }

            // IsVisible is the rendered state, not just the Visibility property.
            // OtherReasonGroupBox follows OtherReasonCheckBox only while ReasonGroupBox is not
            // shown. Otherwise it keeps the state set earlier.
            if (this.ReasonGroupBox.IsVisible == false)
            {
                if (this.OtherReasonCheckBox.IsChecked_)
                {
                    this.OtherReasonGroupBox.Visibility = Visibility.Visible;
                }
                else 
                {
                    this.OtherReasonGroupBox.Visibility = Visibility.Collapsed;
                }
            }

            // CheckCanBeFinished also rebuilds the open-task list shown by the signature control.
            this.SignatureControl.CanBeFinished = this.CheckCanBeFinished();
        }

        public override bool CheckCanBeFinished()
        {
            // The tasks are cleared first so that repeated checks do not pile up the same task
            // twice.
            this.SignatureControl.ClearOpenTasks();
            // While a debugger is attached, this task is always present, so the page cannot be
            // finished.
            if (this.IsDebug()) { this.SignatureControl.AddOpenTask("Debug erkannt"); }

            if (this.ReasonGroupBox.IsVisible == false)
            {
                // For example, with ReasonGroupBox hidden and neither option nor
                // OtherReasonCheckBox checked, exactly one task is added here.
                if (this.ReasonOptionOneCheckBox.IsChecked_ == false && 
                    this.ReasonOptionTwoCheckBox.IsChecked_ == false)
                {
                    if (this.OtherReasonCheckBox.IsChecked_ == false)
                    {
                        this.SignatureControl.AddOpenTask(
                            "bitte vergleichbares SRBB-Dokument einbinden oder Bestätigung unterzeichnen");
                    }
                }
            }

            if(this.ReasonGroupBox.IsVisible == false)
            {
                if(this.OtherReasonCheckBox.IsChecked_ == true)
                {
                    // If the other-reason option is checked but the description is empty or only
                    // whitespace, the page stays unfinished.
                    if(string.IsNullOrWhiteSpace(this.OtherReasonRichTextBox.Text))
                    {
                        this.SignatureControl.AddOpenTask(
                            "bitte das Alternativverfahren beschreiben");
                    }
                }
            }

            // This returns true only if no check above added a task.
            return !this.SignatureControl.HasOpenTasks;
        }

        private void ResultReason_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Re-checking on each key release lets typing a description clear the open task right
            // away.
            this.SignatureControl.CanBeFinished = this.CheckCanBeFinished();
        }
    }
}
