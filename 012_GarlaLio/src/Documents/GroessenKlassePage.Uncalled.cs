using System;
using System.Windows;
using Holders;
using MinoTia;

namespace GarlaLio.Documents
{
    // Members of GroessenKlassePage that nothing calls; they need names that exist nowhere in this
    // build (NullableBoolConverter.Convert, Aperture, TryParseDouble, GetCalculatedValue on the page,
    // CalculatedValue.GetValueAsDouble). Moved verbatim from the pieces named above each member.
    public partial class GroessenKlassePage : WpBasicPage
    {
        // from GroessenKlassePage.SectionsAndThresholds.xaml.cs
        /// <summary>
        /// Decides whether a management report is required. The rules are checked in a fixed order
        /// and the first one that matches gives the result.
        /// </summary>
        private bool HasLagebericht {
            get {
                // An eleventh or alternative option that passes the check and is checked decides
                // the result before any border rule.
                if (VisibleCheck.IsVisible(EleventhOptionRadioBox) && CheckStateReader.IsChecked(EleventhOptionRadioBox) || VisibleCheck.IsVisible(GroupSixAltBox) && CheckStateReader.IsChecked(GroupSixAltBox)) return EmbeddedData.ReadInt32(58788) != 0;
                if (VisibilityReader.GetVisibility(BorderOne) == Visibility.Visible) {
                    if (CheckStateReader.IsChecked(FourthOptionRadioBox)) {
                        if (!CheckStateReader.IsChecked(ReliefMainOptionB)) {
                            // The result is true only when the checked state, counted as 0 or 1,
                            // equals the stored value.
                            return (CheckStateReader.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58792);
                        }
                        return EmbeddedData.ReadInt32(58796) != 0;
                    }
                }
                if (VisibilityReader.GetVisibility(BorderThree) == Visibility.Visible) {
                    if (CheckStateReader.IsChecked(GroupTwoDirectBox)) {
                        if (!CheckStateReader.IsChecked(FifteenthOptionRadioBox)) {
                            return (CheckStateReader.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58800);
                        }
                        return EmbeddedData.ReadInt32(58804) != 0;
                    }
                }
                if (VisibilityReader.GetVisibility(BorderFive) == Visibility.Visible) {
                    if (CheckStateReader.IsChecked(GroupThreeDirectBox)) {
                        if (!CheckStateReader.IsChecked(ReliefGroupThreeOptionB)) {
                            return (CheckStateReader.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58808);
                        }
                        return EmbeddedData.ReadInt32(58812) != 0;
                    }
                }
                // The page state is read as a nullable bool and falls back to its default when
                // unset.
                bool? state = NullableBoolConverter.Convert(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
                if (NullableFallback.GetValueOrDefault(ref state)) {
                    if (!CheckStateReader.IsChecked(ThirtySecondOptionRadioBox) && !CheckStateReader.IsChecked(GroupSixAltBox)) {
                        return EmbeddedData.ReadInt32(58816) != 0;
                    }
                }
                // The state is read again here, because an earlier branch may not have returned.
                state = NullableBoolConverter.Convert(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
                if (!NullableFallback.GetValueOrDefault(ref state)) {
                    // This applies only when the current value equals the name of the stored class
                    // and the eleventh option is not checked.
                    if (object.Equals(currentValue, ((GroessenKlasse)EmbeddedData.ReadInt32(58820)).ToString()) && !CheckStateReader.IsChecked(EleventhOptionRadioBox)) {
                        if (!CheckStateReader.IsChecked(FirstOptionRadioBox) || !CheckStateReader.IsChecked(SecondOptionRadioBox))
                            return EmbeddedData.ReadInt32(58824) != 0;
                    }
                }
                // This is the default when none of the rules above matched.
                return EmbeddedData.ReadInt32(58828) != 0;
            }
        }

        // from GroessenKlassePage.EnableStatus.xaml.cs
        /// <summary>
        /// Decides whether the attachment is included; checks run top to bottom and the first
        /// matching branch returns, so reordering the blocks changes the result.
        /// </summary>
        private bool HasAnhang
        {
            get
            {
                if (VisibleCheck.IsVisible(GroupOneAnhangBox))
                {
                    if (CheckStateReader.IsChecked(GroupOneAnhangBox))
                        return EmbeddedData.ReadInt32(58832) != 0;
                }

                // The && binds tighter than ||, so either box being both enabled and ticked is
                // enough to take this branch.
                if (VisibleCheck.IsVisible(EleventhOptionRadioBox) && CheckStateReader.IsChecked(EleventhOptionRadioBox)
                    || VisibleCheck.IsVisible(GroupSixAltBox) && CheckStateReader.IsChecked(GroupSixAltBox))
                {
                    return EmbeddedData.ReadInt32(58836) != 0;
                }

                if (VisibilityReader.GetVisibility(BorderOne) == 0)
                {
                    if (CheckStateReader.IsChecked(FourthOptionRadioBox))
                    {
                        if (!CheckStateReader.IsChecked(FifthOptionRadioBox))
                            return (CheckStateReader.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58840);
                        else
                            return EmbeddedData.ReadInt32(58844) != 0;
                    }
                }

                // Reached when BorderOne's flag is zero but FourthOptionRadioBox is unticked,
                // since the block above returns whenever that box is ticked; the result is then
                // FirstOptionRadioBox's state and the BorderThree and BorderFive checks never run.
                if (VisibilityReader.GetVisibility(BorderOne) == 0)
                    return CheckStateReader.IsChecked(FirstOptionRadioBox);

                if (VisibilityReader.GetVisibility(BorderThree) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupTwoDirectBox))
                    {
                        if (!CheckStateReader.IsChecked(FourteenthOptionRadioBox))
                            return (CheckStateReader.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58848);
                        else
                            return EmbeddedData.ReadInt32(58852) != 0;
                    }
                }

                if (VisibilityReader.GetVisibility(BorderFive) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupThreeDirectBox))
                    {
                        if (!CheckStateReader.IsChecked(GroupThreeYesBox))
                            return (CheckStateReader.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58856);
                        else
                            return EmbeddedData.ReadInt32(58860) != 0;
                    }
                }

                // The page state is fetched again before the second check because NullableHasValue.HasValue
                // takes it by ref and may change it.
                bool? state = NullableBoolConverter.Convert(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
                if (NullableHasValue.HasValue(ref state))
                {
                    state = NullableBoolConverter.Convert(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
                    if (NullableBoolReader.GetValueOrDefault(ref state) && !CheckStateReader.IsChecked(GroupSixAltBox))
                    {
                        if (!CheckStateReader.IsChecked(GroupSixFlagBox) || !CheckStateReader.IsChecked(GroupSixBox))
                            return EmbeddedData.ReadInt32(58864) != 0;
                    }
                }

                // Fallback when no earlier branch returned; every path ends in a stored value read
                // from EmbeddedData rather than a literal.
                return EmbeddedData.ReadInt32(58868) != 0;
            }
        }

        // from GroessenKlassePage.EnableStatus.xaml.cs
        /// <summary>
        /// Decides whether the step stops; the first matching branch wins.
        /// </summary>
        private bool StopJap
        {
            get
            {
                // The && binds tighter than ||, so the BorderSeven test alone is enough to take
                // this branch even when GroupModeActiveCheck returns false; the stop boxes only
                // matter together with GroupModeActiveCheck and BorderSix.
                if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext())
                    && (VisibleCheck.IsVisible(BorderSix)
                        && (CheckStateReader.IsChecked(StopOneBox) || CheckStateReader.IsChecked(StopTwoBox)
                            || CheckStateReader.IsChecked(StopThreeBox) || CheckStateReader.IsChecked(StopFourBox)))
                    || VisibleCheck.IsVisible(BorderSeven) && !CheckStateReader.IsChecked(StopGroupBox))
                {
                    return EmbeddedData.ReadInt32(58936) != 0;
                }

                // Each condition in this nested block must hold, and GroupSixBox and
                // GroupSixAltBox must both be unticked, before the stored value is returned.
                if (GroupModeInactiveCheck.IsKonzernModusInactive(ProgramContext.GetCurrentContext()))
                {
                    if (Aperture.Get(this))
                    {
                        bool? state = NullableBoolConverter.Convert(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
                        if (NullableHasValue.HasValue(ref state))
                        {
                            // Re-read for the same reason as in HasAnhang: the previous check may
                            // have changed state through the ref parameter.
                            state = NullableBoolConverter.Convert(CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()));
                            if (NullableBoolReader.GetValueOrDefault(ref state) && VisibilityReader.GetVisibility(BorderEight) == 0 && !CheckStateReader.IsChecked(GroupSixBox))
                            {
                                if (!CheckStateReader.IsChecked(GroupSixAltBox))
                                    return EmbeddedData.ReadInt32(58940) != 0;
                            }
                        }
                    }
                }

                if (VisibilityReader.GetVisibility(BorderOne) == 0)
                {
                    // All three boxes must be ticked; any single unticked one lets evaluation fall
                    // through to the BorderThree group.
                    if (CheckStateReader.IsChecked(FirstOptionRadioBox) && CheckStateReader.IsChecked(FourthOptionRadioBox) && CheckStateReader.IsChecked(GroupOneCheckedBox))
                        return EmbeddedData.ReadInt32(58944) != 0;
                }

                if (VisibilityReader.GetVisibility(BorderThree) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupTwoDirectBox))
                    {
                        if (CheckStateReader.IsChecked(EighteenthOptionRadioBox))
                            return EmbeddedData.ReadInt32(58948) != 0;
                    }
                }

                if (VisibilityReader.GetVisibility(BorderFive) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupThreeDirectBox))
                    {
                        if (CheckStateReader.IsChecked(GroupThreeCheckedBox))
                            return EmbeddedData.ReadInt32(58952) != 0;
                    }
                }

                return EmbeddedData.ReadInt32(58956) != 0;
            }
        }

        // from GroessenKlassePage.cs
        /// <summary>
        /// Derives the adjusted current and prior-year totals from the page's parsed total, and the
        /// revenue pair, then writes them as text into the result boxes.
        /// </summary>
        void UpdateCalculatedSizes()
        {
            CalculatedValue umsatzSteuern19, umsatzSteuern7, umsatzSteuern16, umsatzSteuern10, umsatzSteuernOhneSteuer;

            double? totdbl = this.TryParseDouble();
            // When the total does not parse, both total boxes keep their old text and only the
            // revenue block further down runs.
            if (totdbl != null)
            {
                umsatzSteuern19 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58396));
                umsatzSteuern7 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58400));
                umsatzSteuernOhneSteuer = this.GetCalculatedValue(EmbeddedData.ReadInt32(58404));
                umsatzSteuern16 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58408));
                umsatzSteuern10 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58412));

                double? currentTotal = this.TryParseDouble();
                double? previousTotal = null;

                if (umsatzSteuern10 != null)
                {
                    if (umsatzSteuern10.GetValueAsDouble().HasValue)
                    {
                        // The prior-year total exists only when this value has a value, so without
                        // it no prior-year deduction below applies and the prior-year box is left
                        // unchanged.
                        previousTotal = umsatzSteuern10.PreviousValue.Value;
                    }
                }

                // Comparing against NullEntity.Entity marks an item as absent; each of the
                // four deductions below follows the same pattern and is skipped for such an item.
                if (umsatzSteuern19 != NullEntity.Entity)
                {
                    // The current value is deducted only when its rounded amount exceeds the
                    // configured threshold, while the prior-year value is deducted whenever both
                    // prior values exist, so the two years can be adjusted differently.
                    if (Math.Round(umsatzSteuern19.Value) > EmbeddedData.ReadDouble(58416))
                        currentTotal = currentTotal - umsatzSteuern19.Value;

                    if (previousTotal.HasValue && umsatzSteuern19.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuern19.PreviousValue.Value;
                }

                if (umsatzSteuern7 != NullEntity.Entity)
                {
                    if (Math.Round(umsatzSteuern7.Value) > EmbeddedData.ReadDouble(58424))
                        currentTotal = currentTotal - umsatzSteuern7.Value;

                    if (previousTotal.HasValue && umsatzSteuern7.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuern7.PreviousValue.Value;
                }

                if (umsatzSteuernOhneSteuer != NullEntity.Entity)
                {
                    if (Math.Round(umsatzSteuernOhneSteuer.Value) > EmbeddedData.ReadDouble(58432))
                        currentTotal = currentTotal - umsatzSteuernOhneSteuer.Value;

                    if (previousTotal.HasValue && umsatzSteuernOhneSteuer.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuernOhneSteuer.PreviousValue.Value;
                }

                if (umsatzSteuern16 != NullEntity.Entity)
                {
                    if (Math.Round(umsatzSteuern16.Value) > EmbeddedData.ReadDouble(58440))
                        currentTotal = currentTotal - umsatzSteuern16.Value;

                    if (previousTotal.HasValue && umsatzSteuern16.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuern16.PreviousValue.Value;
                }

                // currentTotal can only be null here if the parse in the previous step returned
                // null, so the box is normally written after a successful parse.
                if (currentTotal.HasValue)
                {
                    FirstGroupThirdBox.Text = string.Format(StringPool.ReadPackedString(105484), currentTotal.Value);
                }

                if (previousTotal.HasValue)
                {
                    FirstGroupSecondBox.Text = string.Format(StringPool.ReadPackedString(105484), previousTotal.Value);
                }
            }

            // Revenue is computed whether or not the total parsed, so the revenue boxes can
            // refresh on their own.
            CalculatedValue umsatz = this.GetCalculatedValue(EmbeddedData.ReadInt32(58448));
            if (umsatz != NullEntity.Entity)
            {
                SecondGroupThirdBox.Text = string.Format(StringPool.ReadPackedString(105484), umsatz.Value);
                if (umsatz.PreviousValue.HasValue)
                {
                    SecondGroupSecondBox.Text = string.Format(StringPool.ReadPackedString(105484), umsatz.PreviousValue.Value);
                }
            }
        }

        // from GroessenKlassePage.ResetAndRates.xaml.cs
        private void ZMRefreshButton_OnRefreshClicked(object sender, EventArgs e)
        {
            var msbRes = SynMessageBox.Show(Application.Current.MainWindow, "Zeitmanagementdaten aktualisieren?", "Aktualisieren", SynMessageBoxButton.JaNein,
              SynMessageBoxIcons.Vorsicht);
            if (msbRes == SynMessageBoxResult.Ja)
            {
                UpdateCalculatedSizes();
            }
        }
    }
}
