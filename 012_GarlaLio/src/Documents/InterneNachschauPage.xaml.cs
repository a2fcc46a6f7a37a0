using log4net;
using MinoTia;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Konzern.Models;
using GarlaLio.Documents.Helpers;


namespace GarlaLio.Documents
{
    /// <summary>
    /// internal inspection
    /// </summary>
    public partial class InterneNachschauPage : WpBasicPage
    {
        /// <summary>
        /// These flags drive the audit-company groups in RefreshVisibilityOfAuditCompanyGroups.
        /// While a flag is false, its groups are collapsed.
        /// </summary>
        private bool HasChanged01;
        private bool HasChanged02;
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
        /// Rebuilds the list of missing answers from scratch on each call. The message list is
        /// reset, one message is added per gap, and the result tells whether sign-off is allowed.
        /// Each yes/no pair needs one choice. Only the first choice also needs a non-empty reason;
        /// the second needs none. For example, picking the first answer with an empty reason adds
        /// one message, and leaving both unpicked adds one different message.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // Better initial the error message
            DocumentValueCheckHelper.InitErrMessageOnWpDocCtrl(SignatureControl);

            // Check values on Report sheet: Starting date and Ending date
            if (!DataService.IsPruefungskonzernebene())
            {
                // The reporting period is only required below group level. When
                // IsPruefungskonzernebene is true, no period message is added.
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl, 
                    DocCheckCatHelper.Zeitraum());
            }


            // Group : Gesetzlicher Abschluss (Statutory accounts)
            if (!BoolHelper.IsTrue(Section01FirstRadio) &&
                 !BoolHelper.IsTrue(Section01SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl, 
                    DocDataHelper.GetStringFromListItem(267727));
            }
            if (BoolHelper.IsTrue(Section01FirstRadio) &&
                Section01Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(267973));
            }


            // Group : Section108 : internal audit sheet
            if (!BoolHelper.IsTrue(Section05FirstRadio) &&
                 !BoolHelper.IsTrue(Section05SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(268321));
            }
            if (BoolHelper.IsTrue(Section05FirstRadio) &&
                 Section05Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(268519));
            }


            // Group : Reliance on a central QC review (ISQM1)
            if (!BoolHelper.IsTrue(Section17FirstRadio) &&
                 !BoolHelper.IsTrue(Section17SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(268815));
            }
            if (BoolHelper.IsTrue(Section17FirstRadio) &&
                 Section17Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(269015));
            }


            // Group : Annual internal inspection of audit company based on risk assessment (ISQM2)
            if (!BoolHelper.IsTrue(Section19FirstRadio) &&
                 !BoolHelper.IsTrue(Section19SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(269313));
            }
            if (BoolHelper.IsTrue(Section19FirstRadio) &&
                 Section19Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(269549));
            }


            // Group : Criteria for partner rotation (ISQM3)
            if (!BoolHelper.IsTrue(Section20FirstRadio) &&
                 !BoolHelper.IsTrue(Section20SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(269883));
            }
            if (BoolHelper.IsTrue(Section20FirstRadio) &&
                 Section20Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(270129));
            }


            // Group : Reliance on on a QCR of an audit subsidiary / affiliate (if applicable):
            if (!BoolHelper.IsTrue(Section24FirstRadio) &&
                !BoolHelper.IsTrue(Section24SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(270413));
            }
            if (BoolHelper.IsTrue(Section24FirstRadio) &&
                Section24Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(270671));
            }


            // Check each group is filled or not
            if (DataService.IsAuditCompany())
            {
                // Audit companies answer Section12, Section13, Section16 and Section18. All other
                // firms answer Section07 and Section08 instead. The two sets are never both
                // required.
                if (!BoolHelper.IsTrue(Section12FirstRadio) &&
                    !BoolHelper.IsTrue(Section12SecondRadio))
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(270995));
                }
                if (BoolHelper.IsTrue(Section12FirstRadio) &&
                    Section12Reason.PlainText.IsNullOrEmpty())
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(271227));
                }
                if (!BoolHelper.IsTrue(Section13FirstRadio) &&
                    !BoolHelper.IsTrue(Section13SecondRadio))
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(271557));
                }
                if (BoolHelper.IsTrue(Section13FirstRadio) &&
                    Section13Reason.PlainText.IsNullOrEmpty())
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(271793));
                }
                if (!BoolHelper.IsTrue(Section16FirstRadio) &&
                    !BoolHelper.IsTrue(Section16SecondRadio))
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(272127));
                }
                if (BoolHelper.IsTrue(Section16FirstRadio) &&
                    Section16Reason.PlainText.IsNullOrEmpty())
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(272323));
                }
                if (!BoolHelper.IsTrue(Section18FirstRadio) &&
                    !BoolHelper.IsTrue(Section18SecondRadio))
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(272617));
                }
                if (BoolHelper.IsTrue(Section18FirstRadio) &&
                    Section18Reason.PlainText.IsNullOrEmpty())
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(272891));
                }
            }
            else
            {
                if (!BoolHelper.IsTrue(Section07FirstRadio) &&
                    !BoolHelper.IsTrue(Section07SecondRadio))
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(273263));
                }
                if (BoolHelper.IsTrue(Section07FirstRadio) &&
                    Section07Reason.PlainText.IsNullOrEmpty())
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(273481));
                }


                if (!BoolHelper.IsTrue(Section08FirstRadio) &&
                    !BoolHelper.IsTrue(Section08SecondRadio))
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(273797));
                }
                if (BoolHelper.IsTrue(Section08FirstRadio) &&
                    Section08Reason.PlainText.IsNullOrEmpty())
                {
                    DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(274015));
                }                
            }


            // Group : Review der Tochterprüfungsgesellschaft(en) (sofern anwendbar)
            if (!BoolHelper.IsTrue(Section25FirstRadio) &&
                 !BoolHelper.IsTrue(Section25SecondRadio))
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(274331));
            }
            // The reason for Section25 is taken from Section26Reason, which sits in
            // Section26Group. That group is only shown once the first answer is picked.
            if (BoolHelper.IsTrue(Section25FirstRadio) &&
                 Section26Reason.PlainText.IsNullOrEmpty())
            {
                DocumentValueCheckHelper.AddErrMessageOnWpDocCtrl(SignatureControl,
                    DocDataHelper.GetStringFromListItem(274477));
            }            

            return DocumentValueCheckHelper.CheckErrMessageOnWpDocCtrl(this, SignatureControl, true);
        }

        /// <summary>
        /// if any assoziierte Unternehmen found.
        /// </summary>
        private bool HasAssoziierteU => assoziierteUnternehmen.Any(item => item.IsAssoziiert == 1);

        /// <summary>
        /// Starts as an empty list, so HasAssoziierteU yields false before any subsidiaries are in
        /// it instead of failing.
        /// </summary>
        List<Subsidiary> assoziierteUnternehmen = new List<Subsidiary>();

        public override void InitPage()
        {
            // The page is set up before the radio handlers are attached, so that setup does not
            // trigger a refresh through ValueChanged.
            UIControlHelper.InitUIControlOnlyDoHour(this);

            LoadSubsidiaries();

            // refresh all groups whenever a radio check box changes
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(rcb => rcb.ValueChanged += InterneNachschauRcbValueChanged);

            WpPageHelper.InitWpPageWarning(this);
        }

        public override void RefreshResult()
        {
            ReFreshAllGroup();            

            WpPageHelper.RefreshWpPageWarning(this);
        }

        /// <summary>
        /// Refreshes all groups when a radio check box value changes.
        /// </summary>
        private void InterneNachschauRcbValueChanged(object sender, RoutedEventArgs e)
        {
            // Any radio answer can change which groups are shown and which messages apply, so the
            // whole page is refreshed, not just the changed group.
            ReFreshAllGroup();
        }

        /// <summary>
        /// to hide the groups that depend on the answers
        /// </summary>
        private void RefreshVisibilityOfWpGrid()
        {
            // Section25Group and DummyResultPanel are reopened below only at group level.
            // Section26Group and Section27Group are reopened only for the matching answer.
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
            // Outside an audit company these groups are not touched here, so they keep whatever
            // visibility they already had.
            if(DataService.IsAuditCompany())
            {
                Section02Group.Visibility = HasChanged01 ? Visibility.Visible : Visibility.Collapsed;
                Section03Group.Visibility = HasChanged02 ? Visibility.Visible : Visibility.Collapsed;
                Section10Group.Visibility = HasChanged03 ? Visibility.Visible : Visibility.Collapsed;
                // Section09Group and Section10Group follow the same flag and always show or hide
                // together. Likewise Section02Group, Section21Group and Section22Group all follow
                // HasChanged01.
                Section09Group.Visibility = HasChanged03 ? Visibility.Visible : Visibility.Collapsed;
                // Shown only if at least one subsidiary has IsAssoziiert exactly 1. Any other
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
            // Everything that depends on the answers is collapsed first and reopened below. This
            // order lets a group disappear again once its answer is cleared or switched, so the
            // collapse must stay ahead of the steps that set Visible.
            RefreshVisibilityOfWpGrid();

            RefreshVisibilityOfAuditCompanyGroups();

            if (DataService.IsPruefungskonzernebene())
            {
                Section25Group.Visibility      = Visibility.Visible;
                DummyResultPanel.Visibility    = Visibility.Visible;

                // At most one follow-up shows. Section26Group (the reason box) appears for the
                // first answer and Section27Group for the second. With no answer, both stay
                // collapsed.
                if (BoolHelper.IsTrue(Section25FirstRadio))
                {
                    Section26Group.Visibility  = Visibility.Visible;
                }
                else if (BoolHelper.IsTrue(Section25SecondRadio))
                {
                    Section27Group.Visibility  = Visibility.Visible;
                }
            }

            // Radio changes and RefreshResult both end here, recomputing whether sign-off is
            // allowed from the current answers and visibility.
            SignatureControl.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// KeyUp of the reason boxes
        /// </summary>
        private void ResultReason01_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the messages are rebuilt while a reason is typed.
            // SignatureControl.CanBeFinished changes only in ReFreshAllGroup.
            CheckCanBeFinished();
        }

        /// <summary>
        /// KeyUp of the reason box
        /// </summary>
        private void ResultReasonFrageBoxPruefungKonzernebene_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Same as the shared reason handler: the messages follow the typed text, and
            // CanBeFinished is not set here.
            CheckCanBeFinished();
        }
        #endregion
    }
}
