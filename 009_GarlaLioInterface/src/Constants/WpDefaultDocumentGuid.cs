/*
 * Holds fixed Guid identifiers as public static readonly fields, plus static helpers built on
 * them. GetGuidByName reads a field by its name through reflection, and GeneratedDocumentName does
 * the reverse by scanning the Guid-typed fields for a value. GetRealGuidsByName feeds the first
 * into GetRealGuids, which expands the AnlageVermoegen and UmlaufVermoegen ids into the same
 * member lists that GetDefaultAnlageVermoegen and GetDefaultUmlaufVermoegen return. The Is...
 * methods test membership in hard-coded groups of these fields, and the nullable overloads return
 * false for null. The only shared state is the fields themselves, set once by static
 * initialization; the array and list fields stay changeable through their references.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace GarlaLio.Interface.Constants
{
    public static partial class WpDefaultDocumentGuid
    {
        /// <summary>
        /// Each field is parsed once, when the class is first initialized. Guid parsing ignores hex
        /// letter case, so the mix of upper- and lower-case literals in this file has no effect on
        /// equality. The field name doubles as a string key: GetGuidByName and GetRealGuidsByName
        /// find a field by its exact, case-sensitive name, and GeneratedDocumentName returns it.
        /// Renaming a field therefore changes the names those methods accept and produce.
        /// </summary>
        public static readonly Guid AbschliessendesPruefungsurteil = new Guid("fd074625-07a7-41b2-aeeb-3710f11e27ef");
        public static readonly Guid AbschlussMemo = new Guid("3c043cf2-48da-4010-9d8d-c407b94dd839");
        public static readonly Guid Abschreibungen = new Guid("4399DE2C-0A89-4C9C-B61F-D9D4A045B394");
        public static readonly Guid AbschreibungenFinanzanlagen = new Guid("47513377-3C3A-4566-9ADB-53A05C46374E");
        public static readonly Guid AbschreibungenImmaterielleVermoegensgegenstaende =
            new Guid("6FB48429-19EA-43CD-B957-0A2ABB51F4DA");
        /// <summary>
        /// One of the 24 ids for which IsMicroBilGFiltered returns true; PassiveLatenteSteuern
        /// below is another.
        /// </summary>
        public static readonly Guid AktiveLatenteSteuern = new Guid("DF4B95EE-2CC9-42F2-A84A-2F6B2C96E66F");
        public static readonly Guid AktiverUnterschiedsbetrag = new Guid("f01ae3fc-17e3-483a-a830-9a39ffcf8a11");
        public static readonly Guid AndereAktivierteEigenleistungen =
            new Guid("5A93CBFF-3149-4E81-AF4D-9BB65BE5EBA2");
        public static readonly Guid AndereAnlagenUndAusstattung = new Guid("93EEE7DA-1D84-4A1E-8707-D1C26B1D2A33");
        public static readonly Guid AndereAufwendungen = new Guid("f064a502-9e5b-432a-a9be-aa9c0c78f65a");
        public static readonly Guid AndereGewinnRuecklagen = new Guid("A21189F5-2BA3-4A1B-82FE-4C96812D77B8");
        public static readonly Guid AnderesImmaterielleVermoegen = new Guid("c381f795-fe10-4e9e-ba62-db10ad5c3344");
        /// <summary>
        /// A grouping id. GetRealGuids replaces it with ImmaterielleVermoegensGegenstaende,
        /// Sachanlagen and Finanzanlagen, in that order, and leaves this id itself out of the
        /// result. GetDefaultAnlageVermoegen returns the same three ids.
        /// </summary>
        public static readonly Guid AnlageVermoegen = new Guid("6A18385F-7ED3-4518-A9D5-1CE268ECEBB1");
        /// <summary>
        /// A different value from both AnlageVermoegen and ImmaterielleVermoegensGegenstaende, so
        /// GetRealGuids returns it unexpanded as a one-element list.
        /// </summary>
        public static readonly Guid AnlagevermoegenImmateriell = new Guid("55101349-c5db-4c2c-9338-7a58732d4675");
        public static readonly Guid Anleihen = new Guid("43C94892-C295-497A-A08B-F09E9A34FFD1");
        public static readonly Guid AnleitungPruefungsteam = new Guid("8ceea746-d43f-49af-9bb9-44ef6af585fb");
        public static readonly Guid AnsprechPartner = new Guid("5b0979d3-43d7-4d8e-b813-bb8a2a5f068e");
        public static readonly Guid AnteileVerbundeneUnternehmenFinanzanlagen =
            new Guid("861e5d22-14bb-4bf8-a2f1-f7df6857b00c");
        public static readonly Guid AnteileVerbundeneUnternehmenWertpapiere =
            new Guid("9c8c3d3a-fec9-411c-9a57-1c3d0864ab1c");
        public static readonly Guid AuftragsbegleitendeQualitaetssicherung =
            new Guid("94B927FF-002D-45BE-B244-263C178E2023");
        public static readonly Guid Auftragsplanung = new Guid("8F605FA5-95E2-4086-B03A-A9C09E913307");
        public static readonly Guid AufwendungenBetriebsleistung = new Guid("CA618E69-3A2A-49C0-A90A-EDB7A5915662");
        public static readonly Guid AufwendungenRohHilfsBetriebsstoffe = new Guid("128AB0FB-3652-42F1-AF5D-A27521F15689");
        public static readonly Guid AusgleichspostenAktivierteEigeneAnteile =
            new Guid("183022b0-867b-4aa8-9377-d43caaea44a6");
        public static readonly Guid AusleihungenAnGesellschafter = new Guid("EFE6513C-20E6-419C-BC71-69DB84B13988");
        public static readonly Guid AusleihungenAnVerbundeneUnternehmen = new Guid("C0BAF010-314D-4137-B2AF-E86803C30E1A");
        public static readonly Guid AusleihungenBeteiligungsunternehmen = new Guid("8E5C7D16-929F-444D-B2BA-88C6314E8E4C");
        public static readonly Guid AusleihungenMitBeteiligungsverhaeltnis = new Guid("c1bc3e9a-3842-4ea2-96a8-35a1e4d34717");
        public static readonly Guid AusserordentlicherAufwand = new Guid("0A9CC1E0-8016-4ABC-89BF-A8A839A3F3A9");
        public static readonly Guid AusserordentlicherErtrag = new Guid("0BC827B0-9D0C-4B33-86A9-7E3ED19B254B");
        /// <summary>
        /// One of the three ids IsMicroBilGHidden accepts; it is not in the IsMicroBilGFiltered
        /// set.
        /// </summary>
        public static readonly Guid AusserordentlichesErgebnis = new Guid("A4A77801-436B-4F0B-842D-A5631C8F2B10");
        public static readonly Guid AusstehendeEinlagen = new Guid("B813AD13-6A2E-476A-9C82-32BDB98363A9");
        public static readonly Guid AusstehendeEinlagenKommanditisten = new Guid("8833E2D6-C4C1-454B-AD5C-FF7147841C30");
        public static readonly Guid AusstehendeEinlagenKomplementaere = new Guid("A50C5E68-35DC-4A4B-8B75-A9F7273A6BD6");
        public static readonly Guid AuswirkungenCorona = new Guid("36f67bf3-481f-416b-8f73-b033375faad7");
        public static readonly Guid BeachtungWichtigerZiele = new Guid("74931949-01c6-403e-9d5a-bfed150eb2bb");
        /// <summary>
        /// One of the six Gutschrift and Belastung ids that IsBilanzGewinn accepts and
        /// IsMicroBilGFiltered does not.
        /// </summary>
        public static readonly Guid BelastungKapitalkonten = new Guid("01eade93-0b84-4a1b-a5f1-25e55b55c02f");
        public static readonly Guid BelastungRuecklagenkonten = new Guid("ecc526ff-f806-42f4-911c-c9458f08c35b");
        public static readonly Guid BelastungVerbindlichkeitenkonten = new Guid("54ab928f-cc99-46bf-baa3-1b3cde493f24");
        public static readonly Guid BetriebsErgebnis = new Guid("6314A4DC-B381-430F-9732-A152359A26C6");
        public static readonly Guid Betriebsleistung = new Guid("1E135CFC-4DA9-463E-834B-E2469CE2B299");
        public static readonly Guid BesonderheitenErstpruefung = new Guid("824076E2-7700-4CF8-A20C-56FA65915AE0");
        public static readonly Guid BestaetigungenDritter = new Guid("d710f7d0-1866-4ba8-ae90-2a0ef95602bc");
        public static readonly Guid Beteiligungen = new Guid("809F4070-58BB-4C7E-B0B1-5F8238601844");
        public static readonly Guid BeteiligungsErtrag = new Guid("2A79EE05-CE18-4234-84F6-E0EDBF3A0284");
        public static readonly Guid Berichtskritik = new Guid("7e769cf2-6051-403f-8930-74f88b39d8fa");
        public static readonly Guid BeziehungenNahestendePersonen = new Guid("3E85BA63-4C30-4F11-8056-259DF7F0EE9A");
        public static readonly Guid Bilanz = new Guid("8e7309c1-ed83-483c-ac09-93f670eadc2e");
        /// <summary>
        /// IsMicroBilGFiltered includes this id, but IsBilanzGewinn does not, because that method
        /// tests only the separate component ids.
        /// </summary>
        public static readonly Guid BilanzgewinnVerlustGuV = new Guid("C0550413-B7BC-4568-97EE-0BF5CB5CD4C0");
        public static readonly Guid BilanzgewinnVerlustPassiv = new Guid("E21D0D86-A0D7-459D-BE4B-E27DD08971F8");
        public static readonly Guid Bilanzsumme = new Guid("20567373-38d8-48e6-8f37-10f7bb83d0ca");
        public static readonly Guid DavonVermerke = new Guid("0f045737-3820-42e6-bb11-c5c98caf8a4d");
        public static readonly Guid DavonVermerkeAnleihen = new Guid("648b03f2-d3e3-4a99-8cc7-6b0dcfe1b1fa");
        public static readonly Guid DavonVermerkeAusserordentlicherAufwand = new Guid("9580684d-219b-4b68-964b-624db4696437");
        public static readonly Guid DavonVermerkeAusserordentlicherErtrag = new Guid("6bc24dfc-1498-4fcb-b457-439b889815ab");
        public static readonly Guid DavonVermerkeBeteiligungen = new Guid("94eeb309-0503-46d9-acb8-1779169707b7");
        public static readonly Guid DavonVermerkeBetrieblicheAufwendungen = new Guid("ae5ef119-d0c2-444b-879b-b434a25be8da");
        public static readonly Guid DavonVermerkeBetrieblicheErtraege = new Guid("b867530f-7bf6-4b81-884e-0d2796158e94");
        public static readonly Guid DavonVermerkeBetrieblicheErtraegeWaehrungsumrechnung = new Guid("ac0eb7d2-df29-407e-aee0-e51779557817");
        public static readonly Guid DavonVermerkeBilanzgewinn = new Guid("e74a0c80-08d8-4d62-bee7-5649abd2ad12");
        public static readonly Guid DavonVermerkeEigenkapital = new Guid("5985cd0b-1595-4ea2-92a2-f7dac2d9437b");
        public static readonly Guid DavonVermerkeEigenleistungen = new Guid("af07b98f-30db-4084-8deb-a689f949467c");
        public static readonly Guid DavonVermerkeGuV = new Guid("0f429868-651b-4cb1-a2a4-b08750869517");
        public static readonly Guid DavonVermerkePersonalaufwand = new Guid("1efa3b1d-8669-491c-bbfa-d6b6132b3f9b");
        public static readonly Guid DavonVermerkeSonstigeVerbindlichkeiten = new Guid("6e1432d3-c81c-4485-9364-f34f5d44de28");
        public static readonly Guid DavonVermerkeSonstigeZinsen = new Guid("35862e29-5789-406c-8cf1-46470596fe38");
        public static readonly Guid DavonVermerkeSozialeAbgaben = new Guid("ee8b45ba-92fd-4b2d-8916-b51be58233c7");
        public static readonly Guid DavonVermerkeSteuern = new Guid("20e210ec-4e76-4ab0-a75a-f9600e440d6f");
        public static readonly Guid DavonVermerkeVerbindlichkeiten = new Guid("9e5e71e7-dad1-4c74-8aa7-43c0a7737a1d");
        public static readonly Guid DavonVermerkeWertpapiere = new Guid("4fd2dded-2755-4bd8-8f45-b02a375976c2");
        public static readonly Guid DavonVermerkeZinsen = new Guid("fe4adb36-cd5b-4c02-9efd-eec352aae18a");
        public static readonly Guid DurchsichtArbeitspapiere = new Guid("960cd02c-6e93-46bb-9655-9af051dfa23a");
        /// <summary>
        /// An entry of DocumentsWithoutDocumentValues. ZahlenmodulDruckauswahl further down holds a
        /// different value and is not in that array.
        /// </summary>
        public static readonly Guid Druckauswahl = new Guid("6F0083D6-2439-4755-9AA4-7CBF905B1E98");
        public static readonly Guid Eigenkapital = new Guid("9F023300-17C8-4C32-9D52-2D6A9ED596D1");
        public static readonly Guid EingeforderteAusstehendeEinlagen = new Guid("8aee5c9e-e73c-4860-9ed6-1b8fefc04180");
        public static readonly Guid EingeforderteNachschuesse = new Guid("5b591028-afa0-4e29-a8a7-f40d3d38b84c");
        public static readonly Guid EinstellungenGewinnruecklagen = new Guid("A7B6835A-5865-42D6-A0EE-78C6DF97B471");
        public static readonly Guid EinzahlungsverpflichtungenKommanditisten =
            new Guid("126B971A-4FF6-4645-8C1F-566039E86D8A");
        public static readonly Guid EinzahlungsverpflichtungenKomplementaere =
            new Guid("492903B7-921D-4CCA-BF1F-4ADAE6529DAC");
        public static readonly Guid EntnahmenGewinnruecklagen = new Guid("EDC352BE-240A-4F50-9BCF-6CC6A6F2AC50");
        public static readonly Guid EntnahmenKapitalruecklage = new Guid("b87ad736-35f2-4e88-9d9e-0da0bf076bc0");
        /// <summary>
        /// Accepted by IsMicroBilGHidden together with AusserordentlichesErgebnis and
        /// ErgebnisNachSteuern.
        /// </summary>
        public static readonly Guid ErgebnisGewoehnlicheGeschaeftstaetigkeit =
            new Guid("d3887f03-cfaf-4f63-9cbb-cc1a0c8a1301");
        public static readonly Guid ErgebnisNachSteuern = new Guid("A3AE914E-DCE0-4B07-9C11-09E92F926B0A");
        public static readonly Guid ErhalteneAnzahlungenAufBestellungen =
            new Guid("0E7AF867-465C-45A5-8919-38C22508670B");
        public static readonly Guid ErhoehungBestandFertigUndUnfertig = new Guid("62af41c6-5d4f-4335-aee0-5f840eeae946");
        public static readonly Guid EreignisseBilanzstichtag = new Guid("280348BD-E91C-4600-AFFB-048858CFD574");
        public static readonly Guid ErsteRisikoEinschaetzung = new Guid("0a96ad63-9424-4e46-9e05-240db220b651");
        public static readonly Guid ErstellungPruefungsbericht = new Guid("72f29737-ab94-46a0-a5e9-9b9696254310");
        public static readonly Guid ErtragsSteuer = new Guid("3DE80C9D-7D88-4088-8DD2-D106E7041174");
        public static readonly Guid FertigeErzeugnisseWaren = new Guid("e0931332-8ec6-41ac-a6aa-0feccac23a2e");
        public static readonly Guid FinalePruefungabschluss = new Guid("38b6acb7-e8c6-4057-abf3-ea679bba3a56");
        /// <summary>
        /// The last member of the AnlageVermoegen expansion. AbschreibungenFinanzanlagen and
        /// AnteileVerbundeneUnternehmenFinanzanlagen are separate ids and are not part of it.
        /// </summary>
        public static readonly Guid Finanzanlagen = new Guid("208A3DF0-D282-433F-8975-EDE1BE31AD5A");
        public static readonly Guid Finanzergebnis = new Guid("b66d8493-913a-48cc-bc7b-ac5721f865ff");
        public static readonly Guid Firma = new Guid("ef66a509-ff4d-4a98-af86-6cf8fa1e02f9");
        public static readonly Guid Forderungen = new Guid("485333db-c7c4-47f8-8af5-aa4e8f6be4d8");
        /// <summary>
        /// The second member of the UmlaufVermoegen expansion. Forderungen on the line above holds
        /// a different value and is not expanded into that group.
        /// </summary>
        public static readonly Guid ForderungenSonstigeVgg = new Guid("65F188D3-0A5E-427A-BEB1-D8C383543F12");
        public static readonly Guid ForderungenBeteiligungsunternehmen = new Guid("956C93AF-0B92-42AD-BF3C-ABB93E3C541B");
        public static readonly Guid ForderungenGegenGesellschafter = new Guid("856ADC2B-B208-4F29-82CF-1297C99B6E59");
        public static readonly Guid ForderungenGegenVerbundeneUnternehmen =
            new Guid("7C8D7F0E-9389-40DD-B80E-FE75EF0E6E6E");
        public static readonly Guid ForderungenMitBeteiligungsverhaeltnis = new Guid("222b240d-c6b3-4dfa-8d26-7f0a38e21d46");
        public static readonly Guid ForderungenLieferungenLeistungen = new Guid("C3F62B5A-7A51-4C98-B497-110830B03CFB");
        public static readonly Guid GeleisteteAnzahlungen = new Guid("A34AEA22-05E7-46B0-AF72-9091808DA85A");
        public static readonly Guid GeleisteteAnzahlungenVorraete = new Guid("8C48A415-F3DA-472D-AA54-87B637303CDF");
        public static readonly Guid GesamteEigeneLeistungen = new Guid("3bea9f65-0df2-4087-80fb-fc65e22ac4c6");
        public static readonly Guid GeschaeftsOderFirmenwert = new Guid("7B64896D-B839-4DE9-A4CF-3EAA51D0134F");
        public static readonly Guid GesetzlicheRuecklage = new Guid("690A7D26-00CD-4090-8F24-893B0B303713");
        public static readonly Guid GewerblicheSchutzrechte = new Guid("c3325add-2031-430f-b1ae-52af8220a5db");
        public static readonly Guid GewinnabfuehrungsErtrag = new Guid("C1F2CC85-542B-4729-9877-93828612255D");
        public static readonly Guid Gewinnruecklage = new Guid("94fe3c0e-55aa-4b99-b637-30d3a28107d7");
        public static readonly Guid GewinnVerlustvortrag = new Guid("C1BE7C99-5A3B-4EEB-8E36-5C3ED0151977");
        public static readonly Guid GewinnVerlustvortragAusVorjahr = new Guid("FD5CEB0D-17AE-4FB2-8EE4-91E0E990ABED");
        public static readonly Guid GezeichnetesKapitalGrundkapital = new Guid("13fc419d-7e23-480f-ba7b-273ad0f7652f");
        public static readonly Guid GezeichnetesKapitalKapitalanteile = new Guid("7f8ba486-9523-43dc-be9d-d77800ab7838");
        public static readonly Guid GezeichnetesKapitalKommandit = new Guid("42ea0621-cdb9-45da-9dfb-3a7c32f946a8");
        public static readonly Guid GoingConcern = new Guid("7EE05DCC-B4C2-4F63-BC6A-A78801570A6F");
        public static readonly Guid Groessenklassen = new Guid("115250b0-0961-4abc-8a8a-5c751eb1d6f3");
        public static readonly Guid GrundlegendeFestlegungen = new Guid("9e252691-d2b9-427b-a1bc-b8289978a467");
        public static readonly Guid GrundsaetzeOrdnungsmaessigerAbschlusspruefung =
            new Guid("3ef73b63-2043-49cd-b869-f06ebac37f30");
        public static readonly Guid Grundstuecke = new Guid("2100EC73-6DE9-4AC9-A094-394226996B30");
        public static readonly Guid GrundstueckeAusgenommenUnbebauteGrundstuecke = new Guid("be652238-a234-4cd9-968e-04e526a7532e");
        public static readonly Guid GutschriftRuecklagenkonten = new Guid("c9916d9c-923d-4d85-bd55-5b1b0a2c1a5f");
        public static readonly Guid GutschriftKapitalkonten = new Guid("85f235fd-5e1a-4ed7-8655-a1d00de1345c");
        public static readonly Guid GutschriftVerbindlichkeitenkonten = new Guid("1216746b-1c86-46df-9be9-dd35ed2e1998");
        public static readonly Guid GuV = new Guid("D3EA6D7E-5D99-4B64-B918-514E1237701B");
        public static readonly Guid Haftungsverhaeltnisse = new Guid("26632F44-EA5B-451D-BC58-8BC3868830A5");
        /// <summary>
        /// IsDefaultHidden returns true for this id directly, without going through IsIsaPage or
        /// IsKmuPage.
        /// </summary>
        public static readonly Guid HGrG = new Guid("53643898-D258-455E-BC5B-783DFB1E30CC");
        public static readonly Guid IDWVeroeffentlichung = new Guid("dbc4a0f2-47d5-48ec-bee7-e093be453d56");
        /// <summary>
        /// The first member of the AnlageVermoegen expansion, distinct from
        /// AnlagevermoegenImmateriell.
        /// </summary>
        public static readonly Guid ImmaterielleVermoegensGegenstaende = new Guid("E865C2FF-123D-4131-ACBC-B6D3419F1BE9");
        public static readonly Guid IngangsetzungsAufwand = new Guid("DF888060-4913-4149-84B2-37E6E975C787");
        public static readonly Guid Investitionszuschuesse = new Guid("157A23C6-2290-456A-A678-04E78AA09AFC");
        public static readonly Guid InhRisikoFinanzwirtschaftlicheInformationen =
            new Guid("ceb4ad17-f10a-4bad-9b03-11552ab4f8e9");
        public static readonly Guid InhRisikoGeschaeftstaetigkeit = new Guid("283d779b-b4b9-4791-ba64-cab62c7b4df7");
        public static readonly Guid InhRisikoRechnungslegungspolitik = new Guid("a3134b78-37eb-4af4-89b7-7dea1911829f");
        public static readonly Guid InhRisikoErgebnisGesamtU = new Guid("a89f7797-ef90-4cb3-91d7-a5655594ec18");
        public static readonly Guid InterneNachschau = new Guid("553fa600-c86d-4f74-873e-5d80d4d1edee");
        public static readonly Guid Inventurbeobachtung = new Guid("E264A48E-9B06-4CBA-A8D2-B86D937AF246");
        public static readonly Guid JahresueberschussFehlbetragGuV = new Guid("b1977d18-10bd-4ec6-938b-b38e75ee2e44");
        /// <summary>
        /// Holds a different value from JahresueberschussFehlbetragGuV despite the shared name
        /// stem, so the two are separate keys for every lookup here.
        /// </summary>
        public static readonly Guid JahresueberschussFehlbetragGuV1 = new Guid("1f9a8105-d7e7-4ec3-ac5f-69efee61fa9e");
        public static readonly Guid JahresueberschussFehlbetragPassiv = new Guid("22f72cff-77cb-49b1-b073-8eecd43cb599");
        public static readonly Guid Kapitalruecklage = new Guid("a7892f5a-f092-42c9-add6-6755f8383134");
        /// <summary>
        /// A summary id, separate from the fifteen numbered KapitalanteileKommanditist1 to 15
        /// fields that follow. Note the plural here against the singular stem of the numbered
        /// names. A caller that builds "KapitalanteileKommanditist" + n for GetGuidByName gets a
        /// value for n from 1 to 15. For any other n, such as 0 or 16, no field is found and
        /// ValueUnavailableException is thrown.
        /// </summary>
        public static readonly Guid KapitalanteileKommanditisten = new Guid("9C43DCE1-2CCD-4CCE-B7E1-EBAB598D68ED");
        public static readonly Guid KapitalanteileKommanditist1 = new Guid("9022605F-2CE6-4213-B526-475CFE98D981");
        public static readonly Guid KapitalanteileKommanditist2 = new Guid("EAC9E7B9-351D-4D59-AC92-F70C2E59C33E");
        public static readonly Guid KapitalanteileKommanditist3 = new Guid("216D3096-8A4C-4932-B420-256F908F8B74");
        public static readonly Guid KapitalanteileKommanditist4 = new Guid("DF205C9B-D9F6-4F90-B79B-E50AB6E39B96");
        public static readonly Guid KapitalanteileKommanditist5 = new Guid("006E304C-DF07-41AA-AB4A-AF175C922D39");
        public static readonly Guid KapitalanteileKommanditist6 = new Guid("A9B4F275-707C-4CA4-B909-436317D585F3");
        public static readonly Guid KapitalanteileKommanditist7 = new Guid("93DC76A7-566E-4579-8A22-3578F7C9C625");
        public static readonly Guid KapitalanteileKommanditist8 = new Guid("EDEAA9D5-945C-43EB-9446-9BA1F3EDEC1F");
        public static readonly Guid KapitalanteileKommanditist9 = new Guid("175FE6E2-7A44-4F8F-8EB9-9E2D3E164B7E");
        public static readonly Guid KapitalanteileKommanditist10 = new Guid("26F2F7F3-083E-487C-B8E9-49AB28580E9D");
        public static readonly Guid KapitalanteileKommanditist11 = new Guid("5192C526-21EC-4AE5-91EF-1A0F4A232370");
        public static readonly Guid KapitalanteileKommanditist12 = new Guid("E50A8BEB-5DEC-4981-9DF5-6F97F82FB342");
        public static readonly Guid KapitalanteileKommanditist13 = new Guid("83DF9444-4C39-49DE-A06D-5EA12A6ECD6A");
        public static readonly Guid KapitalanteileKommanditist14 = new Guid("DAEC91DB-F973-48C2-A165-82A677319E3C");
        public static readonly Guid KapitalanteileKommanditist15 = new Guid("6468C30E-1CF1-4A26-A872-E1087F5D61F0");
        /// <summary>
        /// The Komplementaer ids use the same layout: this unnumbered field plus
        /// KapitalanteileKomplementaer1 to 15. Here the unnumbered name is exactly the stem of the
        /// numbered ones, so the bare stem passed to GetGuidByName resolves to this field instead
        /// of failing.
        /// </summary>
        public static readonly Guid KapitalanteileKomplementaer = new Guid("E8CBCB47-7885-468D-A4A2-EBAFC6287789");
        public static readonly Guid KapitalanteileKomplementaer1 = new Guid("A12CFBFC-852D-464B-9EF9-8FE0937D7408");
        public static readonly Guid KapitalanteileKomplementaer2 = new Guid("64321E74-CEE1-44F9-B9F4-5522CC004566");
        public static readonly Guid KapitalanteileKomplementaer3 = new Guid("C68EAAEC-89BA-4BA6-B375-27F707F492A0");
        public static readonly Guid KapitalanteileKomplementaer4 = new Guid("E533D666-B7F7-422F-B1BD-1DDC859BBDF0");
        public static readonly Guid KapitalanteileKomplementaer5 = new Guid("CBC9C950-1A75-4BAB-B044-42DABFBC770D");
        public static readonly Guid KapitalanteileKomplementaer6 = new Guid("F69131C4-9D4B-4FBE-94AC-FCF554FBA54C");
        public static readonly Guid KapitalanteileKomplementaer7 = new Guid("F7700859-0E09-4DF5-9826-CFE1BB3E9CD6");
        public static readonly Guid KapitalanteileKomplementaer8 = new Guid("8245BE54-5FE8-45A2-AFD3-C4E510098114");
        public static readonly Guid KapitalanteileKomplementaer9 = new Guid("F98A9851-5BAD-4096-B7DA-F7E1E1BF90A1");
        public static readonly Guid KapitalanteileKomplementaer10 = new Guid("405EE685-0A2F-4250-9CAF-4E39C74E8437");
        public static readonly Guid KapitalanteileKomplementaer11 = new Guid("1CB039BC-D056-47CC-9479-289359FF81FF");
        public static readonly Guid KapitalanteileKomplementaer12 = new Guid("54FDF913-330F-4444-B49E-54CEB6AE82E1");
        public static readonly Guid KapitalanteileKomplementaer13 = new Guid("8B81ECA8-5F28-412D-B9A9-3669218126F3");
        public static readonly Guid KapitalanteileKomplementaer14 = new Guid("A3732FA4-1291-493B-857A-7F55255794C7");
        public static readonly Guid KapitalanteileKomplementaer15 = new Guid("C8F71ADF-90B8-43FE-BFFA-CEB35BC4E35B");
        /// <summary>
        /// The last member of the UmlaufVermoegen expansion.
        /// KassenbestandUndGuthabenBeiKreditinstituten is a separate id and is not expanded into
        /// it.
        /// </summary>
        public static readonly Guid Kasse = new Guid("3A13AA46-96F0-4EE6-B253-71A9CC46E267");
        public static readonly Guid KassenbestandUndGuthabenBeiKreditinstituten = new Guid("9af30978-5e50-4d22-98c8-40b49d4c970d");
        public static readonly Guid KmuKriterien = new Guid("35c8be36-641e-4d6c-b5af-3784d392f4cf");
        public static readonly Guid KommunikationAufsichtsorgan = new Guid("a9f5bcb8-6d61-4979-acc9-9184889d745b");
        public static readonly Guid KontrollRisikoKontrollumfeld = new Guid("b9baf7c0-ddd4-44db-8aec-dfb882f4b76e");
        public static readonly Guid KontrollenImITBereich = new Guid("0557ba70-1f4b-4097-b867-53bf43d83b5f");
        public static readonly Guid KontrollRisikoRisikobeurteilungMandant =
            new Guid("f60d14e4-19a8-4ade-9867-b29ca26f00c9");
        public static readonly Guid KontrollRisikoKontrollenImRechnungswesen =
            new Guid("4407906f-f5f7-4f1c-95a8-c1b6ab770331");
        public static readonly Guid KontrollRisikoInformationUndKommumikation =
            new Guid("1deffb2e-3049-4b43-854a-ecdf93b2469b");
        public static readonly Guid KontrollRisikoGesamtU = new Guid("87273277-3816-4d8b-a416-8d9b7f5dbf0f");
        public static readonly Guid Konzessionen = new Guid("8DCD972C-A243-4206-9AA1-FC40DF468D61");
        public static readonly Guid MaterialAufwand = new Guid("909131AD-598A-4781-873A-F06B67C613D1");
        public static readonly Guid MenuI = new Guid("EAAA3C1D-B3E3-4D6F-9E90-460F96220A1B");
        public static readonly Guid MenuIII = new Guid("535952FA-03F4-497F-89AB-8D312C07F91F");
        public static readonly Guid MenuIV = new Guid("522EF724-2CB6-4B4A-9E20-7695D2F7A313");
        public static readonly Guid MenuV = new Guid("17234E7C-BC11-4EE2-8AC9-DC384BFECCC5");
        public static readonly Guid MenuVI = new Guid("FF86AD85-6E15-4986-B1D8-73F610580999");
        public static readonly Guid MenuVII = new Guid("061DB9DC-DD70-4238-9BF3-1D53153E8DC7");
        public static readonly Guid MitunterzeichnerPruefungsbericht = new Guid("663e02e3-283e-46ae-831f-73c6acc022ce");
        public static readonly Guid Musterbericht = new Guid("d584062c-6a72-47e6-8bf2-4f2b21826a52");
        public static readonly Guid NegativesKapitalPhg = new Guid("9f32f69e-dd76-4e6d-902b-2f578f86658d");
        public static readonly Guid NegativesKapitalKommanditisten = new Guid("5bc43aa0-fed0-44ee-be18-2ba0f908195a");
        public static readonly Guid NennbetraegeEigenerAnteile = new Guid("9ac3fa37-9a42-4301-8954-c0e503141e66");
        public static readonly Guid NichtDurchEigenkapitalGedeckterFehlbetragAktiv =
            new Guid("ca00d09b-af80-4702-bd99-93374e6c1adb");
        public static readonly Guid NichtDurchEigenkapitalGedeckterFehlbetragPassiv =
            new Guid("23c4cd2f-74bf-4b98-bd62-eb9da5c84a32");
        public static readonly Guid NichtGedeckterVerlustanteilKommanditistAktiv =
            new Guid("7ed28781-c01d-40e7-baf3-3ae1a022e02e");
        public static readonly Guid NichtGedeckterVerlustanteilKomplementaerAktiv =
            new Guid("0bd4f294-edf4-4d6b-8eae-d9d8786c321c");
        public static readonly Guid NichtVerbrauchteMittel = new Guid("2d35c5fb-4559-432e-b6a5-761e5ccea259");
        /// <summary>
        /// Holds the same Guid as AccountImportingNotAssigned, because the two literals differ only
        /// in letter case. GetGuidByName gives equal values for both names. For this value,
        /// GeneratedDocumentName returns whichever of the two fields reflection lists first.
        /// </summary>
        public static readonly Guid NichtZugewiesen = new Guid("139CB7C1-2E29-458B-B3BA-FB888243DCEB");
        public static readonly Guid NutzungTaetigkeitDienstleister = new Guid("bfc87f5b-8b6f-4637-9e49-ac011f849b25");
        /// <summary>
        /// The only id IsKmuPage accepts, which makes IsDefaultHidden true for it.
        /// </summary>
        public static readonly Guid NutzungTaetigkeitInterneRevision = new Guid("29530a61-a7ab-40e2-925e-fde54ad0d237");
        public static readonly Guid NutzungTaetigkeitSvAbschlusspruefer =
            new Guid("11614911-3705-471c-acd6-05ee4779490d");
        public static readonly Guid NutzungTaetigkeitSvManagement = new Guid("3399c3bc-582c-4c59-85c7-b48d4dd3e30e");
        public static readonly Guid OrdnerInhalte = new Guid("9b192bd2-a9d3-4e88-8e0f-35a8e21b4ddf");
        public static readonly Guid PassiveLatenteSteuern = new Guid("C0CB2CFD-CB6F-44EF-A108-439B1C95ED89");
        public static readonly Guid PersonalAufwand = new Guid("9B4A293A-215D-428C-B909-3C283FB1F503");
        public static readonly Guid PersonalaufwendungenAllgemein = new Guid("3cbbb34a-9d77-42f3-9397-2fb5a76616f7");
        public static readonly Guid PruefungAnhang = new Guid("5f6bd9f5-dd7a-4fb4-abf0-90cf8feda415");
        public static readonly Guid PruefungLagebericht = new Guid("33d21456-c127-492f-8abd-70e1bb008c8c");
        public static readonly Guid PruefungsTeam = new Guid("15a9e693-ab33-4e87-8583-e957f968a10c");
        public static readonly Guid RechnungsabgrenzungsPosten = new Guid("f41b9cf1-9559-4919-b67f-625674a06b3c");
        public static readonly Guid RechnungsAbgrenzungsPostenAktiv =
            new Guid("B6B95814-E42F-4DA0-81AF-07793387B62E");
        /// <summary>
        /// Differs from RechnungsAbgrenzungsPostenAktiv only in the final hex digit. Guid equality
        /// compares all 16 bytes, so the two are distinct keys and each maps back to its own name.
        /// </summary>
        public static readonly Guid RechnungsAbgrenzungsPostenAktivDisagio =
            new Guid("B6B95814-E42F-4DA0-81AF-07793387B62F");
        public static readonly Guid RechnungsAbgrenzungsPostenAktivSonstige =
            new Guid("8E7E5ED6-58DD-4070-AD22-3CDBF07511F8");
        public static readonly Guid RechnungsAbgrenzungsPostenPassiv = new Guid("E9632DEF-6635-4073-ADCC-15888C9E114D");
        public static readonly Guid Rohertrag = new Guid("8e88267e-4899-43ad-9e6d-3d1ae8c3ebd3");
        public static readonly Guid RohHilfsBetriebsStoffe = new Guid("391c8d8a-a7b3-4454-a4ce-510d91d16eae");
        public static readonly Guid RuecklageFuerAnteileAnUnternehmen =
            new Guid("BF1C4068-9657-40DB-9A8E-A235E6C9CB9B");
        public static readonly Guid Ruecklagen = new Guid("6AC5D9FC-EB23-48F7-A58F-29CEF288DBCA");
        public static readonly Guid Ruecklagenr6Kstg = new Guid("6e985474-144e-4479-86fc-bd246bf6e58e");
        public static readonly Guid Rueckstellungen = new Guid("127C3FC7-6F31-45B2-B59C-72AA2C0816D2");
        public static readonly Guid RueckstellungenFuerPensionen = new Guid("B6CC3FBE-4988-4DBB-9027-3FDB701A9DB6");
        /// <summary>
        /// The second member of the AnlageVermoegen expansion.
        /// </summary>
        public static readonly Guid Sachanlagen = new Guid("6A72746C-89E2-4CD6-8E59-9334C18C1680");
        public static readonly Guid SachaufwendungenAllgemein = new Guid("a26484be-4aa3-405d-85ea-f36614e7da90");
        public static readonly Guid SatzungsmaessigeRuecklagen = new Guid("5b72cd86-f93e-451b-9102-949a815987e0");
        public static readonly Guid Sollvorgaben = new Guid("b9efa0d3-6829-4c47-80dd-9fdfa9d75401");
        public static readonly Guid Sonderposten = new Guid("a5af639b-bcf4-481e-a59a-ab6dd2243c95");
        public static readonly Guid SonderpostenBilanz = new Guid("8D4EA831-9C63-4194-9BA8-47BCD48836DD");
        public static readonly Guid SonderpostenRuecklageanteil = new Guid("BAC9AD81-9D5A-4941-BEC5-13D6CFA2F959");
        public static readonly Guid SonstigeBetrieblicheErtraege = new Guid("220b5ef3-bb4b-4650-9c3e-92b9de0a1f45");
        /// <summary>
        /// Listed in AggregatedPositions together with SonstigerAufwand, so IsAggregated returns
        /// true for it. SonstigeBetrieblicheErtraege holds a different value, and IsAggregated
        /// returns false for it.
        /// </summary>
        public static readonly Guid SonstigeErtraege = new Guid("DB00F10F-9C79-449E-A8C1-60AF3D406C41");
        public static readonly Guid SonstigerAufwand = new Guid("1C41F2D4-E491-4F80-9B31-F1C538AA9EE9");
        public static readonly Guid SonstigerAusleihungen = new Guid("D4B88E5E-291D-45DE-BCC2-8CAECFDCDD61");
        public static readonly Guid SonstigerZinsErtrag = new Guid("7754A53A-86A7-475E-9843-04250D88E8F1");
        public static readonly Guid SonstigeRueckstellungen = new Guid("CCD9E4A9-E426-4523-B041-5192576EB571");
        public static readonly Guid SonstigeSteuer = new Guid("8303A66D-FE00-47BB-B279-F28C7774DDF5");
        public static readonly Guid SonstigeVerbindlichkeiten = new Guid("A35CDCBA-60B6-4C21-B08B-BAA951AF19B4");
        public static readonly Guid SonstigeVermoegensgegenstaende = new Guid("DFA21A07-EE39-4284-8F42-CB487124404F");
        public static readonly Guid SonstigeWertpapiere = new Guid("0C07C585-8511-4C10-B00E-FE34005989B3");
        public static readonly Guid SozialeAbgaben = new Guid("66713DEC-373B-41CE-9564-ACFC70FAC894");
        /// <summary>
        /// The first entry of DocumentsWithoutDocumentValues, along with Druckauswahl and
        /// OrdnerInhalte.
        /// </summary>
        public static readonly Guid StandDerArbeiten = new Guid("9a20464b-e548-4ba4-93e2-d76f73f7e8db");
        public static readonly Guid Steuern = new Guid("0e90810f-c863-4940-882d-c4c59884b137");
        public static readonly Guid Steuerrueckstellungen = new Guid("B61B84BC-28E4-45CC-9E6A-B0B242E92E63");
        public static readonly Guid TechnischeAnlagen = new Guid("717027AD-DC7E-424F-92D7-BA8A2B07D79E");
        public static readonly Guid TeilnahmeAufsichtsratssitzung = new Guid("6af214e0-0cd8-4b49-961d-d69be86a9458");
        /// <summary>
        /// Not the same field as UmlaufVermoegen further down: the names differ in the case of one
        /// letter, and the values differ too. GetField matches names case-sensitively.
        /// GetGuidByName("Umlaufvermoegen") returns this id, which GetRealGuids passes through as a
        /// one-element list, while "UmlaufVermoegen" expands into four ids.
        /// </summary>
        public static readonly Guid Umlaufvermoegen = new Guid("ec713f11-067c-4172-a0b5-9ef62ce9bd9b");
        public static readonly Guid Umsatzerloese = new Guid("66A892CE-3A49-4F38-80B2-6408C338774C");
        public static readonly Guid Unregelmaessigkeiten = new Guid("44d0d9f2-b04b-4b18-b464-4dd8cb37a97d");
        public static readonly Guid UnabhaengigkeitsPruefung = new Guid("2b0c57f0-56db-41bc-9c40-a2ae27e681cc");
        public static readonly Guid Verbindlichkeiten = new Guid("6f195f60-dba8-415c-8e59-024c57ddff95");
        public static readonly Guid VerbindlichkeitenAusGeleistetenAnzahlungenBesteht = new Guid("615bc076-ac3f-473f-94f5-6ee81d4d7bd0");
        public static readonly Guid VerbindlichkeitenBeteiligungsunternehmen =
            new Guid("16de7098-50ae-46b9-a9c5-9dedcd0eec29");
        public static readonly Guid VerbindlichkeitenGegenueberKreditinstituten = new Guid("e95797c3-85c8-4730-bd3a-662b1b8269eb");
        public static readonly Guid VerbindlichkeitenGesellschafter = new Guid("70a1a8f9-c133-4664-bb0c-c81dd630cc6b");
        public static readonly Guid VerbindlichkeitenKreditinstitute = new Guid("250c6686-46f0-4c27-91f6-f6b0505788e8");
        public static readonly Guid VerbindlichkeitenLieferungenLeistungen =
            new Guid("bdec2c71-bc89-4507-9452-6d3b4d48508b");
        public static readonly Guid VerbindlichkeitenUnternehmen = new Guid("07ce0998-cb48-44ea-baa7-7b822436040f");
        public static readonly Guid VerlustuebernahmeAufwand = new Guid("51B8E05F-2DF4-400A-B12E-BC3CFB18ABC7");
        public static readonly Guid VerlustuebernahmeErtrag = new Guid("EC8C41DC-7818-49BF-A881-C8E31262E7EE");
        public static readonly Guid Vorabausschuettung = new Guid("5ADFE142-F143-4F9E-9E8B-28F0132A035B");
        public static readonly Guid VorabdurchfuehrungMindestpruefung =
            new Guid("dbb869d8-fb38-4478-a406-ebb051b45e37");
        /// <summary>
        /// The first member of the UmlaufVermoegen expansion.
        /// </summary>
        public static readonly Guid Vorraete = new Guid("AE582D0F-A6B1-4FE5-8F71-218A69CBC0CD");
        public static readonly Guid WertpapiereAnlagevermoegen = new Guid("AD20E1FA-00DF-407D-A874-7A7EAE418886");
        public static readonly Guid WertpapierErtrag = new Guid("ECB1ECE2-E3EB-4763-9FEF-910E86A8E16B");
        /// <summary>
        /// The third member of the UmlaufVermoegen expansion. WertpapiereAnlagevermoegen and
        /// SonstigeWertpapiere are separate ids outside it.
        /// </summary>
        public static readonly Guid Wertpapiere = new Guid("F99CD049-073C-4F6D-A6F6-EA0023DE46BC");
        public static readonly Guid Wesentlichkeit = new Guid("53FBC9AD-8709-4610-9192-17D484DD2791");
        /// <summary>
        /// These two fields are strings, not Guids, and their text differs from the
        /// ZahlenmodulUserDefinedReport1 and 2 Guid values. GeneratedDocumentName skips them
        /// because it checks the field type. GetGuidByName on their names fails at the cast to Guid
        /// and throws ValueUnavailableException, so they can only be read directly.
        /// </summary>
        public static readonly string ZahlenmodulUserDefinedReport1Text = "7688c97a-5ae9-46f9-a7ca-aa7232e3163d";
        public static readonly string ZahlenmodulUserDefinedReport2Text = "43f5d710-c5ba-4b4e-b304-f290dd8c56a0";
        public static readonly Guid ZinsAufwand = new Guid("BA325DE5-B0F9-426F-8EB9-0A41827E3B53");


        /// <summary>
        /// The four ZusaetzlichZuPlanendePruefungszeiten ids share every digit except the last.
        /// Each one is still a distinct key, so a copied literal must change that digit to stay
        /// distinct.
        /// </summary>
        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten =
            new Guid("7E9BC585-A06C-46ED-BA49-A5D158114D7C");

        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten1 =
            new Guid("7E9BC585-A06C-46ED-BA49-A5D158114D7E");

        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten2 =
            new Guid("7E9BC585-A06C-46ED-BA49-A5D158114D7F");

        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten3 =
            new Guid("7E9BC585-A06C-46ED-BA49-A5D158114D7A");

        public static readonly Guid ZusammenfassungPruefungsvorgehen = new Guid("5220bc8e-84a9-4c44-8ea4-7c436d814803");

        // Mapping related
        public static readonly Guid AccountImportingDebitoren = new Guid("a48f697e-88b8-4751-a618-d25c1cb7aa6e");
        /// <summary>
        /// AccountImportingErtragslage, its GuV variant and its Jahresueberschuss variant differ
        /// only in their last two hex digits. They are three separate keys.
        /// </summary>
        public static readonly Guid AccountImportingErtragslage = new Guid("c92044a2-4402-48df-b82e-3b86be21ccf5");
        public static readonly Guid AccountImportingErtragslageGuV = new Guid("c92044a2-4402-48df-b82e-3b86be21cca6");
        public static readonly Guid AccountImportingErtragslageJahresueberschuss =
            new Guid("c92044a2-4402-48df-b82e-3b86be21ccb7");
        /// <summary>
        /// Differs in its last digit from the value that NichtZugewiesen and
        /// AccountImportingNotAssigned share. AccountImportingVermoegenslageNichtZugewiesen is
        /// another variant of the same stem.
        /// </summary>
        public static readonly Guid AccountImportingErtragslageNichtZugewiesen =
            new Guid("139cb7c1-2e29-458b-b3ba-fb888243dcea");
        public static readonly Guid AccountImportingKreditoren = new Guid("82cb576c-f349-4ffa-a0c5-ede62d3ed6fd");
        /// <summary>
        /// Equal to NichtZugewiesen, so a comparison against either field matches the same ids.
        /// </summary>
        public static readonly Guid AccountImportingNotAssigned = new Guid("139cb7c1-2e29-458b-b3ba-fb888243dceb");
        /// <summary>
        /// The Vermoegenslage trio below also differs only in the final digit: Aktiv, Passiv and
        /// the unsuffixed id are three distinct values.
        /// </summary>
        public static readonly Guid AccountImportingVermoegenslage = new Guid("4b0be1d9-96e6-4462-b051-e568c8281af7");
        public static readonly Guid AccountImportingVermoegenslageAktiv = new Guid("4b0be1d9-96e6-4462-b051-e568c8281af6");
        public static readonly Guid AccountImportingVermoegenslagePassiv =
            new Guid("4b0be1d9-96e6-4462-b051-e568c8281af5");
        public static readonly Guid AccountImportingVermoegenslageNichtZugewiesen =
            new Guid("139cb7c1-2e29-458b-b3ba-fb888243dcef");


        public static readonly Guid UnfertigeErzeugnisseUnfertigeLeistungen =
            new Guid("04d94d13-5a48-4305-a699-4846b63b8fec");
        /// <summary>
        /// Not among the ids IsUserDefinedReport accepts, because that method tests only the twenty
        /// ZahlenmodulUserDefinedReport fields.
        /// </summary>
        public static readonly Guid UserDefined = new Guid("496ca0a3-d907-4ce7-8352-48fca4f66b9f");
        public static readonly Guid Umbuchungsvorschlagsliste = new Guid("a5fbe2ec-e7c7-41e1-b711-9da75dde6c48");
        public static readonly Guid NichtNachvollzogeneBuchungen = new Guid("a3480edc-4cd9-474c-a78c-7f1d8e899e5e");
        /// <summary>
        /// A grouping id that GetRealGuids replaces with Vorraete, ForderungenSonstigeVgg,
        /// Wertpapiere and Kasse, in that order. GetDefaultUmlaufVermoegen returns the same four
        /// ids. The value differs from Umlaufvermoegen above.
        /// </summary>
        public static readonly Guid UmlaufVermoegen = new Guid("ff009b3f-ce71-41d0-982f-67a23a35ebe9");
        public static readonly Guid Wechselverbindlichkeiten = new Guid("f04e2455-d6e3-4431-83d5-c9e34feea0ea");
        public static readonly Guid Zahlenmodul = new Guid("ef504d31-42aa-4a99-8d53-f46010707e2c");

        /// <summary>
        /// Holds the same Guid as Zahlenmodul. As a result, IsCustomizableReport also returns true
        /// for Zahlenmodul, and GeneratedDocumentName can report either name for that value.
        /// </summary>
        public static readonly Guid ZahlenmodulAllgemeineAuftragsbedingungen =
            new Guid("ef504d31-42aa-4a99-8d53-f46010707e2c");

        public static readonly Guid ZahlenmodulAnhang = new Guid("361f8145-5ef7-4303-ad76-2f82ae1cdfaa");
        public static readonly Guid ZahlenmodulAnlagenspiegel = new Guid("19ce2878-30e3-4bb6-a511-bde65828754e");

        public static readonly Guid ZahlenmodulBestaetigungsvermerk =
            new Guid("bcfa126f-c4bc-438f-a461-84ccb583b16c");

        public static readonly Guid ZahlenmodulBilanz = new Guid("5b13cb08-fea8-4a68-aa74-f42ac17a1e97");
        /// <summary>
        /// A different value from Druckauswahl, and not in DocumentsWithoutDocumentValues.
        /// </summary>
        public static readonly Guid ZahlenmodulDruckauswahl = new Guid("d13e8e6d-6694-4d00-8d7c-8fcce2e7ed73");

        public static readonly Guid ZahlenmodulDruckauswahlPdf = new Guid("c1d81288-15f0-4608-960c-c29cf4715fd8");

        /// <summary>
        /// This name and the following Erläuterungsteil names contain the non-ASCII letter ä.
        /// GetGuidByName matches field names exactly, so callers must pass that character and not
        /// an "ae" spelling.
        /// </summary>
        public static readonly Guid ZahlenmodulErläuterungsteil =
            new Guid("8bbb6dfe-8556-4af0-8c2f-2558d14aaa3c");

        public static readonly Guid ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis =
            new Guid("c1a7f78c-34f5-4c55-b186-aa8bf8c28cae");

        public static readonly Guid ZahlenmodulErläuterungsteilAktiva =
            new Guid("e3ed69fa-8cbc-400a-8984-cf0b6e337f60");

        public static readonly Guid ZahlenmodulErläuterungsteilAnlagen =
            new Guid("1ccf0fd0-9a2a-47e9-8375-d01c35a470b6");

        public static readonly Guid ZahlenmodulErläuterungsteilDeckblatt =
            new Guid("bd11ca00-c72a-41a5-a400-ba36f563e157");

        public static readonly Guid ZahlenmodulErläuterungsteilGuV =
            new Guid("f263cb76-3196-4f43-bc1e-4e952f1be34e");

        public static readonly Guid ZahlenmodulErläuterungsteilPassiva =
            new Guid("4807937f-14a8-4f94-9025-221b0ad15bf0");

        /// <summary>
        /// ZahlenmodulErtragsLage and ZahlenmodulFinanzLage are two of the five named ids
        /// IsCustomizableReport accepts.
        /// </summary>
        public static readonly Guid ZahlenmodulErtragsLage = new Guid("0e7b41ab-fc27-44b8-9b6c-b119a781d41b");
        public static readonly Guid ZahlenmodulFinanzLage = new Guid("5115e55f-3d94-44a1-a042-7ac03a851988");

        public static readonly Guid ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse =
            new Guid("b94666f7-898a-4b08-930b-9d853ccd8c1a");

        public static readonly Guid ZahlenmodulGrundsatzfragen = new Guid("e31f2f9a-1248-42a1-9db1-0f6836eb3196");

        public static readonly Guid ZahlenmodulGrundsatzfragenBestaetigungsvermerk =
            new Guid("189626ab-b87e-4174-9372-f30069d4ba2e");

        public static readonly Guid ZahlenmodulGuV = new Guid("122c3e1c-bbea-42f2-b156-c550856e48c2");
        public static readonly Guid ZahlenmodulHauptteil = new Guid("314b8718-b15e-424e-86b2-7049af41b24c");
        public static readonly Guid ZahlenmodulJahresabschluss = new Guid("216a6ef3-bb5c-4d4c-8ec4-22eda2b3ae37");
        public static readonly Guid ZahlenmodulLagebericht = new Guid("3ab4d81a-b297-4229-8079-762130d21cab");

        public static readonly Guid ZahlenmodulListeZugeordneterKonten =
            new Guid("d25ac0fe-a91e-4fbe-a8c7-33612b00e70b");

        public static readonly Guid ZahlenmodulListeZugeordneterKontenEndgueltig =
            new Guid("82616a7d-3255-4aa9-ba4a-8875a5626e57");

        public static readonly Guid ZahlenmodulListeZugeordneterKontenEntwicklung =
            new Guid("52d47d40-0dad-484c-8b5f-5e672ea558c0");

        public static readonly Guid ZahlenmodulPruefungHGrG53 = new Guid("5468e1a4-c9e3-47d3-ae05-38b3d6fd0568");
        public static readonly Guid ZahlenmodulPruefungsbericht = new Guid("bc887c42-c0f6-4c1c-8b9c-bc41c88965ac");
        /// <summary>
        /// Shares its leading digits with the twenty ZahlenmodulUserDefinedReport ids but is not
        /// one of them. IsUserDefinedReport, and therefore IsCustomizableReport, returns false for
        /// it.
        /// </summary>
        public static readonly Guid ZahlenmodulReports = new Guid("f95c9baa-cb16-4ede-9d40-89183deac8da");

        /// <summary>
        /// The twenty user-defined report ids differ only in their final digits.
        /// IsUserDefinedReport names each one explicitly, so a new field added here has no effect
        /// on that check until it is added there as well.
        /// </summary>
        public static readonly Guid ZahlenmodulUserDefinedReport1 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac86d");
        public static readonly Guid ZahlenmodulUserDefinedReport2 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac86e");
        public static readonly Guid ZahlenmodulUserDefinedReport3 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac860");
        public static readonly Guid ZahlenmodulUserDefinedReport4 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac846");
        public static readonly Guid ZahlenmodulUserDefinedReport5 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac835");
        public static readonly Guid ZahlenmodulUserDefinedReport6 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac819");
        public static readonly Guid ZahlenmodulUserDefinedReport7 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac813");
        public static readonly Guid ZahlenmodulUserDefinedReport8 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac812");
        public static readonly Guid ZahlenmodulUserDefinedReport9 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac811");
        public static readonly Guid ZahlenmodulUserDefinedReport10 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac810");
        public static readonly Guid ZahlenmodulUserDefinedReport11 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac806");
        public static readonly Guid ZahlenmodulUserDefinedReport12 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac805");
        public static readonly Guid ZahlenmodulUserDefinedReport13 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac804");
        public static readonly Guid ZahlenmodulUserDefinedReport14 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac803");
        public static readonly Guid ZahlenmodulUserDefinedReport15 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac802");
        public static readonly Guid ZahlenmodulUserDefinedReport16 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac801");
        public static readonly Guid ZahlenmodulUserDefinedReport17 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac800");
        public static readonly Guid ZahlenmodulUserDefinedReport18 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac799");
        public static readonly Guid ZahlenmodulUserDefinedReport19 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac798");
        public static readonly Guid ZahlenmodulUserDefinedReport20 = new Guid("f95c9baa-cb16-4ede-9d40-89183deac797");

        /// <summary>
        /// The first id IsCustomizableReport checks.
        /// </summary>
        public static readonly Guid ZahlenmodulVermoegensLage = new Guid("4337862f-e2d5-43c0-9d43-7e68700291b5");
        public static readonly Guid ZahlenmodulWeitereAnlagen = new Guid("610609ec-f5c3-40f7-8e14-c7064bf73d02");

        /// <summary>
        /// One of the four ids IsContainerForAttachment accepts.
        /// </summary>
        public static readonly Guid ZahlenmodulWesentlicheVertraege =
            new Guid("73964d18-7d34-42fe-9d00-fb396e225043");

        public static readonly Guid BesonderheitenKmoKapitalGesellschaften =
            new Guid("f0200cf5-b676-4bef-bb41-27e970d9117d");


        /// <summary>
        /// Static field initializers run in textual order, so this array reads the three fields
        /// above it after they are set. Moved above them, it would capture their unassigned default
        /// values. The readonly modifier fixes only the array reference: any caller can still
        /// overwrite its elements.
        /// </summary>
        public static readonly Guid[] DocumentsWithoutDocumentValues =
        {
            StandDerArbeiten,
            Druckauswahl,
            OrdnerInhalte
        };


        /// <summary>
        /// Backs IsAggregated, which checks membership with List.Contains. The readonly modifier
        /// fixes only the reference, so an Add or Remove on this list from anywhere changes what
        /// IsAggregated returns for every later caller. The same textual-order rule applies to this
        /// initializer.
        /// </summary>
        public static readonly List<Guid> AggregatedPositions = new List<Guid>
        {
            SonstigeErtraege,
            SonstigerAufwand
        };

        /// <summary>
        /// Resolves a field name to its Guid value. For example, "Kasse" yields the Kasse id. Every
        /// kind of failure surfaces as one ValueUnavailableException, so callers need to catch only
        /// that type.
        /// </summary>
        public static Guid GetGuidByName(string name)
        {
            try
            {
                // GetField without binding flags searches public fields by exact, case-sensitive
                // name, and GetValue(null) reads the static value. Three inputs fail here. A null
                // name makes GetField throw. A name with no field makes GetField return null, and
                // the GetValue call on it throws. A field whose value is not a Guid, such as
                // ZahlenmodulUserDefinedReport1Text or AggregatedPositions, makes the unboxing
                // cast throw.
                return (Guid) typeof(WpDefaultDocumentGuid).GetField(name).GetValue(null);
            }
            catch (Exception)
            {
                // Every failure above ends here with one message built from the name. The caught
                // exception is not attached as an inner exception, so callers see only this type
                // and text.
                throw new ValueUnavailableException($"{name} is not a valid default document name");
            }
        }

        /// <summary>
        /// The reverse of GetGuidByName: the name of the first field holding id, the key its
        /// document title is looked up by. Null when no field holds id.
        /// </summary>
        public static string GeneratedDocumentName(Guid id)
        {
            // GetFields() returns the public fields, including static ones, in no guaranteed
            // order. Two values are each held by two fields: NichtZugewiesen with
            // AccountImportingNotAssigned, and Zahlenmodul with
            // ZahlenmodulAllgemeineAuftragsbedingungen. For these, which name counts as first
            // depends on the order the runtime returns.
            foreach (var field in typeof(WpDefaultDocumentGuid).GetFields())
            {
                // The type check skips the string, array and list fields, so only Guid values are
                // compared. id.Equals(object) compares against the boxed field value and is true
                // only for another Guid with the same bytes.
                if (field.FieldType == typeof(Guid) && id.Equals(field.GetValue(null)))
                {
                    return field.Name;
                }
            }

            // Reached when no Guid field holds id, for example for a newly generated Guid. Unlike
            // GetGuidByName, this method returns null rather than throwing.
            return null;
        }

        /// <summary>
        /// Chains GetGuidByName into GetRealGuids. "AnlageVermoegen" yields three ids and "Kasse"
        /// yields a list holding only the Kasse id. An unknown name throws
        /// ValueUnavailableException before any expansion happens.
        /// </summary>
        public static List<Guid> GetRealGuidsByName(string name)
        {
            return GetRealGuids(GetGuidByName(name));
        }

        /// <summary>
        /// Expands a grouping id into its member ids and otherwise wraps the given id. Only
        /// AnlageVermoegen and UmlaufVermoegen are expanded, and only one level deep. Every other
        /// value, including Umlaufvermoegen and ids not declared in this class, comes back as a
        /// one-element list.
        /// </summary>
        public static List<Guid> GetRealGuids(Guid realOrVirtualGuid)
        {
            // A new list on each call, so callers can modify the result without affecting later
            // calls.
            var guids = new List<Guid>();
            // Guid's == compares values, so any Guid with the same bytes matches, not only a
            // reference read from this field.
            if (realOrVirtualGuid == AnlageVermoegen)
            {
                // Same members in the same order as GetDefaultAnlageVermoegen; if the group
                // changes, keep the two in step.
                guids.AddRange(new[]
                {
                    ImmaterielleVermoegensGegenstaende,
                    Sachanlagen,
                    Finanzanlagen
                });
            }
            else if (realOrVirtualGuid == UmlaufVermoegen)
            {
                // Four members, matching GetDefaultUmlaufVermoegen in content and order.
                guids.AddRange(new[]
                {
                    Vorraete,
                    ForderungenSonstigeVgg,
                    Wertpapiere,
                    Kasse
                });
            }
            else
            {
                // The pass-through case. Kasse returns a list holding only Kasse, and an unknown
                // id likewise returns only itself, so this method never returns an empty list.
                guids.Add(realOrVirtualGuid);
            }

            return guids;
        }

        /// <summary>
        /// Builds a new array on each call, so callers can change the result freely. The contents
        /// match the AnlageVermoegen branch of GetRealGuids.
        /// </summary>
        public static Guid[] GetDefaultAnlageVermoegen()
        {
            return new[] {ImmaterielleVermoegensGegenstaende, Sachanlagen, Finanzanlagen};
        }

        /// <summary>
        /// Builds a new array on each call. The contents and order match the UmlaufVermoegen branch
        /// of GetRealGuids.
        /// </summary>
        public static Guid[] GetDefaultUmlaufVermoegen()
        {
            return new[] {Vorraete, ForderungenSonstigeVgg, Wertpapiere, Kasse};
        }

        /// <summary>
        /// True only for the ids currently in AggregatedPositions. A null id gives false instead of
        /// throwing.
        /// </summary>
        public static bool IsAggregated(Guid? id)
        {
            if (id == null)
            {
                return false;
            }

            // The null check above guarantees that Value exists. Contains scans the list linearly;
            // as initialized, it holds two entries.
            return AggregatedPositions.Contains(id.Value);
        }

        /// <summary>
        /// True for eleven fixed ids; null and every other id give false. Five of them also appear
        /// in IsMicroBilGFiltered: GewinnVerlustvortragAusVorjahr, the two Entnahmen ids,
        /// EinstellungenGewinnruecklagen and Vorabausschuettung. The six Gutschrift and Belastung
        /// ids appear only here.
        /// </summary>
        public static bool IsBilanzGewinn(Guid? id)
        {
            if (id == null)
            {
                return false;
            }

            // A short-circuit chain, so evaluation stops at the first match. For example,
            // BelastungKapitalkonten matches at the ninth test, while BilanzgewinnVerlustGuV
            // matches none and returns false.
            return id.Value.Equals(GewinnVerlustvortragAusVorjahr)
                   || id.Value.Equals(EntnahmenKapitalruecklage)
                   || id.Value.Equals(EntnahmenGewinnruecklagen)
                   || id.Value.Equals(EinstellungenGewinnruecklagen)
                   || id.Value.Equals(Vorabausschuettung)
                   || id.Value.Equals(GutschriftRuecklagenkonten)
                   || id.Value.Equals(BelastungRuecklagenkonten)
                   || id.Value.Equals(GutschriftKapitalkonten)
                   || id.Value.Equals(BelastungKapitalkonten)
                   || id.Value.Equals(GutschriftVerbindlichkeitenkonten)
                   || id.Value.Equals(BelastungVerbindlichkeitenkonten);
        }

        /// <summary>
        /// True for a fixed set of 24 ids; null returns false.
        /// </summary>
        public static bool IsMicroBilGFiltered(Guid? id)
        {
            if (id == null)
            {
                return false;
            }

            // The order of the tests does not change the result, only how many comparisons run
            // before a match. Five of the last six tests are ids IsBilanzGewinn also accepts. The
            // sixth is BilanzgewinnVerlustGuV, which that method does not accept.
            return id.Value.Equals(IngangsetzungsAufwand) ||
                   id.Value.Equals(AktiveLatenteSteuern) ||
                   id.Value.Equals(SonderpostenRuecklageanteil) ||
                   id.Value.Equals(Investitionszuschuesse) ||
                   id.Value.Equals(PassiveLatenteSteuern) ||
                   id.Value.Equals(ErhoehungBestandFertigUndUnfertig) ||
                   id.Value.Equals(AndereAktivierteEigenleistungen) ||
                   id.Value.Equals(GewinnabfuehrungsErtrag) ||
                   id.Value.Equals(BeteiligungsErtrag) ||
                   id.Value.Equals(WertpapierErtrag) ||
                   id.Value.Equals(SonstigerZinsErtrag) ||
                   id.Value.Equals(AbschreibungenFinanzanlagen) ||
                   id.Value.Equals(VerlustuebernahmeAufwand) ||
                   id.Value.Equals(ZinsAufwand) ||
                   id.Value.Equals(AusserordentlicherErtrag) ||
                   id.Value.Equals(AusserordentlicherAufwand) ||
                   id.Value.Equals(SonstigeSteuer) ||
                   id.Value.Equals(VerlustuebernahmeErtrag) ||
                   id.Value.Equals(GewinnVerlustvortragAusVorjahr) ||
                   id.Value.Equals(EntnahmenKapitalruecklage) ||
                   id.Value.Equals(EntnahmenGewinnruecklagen) ||
                   id.Value.Equals(EinstellungenGewinnruecklagen) ||
                   id.Value.Equals(Vorabausschuettung) ||
                   id.Value.Equals(BilanzgewinnVerlustGuV);
        }

        /// <summary>
        /// Accepts three ids, none of which is in the IsMicroBilGFiltered set, so at most one of
        /// the two checks is true for any id.
        /// </summary>
        public static bool IsMicroBilGHidden(Guid? id)
        {
            if (id == null)
            {
                return false;
            }

            return id.Value.Equals(ErgebnisGewoehnlicheGeschaeftstaetigkeit) ||
                   id.Value.Equals(AusserordentlichesErgebnis) ||
                   id.Value.Equals(ErgebnisNachSteuern);
        }

        /// <summary>
        /// True for five named report ids or any of the twenty user-defined ones. Null returns
        /// false before either check runs.
        /// </summary>
        public static bool IsCustomizableReport(Guid? id)
        {
            if (id == null)
            {
                return false;
            }

            // ZahlenmodulAllgemeineAuftragsbedingungen holds the same value as Zahlenmodul, so
            // Zahlenmodul itself passes this test. ZahlenmodulBilanz, ZahlenmodulGuV and
            // ZahlenmodulReports are not listed and give false.
            return id.Value.Equals(ZahlenmodulVermoegensLage) ||
                   id.Value.Equals(ZahlenmodulErtragsLage) ||
                   id.Value.Equals(ZahlenmodulFinanzLage) ||
                   id.Value.Equals(ZahlenmodulAnlagenspiegel) ||
                   id.Value.Equals(ZahlenmodulAllgemeineAuftragsbedingungen) ||
                   IsUserDefinedReport(id);
        }

        /// <summary>
        /// Matches only the twenty ZahlenmodulUserDefinedReport Guid fields. The two Text string
        /// fields, UserDefined and ZahlenmodulReports do not match.
        /// </summary>
        public static bool IsUserDefinedReport(Guid? id)
        {
            if (id == null)
            {
                return false;
            }

            // Guid equality ignores the letter case of the source text. A Guid parsed from an
            // upper-case form of one of these literals therefore still matches.
            return id.Value.Equals(ZahlenmodulUserDefinedReport1) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport2) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport3) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport4) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport5) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport6) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport7) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport8) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport9) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport10) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport11) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport12) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport13) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport14) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport15) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport16) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport17) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport18) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport19) ||
                   id.Value.Equals(ZahlenmodulUserDefinedReport20);
        }

        /// <summary>
        /// Takes a non-nullable Guid, unlike the checks above, so a caller holding a Guid? must
        /// unwrap it first. Returns true for six ids in all: the four IsIsaPage ids, the one
        /// IsKmuPage id and HGrG.
        /// </summary>
        public static bool IsDefaultHidden(Guid id)
        {
            // This condition is the whole result. Evaluation stops at the first part that is true,
            // so HGrG is compared last.
            if (IsIsaPage(id) || IsKmuPage(id) || id == HGrG)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Four ids, all of which IsDefaultHidden treats as hidden.
        /// </summary>
        public static bool IsIsaPage(Guid id)
        {
            return id == BeachtungWichtigerZiele ||
                   id == NutzungTaetigkeitSvAbschlusspruefer ||
                   id == NutzungTaetigkeitSvManagement ||
                   id == NutzungTaetigkeitDienstleister;
        }

        /// <summary>
        /// Accepts a single id. The other three NutzungTaetigkeit ids belong to IsIsaPage instead.
        /// </summary>
        public static bool IsKmuPage(Guid id)
        {
            return id == NutzungTaetigkeitInterneRevision;
        }

        /// <summary>
        /// True for four Zahlenmodul ids. None of them is a customizable report, so this method and
        /// IsCustomizableReport never both return true for the same id.
        /// </summary>
        public static bool IsContainerForAttachment(Guid id)
        {
            return id == ZahlenmodulAnhang ||
                   id == ZahlenmodulLagebericht ||
                   id == ZahlenmodulWesentlicheVertraege ||
                   id == ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse;
        }
    }
}
