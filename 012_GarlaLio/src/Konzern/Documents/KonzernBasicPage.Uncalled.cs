// Kept out of the build: nothing calls these members; they need Document (IsNew, HasKonzernGemeinschaftunternehmen),
// Border.GetPersistenceId and AssociateController.SinglePersistenceId, which exist nowhere.
#if UNCALLED_MEMBERS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Konzern.Documents
{
    public partial class KonzernBasicPage
    {
        /// <summary>
        /// Uses the page setting while the document is new, and the stored document flag after
        /// that.
        /// </summary>
        public bool HasKonzernGemeinschaftunternehmen
        {
            get
            {
                if (Document.IsNew)
                {
                    return JointVenturesIsNew;
                }
                return Document.HasKonzernGemeinschaftunternehmen;
            }
        }

        protected void DisableSynGroupBox(string persistenceId, string cbName)
        {
            var border = UIHelper.FindLogicalChildren<Border>(this).FirstOrDefault(a => persistenceId == a.GetPersistenceId());

            if (border != null)
            {
                foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(border))
                {
                    // A checkbox whose id starts with the single persistence id is never set to
                    // checked here, but it is still disabled by the line below. When PersistenceId
                    // is null the comparison is not false, so the null check also guards the
                    // Equals call.
                    if (cb.PersistenceId?.StartsWith(AssociateController.SinglePersistenceId, StringComparison.OrdinalIgnoreCase) == false)
                    {
                        //we don-t want to change the Check state of the singlePersistenceId, because if not, when load all saved subsidiaries again the single //subsidiaries would be not loaded since this IsChecked is changed here.
                        if (cb.PersistenceId.Equals(cbName, StringComparison.Ordinal))
                        {
                            cb.IsChecked = true;
                        }
                    }
                    cb.IsEnabled = false;
                }

                // Walks up the logical tree past non-group elements and dims every enclosing
                // SynGroupBox, not just the nearest one. The loop stops when it reaches a parent
                // that is not a FrameworkElement.
                var parent = border.Parent;

                while (parent != null)
                {
                    if (parent is SynGroupBox synGroupBox)
                    {
                        synGroupBox.Opacity = 0.5;
                        parent = synGroupBox.Parent;
                    }
                    else
                    {
                        parent = (parent as FrameworkElement)?.Parent;
                    }
                }

                // Each call attaches another handler. A later EnableSynGroupGox detaches only one,
                // so calling this twice leaves one handler still attached.
                border.PreviewMouseDown += DisabledSynGroupBoxBorder_PreviewMouseDown;
            }
        }

        /// <summary>
        /// This does not restore the opacity of the enclosing group boxes and does not undo the
        /// forced IsChecked.
        /// </summary>
        protected void EnableSynGroupGox(string persistenceId)
        {
            var border = UIHelper.FindLogicalChildren<Border>(this).FirstOrDefault(a => persistenceId == a.GetPersistenceId());

            if (border != null)
            {
                foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(border))
                {
                    cb.IsEnabled = true;
                }

                border.PreviewMouseDown -= DisabledSynGroupBoxBorder_PreviewMouseDown;
            }
        }

    }
}
#endif
