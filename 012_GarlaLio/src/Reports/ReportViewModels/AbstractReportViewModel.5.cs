using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using Microsoft.Win32;
using DocumentFormat.OpenXml;
using ReportGenerator.ReportModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using V = DocumentFormat.OpenXml.Vml;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        protected void FillWithZeros()
        {
            if (ReportItems != null)
            {
                foreach (ReportItem item in ReportItems)
                {
                    // Only items that have at least one equity figure get zeros; items with both
                    // figures null stay null.
                    if (item.EKNachVorVorjahr != null || item.EKVorjahrVorVorjahr != null)
                    {
                        if (item.EKNachVorVorjahr == null)
                        {
                            item.EKNachVorVorjahr = 0;
                        }

                        if (item.EKVorjahrVorVorjahr == null)
                        {
                            item.EKVorjahrVorVorjahr = 0;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Collects the documents for a report section, each kept once in position order. If the
        /// filter matches nothing in DocumentDictionary, it falls back to
        /// UnfilteredDocumentDictionary and takes the deepest level under each parent instead.
        /// </summary>
        protected List<WpDocument> GetAllCorrespondingPositions(Func<KeyValuePair<WpDocument, List<WpDocument>>, bool> documentFilter)
        {
            var finalList = new List<WpDocument>();
            var filteredDocumentList = DocumentDictionary
                .Where(documentFilter)
                .Select(d => d.Key)
                .OrderBy(d => d.PositionNumber)
                .ToList();

            if (filteredDocumentList.Any())
            {
                foreach (var document in filteredDocumentList)
                {
                    var currentDocument = document;

                    var list = DocumentDictionary
                        .Where(d => d.Key.Stufe == currentDocument.Stufe
                                    && d.Key.DocumentLevels == currentDocument.DocumentLevels
                                    && d.Key.DocumentSubLevels == currentDocument.DocumentSubLevels)
                        .Select(d => d.Key)
                        .OrderBy(d => d.PositionNumber)
                        .ToList();

                    list.Add(currentDocument);

                    foreach (var item in list)
                    {
                        // Contains keeps each document once even though groups overlap and the
                        // current document is added again; documents without a name are skipped.
                        if (!finalList.Contains(item) && !string.IsNullOrEmpty(item.Name))
                        {
                            finalList.Add(item);
                        }
                    }
                }
            }
            else
            {
                // The filter is evaluated against the unfiltered dictionary, but the results below
                // are still taken from DocumentDictionary.
                var unfilteredList = UnfilteredDocumentDictionary
                    .Where(documentFilter)
                    .OrderBy(d => d.Key.PositionNumber)
                    .ToList();

                var numList = unfilteredList
                    .Select(d => d.Key.NumberPara)
                    .Distinct();

                foreach (var parentId in numList)
                {

                    // Each parentId comes from unfilteredList, so this group is never empty and
                    // Max does not throw.
                    var maxPosition = unfilteredList
                        .Where(d => d.Key.NumberPara == parentId)
                        .Max(d => d.Key.Stufe);

                    var maxDocList = DocumentDictionary
                        .Where(d => d.Key.NumberPara == parentId && d.Key.Stufe == maxPosition)
                        .Select(d => d.Key)
                        .OrderBy(d => d.PositionNumber)
                        .ToList();

                    maxDocList.ForEach(NotifyDocumentChanged);

                    // Unlike the first branch, this path adds documents without the name check or
                    // duplicate check.
                    finalList.AddRange(maxDocList);
                }
            }

            return finalList;
        }

        protected string GetLetter(int digit, bool isUpperCase)
        {
            // 97 is 'a', so 0 gives "a" and 2 gives "c"; values above 25 run past 'z' into other
            // characters.
            var letter = (char)(digit + 97);

            string retval = letter.ToString();

            retval = isUpperCase ? retval.ToUpper() : retval.ToLower();

            return retval;
        }

        protected void UpdateDocumentVisibility(WpSoftDatabase db, bool isVisible, Guid defaultDocId)
        {
            var doc = db.WpDocuments.FirstOrDefault(d => d.JahresabschlussId == Jahresabschluss.Id && d.WpDefaultDocumentId == defaultDocId);

            if (doc != null)
            {
                // Saves only on an actual change, and does nothing when no document matches this
                // statement and default document.
                if (isVisible != doc.IsVisible)
                {
                    doc.IsVisible = isVisible;
                    db.Save(doc);
                }
            }
        }
    }
}
