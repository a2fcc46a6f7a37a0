/*
 * Holds fixed Guid identifiers for tree nodes and their sub-entries, plus lookups that classify
 * them. The ObsoleteDavonVermerke dictionary translates a Tree node Guid into a Guid from
 * WpDefaultDocumentGuid. The top-level Guids name sub-entries of those nodes. GetLevel and
 * GetMapping turn a Guid into a small integer. Neither method keeps state between calls, and all
 * values are set once, when each static class is first touched.
 */
using System;
using System.Collections.Generic;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// The class is static only. Tree is nested and has its own type initializer, which runs on
    /// first access to any Tree field, including the accesses made by the dictionary initializer
    /// below.
    /// </summary>
    public static class WpDefaultDocumentDavonGuid
    {
        /// <summary>
        /// Keys are Tree node Guids and values are Guids from WpDefaultDocumentGuid. The dictionary
        /// is filled by collection-initializer Add calls during type initialization, so two equal
        /// keys would throw and leave the whole class unusable; every key listed here is distinct.
        /// The field is public, static and not readonly, so a reassignment, Add or Remove by any
        /// caller is seen process-wide. A Tree Guid with no entry, such as Tree.Eigenkapital or
        /// Tree.GuV, is absent: the indexer throws KeyNotFoundException and TryGetValue returns
        /// false.
        /// </summary>
        public static Dictionary<Guid, Guid> ObsoleteDavonVermerke = new Dictionary<Guid, Guid>
        {
            { Tree.Anleihen, WpDefaultDocumentGuid.Anleihen },
            { Tree.AusserordentlicherAufwand, WpDefaultDocumentGuid.AusserordentlicherAufwand },
            { Tree.AusserordentlicherErtrag, WpDefaultDocumentGuid.AusserordentlicherErtrag },
            { Tree.Bilanzgewinn, WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv },
            { Tree.EingeforderteAusstehendeEinlagen, WpDefaultDocumentGuid.EingeforderteAusstehendeEinlagen },
            { Tree.EingeforderteNachschuesse, WpDefaultDocumentGuid.EingeforderteNachschuesse },
            { Tree.EinzahlungsverpflichtungenKommanditisten, WpDefaultDocumentGuid.EinzahlungsverpflichtungenKommanditisten },
            { Tree.EinzahlungsverpflichtungenKomplementaere, WpDefaultDocumentGuid.EinzahlungsverpflichtungenKomplementaere },
            { Tree.ErhalteneAnzahlungenAufBestellungen, WpDefaultDocumentGuid.ErhalteneAnzahlungenAufBestellungen },
            { Tree.WertpapierErtrag, WpDefaultDocumentGuid.WertpapierErtrag },
            { Tree.BeteiligungsErtrag, WpDefaultDocumentGuid.BeteiligungsErtrag },
            { Tree.ForderungenLieferungenLeistungen, WpDefaultDocumentGuid.ForderungenLieferungenLeistungen },
            { Tree.ForderungenGegenGesellschafter, WpDefaultDocumentGuid.ForderungenGegenGesellschafter },
            { Tree.ForderungenBeteiligungsunternehmen, WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen },
            { Tree.ForderungenGegenVerbundeneUnternehmen, WpDefaultDocumentGuid.ForderungenGegenVerbundeneUnternehmen },
            { Tree.BetrieblicheAufwendungen, WpDefaultDocumentGuid.SonstigerAufwand },
            { Tree.BetrieblicheErtraege, WpDefaultDocumentGuid.SonstigeErtraege },
            { Tree.SonstigeVerbindlichkeiten, WpDefaultDocumentGuid.SonstigeVerbindlichkeiten },
            { Tree.SonstigeVermoegensgegenstaende, WpDefaultDocumentGuid.SonstigeVermoegensgegenstaende },
            { Tree.SonstigeZinsen, WpDefaultDocumentGuid.SonstigerZinsErtrag },
            { Tree.SozialeAbgaben, WpDefaultDocumentGuid.SozialeAbgaben },
            { Tree.Steuern, WpDefaultDocumentGuid.ErtragsSteuer },
            { Tree.VerbindlichkeitenLieferungenLeistungen, WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen },
            { Tree.VerbindlichkeitenGesellschafter, WpDefaultDocumentGuid.VerbindlichkeitenGesellschafter },
            { Tree.VerbindlichkeitenKreditinstitute, WpDefaultDocumentGuid.VerbindlichkeitenKreditinstitute },
            { Tree.VerbindlichkeitenBeteiligungsunternehmen, WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen },
            { Tree.VerbindlichkeitenUnternehmen, WpDefaultDocumentGuid.VerbindlichkeitenUnternehmen },
            { Tree.Wechselverbindlichkeiten, WpDefaultDocumentGuid.Wechselverbindlichkeiten },
            { Tree.Zinsen, WpDefaultDocumentGuid.ZinsAufwand }
        };

        /// <summary>
        /// These sub-entry Guids are declared after the dictionary. Static field initializers run
        /// in declaration order, so if the dictionary above were changed to read any of these
        /// fields, it would get their default value and not the Guid written here. Each field is
        /// readonly and cannot be reassigned after initialization.
        /// </summary>
        public static readonly Guid AnleihenKonvertibel = new Guid("0BCAB70F-58E8-43D2-B6D1-42F615245E69");
        public static readonly Guid AnleihenRestlaufzeit = new Guid("E84D9DB4-84EB-45D2-8FD7-EE33A77BD53D");
        public static readonly Guid AnleihenRestlaufzeitMehr = new Guid("CB900F35-19C6-4D23-AA0B-03BC3F4F4AC4");
        public static readonly Guid AusserordentlicherAufwandBilMoG = new Guid("7B265EBB-BD96-4B29-8C96-85442C8AC033");
        public static readonly Guid AusserordentlicherErtragBilMoG = new Guid("6ABABB14-EA68-4E6E-AF56-F3191BD68646");
        public static readonly Guid BeteiligungsErtragVerbundeneUnternehmen = new Guid("11A7F58C-FD3F-49BE-B754-6682F82B3FE1");
        /// <summary>
        /// This field and ErtragsSteuer share names with WpDefaultDocumentGuid members used as
        /// dictionary values above. They are separate fields of this class, initialized here, and
        /// the dictionary does not use them.
        /// </summary>
        public static readonly Guid BilanzgewinnVerlustPassiv = new Guid("ABFC17BF-A94C-4DE8-88C2-E7D1CB60D29D");
        public static readonly Guid EingeforderteAusstehendeEinlagenRestlaufzeit = new Guid("9627E8E3-771F-434E-9254-AF8E73B83867");
        public static readonly Guid EingeforderteNachschuesseRestlaufzeit = new Guid("90081435-9229-4B7C-A222-212EE7DEFC90");
        public static readonly Guid EinzahlungsverpflichtungenKommanditistenRestlaufzeit = new Guid("355A9D27-C6E8-4BDD-8B24-5ECF8A51DD09");
        public static readonly Guid EinzahlungsverpflichtungenKomplementaereRestlaufzeit = new Guid("8FC8DEF1-D337-4F19-962E-1364A33B13B6");
        public static readonly Guid ErhalteneAnzahlungenAufBestellungenRestlaufzeit = new Guid("85BD5318-ADB2-4107-9F8E-79608985C526");
        public static readonly Guid ErhalteneAnzahlungenAufBestellungenRestlaufzeitMehr = new Guid("0845F19D-3185-48BA-9030-0986018F7D55");
        public static readonly Guid ErtragsSteuer = new Guid("566F3026-53F9-41C4-9CD8-9902DFF7BB10");
        public static readonly Guid ForderungenBeteiligungsunternehmenRestlaufzeit = new Guid("36A5470A-4378-4D90-8AAF-E1E928E11655");
        public static readonly Guid ForderungenLieferungenLeistungenRestlaufzeit = new Guid("B4153364-F9F0-4C1B-B2AB-38F9524339D2");
        public static readonly Guid ForderungenGegenGesellschafterRestlaufzeit = new Guid("54980436-7631-44D4-9DE4-2F775C2689E6");
        public static readonly Guid ForderungenGegenVerbundeneUnternehmenRestlaufzeit = new Guid("F72C20E7-8B93-4F97-9434-0DB1B2AF809B");
        public static readonly Guid SonstigeErtraegeSonderposten = new Guid("F1A52A78-A138-4340-959C-1BB10B153637");
        public static readonly Guid SonstigeErtraegeWaehrungsumrechnung = new Guid("ACA31501-4B55-4C19-888C-CD9E9E75448C");
        public static readonly Guid SonstigerAufwandWaehrungsumrechnung = new Guid("AA341BEE-D1C9-4D1C-8EF2-A1FC79FDEBB1");
        public static readonly Guid SonstigerZinsErtragAbzinsung = new Guid("8A6CFF4F-0889-4AE0-8A00-34A3855142AA");
        public static readonly Guid SonstigerZinsErtragUnternehmen = new Guid("8C08EBE8-B071-4D30-B1CC-0F252DE7BB31");
        public static readonly Guid SonstigeVerbindlichkeitenSteuern = new Guid("4520E6BF-0F54-482F-B258-5CFF02F4B49F");
        public static readonly Guid SonstigeVerbindlichkeitenRestlaufzeit = new Guid("DFE6ABDD-735F-466E-98FA-4BE7CF6A0FCD");
        public static readonly Guid SonstigeVerbindlichkeitenRestlaufzeitMehr = new Guid("9E77D41D-2731-4ADC-9DB3-F45ABBCE583E");
        public static readonly Guid SonstigeVerbindlichkeitenSozial = new Guid("E0511C76-891C-405F-B88D-2714A744B342");
        public static readonly Guid SonstigeVermoegensgegenstaendeRestlaufzeit = new Guid("60AD1108-B4E0-4813-9E4C-473F06F94AA8");
        public static readonly Guid SozialeAbgabenAltersversorgung = new Guid("099DCBAA-00F5-4F8F-AD22-5E419104917E");
        public static readonly Guid VerbindlichkeitenBeteiligungsunternehmenRestlaufzeit = new Guid("26675D01-2809-403B-9916-89B835D2A2E3");
        public static readonly Guid VerbindlichkeitenBeteiligungsunternehmenRestlaufzeitMehr = new Guid("72F76791-401A-469B-942F-B15544D3FA55");
        public static readonly Guid VerbindlichkeitenGesellschafterRestlaufzeit = new Guid("067EDD35-5140-449E-ADC2-8589D83E1955");
        public static readonly Guid VerbindlichkeitenGesellschafterRestlaufzeitMehr = new Guid("A1460262-286B-4509-A347-7D6BC008C3C3");
        public static readonly Guid VerbindlichkeitenKreditinstituteRestlaufzeit = new Guid("D10EBF8B-A9E7-4A27-9812-11AF712A5C68");
        public static readonly Guid VerbindlichkeitenKreditinstituteRestlaufzeitMehr = new Guid("215AC5F9-B6BF-4060-A1C9-3C43DCD96A2F");
        public static readonly Guid VerbindlichkeitenLieferungenLeistungenRestlaufzeit = new Guid("8822963A-10C6-47C4-A4E5-B4A69FCBE1BC");
        public static readonly Guid VerbindlichkeitenLieferungenLeistungenRestlaufzeitMehr = new Guid("1CB1B999-804D-4815-8C56-0A5F68D6635F");
        public static readonly Guid VerbindlichkeitenUnternehmenRestlaufzeit = new Guid("D0CBC3DF-43BA-4683-9D1E-EE08A264276E");
        public static readonly Guid VerbindlichkeitenUnternehmenRestlaufzeitMehr = new Guid("2A29C39A-E9B9-4585-9DD1-DD8D9CBADA05");
        public static readonly Guid WechselverbindlichkeitenRestlaufzeit = new Guid("D6B9C4B5-C352-434B-9D6C-8C720D1EE429");
        public static readonly Guid WechselverbindlichkeitenRestlaufzeitMehr = new Guid("795FB338-5B3D-4F72-B3AB-0307131135E3");
        public static readonly Guid WertpapierErtragVerbundeneUnternehmen = new Guid("D13F756E-47E2-40C4-A37D-2DBE26D0002A");
        public static readonly Guid ZinsAufwandAbzinsung = new Guid("B91EB929-1DE8-4B64-9B99-CB106712A050");
        public static readonly Guid ZinsAufwandUnternehmen = new Guid("0F69E776-D0CA-49C1-8AD2-44E47F8E8944");

        /// <summary>
        /// Guids for tree nodes, used as dictionary keys and as the roots tested by GetMapping.
        /// They are readonly fields rather than const because a Guid cannot be a compile-time
        /// constant. For that reason they cannot serve as switch case labels, and the methods below
        /// test them with Equals chains.
        /// </summary>
        public static class Tree
        {
            public static readonly Guid DavonVermerkeInnerhalb = new Guid("BD8E5F6C-D640-4FE7-84AF-2299BA5034F9");
            public static readonly Guid DavonVermerkeAusserhalb = new Guid("135800B2-B21F-4E70-8864-602BBB36C99F");

            /// <summary>
            /// These are the three roots. GetMapping maps them to 1, 2 and 3, in the order they are
            /// declared here.
            /// </summary>
            public static readonly Guid BilanzAktiv = new Guid("B46DAC72-0959-4CB8-8685-6E8ED75B4707");
            public static readonly Guid BilanzPassiv = new Guid("E83E6BDB-5D7B-42D9-B20C-31B6FDC3D41D");
            public static readonly Guid GuV = new Guid("133609CC-A98D-42CB-8138-B55F63D32129");

            /// <summary>
            /// Most node Guids from here down appear as dictionary keys. Eigenkapital,
            /// ForderungenSonstigeVgg, Personalaufwand, ResultSonstigeSteuer, ResultSteuer and
            /// Verbindlichkeiten have no entry.
            /// </summary>
            public static readonly Guid Anleihen = new Guid("139F56E1-EAC5-4358-8BF3-E45058791EE3");
            public static readonly Guid AusserordentlicherAufwand = new Guid("E9A4AAB7-CB8D-4CD5-AF23-E057B68EE228");
            public static readonly Guid AusserordentlicherErtrag = new Guid("639B0A3F-0854-4A7C-944C-1B41682C2A7A");
            public static readonly Guid BeteiligungsErtrag = new Guid("24154DBC-F6CA-4ADF-9E96-048E57196FF8");
            public static readonly Guid BetrieblicheAufwendungen = new Guid("6705A09B-A6F9-48B8-8F9E-654C9E79180C");
            public static readonly Guid BetrieblicheErtraege = new Guid("781F1017-7167-46CD-9FC3-4DDC82CCC094");
            public static readonly Guid Bilanzgewinn = new Guid("32C08740-AB71-406F-AE19-09B545651255");
            public static readonly Guid ErhalteneAnzahlungenAufBestellungen = new Guid("82DBD9CD-815E-4E71-852E-44712C4453C4");
            public static readonly Guid EingeforderteAusstehendeEinlagen = new Guid("2AF9226B-DBEB-4E2D-9E6A-7787A77A440A");
            public static readonly Guid EingeforderteNachschuesse = new Guid("67F4FB45-E60D-4D0A-AF1A-EE5E9191A011");
            public static readonly Guid Eigenkapital = new Guid("0864C686-0D1D-4F38-9DF6-FBD1227BCC38");
            public static readonly Guid EinzahlungsverpflichtungenKommanditisten = new Guid("A4FFF9ED-E697-4CF0-8E05-C485F3186223");
            public static readonly Guid EinzahlungsverpflichtungenKomplementaere = new Guid("C22A3FFB-5338-4932-8FAD-E7A437D6BE08");
            public static readonly Guid ForderungenSonstigeVgg = new Guid("BBAE0411-CF20-4184-8E26-39EDE87CBEA1");
            public static readonly Guid ForderungenBeteiligungsunternehmen = new Guid("2B0F88C5-ECC9-44A4-8DFC-A71B21B7A8C0");
            public static readonly Guid ForderungenGegenGesellschafter = new Guid("75BE8D7F-3E02-4D4C-8B52-522AFD37A6B1");
            public static readonly Guid ForderungenGegenVerbundeneUnternehmen = new Guid("CFD37191-F01E-4B1C-9B9C-D95844B7F9A5");
            public static readonly Guid ForderungenLieferungenLeistungen = new Guid("DAF15FF0-A3B5-49B5-BD56-56B55C48957E");
            public static readonly Guid Personalaufwand = new Guid("027AE52C-5BC1-4B1E-8BB9-630D1221FE3C");
            /// <summary>
            /// This string uses lowercase hex, while the others use uppercase. Guid parsing accepts
            /// either case and yields the same value, so letter case in these literals never
            /// affects comparisons.
            /// </summary>
            public static readonly Guid ResultSonstigeSteuer = new Guid("2451538a-5cd4-4ea0-ac37-91838e37fd1c");
            public static readonly Guid ResultSteuer = new Guid("780495ff-e1b4-4331-ab97-8585475664f8");
            public static readonly Guid Sonderposten = new Guid("990277AF-1FAF-4B0A-A291-75E48B1BE1A1");
            public static readonly Guid SonstigeZinsen = new Guid("B8C2BC35-9510-46BC-B2B4-519C9A91E3B8");
            public static readonly Guid SonstigeVerbindlichkeiten = new Guid("990277AF-1FAF-4B0A-A291-75E48B1BE1A1");
            public static readonly Guid SonstigeVermoegensgegenstaende = new Guid("FA432950-C3F7-4525-B731-99E366CB9303");
            public static readonly Guid SozialeAbgaben = new Guid("81A04FAC-3276-4426-9602-A6BCFDA1D577");
            public static readonly Guid Steuern = new Guid("CD6F3D0B-D6A9-4AFF-AAEF-E2E4A7AC64DB");
            public static readonly Guid Verbindlichkeiten = new Guid("8B4C4BB3-DAA0-4469-82B7-971D5BF0BF96");
            public static readonly Guid VerbindlichkeitenBeteiligungsunternehmen = new Guid("5221DDA8-CB1F-4990-AD5B-A54673671535");
            public static readonly Guid VerbindlichkeitenGesellschafter = new Guid("EF73628A-D53D-401E-8856-2E3C24E6A036");
            public static readonly Guid VerbindlichkeitenKreditinstitute = new Guid("B8FF3EFA-73AC-444E-811E-E0EFF8DBE7CF");
            public static readonly Guid VerbindlichkeitenLieferungenLeistungen = new Guid("F7A450CE-5DF1-4A16-96AB-160968A4F4A8");
            public static readonly Guid VerbindlichkeitenUnternehmen = new Guid("2AEBFA32-0F3A-494F-A3FC-C4C86DF52E6C");
            public static readonly Guid Wechselverbindlichkeiten = new Guid("5ECB3075-BCB5-4407-B04E-0A3A80C2B3F7");
            public static readonly Guid WertpapierErtrag = new Guid("9579FD9F-D04B-4D6A-91CE-B0E7F6196E4D");
            public static readonly Guid Zinsen = new Guid("0388AB92-CDA9-4BE5-ADD7-CE7A4FEAC792");
        }

        /// <summary>
        /// Returns 2 for two sub-entries, SozialeAbgabenAltersversorgung and AnleihenKonvertibel,
        /// and 4 for every other Guid. The 4 case covers Tree node Guids, all other sub-entry Guids
        /// and unknown values. Example: AnleihenKonvertibel gives 2, and AnleihenRestlaufzeit gives
        /// 4.
        /// </summary>
        public static int GetLevel(Guid _davon)
        {
            // This default is kept when neither comparison below matches.
            int level = 4;

            // Guid.Equals compares the 128-bit value, not the instance, so a Guid parsed elsewhere
            // from the same text also matches.
            if (_davon.Equals(SozialeAbgabenAltersversorgung))
            {
                level = 2;
            }
            else if (_davon.Equals(AnleihenKonvertibel))
            {
                level = 2;
            }

            // The result is only ever 2 or 4.
            return level;
        }

        /// <summary>
        /// Classifies a Guid as one of the three Tree roots: BilanzAktiv gives 1, BilanzPassiv
        /// gives 2 and GuV gives 3. Any other Guid gives 0, including child nodes such as
        /// Tree.Anleihen. Membership is tested only by exact equality and not by walking a
        /// hierarchy, so a child node is never mapped to its root.
        /// </summary>
        public static int GetMapping(Guid _davon)
        {
            // 0 means that no root matched; it is never produced for any of the three roots.
            int mapping = 0;

            // The three root Guids hold different values, so at most one branch can match, and the
            // order of the tests does not change the result.
            if (_davon.Equals(WpDefaultDocumentDavonGuid.Tree.BilanzAktiv))
            {
                mapping = 1;
            }
            else if (_davon.Equals(WpDefaultDocumentDavonGuid.Tree.BilanzPassiv))
            {
                mapping = 2;
            }
            else if (_davon.Equals(WpDefaultDocumentDavonGuid.Tree.GuV))
            {
                mapping = 3;
            }

            // The result is always 0, 1, 2 or 3.
            return mapping;
        }
    }
}
