using System;
using System.Collections.Generic;
using System.Linq;
using Holders;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary> a simple implementor of a <see cref="Reports.ReportViewModels.IReportViewModel"/>. </summary>
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        /// <summary>
        /// Lays out one level of the report tree: it orders the rows, pairs rows with a following
        /// total row, then spreads two rounded value columns over the rows and recurses into
        /// children with each row's own results as their totals.
        /// </summary>
        private void LayoutNodeRange(IList<Node<ReportItem>> nodes, double? firstTotal, double? secondTotal, int depth)
        {
            if (nodes == null) return;

            depth += EmbeddedData.ReadInt32(22504);

            // Sum of the first column over the rows that have a value, used with firstTotal to
            // find how much rounding remainder this level must absorb.
            double firstSum = nodes
                .Where(node => DelegateCache.Instance.NodeHasValue(node))
                .Sum(node => DelegateCache.Instance.NodeAmount(node));
            double firstRest = EmbeddedData.ReadDouble(22508);
            // The remainder is sum minus total only when a total is given, as at the top level or
            // when the parent produced a value; otherwise the preset starting remainder stays.
            if (SingletonHolder1205.Call(ref firstTotal))
            {
                firstRest = firstSum - DefaultHolder137.Call(ref firstTotal);
            }

            // The second column repeats the same remainder set-up, using the amount check and the
            // average value per row.
            double secondSum = nodes
                .Where(node => DelegateCache.Instance.NodeHasAmount(node))
                .Sum(node => DelegateCache.Instance.ComputeAverageValue(node));
            double secondRest = EmbeddedData.ReadDouble(22516);
            if (SingletonHolder1205.Call(ref secondTotal))
            {
                secondRest = secondSum - DefaultHolder137.Call(ref secondTotal);
            }

            double? value;
            List<Node<ReportItem>> ordered = StaticHolder039.Call();

            // First pass: builds the ordered list of rows from the input list.
            for (int index = EmbeddedData.ReadInt32(22532); index < InstanceHolder00612.Invoke(nodes); index += EmbeddedData.ReadInt32(22564))
            {
                var rowValues = new RowValues();
                Node<ReportItem> node = InstanceHolder1195.Invoke(nodes, index);
                Node<ReportItem> mergedNode = ReportTreeHolder.ReportItemRoot;
                // The row's threshold decides where it is inserted in the ordered list through
                // IsAboveThreshold.
                rowValues.Threshold = SingletonHolder0446.Invoke(Holder36.Invoke(node));

                if (index < InstanceHolder00612.Invoke(nodes) - EmbeddedData.ReadInt32(22536))
                {
                    Node<ReportItem> next = InstanceHolder1195.Invoke(nodes, index + EmbeddedData.ReadInt32(22540));
                    var nodeKey = Holder36.Invoke(node);
                    var nextKey = Holder36.Invoke(next);
                    // A row is paired with the next row only when that row is a total, sits in the
                    // same grid and passes the extra check on its key.
                    if (nodeKey != null && nextKey != null
                        && ItemIsTotalCheck.Invoke(nextKey)
                        && GridRegistry.Invoke(nextKey) == GridRegistry.Invoke(nodeKey)
                        && InstanceHolder1267.Call(InstanceHolder07413.Invoke(nextKey)))
                    {
                        value = SingletonHolder0446.Invoke(nodeKey);
                        // Pairing also needs the first column empty on this row but present on the
                        // total, and the same for the second column; a row that already carries
                        // its own values stays unpaired.
                        if (!SingletonHolder1205.Call(ref value))
                        {
                            value = SingletonHolder0446.Invoke(nextKey);
                            if (SingletonHolder1205.Call(ref value))
                            {
                                value = StaticHolder12.Invoke(nodeKey);
                                if (!SingletonHolder1205.Call(ref value))
                                {
                                    value = StaticHolder12.Invoke(nextKey);
                                    if (SingletonHolder1205.Call(ref value))
                                    {
                                        mergedNode = next;
                                        // The total row is consumed here, so the loop step must
                                        // not visit it again as a row of its own.
                                        index += EmbeddedData.ReadInt32(22544);
                                        // A row without a threshold takes the threshold of its
                                        // total so the pair sorts as one.
                                        if (!SingletonHolder1205.Call(ref rowValues.Threshold))
                                        {
                                            rowValues.Threshold = SingletonHolder0446.Invoke(nextKey);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Finds the insertion point from the rows already ordered; the row goes in after
                // the found position, or at the end when that position is near the end of the
                // list.
                int found = Holder0474.Invoke(ordered, new Predicate<Node<ReportItem>>(rowValues.IsAboveThreshold));
                int insertAt = found + EmbeddedData.ReadInt32(22548);
                if (found < Singleton41.Invoke(ordered) - EmbeddedData.ReadInt32(22552))
                {
                    InstanceHolder09312.Invoke(ordered, insertAt, node);
                }
                else
                {
                    AppendHolder.Invoke(ordered, node);
                }

                // The paired total is inserted right after its row so that the pair stays adjacent
                // in the ordered list.
                if (mergedNode != null)
                {
                    int previous = insertAt;
                    insertAt = previous + EmbeddedData.ReadInt32(22556);
                    if (previous < Singleton41.Invoke(ordered) - EmbeddedData.ReadInt32(22560))
                    {
                        InstanceHolder09312.Invoke(ordered, insertAt, mergedNode);
                    }
                    else
                    {
                        AppendHolder.Invoke(ordered, mergedNode);
                    }
                }
            }

            // Second pass: walks the ordered list and writes the rounded values.
            double? firstValue = null;
            double? secondValue = null;
            int position = EmbeddedData.ReadInt32(22568);
            while (position < Singleton41.Invoke(ordered))
            {
                // Both values are cleared for each row so that a row without data never inherits
                // the previous row's result.
                DoubleNullableResetHelper.Clear(ref firstValue);
                DoubleNullableResetHelper.Clear(ref secondValue);

                Node<ReportItem> current = Singleton119.Invoke(ordered, position);
                // When a row is paired with its total, the values are written to the total row and
                // the row itself is skipped.
                Node<ReportItem> target = current;

                if (position < InstanceHolder00612.Invoke(nodes) - EmbeddedData.ReadInt32(22572))
                {
                    Node<ReportItem> following = Singleton119.Invoke(ordered, position + EmbeddedData.ReadInt32(22576));
                    var currentKey = Holder36.Invoke(current);
                    var followingKey = Holder36.Invoke(following);
                    if (currentKey != null && followingKey != null
                        && ItemIsTotalCheck.Invoke(followingKey)
                        && GridRegistry.Invoke(followingKey) == GridRegistry.Invoke(currentKey)
                        && InstanceHolder1267.Call(InstanceHolder07413.Invoke(followingKey)))
                    {
                        value = SingletonHolder0446.Invoke(currentKey);
                        if (!SingletonHolder1205.Call(ref value))
                        {
                            value = SingletonHolder0446.Invoke(followingKey);
                            if (SingletonHolder1205.Call(ref value))
                            {
                                value = StaticHolder12.Invoke(currentKey);
                                if (!SingletonHolder1205.Call(ref value))
                                {
                                    value = StaticHolder12.Invoke(followingKey);
                                    if (SingletonHolder1205.Call(ref value))
                                    {
                                        target = following;
                                        position += EmbeddedData.ReadInt32(22580);
                                    }
                                }
                            }
                        }
                    }
                }

                if (target != null)
                {
                    var targetKey = Holder36.Invoke(target);
                    // Rows for which either of these two checks holds receive no values and are
                    // not descended into.
                    if (targetKey != null && !InstanceHolder164.Invoke(targetKey) && !InstanceHolder0738.Invoke(targetKey))
                    {
                        value = SingletonHolder0446.Invoke(targetKey);
                        if (SingletonHolder1205.Call(ref value))
                        {
                            if (!Eyelet.Invoke(targetKey))
                            {
                                value = SingletonHolder0446.Invoke(targetKey);
                                // When the row's value exceeds the remaining remainder by more
                                // than the limit, this row absorbs the whole remainder: its
                                // rounded share minus the remainder, after which the remainder is
                                // reset. For example, a share rounding to 10 with a remainder of
                                // 0.3 gives 9.7.
                                if (SentinelSix.Call(DefaultHolder137.Call(ref value)) - SentinelSix.Call(firstRest) > EmbeddedData.ReadDouble(22584))
                                {
                                    value = SingletonHolder0446.Invoke(targetKey);
                                    EdgeList.Call(ref firstValue, SharedHolder1083.Call(DefaultHolder137.Call(ref value) / EmbeddedData.ReadDouble(22592), EmbeddedData.ReadInt32(22600), (MidpointRounding)EmbeddedData.ReadInt32(22604)) - firstRest);
                                    firstRest = EmbeddedData.ReadDouble(22608);
                                }
                                else
                                {
                                    // Otherwise the row gets the preset value and the remainder
                                    // shrinks by the row's rounded share, so the remainder passes
                                    // on to a later, larger row.
                                    EdgeList.Call(ref firstValue, EmbeddedData.ReadDouble(22616));
                                    value = SingletonHolder0446.Invoke(targetKey);
                                    firstRest -= SharedHolder1083.Call(DefaultHolder137.Call(ref value) / EmbeddedData.ReadDouble(22624), EmbeddedData.ReadInt32(22632), (MidpointRounding)EmbeddedData.ReadInt32(22636));
                                }
                            }
                            else
                            {
                                // Rows for which this check holds take the plain rounded share and
                                // leave the remainder unchanged.
                                value = SingletonHolder0446.Invoke(targetKey);
                                EdgeList.Call(ref firstValue, SharedHolder1083.Call(DefaultHolder137.Call(ref value) / EmbeddedData.ReadDouble(22640), EmbeddedData.ReadInt32(22648), (MidpointRounding)EmbeddedData.ReadInt32(22652)));
                            }
                        }

                        // The second column follows the same three cases with its own remainder.
                        value = StaticHolder12.Invoke(targetKey);
                        if (SingletonHolder1205.Call(ref value))
                        {
                            if (!Eyelet.Invoke(targetKey))
                            {
                                value = StaticHolder12.Invoke(targetKey);
                                if (SentinelSix.Call(DefaultHolder137.Call(ref value)) - SentinelSix.Call(secondRest) > EmbeddedData.ReadDouble(22656))
                                {
                                    value = StaticHolder12.Invoke(targetKey);
                                    EdgeList.Call(ref secondValue, SharedHolder1083.Call(DefaultHolder137.Call(ref value) / EmbeddedData.ReadDouble(22664), EmbeddedData.ReadInt32(22672), (MidpointRounding)EmbeddedData.ReadInt32(22676)) - secondRest);
                                    secondRest = EmbeddedData.ReadDouble(22680);
                                }
                                else
                                {
                                    EdgeList.Call(ref secondValue, EmbeddedData.ReadDouble(22688));
                                    value = StaticHolder12.Invoke(targetKey);
                                    secondRest -= SharedHolder1083.Call(DefaultHolder137.Call(ref value) / EmbeddedData.ReadDouble(22696), EmbeddedData.ReadInt32(22704), (MidpointRounding)EmbeddedData.ReadInt32(22708));
                                }
                            }
                            else
                            {
                                value = StaticHolder12.Invoke(targetKey);
                                EdgeList.Call(ref secondValue, SharedHolder1083.Call(DefaultHolder137.Call(ref value) / EmbeddedData.ReadDouble(22712), EmbeddedData.ReadInt32(22720), (MidpointRounding)EmbeddedData.ReadInt32(22724)));
                            }
                        }

                        // A column is written to the row only when a value came out, and each
                        // write also sets the flag that goes with it.
                        if (SingletonHolder1205.Call(ref firstValue))
                        {
                            InstanceHolder12910.Invoke(targetKey, firstValue);
                            StaticHolder0713.Invoke(targetKey, EmbeddedData.ReadInt32(22728) != 0);
                        }

                        if (SingletonHolder1205.Call(ref secondValue))
                        {
                            SingletonSlot41.Invoke(targetKey, secondValue);
                            InstanceHolder0206.Invoke(targetKey, EmbeddedData.ReadInt32(22732) != 0);
                        }

                        // Children are laid out with this row's computed values as their totals,
                        // so each level's rounding matches its parent; null values leave the
                        // children's preset remainders in place.
                        if (ChildrenHolder.Invoke(current) != null)
                        {
                            LayoutNodeRange(ChildrenHolder.Invoke(current), firstValue, secondValue, depth);
                        }
                    }
                }

                // Moves past the current row; a paired total was already skipped above.
                position += EmbeddedData.ReadInt32(22736);
            }
        }

        /// <summary>
        ///     Loads out the tree.
        /// </summary>
        public void LoadTree()
        {
            // Loads the items for the current report item and builds the tree from the root.
            List<ReportItem> items = SharedHolder1282.Invoke(this, InstanceHolder13213.CurrentReportItem);
            BuildReportTree(null, items);
        }
    }
}
