/*
 * Inserts Davon-Vermerk default documents for receivables and liabilities: a group entry, then a
 * child titled "Mit einer Restlaufzeit von mehr als einem Jahr" whose last argument is that group.
 * InsertDavonVermerk writes each entry with two commands. Calls are ordered so that a parent
 * inserted here comes before its children, beginning with ForderungenSonstigeVgg under
 * BilanzAktiv. Several receivables groups are inserted at one position and then moved by a later
 * defaultdocument update. The method also sets some link positions to 290 and finishes with the
 * liabilities groups under Tree.Verbindlichkeiten.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20150302123100")]
    [Description("New Davon Vermerke")]
    public class NewDavonVermerke : Migration
    {
        public NewDavonVermerke()
        {
        }

        public override void Up()
        {

            // ForderungenSonstigeVgg is inserted under BilanzAktiv at 23062, and every receivables
            // group that follows passes it as _parent.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg,
                               "Forderungen sonstige Vermögensgegenstände",
                               23062, WpDefaultDocumentDavonGuid.Tree.BilanzAktiv);

            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.ForderungenLieferungenLeistungen,
                               "Forderungen aus Lieferungen und Leistungen",
                               23160, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);

            // Restlaufzeit children take their GUIDs directly from WpDefaultDocumentDavonGuid,
            // while the groups come from the nested Tree class. Each child's _parent is the
            // matching Tree group.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.ForderungenLieferungenLeistungenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23231, WpDefaultDocumentDavonGuid.Tree.ForderungenLieferungenLeistungen);
            // Each group is placed after the previous one in position, for example 23160, then
            // 23266, then 23400; its child falls between the group and the next group (23335
            // here).
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.ForderungenGegenGesellschafter,
                               "Forderungen gegen Gesellschafter",
                               23266, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.ForderungenGegenGesellschafterRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23335, WpDefaultDocumentDavonGuid.Tree.ForderungenGegenGesellschafter);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.ForderungenGegenVerbundeneUnternehmen,
                               "Forderungen gegen verbundene Unternehmen",
                               23400, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.ForderungenGegenVerbundeneUnternehmenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23462, WpDefaultDocumentDavonGuid.Tree.ForderungenGegenVerbundeneUnternehmen);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.ForderungenBeteiligungsunternehmen,
                                "Forderungen gegen Beteiligungsunternehmen",
                               23500, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.ForderungenBeteiligungsunternehmenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23531, WpDefaultDocumentDavonGuid.Tree.ForderungenBeteiligungsunternehmen);

            // Inserted at 23580 with its child at 23644. The update that follows moves the group's
            // defaultdocument row to 23760.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.EinzahlungsverpflichtungenKomplementaere,
                               "Einzahlungsverpflichtungen persönlich haftender Gesellschafter",
                       23580, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.EinzahlungsverpflichtungenKomplementaereRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23644, WpDefaultDocumentDavonGuid.Tree.EinzahlungsverpflichtungenKomplementaere);

            // Only the defaultdocument row is changed here; the group's original position had been
            // passed to both insert commands before this update.
            var command =
           @"update defaultdocument set position=23760 where guid='" +
           WpDefaultDocumentDavonGuid.Tree.EinzahlungsverpflichtungenKomplementaere + @"'";
            ExecuteNativeCommand(command);

            // Same pattern: inserted at 23598, child at 23662, and then moved to 23780.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.EinzahlungsverpflichtungenKommanditisten,
                               "Einzahlungsverpflichtungen Kommanditisten",
                               23598, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.EinzahlungsverpflichtungenKommanditistenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23662, WpDefaultDocumentDavonGuid.Tree.EinzahlungsverpflichtungenKommanditisten);


            command =
      @"update defaultdocument set position=23780 where guid='" +
      WpDefaultDocumentDavonGuid.Tree.EinzahlungsverpflichtungenKommanditisten + @"'";
            ExecuteNativeCommand(command);

            // Inserted at 23625 with its child at 23703. The group is moved to 24108, which is
            // above the 23780 just given to the Kommanditisten group.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.EingeforderteNachschuesse,
                               "Eingeforderte Nachschüsse",
                               23625, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.EingeforderteNachschuesseRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              23703, WpDefaultDocumentDavonGuid.Tree.EingeforderteNachschuesse);

            command =
@"update defaultdocument set position=24108 where guid='" +
WpDefaultDocumentDavonGuid.Tree.EingeforderteNachschuesse + @"'";
            ExecuteNativeCommand(command);

            // Inserted at 23680 with its child at 23765, then moved to 24175.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.EingeforderteAusstehendeEinlagen,
                               "Eingeforderte ausstehende Einlagen",
                              23680, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.EingeforderteAusstehendeEinlagenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23765, WpDefaultDocumentDavonGuid.Tree.EingeforderteAusstehendeEinlagen);

            command =
@"update defaultdocument set position=24175 where guid='" +
WpDefaultDocumentDavonGuid.Tree.EingeforderteAusstehendeEinlagen + @"'";
            ExecuteNativeCommand(command);


            // This last receivables group keeps its insert position of 23740, and its child sits
            // at 23828.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.SonstigeVermoegensgegenstaende,
                               "Sonstige Vermögensgegenstände",
                               23740, WpDefaultDocumentDavonGuid.Tree.ForderungenSonstigeVgg);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.SonstigeVermoegensgegenstaendeRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                               23828, WpDefaultDocumentDavonGuid.Tree.SonstigeVermoegensgegenstaende);

            // These link updates take guid1 from WpDefaultDocumentGuid but guid2 from
            // WpDefaultDocumentDavonGuid.Tree, so they only change rows that pair those exact
            // GUIDs. Both negative-capital entries get 290 under the Tree Eigenkapital GUID.
            command =
           @"update defaultdocumentbydefaultdocument set position=290 where guid1='" +
           WpDefaultDocumentGuid.NegativesKapitalPhg + @"' and guid2='" +
           WpDefaultDocumentDavonGuid.Tree.Eigenkapital + @"'";
            ExecuteNativeCommand(command);

            command =
      @"update defaultdocumentbydefaultdocument set position=290 where guid1='" +
      WpDefaultDocumentGuid.NegativesKapitalKommanditisten + @"' and guid2='" +
      WpDefaultDocumentDavonGuid.Tree.Eigenkapital + @"'";
            ExecuteNativeCommand(command);

            // Sets the link of ForderungenGegenVerbundeneUnternehmen under the Tree
            // Verbindlichkeiten GUID to 290, the same value as the equity links above.
            command =
         @"update defaultdocumentbydefaultdocument set position=290 where guid1='" +
         WpDefaultDocumentGuid.ForderungenGegenVerbundeneUnternehmen + @"' and guid2='" +
         WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten + @"'";
            ExecuteNativeCommand(command);

            command =
        @"update defaultdocumentbydefaultdocument set position=290 where guid1='" +
        WpDefaultDocumentGuid.ForderungenGegenVerbundeneUnternehmen + @"' and guid2='" +
        WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten + @"'";
            ExecuteNativeCommand(command);


            // AnleihenRestlaufzeit is added under Tree.Anleihen, which this method does not
            // insert. The remaining liabilities groups are created under Tree.Verbindlichkeiten,
            // each followed by its Restlaufzeit child.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.AnleihenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              24990, WpDefaultDocumentDavonGuid.Tree.Anleihen);
            // Unlike the receivables, some children here are given lower positions than their
            // group: the group is 25126 and its child 25020. The same holds for erhaltene
            // Anzahlungen (25214/25100), Lieferungen und Leistungen (25292/25228) and Wechsel
            // (25389/25359).
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenKreditinstitute,
                               "Verbindlichkeiten gegenüber Kreditinstituten",
                               25126, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.VerbindlichkeitenKreditinstituteRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25020, WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenKreditinstitute);
  
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.ErhalteneAnzahlungenAufBestellungen,
                               "erhaltene Anzahlungen auf Bestellungen",
                               25214, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.ErhalteneAnzahlungenAufBestellungenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25100, WpDefaultDocumentDavonGuid.Tree.ErhalteneAnzahlungenAufBestellungen);

            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenLieferungenLeistungen,
                               "Verbindlichkeiten aus Lieferungen und Leistungen",
                               25292, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.VerbindlichkeitenLieferungenLeistungenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25228, WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenLieferungenLeistungen);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.Wechselverbindlichkeiten,
                               "Verbindlichkeiten aus der Annahme gezogener und der Ausstellung eigener Wechsel",
                               25389, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.WechselverbindlichkeitenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25359, WpDefaultDocumentDavonGuid.Tree.Wechselverbindlichkeiten);
            // From here on the child sits above its group, for example 25444 and 25470.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenGesellschafter,
                               "Verbindlichkeiten gegenüber Gesellschaftern",
                               25444, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.VerbindlichkeitenGesellschafterRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25470, WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenGesellschafter);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenUnternehmen,
                               "Verbindlichkeiten gegenüber verbundene Unternehmen",
                               25523, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.VerbindlichkeitenUnternehmenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25555, WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenUnternehmen);

            InsertDavonVermerk(WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenBeteiligungsunternehmen,
                               "Verbindlichkeiten gegenüber Unternehmen, mit denen ein Beteiligungsverhältnis besteht",
                               25638, WpDefaultDocumentDavonGuid.Tree.Verbindlichkeiten);
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.VerbindlichkeitenBeteiligungsunternehmenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25659, WpDefaultDocumentDavonGuid.Tree.VerbindlichkeitenBeteiligungsunternehmen);

            // The child is inserted under Tree.SonstigeVerbindlichkeiten, which this method does
            // not insert either; that entry's defaultdocument row is repositioned by the two
            // updates that follow.
            InsertDavonVermerk(WpDefaultDocumentDavonGuid.SonstigeVerbindlichkeitenRestlaufzeit, "Mit einer Restlaufzeit von mehr als einem Jahr",
                              25707, WpDefaultDocumentDavonGuid.Tree.SonstigeVerbindlichkeiten);

            command =
           @"update defaultdocument set position=25840 where guid='" +
           WpDefaultDocumentDavonGuid.Tree.SonstigeVerbindlichkeiten + @"'";
            ExecuteNativeCommand(command);

            // Runs after the 25840 update on the same row, so the position left stored is 25952.
            command =
           @"update defaultdocument set position=25952 where guid='" +
           WpDefaultDocumentDavonGuid.Tree.SonstigeVerbindlichkeiten + @"'";
            ExecuteNativeCommand(command);
        }

        /// <summary>
        /// Empty, so migrating down leaves every inserted Davon entry and position change in place.
        /// </summary>
        public override void Down()
        {
        }


        /// <summary>
        /// Inserts one entry with two commands, first the default document and then
        /// GetSQLInsertDocumentByDefaultDocument for the same GUID string. Compared with the calls
        /// in AddAusstehendeEinlagenKg, _name fills all three name slots, null replaces the empty
        /// strings, String.Empty replaces the repeated name, the second-to-last flag is true
        /// instead of false, and the last value is 1 instead of 2. _parent sits in the slot right
        /// after the three true flags.
        /// </summary>
        private void InsertDavonVermerk(Guid _guid, string _name, int _position, Guid _parent)
        {

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
       _guid, _name, _name, _name, null, _position, null, null, true, true, true, _parent,
                               true, String.Empty, true, 1));

            ExecuteNativeCommand(
     DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(_guid.ToString()));

        }
    }
}
