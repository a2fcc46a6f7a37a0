using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;
using GarlaLio.DataAccess;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
            
        /// <summary>
        /// A null document yields an empty item with the default level and sum level, not the ones
        /// passed in.
        /// </summary>
        protected virtual ReportItem GetReportItem(WpDocument wpDocument, int level, int sumLevel)
        {
            var item = new ReportItem();
                if (wpDocument != null)
                {
                    item.Level = level;
                    item.SumLevel = sumLevel;
                    item.DocumentName = wpDocument.GetWpDocumentName();
                    item.DocumentId = wpDocument.WpDocumentId;
                    item.CommentId = wpDocument.WpCommentId;
                    item.WpDocument = wpDocument;
                }
            return item;
        }

        protected ReportItem GetReportItem(string documentName, int level, int sumLevel)
        {
            var reportItem = new ReportItem { Level = level, SumLevel = sumLevel, DocumentName = documentName };
            return reportItem;
        }

        protected double[] GetReportSum()
        {
            return GetReportSum(Items.ToList());
        }

        protected double[] GetReportSum(List<ReportItem> _items2Sum)
        {
            var itemsToAdd = _items2Sum;

            double goal = 0;
            double result = 0;

            if (itemsToAdd != null)
            {
                foreach (var reportItem in itemsToAdd)
                {
                    // Items with no document or an inactive status count only when their measure
                    // name is known and the measure takes part in the report sum. Items with an
                    // active document always count.
                    if (reportItem.DocumentItem == null || reportItem.DocumentItem.Status < (int)WpDocumentStatusesEnum.Active)
                    {
                        if (!WpDocumentMeasureManager.IsMeasureName(reportItem.MeasureName))
                        {
                            continue;
                        }

                        if (!WpDocumentMeasureManager.IsReportSumActive(reportItem.MeasureName))
                        {
                            continue;
                        }
                    }

                    if (reportItem.Goal != null)
                    {
                        goal += (double) reportItem.Goal;
                    }

                    if (reportItem.Result != null)
                    {
                        result += (double) reportItem.Result;
                    }
                }
            }

            // Only the first two slots are set, goal then result. The third slot stays 0.
            var resultArray = new double[3];
            resultArray[0] = goal;
            resultArray[1] = result;
            return resultArray;
        }

        /// <summary>
        /// Sums a run of Items starting at the item whose looked-up document equals _startDoc by
        /// reference. Both sums stay null when _startDoc is null, no item matches, or the run
        /// length is below one.
        /// </summary>
        protected double?[] GetReportSum(WpDocument _startDoc, int? _length)
        {
            double? goalSum = null;
            double? resultSum = null;
           
            if (_startDoc != null)
            {
                try
                {
                    var funToSelectStartItem = new Predicate<ReportItem>(s => GetReportItem(s.DocumentId) == _startDoc);

                    var startIdx = Items.FindIndex(funToSelectStartItem);

                    // A null length means the rest of the list, so with 10 items and a start at
                    // index 4 the run covers 6 items. If no item matches, startIdx is -1 and the
                    // length is computed but never used.
                    if (_length == null) _length = Items.Count - startIdx;

                    if (startIdx >= 0)
                    {
                        if (_length != null)
                        {
                            if (((int) _length) >= 1)
                            {
                                // GetRange throws when startIdx plus length runs past Count. That
                                // ArgumentException is not an ArgumentNullException, so the catch
                                // below does not swallow it.
                                var itemsToAdd = Items.GetRange(startIdx, (int) _length);

                                var values = (GetReportSum(itemsToAdd));

                                goalSum = values[0];
                                resultSum = values[1];
                            }
                        }
                    }
                }
                catch (ArgumentNullException)
                {
                }
            }

            var resultArray = new double?[3];

            resultArray[0] = goalSum;
            resultArray[1] = resultSum;
            return resultArray;
        }

        protected double?[] GetReportSum(WpDocument _startDoc)
        {
            return GetReportSum(_startDoc, null);
        }
    }
}
