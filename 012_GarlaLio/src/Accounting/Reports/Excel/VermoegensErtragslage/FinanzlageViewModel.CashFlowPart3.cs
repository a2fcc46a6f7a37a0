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
        /// Builds the twelve rows in display order; the returned list keeps the order in which the
        /// rows are added. Every row is set up the same way: mode, source, flag, four texts,
        /// refresh hook, command and label are assigned first, and PopulateItem runs last, just
        /// before the row is added. New rows should follow this order so stored values land on a
        /// fully configured row.
        /// </summary>
        private List<FinanzlageItemViewModel> BuildItemList()
        {
            var Liste = new List<FinanzlageItemViewModel>();

            var Item1 = new FinanzlageItemViewModel();
            // averageMode is passed to every row and is read at build time. A later change to
            // averageMode does not reach rows that already exist unless the list is built again.
            StaticHolder0083.Invoke(Item1, averageMode);
            // Rows 1, 3, 5 and 6 take their source from SharedHolder0513, while rows 2, 4, 7, 8
            // and 9 take it from DefaultHolder39. Both are created with this view model.
            Oriel.Invoke(Item1, SharedHolder0513.Create(this));
            // Each row reads its own Int32 from EmbeddedData and turns it into a bool, where any
            // non-zero value means true. Rows 1 to 9 use offsets 4 bytes apart, starting at 108372
            // and ending at 108404 for row 9. A row added in between must not reuse an offset that
            // is already taken.
            InstanceHolder00610.Invoke(Item1, EmbeddedData.ReadInt32(108372) != 0);
            // Each row gets exactly four texts. For rows 1 to 9 all four are the same pooled
            // string, read again for every entry.
            var Texts1 = new List<string>();
            Texts1.Add(StringPool.ReadPackedString(482725));
            Texts1.Add(StringPool.ReadPackedString(482725));
            Texts1.Add(StringPool.ReadPackedString(482725));
            Texts1.Add(StringPool.ReadPackedString(482725));
            StaticHolder0894.Invoke(Item1, Texts1);
            // A new Action is created for each row, but every one of them is bound to this
            // instance's RefreshSums. A change on any row therefore refreshes the totals of this
            // whole view model.
            InstanceHolder13711.Invoke(Item1, new Action(RefreshSums));
            // The command factory varies from row to row and does not follow the source factory.
            // Rows 1, 3, 5, 6 and 10 to 12 use Holder0492, and rows 2, 4, 7, 8 and 9 use
            // EditCommandFactory.
            InstanceHolder155.Invoke(Item1, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item1, StringPool.ReadPackedString(482806));
            // documentValues is the same source for every row, so each row takes its stored values
            // from the same document.
            PopulateItem(Item1, documentValues);
            Liste.Add(Item1);

            var Item2 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item2, averageMode);
            Oriel.Invoke(Item2, DefaultHolder39.Create(this));
            InstanceHolder00610.Invoke(Item2, EmbeddedData.ReadInt32(108376) != 0);
            var Texts2 = new List<string>();
            Texts2.Add(StringPool.ReadPackedString(482879));
            Texts2.Add(StringPool.ReadPackedString(482879));
            Texts2.Add(StringPool.ReadPackedString(482879));
            Texts2.Add(StringPool.ReadPackedString(482879));
            StaticHolder0894.Invoke(Item2, Texts2);
            InstanceHolder13711.Invoke(Item2, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item2, EditCommandFactory.Create(this));
            InstanceHolder14110.Invoke(Item2, StringPool.ReadPackedString(482966));
            PopulateItem(Item2, documentValues);
            Liste.Add(Item2);

            var Item3 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item3, averageMode);
            Oriel.Invoke(Item3, SharedHolder0513.Create(this));
            InstanceHolder00610.Invoke(Item3, EmbeddedData.ReadInt32(108380) != 0);
            var Texts3 = new List<string>();
            Texts3.Add(StringPool.ReadPackedString(483039));
            Texts3.Add(StringPool.ReadPackedString(483039));
            Texts3.Add(StringPool.ReadPackedString(483039));
            Texts3.Add(StringPool.ReadPackedString(483039));
            StaticHolder0894.Invoke(Item3, Texts3);
            InstanceHolder13711.Invoke(Item3, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item3, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item3, StringPool.ReadPackedString(483189));
            PopulateItem(Item3, documentValues);
            Liste.Add(Item3);

            var Item4 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item4, averageMode);
            Oriel.Invoke(Item4, DefaultHolder39.Create(this));
            InstanceHolder00610.Invoke(Item4, EmbeddedData.ReadInt32(108384) != 0);
            var Texts4 = new List<string>();
            Texts4.Add(StringPool.ReadPackedString(483262));
            Texts4.Add(StringPool.ReadPackedString(483262));
            Texts4.Add(StringPool.ReadPackedString(483262));
            Texts4.Add(StringPool.ReadPackedString(483262));
            StaticHolder0894.Invoke(Item4, Texts4);
            InstanceHolder13711.Invoke(Item4, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item4, EditCommandFactory.Create(this));
            InstanceHolder14110.Invoke(Item4, StringPool.ReadPackedString(483375));
            PopulateItem(Item4, documentValues);
            Liste.Add(Item4);

            var Item5 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item5, averageMode);
            Oriel.Invoke(Item5, SharedHolder0513.Create(this));
            InstanceHolder00610.Invoke(Item5, EmbeddedData.ReadInt32(108388) != 0);
            var Texts5 = new List<string>();
            Texts5.Add(StringPool.ReadPackedString(483448));
            Texts5.Add(StringPool.ReadPackedString(483448));
            Texts5.Add(StringPool.ReadPackedString(483448));
            Texts5.Add(StringPool.ReadPackedString(483448));
            StaticHolder0894.Invoke(Item5, Texts5);
            InstanceHolder13711.Invoke(Item5, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item5, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item5, StringPool.ReadPackedString(483551));
            PopulateItem(Item5, documentValues);
            Liste.Add(Item5);

            var Item6 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item6, averageMode);
            Oriel.Invoke(Item6, SharedHolder0513.Create(this));
            InstanceHolder00610.Invoke(Item6, EmbeddedData.ReadInt32(108392) != 0);
            var Texts6 = new List<string>();
            Texts6.Add(StringPool.ReadPackedString(479837));
            Texts6.Add(StringPool.ReadPackedString(479837));
            Texts6.Add(StringPool.ReadPackedString(479837));
            Texts6.Add(StringPool.ReadPackedString(479837));
            StaticHolder0894.Invoke(Item6, Texts6);
            InstanceHolder13711.Invoke(Item6, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item6, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item6, StringPool.ReadPackedString(483624));
            PopulateItem(Item6, documentValues);
            Liste.Add(Item6);

            var Item7 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item7, averageMode);
            Oriel.Invoke(Item7, DefaultHolder39.Create(this));
            InstanceHolder00610.Invoke(Item7, EmbeddedData.ReadInt32(108396) != 0);
            var Texts7 = new List<string>();
            Texts7.Add(StringPool.ReadPackedString(479993));
            Texts7.Add(StringPool.ReadPackedString(479993));
            Texts7.Add(StringPool.ReadPackedString(479993));
            Texts7.Add(StringPool.ReadPackedString(479993));
            StaticHolder0894.Invoke(Item7, Texts7);
            InstanceHolder13711.Invoke(Item7, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item7, EditCommandFactory.Create(this));
            InstanceHolder14110.Invoke(Item7, StringPool.ReadPackedString(483697));
            PopulateItem(Item7, documentValues);
            Liste.Add(Item7);

            var Item8 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item8, averageMode);
            Oriel.Invoke(Item8, DefaultHolder39.Create(this));
            InstanceHolder00610.Invoke(Item8, EmbeddedData.ReadInt32(108400) != 0);
            var Texts8 = new List<string>();
            Texts8.Add(StringPool.ReadPackedString(483770));
            Texts8.Add(StringPool.ReadPackedString(483770));
            Texts8.Add(StringPool.ReadPackedString(483770));
            Texts8.Add(StringPool.ReadPackedString(483770));
            StaticHolder0894.Invoke(Item8, Texts8);
            InstanceHolder13711.Invoke(Item8, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item8, EditCommandFactory.Create(this));
            InstanceHolder14110.Invoke(Item8, StringPool.ReadPackedString(483801));
            PopulateItem(Item8, documentValues);
            Liste.Add(Item8);

            var Item9 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item9, averageMode);
            Oriel.Invoke(Item9, DefaultHolder39.Create(this));
            InstanceHolder00610.Invoke(Item9, EmbeddedData.ReadInt32(108404) != 0);
            var Texts9 = new List<string>();
            Texts9.Add(StringPool.ReadPackedString(483874));
            Texts9.Add(StringPool.ReadPackedString(483874));
            Texts9.Add(StringPool.ReadPackedString(483874));
            Texts9.Add(StringPool.ReadPackedString(483874));
            StaticHolder0894.Invoke(Item9, Texts9);
            InstanceHolder13711.Invoke(Item9, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item9, EditCommandFactory.Create(this));
            InstanceHolder14110.Invoke(Item9, StringPool.ReadPackedString(483913));
            PopulateItem(Item9, documentValues);
            Liste.Add(Item9);

            // Rows 10 to 12 differ from rows 1 to 9 in three ways. Their source is the shared
            // allSignItems instance rather than a new object per row, their four texts are empty
            // strings, and each has an extra ItemEnabledBinder call.
            var Item10 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item10, averageMode);
            // The same allSignItems instance is assigned to rows 10, 11 and 12.
            Oriel.Invoke(Item10, allSignItems);
            InstanceHolder00610.Invoke(Item10, EmbeddedData.ReadInt32(108408) != 0);
            var Texts10 = new List<string>();
            Texts10.Add("");
            Texts10.Add("");
            Texts10.Add("");
            Texts10.Add("");
            StaticHolder0894.Invoke(Item10, Texts10);
            InstanceHolder13711.Invoke(Item10, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item10, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item10, StringPool.ReadPackedString(483986));
            // This second flag is set before PopulateItem, so the enabled state is already in
            // place when stored values are applied. It reads the Int32 just after this row's first
            // flag (108408, then 108412), which is why the offsets for rows 10 to 12 advance by 8
            // per row instead of 4.
            ItemEnabledBinder.Invoke(Item10, EmbeddedData.ReadInt32(108412) != 0);
            PopulateItem(Item10, documentValues);
            Liste.Add(Item10);

            var Item11 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item11, averageMode);
            Oriel.Invoke(Item11, allSignItems);
            InstanceHolder00610.Invoke(Item11, EmbeddedData.ReadInt32(108416) != 0);
            var Texts11 = new List<string>();
            Texts11.Add("");
            Texts11.Add("");
            Texts11.Add("");
            Texts11.Add("");
            StaticHolder0894.Invoke(Item11, Texts11);
            InstanceHolder13711.Invoke(Item11, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item11, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item11, StringPool.ReadPackedString(484059));
            ItemEnabledBinder.Invoke(Item11, EmbeddedData.ReadInt32(108420) != 0);
            PopulateItem(Item11, documentValues);
            Liste.Add(Item11);

            var Item12 = new FinanzlageItemViewModel();
            StaticHolder0083.Invoke(Item12, averageMode);
            Oriel.Invoke(Item12, allSignItems);
            InstanceHolder00610.Invoke(Item12, EmbeddedData.ReadInt32(108424) != 0);
            var Texts12 = new List<string>();
            Texts12.Add("");
            Texts12.Add("");
            Texts12.Add("");
            Texts12.Add("");
            StaticHolder0894.Invoke(Item12, Texts12);
            InstanceHolder13711.Invoke(Item12, new Action(RefreshSums));
            InstanceHolder155.Invoke(Item12, Holder0492.Create(this));
            InstanceHolder14110.Invoke(Item12, StringPool.ReadPackedString(484132));
            ItemEnabledBinder.Invoke(Item12, EmbeddedData.ReadInt32(108428) != 0);
            PopulateItem(Item12, documentValues);
            Liste.Add(Item12);

            // The list always holds twelve rows and is never empty.
            return Liste;
        }

        // Row-setup proxies of the builders above: each sets the row member that BuildItems sets by
        // name, in the same order (AverageMode, SignItems, ToBeDisplayed, VisualProperties,
        // RefreshMethod, EditCommand, WetSigningPostProcess, IsEnabled).
        static class StaticHolder0083 { internal static void Invoke(FinanzlageItemViewModel item, bool value) => item.AverageMode = value; }
        static class Oriel { internal static void Invoke(FinanzlageItemViewModel item, List<SignItem> value) => item.SignItems = value; }
        static class InstanceHolder00610 { internal static void Invoke(FinanzlageItemViewModel item, bool value) => item.ToBeDisplayed = value; }
        static class StaticHolder0894 { internal static void Invoke(FinanzlageItemViewModel item, List<string> value) => item.VisualProperties = value; }
        static class InstanceHolder13711 { internal static void Invoke(FinanzlageItemViewModel item, Action value) => item.RefreshMethod = value; }
        static class InstanceHolder155 { internal static void Invoke(FinanzlageItemViewModel item, System.Windows.Input.ICommand value) => item.EditCommand = value; }
        static class InstanceHolder14110 { internal static void Invoke(FinanzlageItemViewModel item, string value) => item.WetSigningPostProcess = value; }
        static class ItemEnabledBinder { internal static void Invoke(FinanzlageItemViewModel item, bool value) => item.IsEnabled = value; }

        // The row edit commands and the rows' own sign-item lists are built by code that is not
        // part of this build.
        static class Holder0492 { internal static System.Windows.Input.ICommand Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row edit command is not part of this build"); }
        static class EditCommandFactory { internal static System.Windows.Input.ICommand Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row edit command is not part of this build"); }
        static class SharedHolder0513 { internal static List<SignItem> Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row sign items are not part of this build"); }
        static class DefaultHolder39 { internal static List<SignItem> Create(FinanzlageViewModel owner) => throw new NotSupportedException("the row sign items are not part of this build"); }

        // Sign items and transaction tables of the inflow/outflow rows (BuildFinanceItems).
        List<SignItem> InflowSignItems { get; } = new List<SignItem>();
        List<SignItem> OutflowSignItems { get; } = new List<SignItem>();
        object InflowTransactionTable { get; set; }
        object OutflowTransactionTable { get; set; }
    }
}
