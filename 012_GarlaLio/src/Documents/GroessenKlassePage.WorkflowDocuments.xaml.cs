/*
 * Sets IsEnabled on the current Jahresabschluss's job-relevant workflow documents to a target
 * value, loading only those whose flag still differs and writing each one back through the given
 * database context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio;
using GarlaLio.Models;
using LinqToDB;
using GarlaLio.Interface.Constants;
using GarlaLio.Extensions;
using GarlaLio.Models.Entities;
using GarlaLio.Interface;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage
    {
        /// <summary>
        /// aIsDefault is the value every matched document's IsEnabled ends up with.
        /// </summary>
        private void FilterDocuments(WpSoftDatabase aDb, bool aIsDefault)
        {
            bool isDefaultDoc = aIsDefault == true;
            // Loading only rows whose IsEnabled differs from the target skips documents that
            // already match, so with aIsDefault true only disabled documents are loaded and then
            // enabled. Mapping must equal 1 when IsKonzernModusActive and differ from 1 when
            // IsKonzernModusInactive, and six fixed default documents are excluded.
            List<WpDocument> defaultDocuments = aDb.WpDocuments.LoadWith(r => r.WpDefaultDocument).Where(r => r.WpDefaultDocument.IsWorkflowItem
                && r.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                && r.IsEnabled != isDefaultDoc
                && r.IsJobRelevant
                && ((WpSingleton.Instance.IsKonzernModusInactive && r.Mapping != 1)
                || (WpSingleton.Instance.IsKonzernModusActive && r.Mapping == 1))
                && r.WpDefaultDocumentId != Jahresabschluss.GetKonzernIdOrDefault((Guid)WpDefaultDocumentGuid.MenuI)
                && r.WpDefaultDocumentId != Jahresabschluss.GetKonzernIdOrDefault((Guid)WpDefaultDocumentGuid.PruefungsTeam)
                && r.WpDefaultDocumentId != Jahresabschluss.GetKonzernIdOrDefault((Guid)WpDefaultDocumentGuid.Firma)
                && r.WpDefaultDocumentId != Jahresabschluss.GetKonzernIdOrDefault((Guid)WpDefaultDocumentGuid.AnsprechPartner)
                && r.WpDefaultDocumentId != (Guid)WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht
                && r.WpDefaultDocumentId != Jahresabschluss.GetKonzernIdOrDefault((Guid)WpDefaultDocumentGuid.Groessenklassen)).ToList();

            if (defaultDocuments.Any())
            {
                foreach (var item in defaultDocuments)
                {
                    // Each row is changed in memory and then updated on its own, so an empty
                    // result writes nothing.
                    item.IsEnabled = isDefaultDoc;
                    aDb.Update(item);
                }
            }
        }
    }
}
