/*
 * Builds a static lookup table that pairs accounting document identifiers with the names of Excel
 * templates, and fills it lazily the first time DocumentIdToTemplates is read. The getter checks
 * whether the shared list is empty and, if it is, runs the private initializer. The initializer
 * appends one DocToTemplateContainer per document in a fixed order. Template names are not
 * literals; each one is fetched from StringPool by a numeric key. A container can carry general
 * Templates, PartnershipTemplates or both, and one entry is keyed by ParentDocumentId rather than
 * DocumentId. Once the list is filled, every read returns that same list instance without
 * rebuilding it.
 */
using System;
using System.Collections.Generic;
using Holders;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
/// <summary>
/// Static holder for the document-to-template table; it has no instance state, and all of its data
/// lives in the static list below.
/// </summary>
public static class DocToTemplate
{
   public static readonly List<Guid> FakeDocumentList = new List<Guid>();

   /// <summary>
   /// Backing store for DocumentIdToTemplates, shared by every caller for the life of the process.
   /// It is created empty and receives its entries only through cSetDocumentIdToTemplates, which
   /// the property getter triggers.
   /// </summary>
   private static readonly List<DocToTemplateContainer> cDocumentIdToTemplates = new List<DocToTemplateContainer>();

   /// <summary>
   /// Appends every container to the shared list; it does not clear the list first, so calling it
   /// on a list that already holds entries would add duplicates. Order matters to anyone scanning
   /// the list, because each container is added in the sequence written here.
   /// </summary>
   private static void cSetDocumentIdToTemplates()
   {
      // Returns without adding anything when the list already holds more entries than the limit
      // read from embedded data. When called from the getter the count is 0, so this returns early
      // only if that limit is negative, in which case the getter hands back an empty list and
      // retries on the next read.
      if (cDocumentIdToTemplates.Count > EmbeddedData.ReadInt32(110100)) return;

      // Each entry uses an object initializer, so any property that is not set (here
      // PartnershipTemplates, and ParentDocumentId) keeps the default value that
      // DocToTemplateContainer gives it.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.IngangsetzungsAufwand,
         Templates = new[] { StringPool.ReadPackedString(485138), StringPool.ReadPackedString(452107) }
      });

      // This entry is matched by ParentDocumentId and leaves DocumentId unset, so a lookup by
      // parent finds it, while a lookup by DocumentId sees whatever default the container gives
      // that property. Its first template key, 452107, is also the second template key of the
      // preceding entry.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         ParentDocumentId = WpDefaultDocumentGuid.AnlageVermoegen,
         Templates = new[] { StringPool.ReadPackedString(452107), StringPool.ReadPackedString(452465) }
      });

      // The same guid appears here as DocumentId, so the document itself and its children (the
      // previous entry) resolve to different template lists.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AnlageVermoegen,
         Templates = new[] { StringPool.ReadPackedString(485229) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Konzessionen,
         Templates = new[] { StringPool.ReadPackedString(485286) }
      });

      // The key 463299 is shared with the next two entries and with the financial-assets entry
      // below, so all of these documents reference the same pooled template name.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Grundstuecke,
         Templates = new[] { StringPool.ReadPackedString(463299), StringPool.ReadPackedString(485377), StringPool.ReadPackedString(452649) }
      });

      // This entry and the next one use identical template keys in identical order, giving both
      // documents the same three-template list.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.TechnischeAnlagen,
         Templates = new[] { StringPool.ReadPackedString(463299), StringPool.ReadPackedString(452649), StringPool.ReadPackedString(467714) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AndereAnlagenUndAusstattung,
         Templates = new[] { StringPool.ReadPackedString(463299), StringPool.ReadPackedString(452649), StringPool.ReadPackedString(467714) }
      });

      // The largest general list in the table, with six templates; its last three keys also
      // appear, in the same order, in the Beteiligungen entry.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AnteileVerbundeneUnternehmenFinanzanlagen,
         Templates = new[]
         {
            StringPool.ReadPackedString(465195), StringPool.ReadPackedString(485428), StringPool.ReadPackedString(463299),
            StringPool.ReadPackedString(467747), StringPool.ReadPackedString(467780), StringPool.ReadPackedString(467813)
         }
      });

      // The second key, 467848, is shared with the next entry and with
      // AusleihungenBeteiligungsunternehmen, so these three loan documents end with the same
      // template.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AusleihungenAnVerbundeneUnternehmen,
         Templates = new[] { StringPool.ReadPackedString(467203), StringPool.ReadPackedString(467848) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AusleihungenAnGesellschafter,
         Templates = new[] { StringPool.ReadPackedString(467236), StringPool.ReadPackedString(467848) }
      });

      // The four keys used here are a subset of the six used by
      // AnteileVerbundeneUnternehmenFinanzanlagen above.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Beteiligungen,
         Templates = new[]
         {
            StringPool.ReadPackedString(465195), StringPool.ReadPackedString(467747),
            StringPool.ReadPackedString(467780), StringPool.ReadPackedString(467813)
         }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AusleihungenBeteiligungsunternehmen,
         Templates = new[] { StringPool.ReadPackedString(467203), StringPool.ReadPackedString(467848) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.WertpapiereAnlagevermoegen,
         Templates = new[] { StringPool.ReadPackedString(463990) }
      });

      // Reuses 467203, the first key of AusleihungenAnVerbundeneUnternehmen, as its only template.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.SonstigerAusleihungen,
         Templates = new[] { StringPool.ReadPackedString(467203) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.RohHilfsBetriebsStoffe,
         Templates = new[] { StringPool.ReadPackedString(485511), StringPool.ReadPackedString(485588) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.UnfertigeErzeugnisseUnfertigeLeistungen,
         Templates = new[] { StringPool.ReadPackedString(485665), StringPool.ReadPackedString(485732), StringPool.ReadPackedString(485799) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.FertigeErzeugnisseWaren,
         Templates = new[] { StringPool.ReadPackedString(485866), StringPool.ReadPackedString(485929), StringPool.ReadPackedString(485992) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.GeleisteteAnzahlungenVorraete,
         Templates = new[] { StringPool.ReadPackedString(452913) }
      });

      // Six templates: keys from the 45xxxx range alternate with keys from the 48xxxx range.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.ForderungenLieferungenLeistungen,
         Templates = new[]
         {
            StringPool.ReadPackedString(453165), StringPool.ReadPackedString(486055), StringPool.ReadPackedString(453756),
            StringPool.ReadPackedString(486146), StringPool.ReadPackedString(454216), StringPool.ReadPackedString(486237)
         }
      });

      // No names are read for this document. The array is allocated with a length taken from
      // embedded data, so every slot starts as null, and consumers must cope with null template
      // names, or with an empty array if that length is 0.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AnteileVerbundeneUnternehmenWertpapiere,
         Templates = new string[EmbeddedData.ReadInt32(110372)]
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.SonstigeWertpapiere,
         Templates = new[] { StringPool.ReadPackedString(486328) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Kasse,
         Templates = new[] { StringPool.ReadPackedString(486393), StringPool.ReadPackedString(486446), StringPool.ReadPackedString(486499) }
      });

      // The second key, 464245, is reused by PassiveLatenteSteuern further down, so both
      // deferred-tax documents share that template.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AktiveLatenteSteuern,
         Templates = new[] { StringPool.ReadPackedString(486552), StringPool.ReadPackedString(464245) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv,
         Templates = new[] { StringPool.ReadPackedString(486619) }
      });

      // Carries both kinds of list. Templates holds four pooled names, while PartnershipTemplates,
      // like the earlier entry, is a null-filled array whose length comes from embedded data.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile,
         Templates = new[]
         {
            StringPool.ReadPackedString(486728), StringPool.ReadPackedString(486813),
            StringPool.ReadPackedString(486878), StringPool.ReadPackedString(486943)
         },
         PartnershipTemplates = new string[EmbeddedData.ReadInt32(110440)]
      });

      // Only PartnershipTemplates is set, so Templates keeps its default; code reading Templates
      // for this document must not assume it holds names.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.KapitalanteileKomplementaer,
         PartnershipTemplates = new[] { StringPool.ReadPackedString(487008) }
      });

      // Partnership-only entry with four templates; Templates is again left at its default.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.KapitalanteileKommanditisten,
         PartnershipTemplates = new[]
         {
            StringPool.ReadPackedString(462530), StringPool.ReadPackedString(487089),
            StringPool.ReadPackedString(487172), StringPool.ReadPackedString(487255)
         }
      });

      // Also partnership-only; the Ruecklagen document gets no general template list from this
      // table.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Ruecklagen,
         PartnershipTemplates = new[] { StringPool.ReadPackedString(464384), StringPool.ReadPackedString(487338), StringPool.ReadPackedString(487385) }
      });

      // The key 454488 is reused as the first template of SatzungsmaessigeRuecklagen and
      // AndereGewinnRuecklagen below.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Kapitalruecklage,
         Templates = new[] { StringPool.ReadPackedString(454488) }
      });

      // This entry and the next one have the same single key, 454505, so the two reserve documents
      // map to one template name.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.GesetzlicheRuecklage,
         Templates = new[] { StringPool.ReadPackedString(454505) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.RuecklageFuerAnteileAnUnternehmen,
         Templates = new[] { StringPool.ReadPackedString(454505) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.SatzungsmaessigeRuecklagen,
         Templates = new[] { StringPool.ReadPackedString(454488), StringPool.ReadPackedString(487432) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AndereGewinnRuecklagen,
         Templates = new[] { StringPool.ReadPackedString(454488), StringPool.ReadPackedString(487525) }
      });

      // Sets both lists, each with one name, so the template used depends on which list the
      // consumer reads.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.GewinnVerlustvortrag,
         Templates = new[] { StringPool.ReadPackedString(454709) },
         PartnershipTemplates = new[] { StringPool.ReadPackedString(464838) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv,
         Templates = new[] { StringPool.ReadPackedString(454896) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragPassiv,
         Templates = new[] { StringPool.ReadPackedString(455154) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.SonderpostenRuecklageanteil,
         Templates = new[] { StringPool.ReadPackedString(487610), StringPool.ReadPackedString(463713) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Rueckstellungen,
         Templates = new[] { StringPool.ReadPackedString(465950) }
      });

      // Three templates for pension provisions, all from distinct keys that no other entry in this
      // table uses.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.RueckstellungenFuerPensionen,
         Templates = new[] { StringPool.ReadPackedString(487697), StringPool.ReadPackedString(487780), StringPool.ReadPackedString(487863) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Steuerrueckstellungen,
         Templates = new[] { StringPool.ReadPackedString(465422), StringPool.ReadPackedString(487946) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.SonstigeRueckstellungen,
         Templates = new[] { StringPool.ReadPackedString(466312), StringPool.ReadPackedString(488015) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Anleihen,
         Templates = new[] { StringPool.ReadPackedString(467561) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerbindlichkeitenKreditinstitute,
         Templates = new[] { StringPool.ReadPackedString(462939), StringPool.ReadPackedString(465687), StringPool.ReadPackedString(488088) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.ErhalteneAnzahlungenAufBestellungen,
         Templates = new[] { StringPool.ReadPackedString(455464) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen,
         Templates = new[] { StringPool.ReadPackedString(456173), StringPool.ReadPackedString(488179) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.Wechselverbindlichkeiten,
         Templates = new[] { StringPool.ReadPackedString(456587), StringPool.ReadPackedString(488268) }
      });

      // Another dual entry: one general template and two partnership templates.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerbindlichkeitenGesellschafter,
         Templates = new[] { StringPool.ReadPackedString(456966) },
         PartnershipTemplates = new[] { StringPool.ReadPackedString(457692), StringPool.ReadPackedString(488387) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerbindlichkeitenUnternehmen,
         Templates = new[] { StringPool.ReadPackedString(457324) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen,
         Templates = new[] { StringPool.ReadPackedString(457452) }
      });

      // Mirrors AktiveLatenteSteuern: the first key differs, and the second, 464245, is shared.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.PassiveLatenteSteuern,
         Templates = new[] { StringPool.ReadPackedString(488476), StringPool.ReadPackedString(464245) }
      });

      // From here on the entries cover income-statement documents, and most of them map to a
      // single template.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.ErhoehungBestandFertigUndUnfertig,
         Templates = new[] { StringPool.ReadPackedString(458117) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AndereAktivierteEigenleistungen,
         Templates = new[] { StringPool.ReadPackedString(458752) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AufwendungenRohHilfsBetriebsstoffe,
         Templates = new[] { StringPool.ReadPackedString(459008) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AbschreibungenImmaterielleVermoegensgegenstaende,
         Templates = new[] { StringPool.ReadPackedString(459233), StringPool.ReadPackedString(488545) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.BeteiligungsErtrag,
         Templates = new[] { StringPool.ReadPackedString(459534) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.WertpapierErtrag,
         Templates = new[] { StringPool.ReadPackedString(459980) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerlustuebernahmeAufwand,
         Templates = new[] { StringPool.ReadPackedString(460179) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.ZinsAufwand,
         Templates = new[] { StringPool.ReadPackedString(460547) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AusserordentlicherErtrag,
         Templates = new[] { StringPool.ReadPackedString(461065) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.AusserordentlicherAufwand,
         Templates = new[] { StringPool.ReadPackedString(461950) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.ErtragsSteuer,
         Templates = new[] { StringPool.ReadPackedString(461524) }
      });

      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.SonstigeSteuer,
         Templates = new[] { StringPool.ReadPackedString(462419) }
      });

      // Final entry; after it the list is fully populated and the getter stops calling the
      // initializer, since Count is no longer 0.
      cDocumentIdToTemplates.Add(new DocToTemplateContainer
      {
         DocumentId = WpDefaultDocumentGuid.VerlustuebernahmeErtrag,
         Templates = new[] { StringPool.ReadPackedString(488644) }
      });
   }

   /// <summary>
   /// Public entry point to the table. It exposes the backing list itself rather than a copy, so
   /// additions or removals by one caller are visible to every later caller.
   /// </summary>
   public static List<DocToTemplateContainer> DocumentIdToTemplates
   {
      get
      {
         // An empty list is the only signal that initialization is needed. If the initializer adds
         // nothing, for example because of the early return above, this check runs again on every
         // read.
         if (cDocumentIdToTemplates.Count == 0)
            cSetDocumentIdToTemplates();

         // Returns the shared instance. After the first successful fill, repeated reads return the
         // same object without rebuilding it.
         return cDocumentIdToTemplates;
      }
   }
}
}
