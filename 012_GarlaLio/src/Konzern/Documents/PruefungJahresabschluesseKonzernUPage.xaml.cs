/*
 * Builds a consolidated-audit page whose check boxes drive what is shown and whose selections are
 * checked before the document can be finished. InitPage connects every SynRadioCheckBox to
 * Cb_ValueChanged and then calls UpdateVisibility once. When IsKonzernModusActive is set, LoadPage
 * refreshes the three subsidiary selectors. CheckCanBeFinished adds open tasks to
 * DocumentSignature for missing or disallowed selections, and its result comes from that shared
 * task list.
 */
namespace GarlaLio.Konzern.Documents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using LinqToDB;
    using log4net;
    using MinoTia;
    using GarlaLio.Documents;
    using GarlaLio.Helpers;
    using GarlaLio.Interface.Constants;
    using GarlaLio.Konzern.Models;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;

    /// <summary>
    /// Interaction logic for PruefungJahresabschluesseKonzernUPage.xaml
    /// </summary>
    public partial class PruefungJahresabschluesseKonzernUPage : KonzernBasicPage
    {
        private List<string> skipDelete;
        private readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public PruefungJahresabschluesseKonzernUPage()
        {
            this.InitializeComponent();
        }

        private List<string> SkipDelete
        {
            get { return this.skipDelete; }
            set { this.skipDelete = value; }
        }

        public override void InitPage()
        {
            base.InitPage();
            // Every SynRadioCheckBox in the page's logical tree reports changes to
            // Cb_ValueChanged, and UpdateVisibility runs after the wiring, before any change has
            // fired.
            foreach (var rb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                rb.ValueChanged += this.Cb_ValueChanged;
            }

            this.UpdateVisibility();
        }

        public override void LoadPage()
        {
            base.LoadPage();
            // Outside Konzern mode the three selectors are left as they are.
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                this.FirstSubsidiarySelector.UpdateSelectedValuesOnOpen();
                this.SecondSubsidiarySelector.UpdateSelectedValuesOnOpen();
                this.ThirdSubsidiarySelector.UpdateSelectedValuesOnOpen();
            }
        }

        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from going further, and the user gets an OK-only
            // exclamation box instead.
            e.Handled = true;
            var dialogResult = SynMessageBox.Show(
                StringsKo.ErrorCaption_MUST_CONTAIN_OPINION,
                StringsKo.ErrorContent_MUST_CONTAIN_OPINION,
                MessageBoxButton.OK,
                SynMessageBoxIcons.Exclamation);
        }

        public override bool CheckCanBeFinished()
        {
            var valid = base.CheckCanBeFinished();
            // The selection checks run only while the page is enabled, so a disabled page is
            // judged only by tasks already on the signature.
            if (this.IsEnabled)
            {
                // One of the two NinthGroup options must be chosen, and choosing neither adds an
                // open task.
                if (!this.NinthGroupFirstOption.IsSelected && !this.NinthGroupSecondOption.IsSelected)
                {
                    this.DocumentSignature.AddOpenTask(KonzernErrorResources.StatusSelectionMustNotBeNull);
                }

                // For example, FirstGroupSecondOption together with both ThirdGroupSecondOption
                // and ThirdGroupThirdOption adds the task.
                if (this.FirstGroupSecondOption.IsSelected)
                {
                    if (this.ThirdGroupSecondOption.IsSelected)
                    {
                        if (this.ThirdGroupThirdOption.IsSelected)
                        {
                            this.DocumentSignature.AddOpenTask(KonzernErrorResources.ConsolidatedFinacialStatementAudited);
                        }
                    }
                }

                // Either of two combinations adds this task: FirstGroupSecond with ThirdGroupFirst
                // and both FourthGroupSecond and FourthGroupThird, or FirstGroupSecond with
                // ThirdGroupSecond and FourthGroupFourth.
                if ((this.FirstGroupSecondOption.IsSelected && this.ThirdGroupFirstOption.IsSelected && this.FourthGroupSecondOption.IsSelected && this.FourthGroupThirdOption.IsSelected)
                    || (this.FirstGroupSecondOption.IsSelected && this.ThirdGroupSecondOption.IsSelected && this.FourthGroupFourthOption.IsSelected))
                {
                    this.DocumentSignature.AddOpenTask(KonzernErrorResources.NotAuditedByUsedConsolidatedFinacialStatementAudited);
                }
            }

            // Any open task, whether added here or earlier, makes this false, and with no open
            // tasks it returns true.
            return !this.DocumentSignature.HasOpenTasks;
        }
    }
}
