/*
 * Copies into a text box the name of the document created from a given default document within the
 * current Jahresabschluss.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using LinqToDB;

namespace GarlaLio.Accounting.Documents
{
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        private void ShowDocumentIdInTextBox(WpSoftDatabase db, Guid questionId, TextBox tb)
        {
            // Both ids must match; if nothing matches, the box keeps its text.
            var question = db.WpDocuments.FirstOrDefault(d => d.WpDefaultDocumentId == questionId && d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
            if (question != null)
            {
                // An empty name likewise keeps the box's existing text.
                if (!string.IsNullOrEmpty(question.Name))
                {
                    tb.Text = question.Name;
                }
            }
        }
    }
}
