/*
 * Drives the size-class part of a page. UpdateSectionVisibility shows or hides DummyResult and
 * FourteenthGroupBox based on check boxes and on whether groups of text boxes are empty. It then
 * calls UpdateVisibility, hooks the radio boxes of one border, adjusts option radio states and
 * refreshes whether the signature control may be finished. DetermineSizeClass turns three numeric
 * values into a GroessenKlasse by counting how many exceed rates from GetRate, GetSecondaryRate
 * and GetTertiaryRate. GetSizeClassName picks the name to show, overriding it when certain options
 * or borders are active. Every threshold, flag, visibility and class value here is read from
 * EmbeddedData at fixed offsets.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Holders;

namespace GarlaLio.Documents {
    /// <summary>
    /// Interaktionslogik für GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage {

        /// <summary>
        /// The branches below set DummyResult and FourteenthGroupBox only when every listed text
        /// box is empty; otherwise both keep whatever state they had after ApplyDummyVisibility.
        /// </summary>
        private void UpdateSectionVisibility() {
            ApplyDummyVisibility();
            if (CheckStateReader.IsChecked(FifthFirstCheckBox) || CheckStateReader.IsChecked(FifthSecondCheckBox)) {
                // When either fifth check box is checked, ExtendedSizeCheckBox is set from stored
                // data, and only three boxes then need to be empty.
                RadioCheckBoxCheckedSetter.SetChecked(ExtendedSizeCheckBox, EmbeddedData.ReadInt32(58596) != 0);
                if (StringEquality.AreEqual(TextBoxText.GetText(FirstGroupThirdBox), string.Empty) && StringEquality.AreEqual(TextBoxText.GetText(SecondGroupThirdBox), string.Empty) && StringEquality.AreEqual(TextBoxText.GetText(DepthEndTextBox), string.Empty)) {
                    VisibilitySetter.SetVisibility(DummyResult, (Visibility)EmbeddedData.ReadInt32(58600));
                    VisibilitySetter.SetVisibility(FourteenthGroupBox, (Visibility)EmbeddedData.ReadInt32(58604));
                }
            }
            else if (StringEquality.AreEqual(TextBoxText.GetText(FirstGroupFirstBox), string.Empty)) {
                // Eight base fields must all be empty before the extended-size state is even
                // looked at; a single filled field leaves both controls untouched.
                if (StringEquality.AreEqual(TextBoxText.GetText(FirstGroupSecondBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(FirstGroupThirdBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(DepthStartTextBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(SecondGroupSecondBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(SecondGroupThirdBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(DepthMaxTextBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(DepthMinTextBox), string.Empty) &&
                    StringEquality.AreEqual(TextBoxText.GetText(DepthEndTextBox), string.Empty)) {
                    // With extended size checked, nine extended fields must also be empty; a
                    // filled one skips the update entirely rather than falling to the else branch.
                    if (CheckStateReader.IsChecked(ExtendedSizeCheckBox)) {
                        if (StringEquality.AreEqual(TextBoxText.GetText(FourthGroupFirstBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(FourthGroupSecondBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(FourthGroupThirdBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(EleventhThirdTextBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(EleventhSecondTextBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(EleventhFirstTextBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(PrimaryDepthMinTextBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(SecondaryDepthMinTextBox), string.Empty) &&
                        StringEquality.AreEqual(TextBoxText.GetText(SixthGroupThirdBox), string.Empty)) {

                            VisibilitySetter.SetVisibility(DummyResult, (Visibility)EmbeddedData.ReadInt32(58608));
                            VisibilitySetter.SetVisibility(FourteenthGroupBox, (Visibility)EmbeddedData.ReadInt32(58612));
                        }
                    }
                    else {
                        // Without extended size, the empty base fields alone are enough, and a
                        // different pair of stored visibilities is applied.
                        VisibilitySetter.SetVisibility(DummyResult, (Visibility)EmbeddedData.ReadInt32(58616));
                        VisibilitySetter.SetVisibility(FourteenthGroupBox, (Visibility)EmbeddedData.ReadInt32(58620));
                    }
                }
            }
            // The border checks below read visibility after UpdateVisibility has run, so moving
            // this call changes which border branch is taken.
            UpdateVisibility();
            // When BorderOne is visible, BorderThree's radio boxes are hooked; when only
            // BorderThree is visible, BorderOne's are; when neither is visible, nothing is hooked.
            if (VisibilityReader.GetVisibility(BorderOne) == Visibility.Visible) {
                HookRadioCheckBoxes(BorderThree);
                // If neither FirstOption nor EleventhOption is checked, Third, Second and Fourth
                // are all set from stored flags.
                if (!CheckStateReader.IsChecked(FirstOptionRadioBox)) {
                    if (!CheckStateReader.IsChecked(EleventhOptionRadioBox)) {
                        RadioCheckBoxCheckedSetter.SetChecked(ThirdOptionRadioBox, EmbeddedData.ReadInt32(58624) != 0);
                        RadioCheckBoxCheckedSetter.SetChecked(SecondOptionRadioBox, EmbeddedData.ReadInt32(58628) != 0);
                        RadioCheckBoxCheckedSetter.SetChecked(FourthOptionRadioBox, EmbeddedData.ReadInt32(58632) != 0);
                    }
                }
                // Runs after the block above, so a FourthOptionRadioBox that was just set there
                // also triggers resetting Third and Second.
                if (CheckStateReader.IsChecked(EleventhOptionRadioBox) || CheckStateReader.IsChecked(FourthOptionRadioBox)) {
                    RadioCheckBoxCheckedSetter.SetChecked(ThirdOptionRadioBox, EmbeddedData.ReadInt32(58636) != 0);
                    RadioCheckBoxCheckedSetter.SetChecked(SecondOptionRadioBox, EmbeddedData.ReadInt32(58640) != 0);
                }
            }
            else if (VisibilityReader.GetVisibility(BorderThree) == Visibility.Visible) {
                HookRadioCheckBoxes(BorderOne);
            }
            // Kept last so the finish check sees every state set above.
            SignatureFinishSetter.SetCanBeFinished(DocumentSignatureControl, PageFinishCheck.CheckCanBeFinished(this));
        }
        /// <summary>
        /// Up to three scoring passes run in a fixed order: nn, only in group mode, then ka, then
        /// gr. Each pass adds an increment for every value strictly above its rate and returns as
        /// soon as its counter reaches the pass threshold. The counters start from stored values,
        /// not from zero.
        /// </summary>
        private GroessenKlasse DetermineSizeClass(double firstValue, double secondValue, double thirdValue) {
            int nn = EmbeddedData.ReadInt32(58644), ka = EmbeddedData.ReadInt32(58648), gr = EmbeddedData.ReadInt32(58652);
            if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext())) {
                // The result of IsGroessenKlasseBeiK is passed to every rate lookup and re-read
                // for each comparison.
                if (firstValue > GetRate((GroessenKlasse)EmbeddedData.ReadInt32(58656), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                    nn += EmbeddedData.ReadInt32(58660);
                }
                if (secondValue > GetSecondaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58664), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                    nn += EmbeddedData.ReadInt32(58668);
                }
                if (thirdValue > GetTertiaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58672), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                    nn += EmbeddedData.ReadInt32(58676);
                }
                // For example, if only firstValue exceeds its rate, nn becomes its start value
                // plus the increment at 58660, and that sum alone is compared with the value at
                // 58680.
                if (nn >= EmbeddedData.ReadInt32(58680)) {
                    return (GroessenKlasse)EmbeddedData.ReadInt32(58684);
                }
            }
            // Reached outside group mode, or when the nn pass fell short of its threshold.
            if (firstValue > GetRate((GroessenKlasse)EmbeddedData.ReadInt32(58688), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                ka += EmbeddedData.ReadInt32(58692);
            }
            if (secondValue > GetSecondaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58696), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                ka += EmbeddedData.ReadInt32(58700);
            }
            if (thirdValue > GetTertiaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58704), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                ka += EmbeddedData.ReadInt32(58708);
            }
            if (ka >= EmbeddedData.ReadInt32(58712)) {
                return (GroessenKlasse)EmbeddedData.ReadInt32(58716);
            }
            // Reached only when the ka pass also fell short.
            if (firstValue > GetRate((GroessenKlasse)EmbeddedData.ReadInt32(58720), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                gr += EmbeddedData.ReadInt32(58724);
            }
            if (secondValue > GetSecondaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58728), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                gr += EmbeddedData.ReadInt32(58732);
            }
            if (thirdValue > GetTertiaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58736), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                gr += EmbeddedData.ReadInt32(58740);
            }
            if (gr >= EmbeddedData.ReadInt32(58744)) {
                return (GroessenKlasse)EmbeddedData.ReadInt32(58748);
            }
            // Fallback when no counter reached its threshold. All three values must be at or above
            // their stored doubles, an inclusive test unlike the strict rate comparisons, to get
            // the class at 58776; otherwise the class at 58780 is returned.
            if (firstValue >= EmbeddedData.ReadDouble(58752) && secondValue >= EmbeddedData.ReadDouble(58760)) {
                if (thirdValue >= EmbeddedData.ReadDouble(58768)) {
                    return (GroessenKlasse)EmbeddedData.ReadInt32(58776);
                }
            }
            return (GroessenKlasse)EmbeddedData.ReadInt32(58780);
        }
        private string GetSizeClassName(string name) {
            // A name equal to the pooled string yields empty before any control is read; a null or
            // empty name falls through and may be returned unchanged.
            if (!string.IsNullOrEmpty(name) && object.Equals(name, StringPool.ReadPackedString(248567))) return string.Empty;
            string kk = string.Empty;
            // Any one of these six conditions replaces the name with the ToString of the stored
            // class. That is the enum member name, or its number if the stored value matches no
            // member.
            if (CheckStateReader.IsChecked(ThirdOptionRadioBox) || (VisibilityReader.GetVisibility(BorderTwo) == Visibility.Visible || VisibilityReader.GetVisibility(BorderFour) == Visibility.Visible || CheckStateReader.IsChecked(TwelfthOptionRadioBox) || CheckStateReader.IsChecked(EleventhOptionRadioBox) || CheckStateReader.IsChecked(GroupSixAltBox))) {
                kk = ((GroessenKlasse)EmbeddedData.ReadInt32(58784)).ToString();
            }
            else {
                kk = name;
            }
            return kk;


        }
    }
}
