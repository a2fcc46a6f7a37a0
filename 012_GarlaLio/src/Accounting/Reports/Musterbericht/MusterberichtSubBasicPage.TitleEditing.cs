/*
 * Lets the user-edited page title and section headings be cleaned up and written back, and applies
 * settings to the movable regions of user-defined rows. Both edit methods strip a leading number
 * matched by a pattern, trim the rest and stop without changes if nothing remains. Otherwise they
 * update the labels and set IsPageDirty.
 */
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
        /// PageTitle Editieren
        /// </summary>
        public void EditTitle()
        {
            string theString = Title;
            // The number is stripped only when the match starts at index 0. A match further into
            // the title leaves the text untouched.
            var match = _titleNumberExp.Match(theString);
            if (match.Success)
            {
                if (match.Index == 0)
                {
                    theString = theString.Substring(match.Length);
                }
            }
            var newString = theString.Trim();
            // An empty or whitespace-only remainder leaves labels, Title and IsPageDirty
            // unchanged.
            if (string.IsNullOrWhiteSpace(newString) )
                return;
            var tb = TitleLabel;
            var tb2 = Title2Label;

            // TitleSuffix is appended after trimming. Title and every label get this same string,
            // without the stripped number.
            newString = newString + TitleSuffix;
            tb.Text = newString;
            Title = newString;
            // PageHeaderLabel and Title2Label are null-checked, but TitleLabel is written
            // unconditionally.
            if (PageHeaderLabel != null)
                PageHeaderLabel.Text = newString;
            if (tb2 != null)
                tb2.Text = newString;
            IsPageDirty = true;
        }

        /// <summary>
        /// Section Titel ändern.
        /// </summary>
        protected void EditSectionTitle(TextBlock tb)
        {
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
            if (string.IsNullOrWhiteSpace(newString) )
                return;
            // A leading match is put back verbatim, so only the text after it changes. If the
            // pattern matched "2.1 " in "2.1   Kosten ", the result is "2.1 Kosten".
            if (match.Success)
            {
                if (match.Index == 0)
                {
                    tb.Text = match.Value + newString;
                }
                else
                {
                    // A match not at the start was never stripped, so the whole trimmed text is
                    // written.
                    tb.Text = newString;
                }
            }
            else
            {
                tb.Text = newString;
            }
            IsPageDirty = true;
        }

        /// <summary>
        /// Empty virtual hook that derived pages may override.
        /// </summary>
        protected virtual void EditRefresh(TextBlock tb)
        {
            
        }


        #region Benutzerdefinierte Zeilen
        private void RegisterMoveableRegions()
        {
            
            // Without a row list there are no regions to configure.
            if (_userdefinedRows == null)
                return;
            // doppelte Elemente aus der Liste der MoveableRegions entfernen
            var mvrs = _userdefinedRows.Select(x => x.MoveableRegion).Distinct().ToList();
            // Distinct ensures that rows sharing one region cause only a single
            // ApplyRegionSettings call for it.
            mvrs.ForEach(ApplyRegionSettings);
        }

        
        #endregion Benutzerdefinierte Zeilen
    }
}
