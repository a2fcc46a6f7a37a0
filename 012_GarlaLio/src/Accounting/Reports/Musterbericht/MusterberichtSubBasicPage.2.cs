using System;
using System.Linq;
using System.Windows.Controls;
using LinqToDB.Common;
using MinoTia.Moveable;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

// ReSharper disable once CheckNamespace
namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// Reports the stored user title for Title2Label of this document, year and context. It
        /// returns false with an empty title when the label is missing, no document or value
        /// exists, or the stored value is empty.
        /// </summary>
        public void PageTitleChangedByUser(out bool changedByUser, out string pageTitle)
        {
            pageTitle = string.Empty;
            changedByUser = false;

            var titleBlock = Title2Label;
            if (titleBlock != null)
            {
                var DocumentPersistenceId = string.Empty;
                using (var db = new WpSoftDatabase(WpSingleton.Instance.CurrentJahresabschluss))
                {
                    var defWpDoc = db.WpDocuments
                        .FirstOrDefault(x =>
                            x.WpDefaultDocumentId == WpDefaultDocument.Id &&
                            x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                    if (defWpDoc != null)
                    {
                        var documentValue = db.WpDocumentValues
                            .FirstOrDefault(x =>
                                x.WpDocumentId == defWpDoc.Id &&
                                x.PersistenceId == DocumentPersistenceManager.GetPersistenceId(titleBlock) &&
                                x.ContextId == ContextId);
                        if (documentValue != null)
                            DocumentPersistenceId = documentValue.InputValue;
                    }
                }
                if (!DocumentPersistenceId.IsNullOrEmpty())
                {
                    pageTitle = DocumentPersistenceId;
                    changedByUser = true;
                }
            }
        }

        /// <summary>
        /// PageTitle Editieren
        /// </summary>
        public void EditTitle()
        {
            // Unlike section headings, a leading title number is dropped and not restored, and
            // TitleSuffix is appended instead.
            string theString = Title;
            var match = _titleNumberExp.Match(theString);
            if (match.Success)
            {
                if (match.Index == 0)
                {
                    theString = theString.Substring(match.Length);
                }
            }
            var newString = theString.Trim();
            // A title that is empty after removing the number leaves every label and Title as they
            // were.
            if (string.IsNullOrWhiteSpace(newString) )
                return;
            var tb = TitleLabel;
            var tb2 = Title2Label;

            newString = newString + TitleSuffix;
            tb.Text = newString;
            Title = newString;
            if (PageHeaderLabel != null)
                PageHeaderLabel.Text = newString;
            if (tb2 != null)
                tb2.Text = newString;
            // Only TitleLabel is passed, so persistence tracks the change under that block, not
            // under Title2Label or the header.
            DocumentPersistenceManager.MarkDocumentDirty(this, tb);
        }

        /// <summary>
        /// Section Titel ändern.
        /// </summary>
        protected void EditSectionTitle(TextBlock tb)
        {
            // Only a match at position 0 counts as the section number. A match elsewhere leaves
            // the text intact, and the number is not put back in front.
            string theString = tb.Text;
            var match = _sectionNumberExp.Match(tb.Text);
            if (match.Success)
            {
                if (match.Index == 0)
                {
                    theString = theString.Substring(match.Length);
                }
            }
            var newString = theString.Trim();
            // A heading that is only a number or blank is rejected and nothing is written or
            // marked dirty.
            if (string.IsNullOrWhiteSpace(newString) )
                return;
            if (match.Success)
            {
                if (match.Index == 0)
                {
                    // Puts the matched leading number back unchanged, so a heading like "3.1 Old"
                    // edited to "3.1  New " becomes "3.1 New". The number's own trailing
                    // whitespace is whatever the pattern captured.
                    tb.Text = match.Value + newString;
                }
                else
                {
                    tb.Text = newString;
                }
            }
            else
            {
                tb.Text = newString;
            }
            DocumentPersistenceManager.MarkDocumentDirty(this, tb);
        }

        protected virtual void EditRefresh(TextBlock tb)
        {
            
        }


        #region Benutzerdefinierte Zeilen
        private void RegisterMoveableRegions()
        {
            
            if (_userdefinedRows == null)
                return;
            // doppelte Elemente aus der Liste der MoveableRegions entfernen
            var mvrs = _userdefinedRows.Select(x => x.MoveableRegion).Distinct().ToList();
            mvrs.ForEach(ApplyRegionSettings);
        }

        
        #endregion Benutzerdefinierte Zeilen
    }
}
