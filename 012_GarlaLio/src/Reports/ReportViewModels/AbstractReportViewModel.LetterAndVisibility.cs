/*
 * Supplies two report view-model helpers: one turns a zero-based index into a letter, and one sets
 * the stored visibility flag of the current Jahresabschluss's document that was created from a
 * given default document.
 */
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

        protected string GetLetter(int digit, bool isUpperCase)
        {
            // Adding 97 maps 0 to 'a' and 1 to 'b', so digit 2 gives "c", or "C" when upper case
            // is requested.
            var letter = (char)(digit + 97);

            string retval = letter.ToString();

            retval = isUpperCase ? retval.ToUpper() : retval.ToLower();

            return retval;
        }

        protected void UpdateDocumentVisibility(WpSoftDatabase db, bool isVisible, Guid defaultDocId)
        {
            // If no document matches this Jahresabschluss and default id, the method does nothing.
            var doc = db.WpDocuments.FirstOrDefault(d => d.JahresabschlussId == Jahresabschluss.Id && d.WpDefaultDocumentId == defaultDocId);

            if (doc != null)
            {
                // Saves only when the flag actually changes, so an unchanged request causes no
                // database write.
                if (isVisible != doc.IsVisible)
                {
                    doc.IsVisible = isVisible;
                    db.Save(doc);
                }
            }
        }
    }
}
