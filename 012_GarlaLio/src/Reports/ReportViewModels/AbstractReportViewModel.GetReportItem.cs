/*
 * Builds ReportItem rows for the report: one overload fills an item from a WpDocument, including
 * its ids and the document itself, and the other makes a name-only item.
 */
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
        /// A null document still yields a new, non-null item, but Level, SumLevel and Name are left
        /// unset rather than taken from the arguments.
        /// </summary>
        protected virtual ReportItem GetReportItem(WpDocument wpDocument, int level, int sumLevel)
        {
            var item = new ReportItem();
                if (wpDocument != null)
                {
                    item.Level = level;
                    item.SumLevel = sumLevel;
                    item.Name = wpDocument.UserdefinedNameOrDefault;
                    item.DocumentId = wpDocument.Id;
                    item.CommentId = wpDocument.WpCommentId;
                    item.WpDocument = wpDocument;
                }
            return item;
        }

        /// <summary>
        /// Not virtual, unlike the document overload. DocumentId, CommentId and WpDocument are left
        /// unset.
        /// </summary>
        protected ReportItem GetReportItem(string documentName, int level, int sumLevel)
        {
            var reportItem = new ReportItem { Level = level, SumLevel = sumLevel, Name = documentName };
            return reportItem;
        }

    }
}
