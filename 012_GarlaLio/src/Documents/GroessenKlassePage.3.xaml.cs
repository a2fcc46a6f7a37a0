using System;
using Holders;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage
    {
        #region helper for enableStatus
        /// <summary>
        /// Decides whether the attachment is included; checks run top to bottom and the first
        /// matching branch returns, so reordering the blocks changes the result.
        /// </summary>
        private bool HasAnhang
        {
            get
            {
                if (CheckedStateChecker.Check(GroupOneAnhangBox))
                {
                    if (StaticHolder0014.IsChecked(GroupOneAnhangBox))
                        return EmbeddedData.ReadInt32(58832) != 0;
                }

                // The && binds tighter than ||, so either box being both enabled and ticked is
                // enough to take this branch.
                if (CheckedStateChecker.Check(EleventhOptionRadioBox) && StaticHolder0014.IsChecked(EleventhOptionRadioBox)
                    || CheckedStateChecker.Check(GroupSixAltBox) && StaticHolder0014.IsChecked(GroupSixAltBox))
                {
                    return EmbeddedData.ReadInt32(58836) != 0;
                }

                if (ServiceHolder110.Flag(BorderOne) == 0)
                {
                    if (StaticHolder0014.IsChecked(FourthOptionRadioBox))
                    {
                        if (!StaticHolder0014.IsChecked(FifthOptionRadioBox))
                            return (StaticHolder0014.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58840);
                        else
                            return EmbeddedData.ReadInt32(58844) != 0;
                    }
                }

                // Reached when BorderOne's flag is zero but FourthOptionRadioBox is unticked,
                // since the block above returns whenever that box is ticked; the result is then
                // FirstOptionRadioBox's state and the BorderThree and BorderFive checks never run.
                if (ServiceHolder110.Flag(BorderOne) == 0)
                    return StaticHolder0014.IsChecked(FirstOptionRadioBox);

                if (ServiceHolder110.Flag(BorderThree) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupTwoDirectBox))
                    {
                        if (!StaticHolder0014.IsChecked(FourteenthOptionRadioBox))
                            return (StaticHolder0014.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58848);
                        else
                            return EmbeddedData.ReadInt32(58852) != 0;
                    }
                }

                if (ServiceHolder110.Flag(BorderFive) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupThreeDirectBox))
                    {
                        if (!StaticHolder0014.IsChecked(GroupThreeYesBox))
                            return (StaticHolder0014.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58856);
                        else
                            return EmbeddedData.ReadInt32(58860) != 0;
                    }
                }

                // The page state is fetched again before the second check because Slot1252.Check
                // takes it by ref and may change it.
                bool? state = NullableBoolConverter.Convert(SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()));
                if (Slot1252.Check(ref state))
                {
                    state = NullableBoolConverter.Convert(SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()));
                    if (HistoryStack.Check(ref state) && !StaticHolder0014.IsChecked(GroupSixAltBox))
                    {
                        if (!StaticHolder0014.IsChecked(GroupSixFlagBox) || !StaticHolder0014.IsChecked(GroupSixBox))
                            return EmbeddedData.ReadInt32(58864) != 0;
                    }
                }

                // Fallback when no earlier branch returned; every path ends in a stored value read
                // from EmbeddedData rather than a literal.
                return EmbeddedData.ReadInt32(58868) != 0;
            }
        }
        /// <summary>
        /// Decides whether the report critique is included; same block order as HasAnhang, using
        /// each group's flag box instead of its attachment or Urteil box.
        /// </summary>
        private bool HasBerichtskritik
        {
            get
            {
                // Takes precedence over every box on the page: when SingletonHolder493 reports
                // true for the current context, the stored value is returned without looking at
                // the boxes.
                if (SingletonHolder493.Get(Holder0103.GetCurrentContext()))
                    return EmbeddedData.ReadInt32(58872) != 0;

                if (ServiceHolder110.Flag(BorderOne) == 0)
                {
                    if (StaticHolder0014.IsChecked(FourthOptionRadioBox))
                    {
                        if (!StaticHolder0014.IsChecked(GroupOneFlagBox))
                            return (StaticHolder0014.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58876);
                        else
                            return EmbeddedData.ReadInt32(58880) != 0;
                    }
                }

                if (ServiceHolder110.Flag(BorderThree) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupTwoDirectBox))
                    {
                        if (!StaticHolder0014.IsChecked(GroupTwoFlagBox))
                            return (StaticHolder0014.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58884);
                        else
                            return EmbeddedData.ReadInt32(58888) != 0;
                    }
                }

                if (ServiceHolder110.Flag(BorderFive) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupThreeDirectBox))
                    {
                        if (!StaticHolder0014.IsChecked(GroupThreeFlagBox))
                            return (StaticHolder0014.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58892);
                        else
                            return EmbeddedData.ReadInt32(58896) != 0;
                    }
                }

                return EmbeddedData.ReadInt32(58900) != 0;
            }
        }
        /// <summary>
        /// Decides whether the judgment is included; each group is consulted only when its border
        /// flag is zero and its direct box is ticked.
        /// </summary>
        private bool HasUrteil
        {
            get
            {
                if (SingletonHolder493.Get(Holder0103.GetCurrentContext()))
                    return EmbeddedData.ReadInt32(58904) != 0;

                if (ServiceHolder110.Flag(BorderOne) == 0 && StaticHolder0014.IsChecked(FourthOptionRadioBox))
                {
                    if (!StaticHolder0014.IsChecked(EighthOptionRadioBox))
                        return (StaticHolder0014.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58908);
                    else
                        return EmbeddedData.ReadInt32(58912) != 0;
                }

                if (ServiceHolder110.Flag(BorderThree) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupTwoDirectBox))
                    {
                        if (!StaticHolder0014.IsChecked(GroupTwoUrteilBox))
                            return (StaticHolder0014.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58916);
                        else
                            return EmbeddedData.ReadInt32(58920) != 0;
                    }
                }

                if (ServiceHolder110.Flag(BorderFive) == 0 && StaticHolder0014.IsChecked(GroupThreeDirectBox))
                {
                    if (!StaticHolder0014.IsChecked(GroupThreeUrteilBox))
                        return (StaticHolder0014.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58924);
                    else
                        return EmbeddedData.ReadInt32(58928) != 0;
                }

                return EmbeddedData.ReadInt32(58932) != 0;
            }
        }

        /// <summary>
        /// Decides whether the step stops; the first matching branch wins.
        /// </summary>
        private bool StopJap
        {
            get
            {
                // The && binds tighter than ||, so the BorderSeven test alone is enough to take
                // this branch even when SingletonHolder493 returns false; the stop boxes only
                // matter together with SingletonHolder493 and BorderSix.
                if (SingletonHolder493.Get(Holder0103.GetCurrentContext())
                    && (CheckedStateChecker.Check(BorderSix)
                        && (StaticHolder0014.IsChecked(StopOneBox) || StaticHolder0014.IsChecked(StopTwoBox)
                            || StaticHolder0014.IsChecked(StopThreeBox) || StaticHolder0014.IsChecked(StopFourBox)))
                    || CheckedStateChecker.Check(BorderSeven) && !StaticHolder0014.IsChecked(StopGroupBox))
                {
                    return EmbeddedData.ReadInt32(58936) != 0;
                }

                // Each condition in this nested block must hold, and GroupSixBox and
                // GroupSixAltBox must both be unticked, before the stored value is returned.
                if (SelfHolder007.Get(Holder0103.GetCurrentContext()))
                {
                    if (Aperture.Get(this))
                    {
                        bool? state = NullableBoolConverter.Convert(SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()));
                        if (Slot1252.Check(ref state))
                        {
                            // Re-read for the same reason as in HasAnhang: the previous check may
                            // have changed state through the ref parameter.
                            state = NullableBoolConverter.Convert(SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()));
                            if (HistoryStack.Check(ref state) && ServiceHolder110.Flag(BorderEight) == 0 && !StaticHolder0014.IsChecked(GroupSixBox))
                            {
                                if (!StaticHolder0014.IsChecked(GroupSixAltBox))
                                    return EmbeddedData.ReadInt32(58940) != 0;
                            }
                        }
                    }
                }

                if (ServiceHolder110.Flag(BorderOne) == 0)
                {
                    // All three boxes must be ticked; any single unticked one lets evaluation fall
                    // through to the BorderThree group.
                    if (StaticHolder0014.IsChecked(FirstOptionRadioBox) && StaticHolder0014.IsChecked(FourthOptionRadioBox) && StaticHolder0014.IsChecked(GroupOneCheckedBox))
                        return EmbeddedData.ReadInt32(58944) != 0;
                }

                if (ServiceHolder110.Flag(BorderThree) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupTwoDirectBox))
                    {
                        if (StaticHolder0014.IsChecked(EighteenthOptionRadioBox))
                            return EmbeddedData.ReadInt32(58948) != 0;
                    }
                }

                if (ServiceHolder110.Flag(BorderFive) == 0)
                {
                    if (StaticHolder0014.IsChecked(GroupThreeDirectBox))
                    {
                        if (StaticHolder0014.IsChecked(GroupThreeCheckedBox))
                            return EmbeddedData.ReadInt32(58952) != 0;
                    }
                }

                return EmbeddedData.ReadInt32(58956) != 0;
            }
        }

        #endregion
    }
}
