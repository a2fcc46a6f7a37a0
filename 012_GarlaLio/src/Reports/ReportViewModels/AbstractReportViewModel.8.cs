using System;
using System.Collections.Generic;
using System.Linq;
using Holders;
using ReportGenerator.ReportModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel
    {
        /// <summary>
        /// Adds one row per document and recurses into its children, ordered by ID, one level
        /// deeper. A null document adds nothing.
        /// </summary>
        protected void AddIndividualReportItem(WpSoftDatabase db, WpDocument parentDocument, Int32 level, Int32 sumLevel, Boolean invertValues)
        {
            Double? amount1 = null, amount2 = null;
            if (parentDocument != null)
            {
                IEnumerable<WpDocumentValue> docValues = documentValues.Where(dv => dv.DocumentID == parentDocument.ID);
                if (parentDocument.HasValues)
                {
                    // Rows for documents with values take sumLevel + 1, one deeper than the
                    // grouping rows built below.
                    ReportItem reportItem = ReportItem.CreateReportItem(this, parentDocument, level, sumLevel + 1);
                    // Inversion applies to the row's own amounts and withholding only; amounts
                    // filled from linked rows or documents are added unchanged.
                    amount1 = invertValues ? reportItem.Amount1 * -1.0 : reportItem.Amount1;
                    amount2 = invertValues ? reportItem.Amount2 * -1.0 : reportItem.Amount2;
                    if (parentDocument.HasWithholding)
                    {
                        // A missing first amount falls back to the document's own withholding, and
                        // a null withholding becomes zero here, so the first amount is always set
                        // on this path.
                        if (!amount1.HasValue)
                            amount1 = invertValues ? (double)(parentDocument.Withholding.GetValueOrDefault() * Decimal.MinusOne) : (double)parentDocument.Withholding.GetValueOrDefault();
                        if (!amount2.HasValue)
                        {
                            WpDocument percepcionDGRDocument = parentDocument.PercepcionDGRDocument;
                            if (percepcionDGRDocument != null && percepcionDGRDocument.HasWithholding)
                                amount2 = invertValues ? Convert.ToDouble(percepcionDGRDocument.Withholding * -1) : (double)percepcionDGRDocument.Withholding.GetValueOrDefault();
                        }
                    }
                    else
                    {
                        foreach (WpDocumentValue documentValue in docValues.Where(dv => dv.ValueID.HasValue))
                        {
                            // A linked document that already has a report row supplies its amounts
                            // and the loop moves on; only an unreported link is read from the raw
                            // document.
                            ReportItem reportItem2 = Report.ReportItems.FirstOrDefault(ri => ri.DocumentID == documentValue.ValueID);
                            if (reportItem2 != null && (reportItem2.Amount1.HasValue || reportItem2.Amount2.HasValue))
                            {
                                // Each amount is taken from the first source that has one; once
                                // set, later linked values do not add to it despite the summing
                                // form.
                                if (!amount1.HasValue && reportItem2.Amount1.HasValue)
                                    amount1 = amount1.GetValueOrDefault() + reportItem2.Amount1.GetValueOrDefault();
                                if (!amount2.HasValue && reportItem2.Amount2.HasValue)
                                    amount2 = amount2.GetValueOrDefault() + reportItem2.Amount2.GetValueOrDefault();
                                continue;
                            }
                            WpDocument wpDocument = CurrentWpDocuments.FirstOrDefault(d => d.ID == documentValue.ValueID);
                            if (wpDocument != null)
                            {
                                WpDocument pd = wpDocument.PercepcionDGRDocument;
                                if (pd == null && wpDocument.HasValues)
                                {
                                    // With no linked perception document, the second amount is
                                    // looked up one level deeper, from the perception documents of
                                    // the values' own linked documents.
                                    foreach (WpDocumentValue nestedValue in documentValues.Where(dv => dv.DocumentID == wpDocument.ID))
                                    {
                                        WpDocument nestedDocument = CurrentWpDocuments.FirstOrDefault(d => d.ID == nestedValue.ValueID);
                                        if (nestedDocument != null)
                                        {
                                            WpDocument nestedPd = nestedDocument.PercepcionDGRDocument;
                                            if (nestedPd != null && !amount2.HasValue && nestedPd.Amount.HasValue)
                                                amount2 = amount2.GetValueOrDefault() + nestedPd.Amount.GetValueOrDefault();
                                        }
                                    }
                                }
                                if (!amount1.HasValue && wpDocument.Amount.HasValue)
                                    amount1 = amount1.GetValueOrDefault() + wpDocument.Amount.GetValueOrDefault();
                                if (!amount2.HasValue && pd != null && pd.Amount.HasValue)
                                    amount2 = amount2.GetValueOrDefault() + pd.Amount.GetValueOrDefault();
                            }
                        }
                    }
                    reportItem.Amount1 = amount1;
                    reportItem.Amount2 = amount2;
                    // A document with values is a leaf: its children are never visited.
                    Report.ReportItems.Add(reportItem);
                    return;
                }
                List<WpDocument> list = CurrentWpDocuments.Where(cd => cd.ParentID == parentDocument.ID).OrderBy(cd => cd.ID).ToList();
                // Only a document with tax or included-value totals, a child with values, or a
                // code matching both markers while a group row exists gets a row; anything else is
                // dropped along with its whole subtree.
                if (!parentDocument.TotalImpuestos.HasValue && !parentDocument.TotalValoresIncluidos.HasValue && !list.Any(cd => cd.HasValues)
                    && (String.IsNullOrEmpty(parentDocument.Code)
                        || !parentDocument.Code.ToUpper().Contains(StringPool.ReadPackedString(96902))
                        || !parentDocument.Code.ToUpper().Contains(StringPool.ReadPackedString(96931))
                        || !Report.ReportItems.Any(ri => ri.IsGroup)))
                    return;
                ReportItem reportItem3 = ReportItem.CreateReportItem(this, parentDocument, level, sumLevel);
                if (list.Any())
                {
                    // A parent with children shows no amounts of its own; its figures come from
                    // the children.
                    reportItem3.Amount1 = null;
                    reportItem3.Amount2 = null;
                }
                else if (invertValues)
                {
                    if (reportItem3.Amount1.HasValue)
                        reportItem3.Amount1 = reportItem3.Amount1.GetValueOrDefault() * -1.0;
                    if (reportItem3.Amount2.HasValue)
                        reportItem3.Amount2 = reportItem3.Amount2.GetValueOrDefault() * -1.0;
                }
                Report.ReportItems.Add(reportItem3);
                foreach (WpDocument doc in list)
                    this.AddIndividualReportItem(db, doc, level + 1, sumLevel + 1, invertValues);
                // Only groups with two or more children get a summary row. It is built from the
                // parent row before the parent's amounts are cleared again.
                if (list.Count > 1)
                {
                    this.AddSumReportItem(reportItem3, reportItem3.Level, reportItem3.SumLevel);
                    reportItem3.Amount1 = null;
                    reportItem3.Amount2 = null;
                }
            }
        }
    }
}
