/*
 * Runs a WPF page of yes/no question groups on internal inspection. Each group has two radio boxes
 * (SynRadioCheckBox), and some first radios also need a typed reason. InitPage loads the
 * associated subsidiaries and hooks every radio box to ReFreshAllGroup. That method resets and
 * then re-derives which groups are shown, and then sets SignatureControl.CanBeFinished from
 * CheckCanBeFinished. CheckCanBeFinished rebuilds the signature's open-task list from scratch on
 * each call. The key-up handlers of the reason boxes also call it.
 */
using log4net;
using MinoTia;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Konzern.Models;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface.Constants;


namespace GarlaLio.Documents
{
    /// <summary>
    /// internal inspection
    /// </summary>
    public partial class InterneNachschauPage : WpBasicPage
    {
        /// <summary>
        /// Read only by RefreshVisibilityOfAuditCompanyGroups, and only when IsAuditCompany is
        /// true. While a flag is false, the groups it governs are collapsed. HasChanged01 drives
        /// Section02, Section21 and Section22.
        /// </summary>
        private bool HasChanged01;
        private bool HasChanged02;
        /// <summary>
        /// HasChanged03 governs two groups at once: Section10 and Section09 always share its
        /// visibility.
        /// </summary>
        private bool HasChanged03;

        public InterneNachschauPage()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// To control whether the attachment box should be displayed.
        /// </summary>
        protected override bool HasAttachmentBox => true;

        /// <summary>
        /// Clears the open tasks first, so repeated calls rebuild the list instead of piling up
        /// duplicate entries. The method then adds at most two tasks per group, one for no answer
        /// and one for a missing reason. It returns true only if none were added.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // Better initial the error message
            SignatureControl.ClearOpenTasks();

            // Check values on Report sheet: Starting date and Ending date
            if (!WpSingleton.Instance.IsKonzernModusActive && WpSingleton.Instance.CurrentJahresabschluss.Stichtag == null)
            {
                // Below group level (IsKonzernModusActive false) a year-end without a closing date gets the period message.
                SignatureControl.AddOpenTask(
                    Res.ReportingPeriodMissing);
            }


            // Group : Gesetzlicher Abschluss (Statutory accounts)
            if (!Section01FirstRadio.IsOn() &&
                 !Section01SecondRadio.IsOn())
            {
                // Neither radio is on, so the group is unanswered and gets its own open task.
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(267727));
            }
            // The first radio needs a reason. The text is tested only for null or empty, so a
            // reason of blanks counts as given. Only one of the two tasks per group can fire,
            // because the first test needs the first radio off and this one needs it on.
            if (Section01FirstRadio.IsOn() &&
                string.IsNullOrEmpty(Section01Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(267973));
            }


            // Group : Section108 : internal audit sheet
            if (!Section05FirstRadio.IsOn() &&
                 !Section05SecondRadio.IsOn())
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(268321));
            }
            if (Section05FirstRadio.IsOn() &&
                 string.IsNullOrEmpty(Section05Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(268519));
            }


            // Group : Reliance on a central QC review (ISQM1)
            if (!Section17FirstRadio.IsOn() &&
                 !Section17SecondRadio.IsOn())
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(268815));
            }
            if (Section17FirstRadio.IsOn() &&
                 string.IsNullOrEmpty(Section17Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(269015));
            }


            // Group : Annual internal inspection of audit company based on risk assessment (ISQM2)
            if (!Section19FirstRadio.IsOn() &&
                 !Section19SecondRadio.IsOn())
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(269313));
            }
            if (Section19FirstRadio.IsOn() &&
                 string.IsNullOrEmpty(Section19Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(269549));
            }


            // Group : Criteria for partner rotation (ISQM3)
            if (!Section20FirstRadio.IsOn() &&
                 !Section20SecondRadio.IsOn())
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(269883));
            }
            if (Section20FirstRadio.IsOn() &&
                 string.IsNullOrEmpty(Section20Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(270129));
            }


            // Group : Reliance on on a QCR of an audit subsidiary / affiliate (if applicable):
            if (!Section24FirstRadio.IsOn() &&
                !Section24SecondRadio.IsOn())
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(270413));
            }
            if (Section24FirstRadio.IsOn() &&
                string.IsNullOrEmpty(Section24Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(270671));
            }


            // Check each group is filled or not
            if (IsAuditCompany)
            {
                // IsAuditCompany chooses which set of groups is checked. When it is true,
                // Section12, 13, 16 and 18 are checked. Otherwise Section07 and 08 are checked.
                // The two sets never run together.
                if (!Section12FirstRadio.IsOn() &&
                    !Section12SecondRadio.IsOn())
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(270995));
                }
                if (Section12FirstRadio.IsOn() &&
                    string.IsNullOrEmpty(Section12Reason.PlainText))
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(271227));
                }
                if (!Section13FirstRadio.IsOn() &&
                    !Section13SecondRadio.IsOn())
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(271557));
                }
                if (Section13FirstRadio.IsOn() &&
                    string.IsNullOrEmpty(Section13Reason.PlainText))
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(271793));
                }
                if (!Section16FirstRadio.IsOn() &&
                    !Section16SecondRadio.IsOn())
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(272127));
                }
                if (Section16FirstRadio.IsOn() &&
                    string.IsNullOrEmpty(Section16Reason.PlainText))
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(272323));
                }
                if (!Section18FirstRadio.IsOn() &&
                    !Section18SecondRadio.IsOn())
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(272617));
                }
                if (Section18FirstRadio.IsOn() &&
                    string.IsNullOrEmpty(Section18Reason.PlainText))
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(272891));
                }
            }
            else
            {
                // When IsAuditCompany is false, only Section07 and Section08 add tasks here,
                // whatever their visibility.
                if (!Section07FirstRadio.IsOn() &&
                    !Section07SecondRadio.IsOn())
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(273263));
                }
                if (Section07FirstRadio.IsOn() &&
                    string.IsNullOrEmpty(Section07Reason.PlainText))
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(273481));
                }


                if (!Section08FirstRadio.IsOn() &&
                    !Section08SecondRadio.IsOn())
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(273797));
                }
                if (Section08FirstRadio.IsOn() &&
                    string.IsNullOrEmpty(Section08Reason.PlainText))
                {
                    SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(274015));
                }                
            }


            // Group : Review der Tochterprüfungsgesellschaft(en) (sofern anwendbar)
            if (!Section25FirstRadio.IsOn() &&
                 !Section25SecondRadio.IsOn())
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(274331));
            }
            // The reason for Section25FirstRadio is read from Section26Reason, not from a
            // Section25 box. A Section25 answer with empty Section26Reason text therefore adds
            // this task.
            if (Section25FirstRadio.IsOn() &&
                 string.IsNullOrEmpty(Section26Reason.PlainText))
            {
                SignatureControl.AddOpenTask(
                    Holders.StringPool.ReadPackedString(274477));
            }            

            // For example, if every checked group has its second radio on, no task is added and
            // this returns true. A single unanswered group makes it return false.
            return !SignatureControl.HasOpenTasks;
        }

        // A flag nothing in the program sets: it keeps its default.
        private static bool IsAuditCompany { get; set; }

        // The program has no page warning and no hour-only control setup; these steps do nothing.
        private void InitUIControlOnlyDoHour()
        {
        }

        private void InitWpPageWarning()
        {
        }

        private void RefreshWpPageWarning()
        {
        }

        /// <summary>
        /// if any assoziierte Unternehmen found.
        /// </summary>
        private bool HasAssoziierteU => assoziierteUnternehmen.Any(item => item.Category == Category.Assoziiertes_Unternehmen);

        /// <summary>
        /// Starts empty, so HasAssoziierteU is false until InitPage replaces the list.
        /// </summary>
        List<Subsidiary> assoziierteUnternehmen = new List<Subsidiary>();

        /// <summary>
        /// Loads the subsidiaries before hooking the handlers, so that any refresh triggered by a
        /// radio change already sees the loaded list.
        /// </summary>
        public override void InitPage()
        {
            InitUIControlOnlyDoHour();

            // ToList takes a snapshot, so HasAssoziierteU scans this fixed list on each refresh
            // instead of running the query again.
            assoziierteUnternehmen = Result.GetAvailableSubsidiariesOnWpBasicPage("KonsolidierungskreisPage", this, WpPersistenceId.Associations).ToList();

            // refresh all groups whenever a radio check box changes
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(rcb => rcb.ValueChanged += InterneNachschauRcbValueChanged);

            // Each call to InitPage subscribes the handler again. A second call would run
            // ReFreshAllGroup twice for every radio change.
            InitWpPageWarning();
        }

        /// <summary>
        /// Recomputes group visibility and the signature's finish state, then the page warning.
        /// </summary>
        public override void RefreshResult()
        {
            ReFreshAllGroup();            

            RefreshWpPageWarning();
        }

        /// <summary>
        /// Refreshes all groups when a radio check box value changes.
        /// </summary>
        private void InterneNachschauRcbValueChanged(object sender, RoutedEventArgs e)
        {
            // Any radio change on the page re-runs the full visibility and validation pass. Each
            // box needs no handling of its own.
            ReFreshAllGroup();
        }

        /// <summary>
        /// to hide the groups that depend on the answers
        /// </summary>
        private void RefreshVisibilityOfWpGrid()
        {
            // Section25, 26 and 27 and DummyResultPanel start from collapsed on every refresh.
            // ReFreshAllGroup then turns back on only what the current answers call for, so no
            // group stays visible from an earlier answer.
            Section25Group.Visibility = Visibility.Collapsed;
            Section26Group.Visibility = Visibility.Collapsed;
            Section27Group.Visibility = Visibility.Collapsed;
            DummyResultPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// to show the groups that belong to an audit company
        /// </summary>
        private void RefreshVisibilityOfAuditCompanyGroups()
        {
            // When IsAuditCompany is false, this method changes nothing. These groups keep
            // whatever visibility they already have.
            if(IsAuditCompany)
            {
                Section02Group.Visibility = HasChanged01 ? Visibility.Visible : Visibility.Collapsed;
                Section03Group.Visibility = HasChanged02 ? Visibility.Visible : Visibility.Collapsed;
                Section10Group.Visibility = HasChanged03 ? Visibility.Visible : Visibility.Collapsed;
                Section09Group.Visibility = HasChanged03 ? Visibility.Visible : Visibility.Collapsed;
                // Shown only if at least one subsidiary is an associated company. Any other
                // value, or an empty list, hides the group.
                Section14Group.Visibility = HasAssoziierteU ? Visibility.Visible : Visibility.Collapsed;
                Section21Group.Visibility = HasChanged01 ? Visibility.Visible : Visibility.Collapsed;
                Section22Group.Visibility = HasChanged01 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// to refresh the visibility of all groups and the state of the signature
        /// </summary>
        private void ReFreshAllGroup()
        {
            // The collapse must come before the group-mode block below. In the reverse order, it
            // would hide the groups that block has just shown.
            RefreshVisibilityOfWpGrid();

            RefreshVisibilityOfAuditCompanyGroups();

            // Section25 and the result panel are shown only in group mode (IsKonzernModusActive).
            // At most one follow-up group is then shown: Section26 when the first radio is on,
            // otherwise Section27 when the second is on. For example, with the second radio on,
            // 25, 27 and the panel are visible and 26 stays collapsed. With neither radio on, both
            // follow-up groups stay collapsed.
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                Section25Group.Visibility      = Visibility.Visible;
                DummyResultPanel.Visibility    = Visibility.Visible;

                if (Section25FirstRadio.IsOn())
                {
                    Section26Group.Visibility  = Visibility.Visible;
                }
                else if (Section25SecondRadio.IsOn())
                {
                    Section27Group.Visibility  = Visibility.Visible;
                }
            }

            // This is the only place that passes the validation result to
            // SignatureControl.CanBeFinished.
            SignatureControl.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// KeyUp of the reason boxes
        /// </summary>
        private void ResultReason01_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Rebuilds the open-task list on each key release, so the listed missing reasons
            // follow the typing. The return value is not used here, so CanBeFinished keeps its
            // last value until ReFreshAllGroup runs.
            CheckCanBeFinished();
        }

        /// <summary>
        /// KeyUp of the reason box
        /// </summary>
        private void ResultReasonFrageBoxPruefungKonzernebene_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Does the same as ResultReason01_KeyUp for this reason box. It refreshes the open
            // tasks but not CanBeFinished.
            CheckCanBeFinished();
        }
        #endregion
    }
}
