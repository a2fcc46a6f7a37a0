/*
 * Builds and shows the save-changes prompt that asks whether unsaved page edits should be kept,
 * and returns the user's choice. The short overloads for no page, one page, a page list or text
 * lines all funnel into the general string-based method, each supplying fixed German titles and
 * texts and YesNoCancel buttons. The page-based overloads turn each page into a line of the form
 * "- Title: ToolTip". The general method picks the wording by how many lines there are and places
 * the joined lines into that text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Documents;

namespace GarlaLio
{
    public static class WpMessages
    {
        /// <summary>
        /// The result text of a check that found nothing to object to (KonzernBasicPage.CheckCanBeFinished).
        /// </summary>
        public const string Ok = "Ok";

        /// <summary>
        /// Plain prompt with no page list and no icon; it does not go through the general method.
        /// </summary>
        public static SynMessageBoxResult ShowSaveChangesDialog()
        {
            return SynMessageBox.Show( "Möchten Sie Ihre Änderungen übernehmen?", "Speichern?", SynMessageBoxButton.YesNoCancel, SynMessageBoxIcons.None );
        }

        public static SynMessageBoxResult ShowSaveChangesDialog(WpBasicPage page)
        {
            var lPages = new List<WpBasicPage>();
            // A null page leaves the list empty, so the general method falls back to the no-page
            // wording.
            if (page != null) lPages.Add(page);

            return ShowSaveChangesDialog(lPages);
        }

        public static SynMessageBoxResult ShowSaveChangesDialog(List<WpBasicPage> pages)
        {
            var lSpages = new List<string>();
            if (pages != null)
            {
                if (pages.Count() > 0)
                {
                    // Strips the "[*]" marker from the title, so a title "Kunde [*]" with tooltip
                    // "Adresse" becomes "- Kunde : Adresse".
                    var lTempStrings = pages.Select(i => "- " + i.Title.Replace("[*]", "") + ": " + i.ToolTip).ToList();
                    lSpages.AddRange(lTempStrings);
                }
            }

            return ShowSaveChangesDialog(lSpages);
        }

        public static SynMessageBoxResult ShowSaveChangesDialog(List<string> pages)
        {
            return ShowSaveChangesDialog(pages, SynMessageBoxButton.YesNoCancel, "Speichern?",
                "Möchten Sie Ihre Änderungen übernehmen?", "Speichern?",
                "Die Seite enthält ungespeicherte Änderungen, die verloren gehen würden, wenn die Seite geschlossen wubrde. Möchten Sie Ihre Änderungen jetzt übernehmen?", "Speichern?",
                "Auf den Seiten sind ungespeicherte Änderungen vorhanden, die verloren gehen würden, wenn die Seite geschlossen wubrde. Möchten Sie Ihre Änderungen jetzt übernehmen?");
        }

        public static SynMessageBoxResult ShowSaveMandantChangesDialog(IEnumerable<WpBasicPage> pages)
        {
            // Hands the pages to the page-based general overload, which keeps only dirty pages.
            return ShowSaveChangesDialog(pages, SynMessageBoxButton.YesNoCancel, "Speichern?",
                "Möchten Sie Ihre Änderungen übernehmen?", "Speichern?",
                "Die als Änderbarer Mandant festgelegte Seite enthält ungespeicherte Änderungen, die verloren gehen würden, wenn die Seite geschlossen wubrde. Möchten Sie Ihre Änderungen jetzt übernehmen?", "Speichern?",
                "Auf den (als Änderbarer Mandant festgelegten) Seiten sind ungespeicherte Änderungen vorhanden, die verloren gehen würden, wenn die Seite geschlossen wubrde. Möchten Sie Ihre Änderungen jetzt übernehmen?");
        }

        public static SynMessageBoxResult ShowSaveChangesDialog(IEnumerable<string> pages, IEnumerable<SynMessageBoxButton> msgButtons, string titleNoPage, string textNoPage, string titleOnePage, string textOnePage, string titleManyPages, string textManyPages)
        {
            SynMessageBoxResult r;
            // A null or empty list shows the no-page text with fixed YesNoCancel buttons; the
            // msgButtons argument is used only when lines are present.
            if (pages == null || pages.Count() == 0)
            {
                r = SynMessageBox.Show(textNoPage, titleNoPage, SynMessageBoxButton.YesNoCancel, SynMessageBoxIcons.Exclamation);
            }
            else
            {
                string lText = "";
                string lTitle = "";
                // Exactly one line selects the one-page wording; two or more select the many-pages
                // wording.
                if (pages.Count() == 1)
                {
                    lText = textOnePage;
                    lTitle = titleOnePage;
                }
                else
                {
                    lText = textManyPages;
                    lTitle = titleManyPages;
                }
                // Each line goes on its own row of the block that is inserted into the text.
                var lChs = string.Join(Environment.NewLine, pages.ToArray());

                var l = lText;
                var temp = new string[1];
                temp[0] = "[CHANGES]";
                // Splits the wording at the "[CHANGES]" marker. For example, "A[CHANGES]B" gives
                // "A" and "B", with the change list placed between them.
                var lSplit = l.Split(temp, StringSplitOptions.None);
                // Only a single marker produces two parts. No marker, or several markers, go to
                // the else branch. None of the fixed texts in this class contains the marker.
                if (lSplit.Count() == 2)
                {
                    // Shows the text before the marker, then the change block framed by two
                    // translated strings, then the text after the marker.
                    r = SynMessageBox.Show(lSplit[0], SynMessagesTranslation.Data(AppTrans.changes) + lChs + SynMessagesTranslation.Data(AppTrans.clickSave), lSplit[1], lTitle, msgButtons, SynMessageBoxIcons.Exclamation);
                }
                else
                {
                    r = SynMessageBox.Show(SynMessages.ReplaceValues(lText, lChs), lTitle, msgButtons, SynMessageBoxIcons.Exclamation);
                }
            }
            return r;
        }

        public static SynMessageBoxResult ShowSaveChangesDialog(IEnumerable<WpBasicPage> pages, IEnumerable<SynMessageBoxButton> msgButtons, string titleNoPage, string textNoPage, string titleOnePage, string textOnePage, string titleManyPages, string textManyPages)
        {
            var lSpages = new List<string>();
            if (pages != null)
            {
                // Only pages with IsPageDirty are listed, so an all-clean set falls through to the
                // no-page wording; the List overload above lists every page unfiltered.
                var lTempStrings = pages.Where(i => i.IsPageDirty).Select(i => "- " + i.Title.Replace("[*]", "") + ": " + i.ToolTip).ToList();
                lSpages.AddRange(lTempStrings);
            }

            return ShowSaveChangesDialog(lSpages, msgButtons, titleNoPage, textNoPage, titleOnePage, textOnePage, titleManyPages, textManyPages);
        }
    }
}
