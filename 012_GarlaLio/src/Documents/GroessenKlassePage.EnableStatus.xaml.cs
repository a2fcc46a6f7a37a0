/*
 * Computes two page flags, each by one fixed precedence: a group-mode check first, then the groups
 * under BorderOne, BorderThree and BorderFive in that order, and finally a stored fallback. Within
 * a group, a checked selecting box hands the decision to that group, and a second box then chooses
 * between a stored value alone and a match of a checked box against a stored number. Both
 * properties recompute on every get and cache nothing.
 */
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
        /// The first group whose border reports visibility 0 and whose selecting box is checked
        /// decides the result, and later groups are not consulted even if they would give a
        /// different answer.
        /// </summary>
        private bool HasBerichtskritik
        {
            get
            {
                // Takes precedence over every box on the page: when GroupModeActiveCheck reports
                // true for the current context, the stored value is returned without looking at
                // the boxes.
                if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()))
                    return EmbeddedData.ReadInt32(58872) != 0;

                if (VisibilityReader.GetVisibility(BorderOne) == 0)
                {
                    if (CheckStateReader.IsChecked(FourthOptionRadioBox))
                    {
                        // With the flag box unchecked, the result is whether the checked box
                        // agrees with the stored number: checked with a stored 1 gives true,
                        // unchecked with a stored 0 gives true, and a stored 2 gives false either
                        // way.
                        if (!CheckStateReader.IsChecked(GroupOneFlagBox))
                            return (CheckStateReader.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58876);
                        else
                            return EmbeddedData.ReadInt32(58880) != 0;
                    }
                }

                if (VisibilityReader.GetVisibility(BorderThree) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupTwoDirectBox))
                    {
                        if (!CheckStateReader.IsChecked(GroupTwoFlagBox))
                            return (CheckStateReader.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58884);
                        else
                            return EmbeddedData.ReadInt32(58888) != 0;
                    }
                }

                if (VisibilityReader.GetVisibility(BorderFive) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupThreeDirectBox))
                    {
                        if (!CheckStateReader.IsChecked(GroupThreeFlagBox))
                            return (CheckStateReader.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58892);
                        else
                            return EmbeddedData.ReadInt32(58896) != 0;
                    }
                }

                // Reached when no group has both a border at visibility 0 and a checked selecting
                // box, including when all three borders report nonzero.
                return EmbeddedData.ReadInt32(58900) != 0;
            }
        }
        /// <summary>
        /// Follows the same precedence as HasBerichtskritik, but the first group's branch is chosen
        /// by EighthOptionRadioBox and the other two by their Urteil boxes, each with its own
        /// stored offsets.
        /// </summary>
        private bool HasUrteil
        {
            get
            {
                if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()))
                    return EmbeddedData.ReadInt32(58904) != 0;

                // Joining both tests in one condition behaves like the nested form, so an
                // unmatched group falls through to the next.
                if (VisibilityReader.GetVisibility(BorderOne) == 0 && CheckStateReader.IsChecked(FourthOptionRadioBox))
                {
                    if (!CheckStateReader.IsChecked(EighthOptionRadioBox))
                        return (CheckStateReader.IsChecked(GroupOneCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58908);
                    else
                        return EmbeddedData.ReadInt32(58912) != 0;
                }

                if (VisibilityReader.GetVisibility(BorderThree) == 0)
                {
                    if (CheckStateReader.IsChecked(GroupTwoDirectBox))
                    {
                        if (!CheckStateReader.IsChecked(GroupTwoUrteilBox))
                            return (CheckStateReader.IsChecked(EighteenthOptionRadioBox) ? 1 : 0) == EmbeddedData.ReadInt32(58916);
                        else
                            return EmbeddedData.ReadInt32(58920) != 0;
                    }
                }

                if (VisibilityReader.GetVisibility(BorderFive) == 0 && CheckStateReader.IsChecked(GroupThreeDirectBox))
                {
                    if (!CheckStateReader.IsChecked(GroupThreeUrteilBox))
                        return (CheckStateReader.IsChecked(GroupThreeCheckedBox) ? 1 : 0) == EmbeddedData.ReadInt32(58924);
                    else
                        return EmbeddedData.ReadInt32(58928) != 0;
                }

                // Stored fallback when no group decides.
                return EmbeddedData.ReadInt32(58932) != 0;
            }
        }

        #endregion
    }
}
