using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Nothing calls these members; they need WpDefaultDocument.IsCovidRelevant, WpDocument.IsUsed
    /// and WpDefaultDocument.Guid, which exist nowhere.
    /// </summary>
    public partial class AuswirkungenCoronaPage
    {
        #region Helperfunctions

        /// <summary>
        /// true wenn irgendein displayed field covid verwendet ist
        /// </summary>
        private bool IsCovidUsedInDocument(WpDocument wp)
        {
            bool used = false;

            // A null document counts as unused.
            if (wp != null)
            {
                var currentWps = this.CurrentWpDocuments.Where(x => x.ParentId == wp.Id).ToList();
                // When any direct child is covid-relevant, only the children decide, recursively,
                // and the document's own flags are ignored. Otherwise the document must be used,
                // finished and itself covid-relevant.
                if (currentWps.Any(x => x.WpDefaultDocument.IsCovidRelevant))
                {
                    if (currentWps.Any(x => IsCovidUsedInDocument(x)))
                    {
                        used = true;
                    }
                }
                else if (wp.IsUsed)
                {
                    if (wp.IsFinished)
                    {
                        if (wp.WpDefaultDocument.IsCovidRelevant)
                        {
                            used = true;
                        }
                    }
                }
            }

            return used;
        }

        private void SetCovVisibility()
        {
            // Only visible group boxes with a non-empty string tag are checked; this method only
            // collapses boxes and never shows one again.
            List<SynGroupBox> covGroupBoxFrages = UIHelper.FindLogicalChildren<SynGroupBox>(this)
                .Where(x => !string.IsNullOrEmpty(x.Tag as string) && x.Visibility == Visibility.Visible)
                .ToList();

            foreach (var cov in covGroupBoxFrages)
            {
                var tags = ((string)cov.Tag).Split(new char[] { ';' }).ToList();
                // Guid.Parse throws a FormatException on any malformed entry, including the empty
                // entry between two semicolons in "a;;b".
                var keys = tags.Select(x => Guid.Parse(x)).Distinct();

                bool allUsed = false;

                // betroffene Startseiten
                foreach (var key in keys)
                {
                    // A key without a matching document yields null, which counts as unused.
                    var documentAuswirkung = this.CurrentWpDocuments.FirstOrDefault(x => x.WpDefaultDocument.Guid == key);
                    if (this.IsCovidUsedInDocument(documentAuswirkung))
                    {
                        // One used document is enough to keep the box visible.
                        allUsed = true;
                        break;
                    }
                }

                if (!allUsed) // Hide this groupbox
                    cov.Visibility = Visibility.Collapsed;
            }
        }
        #endregion // Helperfunctions
    }
}
