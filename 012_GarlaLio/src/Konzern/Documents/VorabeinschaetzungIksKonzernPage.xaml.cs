/*
 * Runs a group-level preliminary assessment page. Start-up hooks value-change handlers onto its
 * radio check boxes and sets visibility: the result group box or the result panel, and the
 * signature control for directors only. Finishing is refused while the signature control holds
 * open tasks. Saving first writes the workflow "no" answer into the database and settings, then
 * lets the base page save.
 */
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using GarlaLio.WpSettings;
using GarlaLio.DataAccess;
using GarlaLio.Interface.Constants;
using log4net;
using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Controls;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Helpers;
using LinqToDB;
using System.Linq;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaction logic for VorabeinschaetzungIksKonzernPage.xaml
    /// </summary>
    public partial class VorabeinschaetzungIksKonzernPage : KonzernBasicPage
    {
        public VorabeinschaetzungIksKonzernPage()
        {
            this.InitializeComponent();
        }

        /// <summary>Setting key of the group-management reporting answer.</summary>
        private const string ReportingKonzernleitung = "ReportingKonzernleitung";

        /// <summary>Flags of the page nothing sets, so they keep their defaults.</summary>
        public bool IsChecked { get; set; }
        public bool? IsDirector { get; set; }

        public override void InitPage()
        {
            this.InitializeComponent();

            // Hooks Cb_ValueChanged onto every SynRadioCheckBox in the page's logical tree before
            // the first visibility pass.
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += Cb_ValueChanged;
            }

            this.UpdateVisibility();
        }

        #region Visibility

        protected override void UpdateVisibility()
        {
            // The two result containers are always toggled opposite to each other, so exactly one
            // of them is visible.
            if (IsChecked)
            {
                this.ResultGroupBox.Visibility = Visibility.Hidden;
                this.ResultPanel.Visibility = Visibility.Visible;
            }
            else
            {
                this.ResultGroupBox.Visibility = Visibility.Visible;
                this.ResultPanel.Visibility = Visibility.Hidden;
            }

            // Only an explicit true shows the signature control; both false and null hide it.
            this.SignatureControl.Visibility = (this.IsDirector == true).ToVisibility();
        }

        #endregion
        #region CheckCanBeFinished

        /// <summary>
        /// The result comes only from the signature control's open tasks. When IsChecked is set and
        /// neither optional box is ticked, an error task is added, so the method returns false.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            bool isValid = base.CheckCanBeFinished();
            if (IsChecked)
            {
                if (!this.OptionalNoCheckBox.IsChecked
                    && !this.OptionalDetailCheckBox.IsChecked)
                {
                    this.SignatureControl.AddOpenTask(Res.ErrorNotSelected);
                }
            }
            return !SignatureControl.HasOpenTasks;
        }

        #endregion

        #region Save/Sign

        public override void SavePage()
        {
            // The directive data is written before base.SavePage runs.
            SaveConsolidationDirective();

            base.SavePage();
        }

        private void SaveConsolidationDirective()
        {
            using (WpSoftDatabase trans = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
                // Issues one bulk UPDATE without loading rows. It affects every formal field whose
                // document belongs to the current Jahresabschluss and comes from the
                // Konzernrichtlinie default document. For example, ticking the workflow "no" box
                // stores IsFinished = false on all of them.
                trans.WpFormalfelders.Where(f => trans.WpDocuments.Any(d => d.Id == f.WpDocumentId
                        && d.JahresabschlussId == jahresabschlussId
                        && d.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.Konzernrichtlinie))
                    .Set(f => f.IsFinished, !this.WorkflowNoCheckBox.IsChecked)
                    .Update();
            }

            WpSettingsManager wpSettings = WpSettingsManager.Instance;
            if (this.WorkflowNoCheckBox.IsChecked)
            {
                WpSetting setting = wpSettings.GetJapSetting(ReportingKonzernleitung);
                // true.ToString() stores the text "True".
                setting.Value = true.ToString();
            }
            else
            {
                wpSettings.GetGlobalSetting(ReportingKonzernleitung, null);
            }

            // Persists the setting changes made above in one call.
            wpSettings.SaveAll();
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// This only reacts to the box becoming checked. Unchecking it leaves the reporting "no"
        /// box disabled and the details group box hidden.
        /// </summary>
        private void cbArbeitsablaeufeNein_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (this.WorkflowNoCheckBox.IsChecked)
            {
                this.ReportingNoCheckBox.IsEnabled = false;
                this.WorkflowDetailsGroupBox.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Repeats the disable-and-hide step of the value-change handler and shows an information
        /// message, but only while the workflow "no" box is checked.
        /// </summary>
        private void cbReportingKonzernleitungJa_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.WorkflowNoCheckBox.IsChecked)
            {
                this.ReportingNoCheckBox.IsEnabled = false;
                this.WorkflowDetailsGroupBox.Visibility = Visibility.Hidden;

                SynMessageBoxResult res = SynMessageBox.Show("Sie haben sich für eine Gestaltung der Konzernberichterstattung entschieden. Die Erzeugung der Konzernreportingpakete erfordert eine entsprechende Auswahl in KanzleiDokumente beim Mandanten.", "Hinweis", Application.Current.MainWindow, SynMessageBoxIcons.Info);
                // Marks the mouse-up as handled so it does not travel further up the element tree.
                e.Handled = true;
            }
        }

        #endregion
    }
}
