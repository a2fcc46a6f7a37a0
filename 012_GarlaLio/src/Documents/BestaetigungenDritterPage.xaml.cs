/*
 * Drives a WPF document page on which the user answers radio-button questions in four blocks
 * (Debitoren, Kreditoren, Banken, Sachverstaendige) and gives reasons in rich text boxes. Two
 * relevance flags are read once from the database on first use and cached; they decide whether the
 * Debitoren and Kreditoren blocks take part in visibility and validation. Each Update*Visibility
 * method first resets its groups to stored baseline values and then derives the groups to show
 * from the current choices. CheckCanBeFinished rebuilds the open-task list on DocumentSignature
 * from the choices and the visibilities those methods set, and the change handlers rerun one or
 * all visibility methods before re-evaluating whether the page can be finished. InitPage and
 * RefreshResult end by raising the result-changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Documents
{
    public partial class BestaetigungenDritterPage : WpBasicPage
    {
        /// <summary>
        /// Cached relevance flag: null means not yet read; IsForderungenLulRelevant fills it on its
        /// first get and it is not reset for the life of this page instance.
        /// </summary>
        private bool? forderungenLulRelevant;

        /// <summary>
        /// Same caching scheme as forderungenLulRelevant, filled by IsVerbindlichkeitenLulRelevant.
        /// </summary>
        private bool? verbindlichkeitenLulRelevant;

        // A list nothing in the program fills: it keeps its default, and the checks that read
        // it take their "no list" branch.
        private List<object> jsonObjectList;

        /// <summary>
        /// Returns the field itself, so each of the repeated calls in RefreshResult sees the same
        /// list.
        /// </summary>
        private List<object> GetJsonObjectList()
        {
            return this.jsonObjectList;
        }

        // The program holds no object behind this list: the step has nothing to check.
        private void CheckJsonObject()
        {
        }

        // A default document counts as active when the current statement's document made from
        // it is job-relevant (the flag the job planning sets).
        private bool IsDefaultDocumentActive(Guid defaultDocumentGuid)
        {
            // A new database context is opened per call and disposed by the using block, so the
            // query runs on every uncached call.
            using (var db = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Any needs at least one matching row, so several matching documents give the same
                // true result as one.
                return db.WpDocuments.Any(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                    && d.WpDefaultDocumentId == defaultDocumentGuid && d.IsJobRelevant);
            }
        }

        public BestaetigungenDritterPage()
        {
            // InitializeComponent must run first so the named elements used below and in the
            // update methods exist.
            InitializeComponent();
            // The page is given itself as the data context value, so XAML bindings can read
            // properties such as IsForderungenLulRelevant.
            Holders.ElementDataContext.Set(this, this);
            // The attachments flag is true exactly when the stored integer is non-zero.
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this),
                Holders.EmbeddedData.ReadInt32(55632) != 0);
        }

        /// <summary>
        /// The database is queried only on the first read; later reads return the cached answer
        /// even if the statement's documents change.
        /// </summary>
        public bool IsForderungenLulRelevant
        {
            get
            {
                if (!this.forderungenLulRelevant.HasValue)
                {
                    this.forderungenLulRelevant =
                        this.IsDefaultDocumentActive(WpDefaultDocumentGuid.ForderungenLieferungenLeistungen);
                }

                // Value cannot throw here: the branch above has just assigned a non-null bool when
                // the field was null.
                return this.forderungenLulRelevant.Value;
            }
        }

        /// <summary>
        /// Same caching as IsForderungenLulRelevant, for the other default document.
        /// </summary>
        public bool IsVerbindlichkeitenLulRelevant
        {
            get
            {
                if (!this.verbindlichkeitenLulRelevant.HasValue)
                {
                    this.verbindlichkeitenLulRelevant =
                        this.IsDefaultDocumentActive(WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen);
                }

                // Safe read of Value for the same reason as in IsForderungenLulRelevant.
                return this.verbindlichkeitenLulRelevant.Value;
            }
        }

        public override void InitPage()
        {
            // Radio groups are set up before ResultChangedRaiser.RaiseResultChangedEvent, so any state they apply is in
            // place before the token goes active.
            base.InitPage();
            this.InitRadioGroupsSelection();
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        public override void RefreshResult()
        {
            // The && chain short-circuits left to right, so Count and ElementAt run only on a
            // non-null list and the emptiness test only after both list checks pass.
            if (this.GetJsonObjectList() != null &&
                this.GetJsonObjectList().Count() > Holders.EmbeddedData.ReadInt32(55284) &&
                this.GetJsonObjectList().ElementAt(Holders.EmbeddedData.ReadInt32(55288)) != null &&
                !Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput12))
            {
                // The stored integer is cast straight to the Visibility enum.
                this.RichTextInput12.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55292);
            }
            else
                this.RichTextInput11.Visibility = Holders.VisibleOrCollapsed.ToVisibility(
                    (Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput11) ? 1 : 0) ==
                    Holders.EmbeddedData.ReadInt32(55296));

            // Same pattern as the first block, for the pair RichTextInput68 and RichTextInput67
            // with their own stored values.
            if (this.GetJsonObjectList() != null &&
                this.GetJsonObjectList().Count() > Holders.EmbeddedData.ReadInt32(55300) &&
                this.GetJsonObjectList().ElementAt(Holders.EmbeddedData.ReadInt32(55304)) != null &&
                !Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput68))
            {
                this.RichTextInput68.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55308);
            }
            else
                this.RichTextInput67.Visibility = Holders.VisibleOrCollapsed.ToVisibility(
                    (Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput67) ? 1 : 0) ==
                    Holders.EmbeddedData.ReadInt32(55312));

            // Visibility is recomputed after the text boxes are settled, so section rules see the
            // final state. The result-changed event is raised last.
            this.UpdatePageTypeVisibility();
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        /// <summary>
        /// The four sections are recomputed before the finish check because CheckCanBeFinished
        /// reads the Visibility of groups these methods set; checking first would test stale
        /// visibilities.
        /// </summary>
        private void UpdatePageTypeVisibility()
        {
            this.UpdateDebitorenVisibility();
            this.UpdateKreditorenVisibility();
            this.UpdateBankenVisibility();
            this.UpdateSachverstaendigeVisibility();
            // The result of the page finish check is passed on to the signature, which decides
            // whether the document can be finished.
            Holders.SignatureFinishSetter.SetCanBeFinished(this.DocumentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// Open tasks are cleared first so each run starts from an empty list and a task disappears
        /// once its condition no longer holds.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            Holders.OpenTaskClearer.ClearOpenTasks(this.DocumentSignature);
            this.CheckJsonObject();

            // The whole Debitoren block is validated only when its relevance flag is true; the
            // first read of the flag queries the database.
            if (this.IsForderungenLulRelevant)
            {
                // A task is added when nothing inside DebitorenHeaderPanel is chosen.
                if (!Holders.RadioCheckBoxScan.AnyChecked(this.DebitorenHeaderPanel))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(233019));
                }

                // The follow-up answer matters only in the context where GroupModeInactiveCheck is true and
                // RadioOption10 is chosen.
                if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()))
                {
                    if (this.RadioOption10.IsChecked)
                    {
                        // Task when RadioOption40 is chosen, or when RadioOption39 is chosen but
                        // RichTextInput41 is empty.
                        if (this.RadioOption40.IsChecked ||
                            (this.RadioOption39.IsChecked &&
                             Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput41)))
                        {
                            Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                                Holders.StringPool.ReadPackedString(233169));
                        }
                    }
                }

                // && binds tighter than ||, so this reduces to: any of groups 46, 52 and 58 is
                // visible while neither of its two radio options is checked. One task covers all
                // three.
                if ((this.GroupSection46.Visibility == Visibility.Visible &&
                     (!this.RadioOption49.IsChecked && !this.RadioOption48.IsChecked)) ||
                    (this.GroupSection52.Visibility == Visibility.Visible &&
                     (!this.RadioOption55.IsChecked && !this.RadioOption54.IsChecked) ||
                     this.GroupSection58.Visibility == Visibility.Visible && !this.RadioOption61.IsChecked &&
                     !this.RadioOption60.IsChecked))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(233613));
                }

                // One task when any of RadioOption49, 55 or 61 is checked while its reason box
                // (51, 57 or 63) is empty.
                if ((this.RadioOption49.IsChecked &&
                     Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput51)) ||
                    (this.RadioOption55.IsChecked &&
                     Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput57) ||
                     this.RadioOption61.IsChecked && Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput63)))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(233817));
                }
            }

            // Kreditoren checks mirror the Debitoren block above and are skipped when this
            // relevance flag is false.
            if (this.IsVerbindlichkeitenLulRelevant)
            {
                if (!Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection64))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(233971));
                }

                // The two conditions are joined with && here instead of nesting; the effect
                // matches the nested form in the Debitoren block.
                if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()) &&
                    this.RadioOption66.IsChecked)
                {
                    // Task when RadioOption96 is chosen, or RadioOption95 with RichTextInput97
                    // empty.
                    if (this.RadioOption96.IsChecked ||
                        (this.RadioOption95.IsChecked &&
                         Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput97)))
                    {
                        Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                            Holders.StringPool.ReadPackedString(234123));
                    }
                }

                // As for the Debitoren groups: a task when any visible group among 102, 108 and
                // 114 has neither of its options checked.
                if ((this.GroupSection102.Visibility == Visibility.Visible &&
                     !this.RadioOption105.IsChecked && !this.RadioOption104.IsChecked) ||
                    (this.GroupSection108.Visibility == Visibility.Visible &&
                     !this.RadioOption111.IsChecked && !this.RadioOption110.IsChecked ||
                     this.GroupSection114.Visibility == Visibility.Visible &&
                     (!this.RadioOption117.IsChecked && !this.RadioOption116.IsChecked)))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(234569));
                }

                // A task when any of RadioOption105, 111 or 117 is checked while its reason box is
                // empty.
                if ((this.RadioOption105.IsChecked &&
                     Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput107)) ||
                    (this.RadioOption111.IsChecked &&
                     Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput113) ||
                     this.RadioOption117.IsChecked && Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput119)))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(234777));
                }
            }

            // The Banken checks from here on have no relevance flag and run on every call.
            if (!Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection120))
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Holders.StringPool.ReadPackedString(234933));
            }

            // The follow-up answer is checked only when GroupModeInactiveCheck is true and
            // RadioOption124 is chosen.
            if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()) &&
                this.RadioOption124.IsChecked)
            {
                if (this.RadioOption144.IsChecked ||
                    (this.RadioOption143.IsChecked && Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput145)))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(235099));
                }
            }

            // This uses the Visibility value set by UpdateBankenVisibility, so the order in
            // UpdatePageTypeVisibility matters.
            if (this.GroupSection150.Visibility == Visibility.Visible)
            {
                if (!this.RadioOption153.IsChecked && !this.RadioOption152.IsChecked)
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(235559));
                }
            }

            // IsVisible, unlike Visibility, is also false when an ancestor is hidden or the
            // element is not displayed, so a choice inside a hidden area adds no task.
            if (this.RadioOption153.IsVisible && this.RadioOption153.IsChecked &&
                Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput154))
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Holders.StringPool.ReadPackedString(235779));
            }

            // Same rule and same message as the check above, for RadioOption159 and
            // RichTextInput161.
            if (this.RadioOption159.IsVisible && this.RadioOption159.IsChecked)
            {
                if (Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput161))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(235779));
                }
            }

            // Sachverstaendige checks start here; a task is added when nothing in PanelSection162
            // is chosen.
            if (!Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection162))
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Holders.StringPool.ReadPackedString(235949));
            }

            // Both expert follow-ups are checked only in the context where GroupModeInactiveCheck is true.
            if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()))
            {
                if (this.RadioOption164.IsChecked)
                {
                    // Task when RadioOption182 is chosen, or RadioOption181 with RichTextInput183
                    // empty.
                    if (this.RadioOption182.IsChecked ||
                        (this.RadioOption181.IsChecked &&
                         Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput183)))
                    {
                        Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                            Holders.StringPool.ReadPackedString(236149));
                    }
                }

                // Second expert question, same shape: RadioOption203, or RadioOption202 with
                // RichTextInput204 empty.
                if (this.RadioOption185.IsChecked)
                {
                    if (this.RadioOption203.IsChecked ||
                        (this.RadioOption202.IsChecked &&
                         Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput204)))
                    {
                        Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                            Holders.StringPool.ReadPackedString(236627));
                    }
                }
            }

            // GroupSection209 is given its visibility in UpdateSachverstaendigeVisibility; a task
            // is added when it is visible and neither of its options is checked.
            if (this.GroupSection209.IsVisible && !this.RadioOption210.IsChecked && !this.RadioOption211.IsChecked)
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Holders.StringPool.ReadPackedString(237105));
            }

            if (this.GroupSection209.IsVisible)
            {
                // A chosen RadioOption211 needs text in RichTextInput213.
                if (this.RadioOption211.IsChecked && Holders.RichTextEmptyCheck.IsEmpty(this.RichTextInput213))
                {
                    Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature,
                        Holders.StringPool.ReadPackedString(237359));
                }
            }

            // The page counts as finishable when HasNoOpenTasks reports none left on the
            // signature; the last argument is a stored flag, true when non-zero.
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, this.DocumentSignature,
                Holders.EmbeddedData.ReadInt32(55380) != 0);
        }

        /// <summary>
        /// Runs the page finish check on each key release in the reason text box.
        /// </summary>
        private void ResultReson_KeyUp(object sender, KeyEventArgs e)
        {
            bool b = Holders.PageFinishCheck.CheckCanBeFinished(this);
        }

        /// <summary>
        /// Shared handler: recomputes all four sections and the finish state.
        /// </summary>
        private void CheckBoxValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdatePageTypeVisibility();
        }

        /// <summary>
        /// Only the Debitoren section is recomputed before the finish state is updated, since the
        /// change touches only that block.
        /// </summary>
        private void DebitorenCheckBoxValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateDebitorenVisibility();
            Holders.SignatureFinishSetter.SetCanBeFinished(this.DocumentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// Same pattern for the Kreditoren section.
        /// </summary>
        private void KreditorenCheckBoxValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateKreditorenVisibility();
            Holders.SignatureFinishSetter.SetCanBeFinished(this.DocumentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// Same pattern for the Banken section.
        /// </summary>
        private void BankenCheckBoxValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateBankenVisibility();
            Holders.SignatureFinishSetter.SetCanBeFinished(this.DocumentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// Same pattern for the Sachverstaendige section; this handler takes plain RoutedEventArgs,
        /// unlike the other three.
        /// </summary>
        private void SachverstaendigeCheckBoxValueChanged(object sender, RoutedEventArgs e)
        {
            this.UpdateSachverstaendigeVisibility();
            Holders.SignatureFinishSetter.SetCanBeFinished(this.DocumentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// Recomputes the Banken groups. The four groups are first reset to stored baselines; the
        /// steps below then overwrite only some of them.
        /// </summary>
        private void UpdateBankenVisibility()
        {
            this.CheckJsonObject();
            // Baseline reset so no value from an earlier call survives.
            this.GroupSection150.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55424);
            this.GroupSection155.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55428);
            this.GroupSection157.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55432);
            this.GroupSection148.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55436);

            // && binds tighter than ||: PanelSection128 uses the first value when
            // GroupModeActiveCheck is true on its own, or when GroupModeInactiveCheck is true and
            // RadioOption126 is checked.
            if (Holders.GroupModeActiveCheck.IsKonzernModusActive(Holders.ProgramContext.GetCurrentContext()) ||
                Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()) &&
                this.RadioOption126.IsChecked)
            {
                this.PanelSection128.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55440);
            }
            else
            {
                this.PanelSection128.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55444);
            }

            // Overrides the baseline of GroupSection157 when GroupModeInactiveCheck is true and
            // RadioOption124 is chosen; a later step may overwrite it again.
            if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()) &&
                this.RadioOption124.IsChecked)
            {
                this.GroupSection157.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55448);
            }

            // Start value from a stored flag, kept only when neither panel 125 nor panel 140 is
            // visible.
            bool anyChecked = Holders.EmbeddedData.ReadInt32(55452) != 0;
            // else-if: when both panels are visible, only PanelSection125 is scanned.
            if (this.PanelSection125.Visibility == Visibility.Visible)
            {
                anyChecked = Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection125);
            }
            else if (this.PanelSection140.Visibility == Visibility.Visible)
            {
                anyChecked = Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection140);
            }

            if (anyChecked)
            {
                // This reads PanelSection128.Visibility, so the step that sets it above must run
                // first.
                this.GroupSection150.Visibility = this.PanelSection125.Visibility == Visibility.Visible &&
                                                  this.PanelSection128.Visibility == Visibility.Visible
                    ? (Visibility)Holders.EmbeddedData.ReadInt32(55460)
                    : (Visibility)Holders.EmbeddedData.ReadInt32(55456);

                // The first stored value is used when either PanelSection125 or PanelSection133 is
                // not visible.
                this.GroupSection155.Visibility = this.PanelSection125.Visibility != Visibility.Visible ||
                                                  this.PanelSection133.Visibility != Visibility.Visible
                    ? (Visibility)Holders.EmbeddedData.ReadInt32(55464)
                    : (Visibility)Holders.EmbeddedData.ReadInt32(55468);

                // The first stored value is used when PanelSection140 is hidden,
                // GroupModeActiveCheck is true, or RadioOption143 is not checked.
                this.GroupSection157.Visibility = this.PanelSection140.Visibility != Visibility.Visible ||
                                                  (Holders.GroupModeActiveCheck.IsKonzernModusActive(
                                                       Holders.ProgramContext.GetCurrentContext()) ||
                                                   !this.RadioOption143.IsChecked)
                    ? (Visibility)Holders.EmbeddedData.ReadInt32(55472)
                    : (Visibility)Holders.EmbeddedData.ReadInt32(55476);

                // The label text depends only on whether anything is chosen in the scanned panel;
                // the two pooled strings are the same pair used for the other blocks' labels.
                this.LabelText149.Text = Holders.StringPool.ReadPackedString(237563);
            }
            else
            {
                this.LabelText149.Text = Holders.StringPool.ReadPackedString(237757);
            }

            // GroupSection148 takes the first value only when none of groups 150, 155 and 157 is
            // visible, judged after all the updates above.
            this.GroupSection148.Visibility = this.GroupSection150.Visibility != Visibility.Visible &&
                                              this.GroupSection155.Visibility != Visibility.Visible &&
                                              this.GroupSection157.Visibility != Visibility.Visible
                ? (Visibility)Holders.EmbeddedData.ReadInt32(55480)
                : (Visibility)Holders.EmbeddedData.ReadInt32(55484);
        }

        /// <summary>
        /// Runs only in the context where GroupModeInactiveCheck is true. The logical children are copied
        /// into a list before the loop, so the tree walk is finished before any box is modified.
        /// Only boxes whose value matches the pooled string are changed.
        /// </summary>
        private void InitRadioGroupsSelection()
        {
            // When GroupModeInactiveCheck is false, no check box is touched.
            if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()))
            {
                List<SynRadioCheckBox> allRadioChkBox =
                    UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.PageRoot).ToList();
                foreach (var currentRadioChkBox in allRadioChkBox)
                {
                    // The static object.Equals gives false rather than throwing when the element
                    // name is null.
                    if (object.Equals(Holders.FrameworkElementName.Get(currentRadioChkBox),
                            Holders.StringPool.ReadPackedString(237933)))
                    {
                        currentRadioChkBox.Text = Holders.StringPool.ReadPackedString(93881);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the Debitoren groups: baseline reset first, then derived values only when the
        /// block is relevant.
        /// </summary>
        private void UpdateDebitorenVisibility()
        {
            this.CheckJsonObject();
            this.GroupSection46.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55488);
            this.GroupSection52.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55492);
            this.GroupSection58.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55496);
            this.GroupSection44.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55500);
            // The three reason panels follow their radio options on every call, including when the
            // block is not relevant.
            this.PanelSection50.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption49.IsChecked);
            this.PanelSection56.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption55.IsChecked);
            this.PanelSection62.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption61.IsChecked);

            if (this.IsForderungenLulRelevant)
            {
                // Start value from a stored flag, kept only when neither PanelSection13 nor
                // PanelSection38 is visible.
                bool anyChecked = Holders.EmbeddedData.ReadInt32(55504) != 0;
                // else-if: PanelSection13 is scanned in preference to PanelSection38 when both are
                // visible.
                if (this.PanelSection13.Visibility == Visibility.Visible)
                {
                    anyChecked = Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection13);
                }
                else if (this.PanelSection38.Visibility == Visibility.Visible)
                {
                    anyChecked = Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection38);
                }

                // When nothing is chosen, groups 46, 52 and 58 keep their baselines and only the
                // label changes.
                if (anyChecked)
                {
                    this.GroupSection46.Visibility = this.PanelSection13.Visibility == Visibility.Visible &&
                                                     this.PanelSection16.Visibility == Visibility.Visible
                        ? (Visibility)Holders.EmbeddedData.ReadInt32(55512)
                        : (Visibility)Holders.EmbeddedData.ReadInt32(55508);

                    this.GroupSection52.Visibility = this.PanelSection13.Visibility == Visibility.Visible &&
                                                     this.PanelSection29.Visibility == Visibility.Visible
                        ? (Visibility)Holders.EmbeddedData.ReadInt32(55520)
                        : (Visibility)Holders.EmbeddedData.ReadInt32(55516);

                    // Group 58 also requires GroupModeActiveCheck to be false and RadioOption39 to
                    // be checked.
                    this.GroupSection58.Visibility = this.PanelSection38.Visibility == Visibility.Visible &&
                                                     !Holders.GroupModeActiveCheck.IsKonzernModusActive(
                                                         Holders.ProgramContext.GetCurrentContext()) &&
                                                     this.RadioOption39.IsChecked
                        ? (Visibility)Holders.EmbeddedData.ReadInt32(55528)
                        : (Visibility)Holders.EmbeddedData.ReadInt32(55524);

                    this.LabelText45.Text = Holders.StringPool.ReadPackedString(237563);
                }
                else
                {
                    this.LabelText45.Text = Holders.StringPool.ReadPackedString(237757);
                }

                // Judged after the three groups above have their final values.
                this.GroupSection44.Visibility = this.GroupSection46.Visibility != Visibility.Visible &&
                                                 this.GroupSection52.Visibility != Visibility.Visible &&
                                                 this.GroupSection58.Visibility != Visibility.Visible
                    ? (Visibility)Holders.EmbeddedData.ReadInt32(55532)
                    : (Visibility)Holders.EmbeddedData.ReadInt32(55536);
                // The early return keeps the non-relevant value below from overwriting the result
                // computed above.
                return;
            }

            // Reached only when the block is not relevant.
            this.GroupSection44.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55540);
        }

        /// <summary>
        /// Same steps as UpdateDebitorenVisibility, for the Kreditoren block and its own stored
        /// values.
        /// </summary>
        private void UpdateKreditorenVisibility()
        {
            this.CheckJsonObject();
            this.GroupSection102.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55544);
            this.GroupSection108.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55548);
            this.GroupSection114.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55552);
            this.GroupSection100.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55556);
            // The reason panels follow RadioOption105, 111 and 117 regardless of relevance.
            this.PanelSection106.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption105.IsChecked);
            this.PanelSection112.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption111.IsChecked);
            this.PanelSection118.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption117.IsChecked);

            if (this.IsVerbindlichkeitenLulRelevant)
            {
                bool anyChecked = Holders.EmbeddedData.ReadInt32(55560) != 0;
                // PanelSection69 is preferred over PanelSection94 when both are visible.
                if (this.PanelSection69.Visibility == Visibility.Visible)
                {
                    anyChecked = Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection69);
                }
                else if (this.PanelSection94.Visibility == Visibility.Visible)
                {
                    anyChecked = Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection94);
                }

                if (anyChecked)
                {
                    // The condition here is the negated form of the Debitoren one: the first
                    // stored value is used when PanelSection69 or PanelSection72 is not visible.
                    this.GroupSection102.Visibility = this.PanelSection69.Visibility != Visibility.Visible ||
                                                      this.PanelSection72.Visibility != Visibility.Visible
                        ? (Visibility)Holders.EmbeddedData.ReadInt32(55564)
                        : (Visibility)Holders.EmbeddedData.ReadInt32(55568);

                    this.GroupSection108.Visibility = this.PanelSection69.Visibility == Visibility.Visible &&
                                                      this.PanelSection85.Visibility == Visibility.Visible
                        ? (Visibility)Holders.EmbeddedData.ReadInt32(55576)
                        : (Visibility)Holders.EmbeddedData.ReadInt32(55572);

                    // Group 114 also requires GroupModeActiveCheck to be false and RadioOption95
                    // to be checked.
                    this.GroupSection114.Visibility = this.PanelSection94.Visibility == Visibility.Visible &&
                                                      !Holders.GroupModeActiveCheck.IsKonzernModusActive(
                                                          Holders.ProgramContext.GetCurrentContext()) &&
                                                      this.RadioOption95.IsChecked
                        ? (Visibility)Holders.EmbeddedData.ReadInt32(55584)
                        : (Visibility)Holders.EmbeddedData.ReadInt32(55580);

                    this.LabelText101.Text = Holders.StringPool.ReadPackedString(237563);
                }
                else
                {
                    this.LabelText101.Text = Holders.StringPool.ReadPackedString(237757);
                }

                // Judged after the three groups above have their final values.
                this.GroupSection100.Visibility = this.GroupSection102.Visibility != Visibility.Visible &&
                                                  this.GroupSection108.Visibility != Visibility.Visible &&
                                                  this.GroupSection114.Visibility != Visibility.Visible
                    ? (Visibility)Holders.EmbeddedData.ReadInt32(55588)
                    : (Visibility)Holders.EmbeddedData.ReadInt32(55592);
                // The early return keeps the assignment below for the non-relevant case only.
                return;
            }

            this.GroupSection100.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55596);
        }

        /// <summary>
        /// Both groups are reset first. The rest runs only in the context where GroupModeInactiveCheck is
        /// true; otherwise the baseline values stay.
        /// </summary>
        private void UpdateSachverstaendigeVisibility()
        {
            this.CheckJsonObject();
            this.GroupSection208.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55600);
            this.GroupSection209.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55604);

            if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()))
            {
                // Each reason box follows its radio option: RadioOption163 drives RichTextInput165
                // and RadioOption184 drives RichTextInput186.
                this.RichTextInput165.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption163.IsChecked);
                this.RichTextInput186.Visibility = Holders.VisibleOrCollapsed.ToVisibility(this.RadioOption184.IsChecked);

                // && binds tighter than ||: GroupSection208 gets its value and GroupSection209
                // keeps its baseline when (164 and 182) or (185 and 203) are checked, or nothing
                // in PanelSection162 is chosen.
                if (this.RadioOption164.IsChecked && this.RadioOption182.IsChecked ||
                    (this.RadioOption185.IsChecked && this.RadioOption203.IsChecked ||
                     !Holders.RadioCheckBoxScan.AnyChecked(this.PanelSection162)))
                {
                    this.GroupSection208.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55608);
                    return;
                }

                // Otherwise only GroupSection209 changes, and GroupSection208 keeps its baseline.
                this.GroupSection209.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55612);
            }
        }

        /// <summary>
        /// Explicit values fix Debitoren at 0 and Kreditoren at 1 even if the members are
        /// reordered.
        /// </summary>
        private enum RefreshSource
        {
            Debitoren = 0,
            Kreditoren = 1,
        }
    }
}
