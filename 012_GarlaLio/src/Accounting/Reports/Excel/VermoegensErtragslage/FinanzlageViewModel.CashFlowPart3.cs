/*
 * Assembles a fixed sequence of twelve row view models for this partial view model, along with the
 * small helpers and state that go with it. BuildItemList creates each row and assigns its settings
 * one property at a time through nested static setter classes. It then passes the configured row,
 * together with documentValues, to PopulateItem and appends it, so list position matches
 * construction order. Row flags come from EmbeddedData and row texts from StringPool, both read by
 * integer position. Two get-only sign-item lists and two untyped transaction-table properties
 * complete the state declared here.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Holders;
using Microsoft.Win32;
using OfficeOpenXml;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.MVVM.ViewModel;
using System;
using System.Collections.Generic;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Each call creates twelve new rows in a new list, so rows are never shared between calls.
        /// Every row follows one template. The flags are read at EmbeddedData positions that rise
        /// by four per read, from 108372 for row 1's display flag to 108428 for row 12's enabled
        /// flag.
        /// </summary>
        private List<FinanzlageItemViewModel> BuildItemList()
        {
            var Liste = new List<FinanzlageItemViewModel>();

            var Item1 = new FinanzlageItemViewModel();
            // Each row copies the current averageMode value at build time. Because a bool is
            // copied, a later change to the field does not reach rows already built.
            RowAverageMode.Set(Item1, averageMode);
            // In rows 1 to 9, SharedHolder0513 always pairs with Holder0492, and DefaultHolder39
            // with EditCommandFactory. Rows 1, 3, 5 and 6 use the first pair; rows 2, 4, 7, 8 and
            // 9 use the second.
            RowSignItems.Set(Item1, SharedHolder0513.Create(this));
            // Any nonzero stored value makes the row displayed; only zero hides it.
            RowToBeDisplayed.Set(Item1, EmbeddedData.ReadInt32(108372) != 0);
            // VisualProperties always gets exactly four entries. In rows 1 to 9, all four are the
            // same pooled string, read four times from one position.
            var Texts1 = new List<string>();
            Texts1.Add(StringPool.ReadPackedString(482725));
            Texts1.Add(StringPool.ReadPackedString(482725));
            Texts1.Add(StringPool.ReadPackedString(482725));
            Texts1.Add(StringPool.ReadPackedString(482725));
            RowVisualProperties.Set(Item1, Texts1);
            // Each row gets its own delegate instance, but every one calls RefreshSums on this
            // same view model, so a refresh triggered from any row runs through one shared method.
            RowRefreshMethod.Set(Item1, new Action(RefreshSums));
            RowEditCommand.Set(Item1, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item1, StringPool.ReadPackedString(482806));
            // The row is fully configured before PopulateItem receives it with documentValues and
            // before it is appended. The list therefore only ever holds rows that have passed
            // through PopulateItem.
            PopulateItem(Item1, documentValues);
            Liste.Add(Item1);

            // Row 2 differs from row 1 only in its sign-item and edit-command sources and in the
            // positions it reads.
            var Item2 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item2, averageMode);
            RowSignItems.Set(Item2, DefaultHolder39.Create(this));
            RowToBeDisplayed.Set(Item2, EmbeddedData.ReadInt32(108376) != 0);
            var Texts2 = new List<string>();
            Texts2.Add(StringPool.ReadPackedString(482879));
            Texts2.Add(StringPool.ReadPackedString(482879));
            Texts2.Add(StringPool.ReadPackedString(482879));
            Texts2.Add(StringPool.ReadPackedString(482879));
            RowVisualProperties.Set(Item2, Texts2);
            RowRefreshMethod.Set(Item2, new Action(RefreshSums));
            RowEditCommand.Set(Item2, EditCommandFactory.Create(this));
            RowWetSigningPostProcess.Set(Item2, StringPool.ReadPackedString(482966));
            PopulateItem(Item2, documentValues);
            Liste.Add(Item2);

            // Row 3 repeats row 1's pair of sources.
            var Item3 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item3, averageMode);
            RowSignItems.Set(Item3, SharedHolder0513.Create(this));
            RowToBeDisplayed.Set(Item3, EmbeddedData.ReadInt32(108380) != 0);
            var Texts3 = new List<string>();
            Texts3.Add(StringPool.ReadPackedString(483039));
            Texts3.Add(StringPool.ReadPackedString(483039));
            Texts3.Add(StringPool.ReadPackedString(483039));
            Texts3.Add(StringPool.ReadPackedString(483039));
            RowVisualProperties.Set(Item3, Texts3);
            RowRefreshMethod.Set(Item3, new Action(RefreshSums));
            RowEditCommand.Set(Item3, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item3, StringPool.ReadPackedString(483189));
            PopulateItem(Item3, documentValues);
            Liste.Add(Item3);

            var Item4 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item4, averageMode);
            RowSignItems.Set(Item4, DefaultHolder39.Create(this));
            RowToBeDisplayed.Set(Item4, EmbeddedData.ReadInt32(108384) != 0);
            var Texts4 = new List<string>();
            Texts4.Add(StringPool.ReadPackedString(483262));
            Texts4.Add(StringPool.ReadPackedString(483262));
            Texts4.Add(StringPool.ReadPackedString(483262));
            Texts4.Add(StringPool.ReadPackedString(483262));
            RowVisualProperties.Set(Item4, Texts4);
            RowRefreshMethod.Set(Item4, new Action(RefreshSums));
            RowEditCommand.Set(Item4, EditCommandFactory.Create(this));
            RowWetSigningPostProcess.Set(Item4, StringPool.ReadPackedString(483375));
            PopulateItem(Item4, documentValues);
            Liste.Add(Item4);

            var Item5 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item5, averageMode);
            RowSignItems.Set(Item5, SharedHolder0513.Create(this));
            RowToBeDisplayed.Set(Item5, EmbeddedData.ReadInt32(108388) != 0);
            var Texts5 = new List<string>();
            Texts5.Add(StringPool.ReadPackedString(483448));
            Texts5.Add(StringPool.ReadPackedString(483448));
            Texts5.Add(StringPool.ReadPackedString(483448));
            Texts5.Add(StringPool.ReadPackedString(483448));
            RowVisualProperties.Set(Item5, Texts5);
            RowRefreshMethod.Set(Item5, new Action(RefreshSums));
            RowEditCommand.Set(Item5, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item5, StringPool.ReadPackedString(483551));
            PopulateItem(Item5, documentValues);
            Liste.Add(Item5);

            // Row 6 repeats row 5's pair of sources, which ends the strict alternation seen in
            // rows 1 to 5.
            var Item6 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item6, averageMode);
            RowSignItems.Set(Item6, SharedHolder0513.Create(this));
            RowToBeDisplayed.Set(Item6, EmbeddedData.ReadInt32(108392) != 0);
            var Texts6 = new List<string>();
            Texts6.Add(StringPool.ReadPackedString(479837));
            Texts6.Add(StringPool.ReadPackedString(479837));
            Texts6.Add(StringPool.ReadPackedString(479837));
            Texts6.Add(StringPool.ReadPackedString(479837));
            RowVisualProperties.Set(Item6, Texts6);
            RowRefreshMethod.Set(Item6, new Action(RefreshSums));
            RowEditCommand.Set(Item6, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item6, StringPool.ReadPackedString(483624));
            PopulateItem(Item6, documentValues);
            Liste.Add(Item6);

            // Rows 7, 8 and 9 all use the DefaultHolder39 and EditCommandFactory pair.
            var Item7 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item7, averageMode);
            RowSignItems.Set(Item7, DefaultHolder39.Create(this));
            RowToBeDisplayed.Set(Item7, EmbeddedData.ReadInt32(108396) != 0);
            var Texts7 = new List<string>();
            Texts7.Add(StringPool.ReadPackedString(479993));
            Texts7.Add(StringPool.ReadPackedString(479993));
            Texts7.Add(StringPool.ReadPackedString(479993));
            Texts7.Add(StringPool.ReadPackedString(479993));
            RowVisualProperties.Set(Item7, Texts7);
            RowRefreshMethod.Set(Item7, new Action(RefreshSums));
            RowEditCommand.Set(Item7, EditCommandFactory.Create(this));
            RowWetSigningPostProcess.Set(Item7, StringPool.ReadPackedString(483697));
            PopulateItem(Item7, documentValues);
            Liste.Add(Item7);

            var Item8 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item8, averageMode);
            RowSignItems.Set(Item8, DefaultHolder39.Create(this));
            RowToBeDisplayed.Set(Item8, EmbeddedData.ReadInt32(108400) != 0);
            var Texts8 = new List<string>();
            Texts8.Add(StringPool.ReadPackedString(483770));
            Texts8.Add(StringPool.ReadPackedString(483770));
            Texts8.Add(StringPool.ReadPackedString(483770));
            Texts8.Add(StringPool.ReadPackedString(483770));
            RowVisualProperties.Set(Item8, Texts8);
            RowRefreshMethod.Set(Item8, new Action(RefreshSums));
            RowEditCommand.Set(Item8, EditCommandFactory.Create(this));
            RowWetSigningPostProcess.Set(Item8, StringPool.ReadPackedString(483801));
            PopulateItem(Item8, documentValues);
            Liste.Add(Item8);

            var Item9 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item9, averageMode);
            RowSignItems.Set(Item9, DefaultHolder39.Create(this));
            RowToBeDisplayed.Set(Item9, EmbeddedData.ReadInt32(108404) != 0);
            var Texts9 = new List<string>();
            Texts9.Add(StringPool.ReadPackedString(483874));
            Texts9.Add(StringPool.ReadPackedString(483874));
            Texts9.Add(StringPool.ReadPackedString(483874));
            Texts9.Add(StringPool.ReadPackedString(483874));
            RowVisualProperties.Set(Item9, Texts9);
            RowRefreshMethod.Set(Item9, new Action(RefreshSums));
            RowEditCommand.Set(Item9, EditCommandFactory.Create(this));
            RowWetSigningPostProcess.Set(Item9, StringPool.ReadPackedString(483913));
            PopulateItem(Item9, documentValues);
            Liste.Add(Item9);

            // Rows 10 to 12 differ from rows 1 to 9 in three ways. Their source is the shared
            // allSignItems instance rather than a new object per row, their four texts are empty
            // strings, and each has an extra RowIsEnabled call.
            var Item10 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item10, averageMode);
            // Rows 10, 11 and 12 all receive the same allSignItems reference. An item added to or
            // removed from that list therefore shows up in all three rows at once.
            RowSignItems.Set(Item10, allSignItems);
            RowToBeDisplayed.Set(Item10, EmbeddedData.ReadInt32(108408) != 0);
            var Texts10 = new List<string>();
            // Empty strings still fill all four slots, keeping the entry count equal to that of
            // rows 1 to 9.
            Texts10.Add("");
            Texts10.Add("");
            Texts10.Add("");
            Texts10.Add("");
            RowVisualProperties.Set(Item10, Texts10);
            RowRefreshMethod.Set(Item10, new Action(RefreshSums));
            RowEditCommand.Set(Item10, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item10, StringPool.ReadPackedString(483986));
            // The enabled flag is read from the position right after the display flag, so each of
            // rows 10 to 12 consumes two flags. Row 10, for example, reads 108408 for display and
            // 108412 for enabled.
            RowIsEnabled.Set(Item10, EmbeddedData.ReadInt32(108412) != 0);
            PopulateItem(Item10, documentValues);
            Liste.Add(Item10);

            var Item11 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item11, averageMode);
            RowSignItems.Set(Item11, allSignItems);
            RowToBeDisplayed.Set(Item11, EmbeddedData.ReadInt32(108416) != 0);
            var Texts11 = new List<string>();
            Texts11.Add("");
            Texts11.Add("");
            Texts11.Add("");
            Texts11.Add("");
            RowVisualProperties.Set(Item11, Texts11);
            RowRefreshMethod.Set(Item11, new Action(RefreshSums));
            RowEditCommand.Set(Item11, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item11, StringPool.ReadPackedString(484059));
            RowIsEnabled.Set(Item11, EmbeddedData.ReadInt32(108420) != 0);
            PopulateItem(Item11, documentValues);
            Liste.Add(Item11);

            // Row 12 closes the flag sequence, reading display at 108424 and enabled at 108428.
            var Item12 = new FinanzlageItemViewModel();
            RowAverageMode.Set(Item12, averageMode);
            RowSignItems.Set(Item12, allSignItems);
            RowToBeDisplayed.Set(Item12, EmbeddedData.ReadInt32(108424) != 0);
            var Texts12 = new List<string>();
            Texts12.Add("");
            Texts12.Add("");
            Texts12.Add("");
            Texts12.Add("");
            RowVisualProperties.Set(Item12, Texts12);
            RowRefreshMethod.Set(Item12, new Action(RefreshSums));
            RowEditCommand.Set(Item12, Holder0492.Create(this));
            RowWetSigningPostProcess.Set(Item12, StringPool.ReadPackedString(484132));
            RowIsEnabled.Set(Item12, EmbeddedData.ReadInt32(108428) != 0);
            PopulateItem(Item12, documentValues);
            Liste.Add(Item12);

            // Row order in the returned list is fixed: index 0 holds row 1 and index 11 holds row
            // 12.
            return Liste;
        }

        // Row-setup proxies of the builders above: each sets the row member that BuildItems sets by
        // name, in the same order (AverageMode, SignItems, ToBeDisplayed, VisualProperties,
        // RefreshMethod, EditCommand, WetSigningPostProcess, IsEnabled).
        static class RowAverageMode { internal static void Set(FinanzlageItemViewModel item, bool value) => item.AverageMode = value; }
        /// <summary>
        /// Stores the list reference itself rather than a copy, which is what lets rows 10 to 12
        /// share allSignItems.
        /// </summary>
        static class RowSignItems { internal static void Set(FinanzlageItemViewModel item, List<SignItem> value) => item.SignItems = value; }
        /// <summary>
        /// Takes the already converted bool, so the nonzero test happens at the call site, not
        /// here.
        /// </summary>
        static class RowToBeDisplayed { internal static void Set(FinanzlageItemViewModel item, bool value) => item.ToBeDisplayed = value; }
        /// <summary>
        /// Assigns the caller's list directly, so each Texts list built in BuildItemList becomes
        /// that row's own VisualProperties instance.
        /// </summary>
        static class RowVisualProperties { internal static void Set(FinanzlageItemViewModel item, List<string> value) => item.VisualProperties = value; }
        /// <summary>
        /// Stores the delegate as given; the setter neither wraps nor invokes it.
        /// </summary>
        static class RowRefreshMethod { internal static void Set(FinanzlageItemViewModel item, Action value) => item.RefreshMethod = value; }
        /// <summary>
        /// The value is a System.Windows.Input.ICommand, the interface WPF command bindings work
        /// with.
        /// </summary>
        static class RowEditCommand { internal static void Set(FinanzlageItemViewModel item, System.Windows.Input.ICommand value) => item.EditCommand = value; }
        static class RowWetSigningPostProcess { internal static void Set(FinanzlageItemViewModel item, string value) => item.WetSigningPostProcess = value; }
        /// <summary>
        /// Only rows 10 to 12 call this. Rows 1 to 9 keep whatever IsEnabled value the row holds
        /// after construction.
        /// </summary>
        static class RowIsEnabled { internal static void Set(FinanzlageItemViewModel item, bool value) => item.IsEnabled = value; }

        // The row edit commands and the rows' own sign-item lists are built by code that is not
        // part of this build.
        static class Holder0492 { internal static System.Windows.Input.ICommand Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row edit command is not part of this build"); }
        static class EditCommandFactory { internal static System.Windows.Input.ICommand Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row edit command is not part of this build"); }
        static class SharedHolder0513 { internal static List<SignItem> Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row sign items are not part of this build"); }
        static class DefaultHolder39 { internal static List<SignItem> Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row sign items are not part of this build"); }

        // Sign items and transaction tables of the inflow/outflow rows (BuildFinanceItems).
        List<SignItem> InflowSignItems { get; } = new List<SignItem>();
        /// <summary>
        /// Get-only with an initializer, so the list instance stays fixed for the view model's
        /// lifetime and only its contents can change. It starts empty, like InflowSignItems.
        /// </summary>
        List<SignItem> OutflowSignItems { get; } = new List<SignItem>();
        /// <summary>
        /// Typed as object and settable, it holds null until something assigns it, so readers must
        /// handle null. OutflowTransactionTable follows the same rule.
        /// </summary>
        object InflowTransactionTable { get; set; }
        object OutflowTransactionTable { get; set; }
    }
}
