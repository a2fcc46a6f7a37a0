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
        /// Resets the dummy visibility first, so the branches below only override it when their
        /// empty-field conditions hold.
        /// </summary>
        private void UpdateSectionVisibility() {
            ApplyDummyVisibility();
            // The result and group box are shown or hidden only when every listed input box is
            // empty, so a single filled field keeps the state set by ApplyDummyVisibility.
            if (CheckStateReader.IsChecked(FifthFirstCheckBox) || CheckStateReader.IsChecked(FifthSecondCheckBox)) {
                SingletonHolder1359.SetValue(ExtendedSizeCheckBox, EmbeddedData.ReadInt32(58596) != 0);
                if (StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FirstGroupThirdBox), string.Empty) && StaticHolder1117.AreEqual(InstanceHolder1106.GetText(SecondGroupThirdBox), string.Empty) && StaticHolder1117.AreEqual(InstanceHolder1106.GetText(DepthEndTextBox), string.Empty)) {
                    PairHolder029.SetVisibility(DummyResult, (Visibility)EmbeddedData.ReadInt32(58600));
                    PairHolder029.SetVisibility(FourteenthGroupBox, (Visibility)EmbeddedData.ReadInt32(58604));
                }
            }
            else if (StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FirstGroupFirstBox), string.Empty)) {
                if (StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FirstGroupSecondBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FirstGroupThirdBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(DepthStartTextBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(SecondGroupSecondBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(SecondGroupThirdBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(DepthMaxTextBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(DepthMinTextBox), string.Empty) &&
                    StaticHolder1117.AreEqual(InstanceHolder1106.GetText(DepthEndTextBox), string.Empty)) {
                    // With the extended size option checked, the extended input boxes must also be
                    // empty before the visibility changes; without it the first group alone
                    // decides.
                    if (CheckStateReader.IsChecked(ExtendedSizeCheckBox)) {
                        if (StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FourthGroupFirstBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FourthGroupSecondBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(FourthGroupThirdBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(EleventhThirdTextBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(EleventhSecondTextBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(EleventhFirstTextBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(PrimaryDepthMinTextBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(SecondaryDepthMinTextBox), string.Empty) &&
                        StaticHolder1117.AreEqual(InstanceHolder1106.GetText(SixthGroupThirdBox), string.Empty)) {

                            PairHolder029.SetVisibility(DummyResult, (Visibility)EmbeddedData.ReadInt32(58608));
                            PairHolder029.SetVisibility(FourteenthGroupBox, (Visibility)EmbeddedData.ReadInt32(58612));
                        }
                    }
                    else {
                        PairHolder029.SetVisibility(DummyResult, (Visibility)EmbeddedData.ReadInt32(58616));
                        PairHolder029.SetVisibility(FourteenthGroupBox, (Visibility)EmbeddedData.ReadInt32(58620));
                    }
                }
            }
            // Runs after the field checks above so that the border visibility read next reflects
            // the current state.
            UpdateVisibility();
            // Only one of the two borders has its radio boxes hooked, and the first border is
            // checked first.
            if (ServiceHolder110.Flag(BorderOne) == Visibility.Visible) {
                HookRadioCheckBoxes(BorderThree);
                // The three option radio boxes are reset only when neither the first nor the
                // eleventh option is selected.
                if (!CheckStateReader.IsChecked(FirstOptionRadioBox)) {
                    if (!CheckStateReader.IsChecked(EleventhOptionRadioBox)) {
                        SingletonHolder1359.SetValue(ThirdOptionRadioBox, EmbeddedData.ReadInt32(58624) != 0);
                        SingletonHolder1359.SetValue(SecondOptionRadioBox, EmbeddedData.ReadInt32(58628) != 0);
                        SingletonHolder1359.SetValue(FourthOptionRadioBox, EmbeddedData.ReadInt32(58632) != 0);
                    }
                }
                // Runs after the reset above, so it can override those two options again.
                if (CheckStateReader.IsChecked(EleventhOptionRadioBox) || CheckStateReader.IsChecked(FourthOptionRadioBox)) {
                    SingletonHolder1359.SetValue(ThirdOptionRadioBox, EmbeddedData.ReadInt32(58636) != 0);
                    SingletonHolder1359.SetValue(SecondOptionRadioBox, EmbeddedData.ReadInt32(58640) != 0);
                }
            }
            else if (ServiceHolder110.Flag(BorderThree) == Visibility.Visible) {
                HookRadioCheckBoxes(BorderOne);
            }
            // The signature value is refreshed on every run, after all visibility changes.
            SignatureFinishSetter.SetCanBeFinished(DocumentSignatureControl, PageFinishCheck.CheckCanBeFinished(this));
        }
        /// <summary>
        /// Compares the three key figures against the thresholds of several classes in turn and
        /// returns the first class whose counter reaches its required count, so the order of the
        /// three passes decides the result when more than one would match.
        /// </summary>
        private GroessenKlasse DetermineSizeClass(double firstValue, double secondValue, double thirdValue) {
            // Each pass has its own counter, which starts from a stored value and not from zero.
            int nn = EmbeddedData.ReadInt32(58644), ka = EmbeddedData.ReadInt32(58648), gr = EmbeddedData.ReadInt32(58652);
            // The first pass runs only when the current context is active; otherwise the
            // classification starts directly with the second pass.
            if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext())) {
                // Each figure adds to the counter only when it is strictly above its threshold; a
                // figure exactly equal to the threshold adds nothing.
                if (firstValue > GetRate((GroessenKlasse)EmbeddedData.ReadInt32(58656), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                    nn += EmbeddedData.ReadInt32(58660);
                }
                if (secondValue > GetSecondaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58664), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                    nn += EmbeddedData.ReadInt32(58668);
                }
                if (thirdValue > GetTertiaryRate((GroessenKlasse)EmbeddedData.ReadInt32(58672), DevSettingsHelper.IsGroessenKlasseBeiK(this))) {
                    nn += EmbeddedData.ReadInt32(58676);
                }
                // The pass returns as soon as its counter reaches the stored minimum, so no later
                // pass is evaluated.
                if (nn >= EmbeddedData.ReadInt32(58680)) {
                    return (GroessenKlasse)EmbeddedData.ReadInt32(58684);
                }
            }
            // The second pass is reached when the first pass was skipped or did not reach its
            // minimum.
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
            // The third pass repeats the same counting with its own thresholds and minimum.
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
            // All three figures must reach their thresholds here, and this check uses >= rather
            // than the strict > of the counting passes.
            if (firstValue >= EmbeddedData.ReadDouble(58752) && secondValue >= EmbeddedData.ReadDouble(58760)) {
                if (thirdValue >= EmbeddedData.ReadDouble(58768)) {
                    return (GroessenKlasse)EmbeddedData.ReadInt32(58776);
                }
            }
            // This is the fallback class when no earlier check returned.
            return (GroessenKlasse)EmbeddedData.ReadInt32(58780);
        }
        /// <summary>
        /// Returns an empty string for the name that matches the stored packed string; otherwise
        /// the result depends on the option state.
        /// </summary>
        private string GetSizeClassName(string name) {
            if (!InstanceHolder1267.IsNullOrEmpty(name) && SingletonHolder0432.AreStringsEqual(name, StringPool.ReadPackedString(248567))) return string.Empty;
            string kk = string.Empty;
            // If any of these options is checked or either border is visible, a fixed class name
            // replaces the name passed in.
            if (CheckStateReader.IsChecked(ThirdOptionRadioBox) || (ServiceHolder110.Flag(BorderTwo) == Visibility.Visible || ServiceHolder110.Flag(BorderFour) == Visibility.Visible || CheckStateReader.IsChecked(TwelfthOptionRadioBox) || CheckStateReader.IsChecked(EleventhOptionRadioBox) || CheckStateReader.IsChecked(GroupSixAltBox))) {
                kk = ((GroessenKlasse)EmbeddedData.ReadInt32(58784)).ToString();
            }
            else {
                kk = name;
            }
            return kk;


        }
    }
}
