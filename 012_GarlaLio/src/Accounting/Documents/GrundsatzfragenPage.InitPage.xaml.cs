/*
 * Prepares the page each time it is initialised, using the year-end settings of the current
 * Jahresabschluss. It binds each group box's completeness check to a predicate, decides which
 * controls are visible, and fills fields from the current user's team member record and from
 * stored report document ids. It then copies two saved setting values and a stored selection into
 * the page. One settings manager instance is loaded first and passed to the helpers and later
 * reads, so the load must come before them. Checkbox change handlers are attached only near the
 * end, so the assignments made before that point do not run through them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Models;
using MinoTia;

namespace GarlaLio.Accounting.Documents {
    public partial class GrundsatzfragenPage : FirmaBasicPage {
        public override void InitPage() {
            var wpSetting = WpSettingsManager.GetWpSettingsManager();
            // Loads the settings for the current Jahresabschluss before any helper receives
            // wpSetting, because the helpers and the GetJapSetting reads below work on what this
            // call loads.
            wpSetting.LoadJAPSettings(WpSingleton.Instance.CurrentJahresabschluss);

            LoadDetailTexts();
            InitErstpruefungControls();
            SaveTypeSelectorSettings(wpSetting);

            if (FirmaPrintDescrEn.hasMarkedFlag(this)) {
                CheckBox88.SetValue(GarlaLio.Interface.Constants.WpDefaultCheckBox.Grundsatz_EN);
            }

            // Each group box gets a Func<bool> that decides whether its section counts as filled.
            // All of them are assigned before LoadPageSettings and the UpdateHasValue calls
            // further down, so those calls find the predicate already in place.
            this.GroupBox8.CustomCheckHasValue = new Func<bool>(this.HasGroupBox8Value);
            this.GroupBox55.CustomCheckHasValue = new Func<bool>(this.HasGroupBox55Value);
            this.GroupBox5.CustomCheckHasValue = new Func<bool>(this.IsStartDateValid);
            this.GroupBox6.CustomCheckHasValue = new Func<bool>(this.IsEndDateValid);
            this.GroupBox20.CustomCheckHasValue = new Func<bool>(this.IsAnswer1Selected);
            this.GroupBox21.CustomCheckHasValue = new Func<bool>(this.IsAnswer2Selected);
            this.GroupBox22.CustomCheckHasValue = new Func<bool>(this.IsAnswer3Selected);
            this.GroupBox23.CustomCheckHasValue = new Func<bool>(this.IsAnswer4Selected);
            this.GroupBox24.CustomCheckHasValue = new Func<bool>(this.IsAnswer5Selected);
            this.GroupBox25.CustomCheckHasValue = new Func<bool>(this.IsAnswer6Selected);
            this.GroupBox26.CustomCheckHasValue = new Func<bool>(this.IsAnswer7Selected);
            this.GroupBox27.CustomCheckHasValue = new Func<bool>(this.IsAnswer8Selected);
            this.GroupBox28.CustomCheckHasValue = new Func<bool>(this.IsAnswer9Selected);
            this.GroupBox29.CustomCheckHasValue = new Func<bool>(this.IsAnswer10Selected);
            this.GroupBox30.CustomCheckHasValue = new Func<bool>(this.IsAnswer11Selected);
            this.GroupBox31.CustomCheckHasValue = new Func<bool>(this.IsAnswer12Selected);
            this.GroupBox32.CustomCheckHasValue = new Func<bool>(this.IsAnswer13Selected);
            this.GroupBox33.CustomCheckHasValue = new Func<bool>(this.IsAnswer14Selected);
            this.GroupBox34.CustomCheckHasValue = new Func<bool>(this.IsAnswer15Selected);
            this.GroupBox35.CustomCheckHasValue = new Func<bool>(this.IsAnswer16Selected);
            this.GroupBox36.CustomCheckHasValue = new Func<bool>(this.IsAnswer17Selected);
            this.GroupBox37.CustomCheckHasValue = new Func<bool>(this.IsFirstNumberValid);
            this.GroupBox38.CustomCheckHasValue = new Func<bool>(this.IsSecondNumberValid);
            this.GroupBox39.CustomCheckHasValue = new Func<bool>(this.IsThirdNumberValid);
            this.GroupBox12.CustomCheckHasValue = new Func<bool>(this.IsAmountValid);
            this.GroupBox54.CustomCheckHasValue = new Func<bool>(this.IsMarginValid);

            // A missing Jahresabschluss is handled like one that is not an initial import: only
            // RichText2 is shown. Any IsInitialImport value other than true also takes the else
            // branch.
            if (WpSingleton.Instance.CurrentJahresabschluss != null) {
                if (WpSingleton.Instance.CurrentJahresabschluss.IsInitialImport == true) {
                    ErstpruefungTextBox.Visibility = Visibility.Visible;
                    GroupBox1.Visibility = Visibility.Visible;
                } else {
                    RichText2.Visibility = Visibility.Visible;
                }
            } else {
                RichText2.Visibility = Visibility.Visible;
            }

            LoadPageSettings(wpSetting);

            // The nullable flag recalculates only on true; null and false both skip it. GroupBox7
            // is refreshed after the recalculation, so its check sees the new amount.
            bool? hasUnderestimation = WpSoftDataProvider.Current.PageState.HasUnderestimation;
            if (hasUnderestimation == true) {
                RecalculateUnderestimatedAmount();
                GroupBox7.UpdateHasValue();
            }

            // One connection, built from the current context's connection string, serves every
            // document id lookup below and is disposed at the end of the block.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString)) {
                var teamMitglied = WpSoftDataProvider.Current.CurrentUser.TeamMitglied;
                // With a team member, its Init and Timestamp are written into TextInput1 and
                // TextInput2, and CheckBox45 is forced on. The next test reads CheckBox45 after
                // that assignment, so CheckBox47 is set in the same pass.
                if (teamMitglied != null) {
                    this.TextInput1.Text = teamMitglied.Init;
                    this.TextInput2.Text = teamMitglied.Timestamp;
                    this.isPageDirty = true;
                    if (!CheckBox45.IsChecked) {
                        CheckBox45.IsChecked = true;
                        GroupBox10.UpdateHasValue();
                    }
                    if (CheckBox45.IsChecked) {
                        CheckBox47.IsChecked = true;
                        GroupBox11.UpdateHasValue();
                    }
                } else {
                    // Without a team member nothing is forced on. CheckBox48 and CheckBox46 follow
                    // only when CheckBox47 or CheckBox45 were already checked by the earlier
                    // loading, and both cases refresh GroupBox11.
                    if (CheckBox47.IsChecked) {
                        CheckBox48.IsChecked = true;
                        GroupBox11.UpdateHasValue();
                    }
                    if (CheckBox45.IsChecked) {
                        CheckBox46.IsChecked = true;
                        GroupBox11.UpdateHasValue();
                    }
                }

                // Each of the twenty report guids is shown in exactly one text box. The last three
                // go to FirstNumberTextBox, SecondNumberTextBox and TextInput24, not to the next
                // TextInput numbers, so adding or moving a report means editing its pair here.
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1, this.TextInput5);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2, this.TextInput6);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport3, this.TextInput7);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport4, this.TextInput8);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport5, this.TextInput9);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport6, this.TextInput10);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport7, this.TextInput11);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport8, this.TextInput12);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport9, this.TextInput13);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport10, this.TextInput14);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport11, this.TextInput15);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport12, this.TextInput16);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport13, this.TextInput17);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport14, this.TextInput18);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport15, this.TextInput19);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport16, this.TextInput20);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport17, this.TextInput21);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport18, this.FirstNumberTextBox);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport19, this.SecondNumberTextBox);
                ShowDocumentIdInTextBox(db, WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport20, this.TextInput24);

                // Clears the dirty flag after the team member and document id fill, so those
                // values alone do not mark the page as changed. Only the setting copies below can
                // set the flag again.
                isPageDirty = false;
            }

            // HasCoSigner is cleared on every initialisation, whatever state the page had before.
            HasCoSigner = false;

            // Doc_RP06b replaces TextInput3 only when the setting is non-empty and differs from
            // the current text. For example, a setting of "12" against existing text "12" leaves
            // both the text and the dirty flag untouched, and an empty setting keeps whatever text
            // is already there.
            this.firstPageValue = wpSetting.GetJapSetting("Doc_RP06b").Value;
            if (!String.IsNullOrEmpty(this.firstPageValue)) {
                if (this.TextInput3.Text != this.firstPageValue) {
                    this.TextInput3.Text = this.firstPageValue;
                    this.isPageDirty = true;
                }
            }

            // Applies the same rule to Doc_RP05 and AmountTextBox: the value is copied and the
            // page marked dirty only on a real difference.
            this.secondPageValue = wpSetting.GetJapSetting("Doc_RP05").Value;
            if (!String.IsNullOrEmpty(this.secondPageValue)) {
                if (this.AmountTextBox.Text != this.secondPageValue) {
                    this.AmountTextBox.Text = this.secondPageValue;
                    this.isPageDirty = true;
                }
            }

            // The stored Doc_RP07 selection is applied only when the page can be saved and the
            // setting exists. "idw" in any casing checks CheckBox160, and "other" in any casing
            // checks CheckBox161. A value such as "Other " with a trailing space matches neither
            // and changes nothing. No branch unchecks the other box.
            if (this.CanPageBeSaved) {
                if (wpSetting.ExistsJapSetting("Doc_RP07")) {
                    String selection = wpSetting.GetJapSetting("Doc_RP07").Value;
                    if (!String.IsNullOrEmpty(selection)) {
                        if (selection.Equals("IDW", StringComparison.OrdinalIgnoreCase)) {
                            if (!this.CheckBox160.IsChecked) {
                                this.CheckBox160.IsChecked = true;
                                this.isPageDirty = true;
                            }
                        } else if (selection.Equals("other", StringComparison.OrdinalIgnoreCase)) {
                            if (!this.CheckBox161.IsChecked) {
                                this.CheckBox161.IsChecked = true;
                                this.isPageDirty = true;
                            }
                        }
                    }
                }
            }

            LoadAdditionnal();

            // Every SynRadioCheckBox on the page gets the value-changed handler. Only those in the
            // "ControlManagement" group also get the preview mouse-down handler. Each line runs
            // its own logical-tree search.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(AttachCheckBoxValueChanged);
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(cb => cb.GroupName == "ControlManagement").ToList().ForEach(AttachPreviewMouseDown);

            // These steps run after all values are loaded and the handlers are attached. The radio
            // selection is updated with null, section visibility is recomputed, GroupBox58 takes
            // its visibility from PageOptions, and SetCustomCheckFunction5 runs last.
            GetFieldsChanges();
            UpdateRadioSelection(null);
            UpdateGroupBoxVisibility();
            this.GroupBox58.Visibility = this.PageOptions.ExtraSectionVisibility;
            SetCustomCheckFunction5();
        }
    }
}
