/*
 * Holds a fixed set of document Guids as public static members and offers two reflection-based
 * lookups over them. Most values are readonly fields parsed from literals once, when the type
 * initializes. A few are properties that build a Guid from EmbeddedStringTable.ReadString each
 * time they are read. AllGuids gathers the public static fields into a deduplicated list on first
 * use and keeps it for later calls, and GetGuidByName resolves a single field by its exact name.
 * Both lookups see fields only, so the property-backed values appear in neither.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Codec;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Provides the refrence to all guids in wp-Soft2.0 that will be assigned to UiDocuments.
    /// In source code, the reference have to be accessed by their names (eg. WpDefaultDocumentKonzernGuid.Firma)
    /// </summary>
    public static class WpDefaultDocumentKonzernGuid
    {
        /// <summary>
        /// Built on the first read of AllGuids and returned as the same instance on every later
        /// read; null until then.
        /// </summary>
        private static List<Guid> _allGuids;

        #region Forms

        /// <summary>
        /// The type initializer sets all readonly fields in textual order, so a malformed literal
        /// in any of them would make the whole class fail to load with a
        /// TypeInitializationException. The property-backed members differ: they fail only when
        /// they are read.
        /// </summary>
        public static readonly Guid KonzernRoot = new Guid("ec6c1474-ffa8-4d01-be76-142f16ecf618");
        public static readonly Guid AuftragsbegleitendeQualitaetssicherung = new Guid("5ae9e03a-e6f9-441c-9449-cc1518b73773");

        public static readonly Guid ErstellungKonzernpruefungsbericht = new Guid("57720299-95cf-4362-8cec-9dc2b49ec717");
        /// <summary>
        /// Read from the embedded string table on each access, so a failing read fails only this
        /// member.
        /// </summary>
        public static Guid MitunterzeichnerPruefungsbericht => new Guid(EmbeddedStringTable.ReadString(31247));

        /// <summary>
        /// Guid parsing ignores letter case, so these upper-case literals compare equal to
        /// lower-case spellings of the same value.
        /// </summary>
        public static readonly Guid AnsprechPartner = new Guid("1D2F28FD-A555-46F6-91E9-690B9C9D7802");
        public static readonly Guid Firma = new Guid("6411B435-BE88-499C-8F24-28CFD8EEC543");

        public static readonly Guid Berichtskritik = new Guid("d85943ef-f69e-45a2-bdcc-16c458d95512");

        /// <summary>
        /// MenuI to MenuX are ten separate fields with distinct values; GetGuidByName needs the
        /// exact Roman-numeral spelling, since GetField matches names case-sensitively.
        /// </summary>
        public static readonly Guid MenuI = new Guid("cea2defa-f106-4eb7-b6a3-5f644e2e6d48");
        public static readonly Guid MenuII = new Guid("16563347-4ce4-4acc-9cec-3d40364e2c6e");
        public static readonly Guid MenuIII = new Guid("72e66eb3-6804-49ae-af17-5ff119937cc2");
        public static readonly Guid MenuIV = new Guid("c2030ff7-fccc-473e-8ba5-93a09e616890");
        public static readonly Guid MenuV = new Guid("a2b03508-2242-41aa-86dd-8fb23e939f7c");
        public static readonly Guid MenuVI = new Guid("035488d3-bc2b-47d6-9e58-711e867be3ab");
        public static readonly Guid MenuVII = new Guid("eb304500-7e1f-4de8-92a7-6162f7994504");
        public static readonly Guid MenuVIII = new Guid("1ee2576c-20c2-417b-84d1-04f94ab57109");
        public static readonly Guid MenuIX = new Guid("4cd3c92d-cd8c-486b-a984-7569c7bd2e19");
        public static readonly Guid MenuX = new Guid("c02b121a-f170-407f-925f-3767260bd16e");

        public static readonly Guid Konzernrichtlinie = new Guid("a9b77c44-d030-4213-87f8-c4924b83106c");
        public static readonly Guid AbschliessendesPruefungsurteil = new Guid("b50c9b72-3142-4cc2-843e-c79882429184");

        public static readonly Guid GrundlegendeFragen = new Guid("f98f272b-64eb-455c-9a27-e700a0dd9da9");
        /// <summary>
        /// Read from the embedded string table on each access.
        /// </summary>
        public static Guid GrundlegendeFestlegungen => new Guid(EmbeddedStringTable.ReadString(28911));

        public static readonly Guid GrundsaetzeOrdnungsmaessigerAbschlusspruefung = new Guid("19ee7930-3ad4-4bde-8db5-f803f79f9485");
        public static readonly Guid Wesentlichkeit = new Guid("594821da-1afe-44d6-bb14-59c98bbc62a6");
        public static readonly Guid KonzernabschlussStichtag = new Guid("4efcf883-3374-4e20-9580-aa3d66b303c2");
        public static readonly Guid Organisationsstruktur = new Guid("E42DBB4B-1518-4C3D-A3A5-2E72833D62B8");
        public static readonly Guid VorabeinschätzungIks = new Guid("ce557779-ea6f-47cf-8e93-74c2811320f5");
        public static readonly Guid InhRisikoRechnungslegungspolitik = new Guid("ca9d9008-27d6-4cdb-9c37-03b786bfc170");
        /// <summary>
        /// Built from the string table on each access, like the other properties. Because it is a
        /// property and not a field, AllGuids does not contain it and GetGuidByName cannot resolve
        /// it.
        /// </summary>
        public static Guid AnalyseFinanzwirtschaftlicherInformationen => new Guid(EmbeddedStringTable.ReadString(27232));

        public static readonly Guid KontrollRisikoKontrollenImRechnungswesen = new Guid("a3da82d3-fe4c-43ab-8630-30006c15cd1a");


        public static readonly Guid Konzernrechnungslegungspflicht = new Guid("f18c4288-6dab-45a3-8aa5-9e3ea30bbf62");
        public static readonly Guid Konsolidierungskreis = new Guid("8097a328-76b2-4413-9af9-879b301f3fdd");
        public static readonly Guid Fremdwaehrungsumrechnung = new Guid("ff99a8a1-ff32-41e3-8c12-c7709283af94");
        public static readonly Guid Groessenklassen = new Guid("f94d3e1a-dc8b-4995-9fc6-924f2e275e02");
        public static readonly Guid EinheitlichkeitBilanzierungBewertung = new Guid("c97dd9f4-2b44-4cf9-ba29-3c2973eb06ec");
        public static readonly Guid KapitalKonsolidierung = new Guid("74fe8143-c8e2-4919-9b46-16b0745abf49");
        public static readonly Guid Schuldenkonsolidierung = new Guid("e72ec39a-54d9-459a-a5ce-ec40e9352250");
        public static readonly Guid AufwandsErtragsKonsolidierung = new Guid("deea76eb-8e7a-4222-aebc-e453cf08914a");
        public static readonly Guid ZwischenergebnisEliminierung = new Guid("e700f8b6-f2fb-4092-8fb4-dd91fbeafeca");
        public static readonly Guid KonsolidierungNachEquityMethode = new Guid("f52c8cae-2a6a-4caa-964a-ab9a99ea9d24");
        public static readonly Guid LatenteSteuern = new Guid("b9203ad0-a76f-4e6c-b105-dbebd44a2fc7");
        public static readonly Guid SegmentberichtErstattung = new Guid("0303c2b8-64cf-4369-9fea-04d89892a99b");
        public static readonly Guid KonzernAnhang = new Guid("a9977289-0e96-4b6d-8959-f6e2d1e78936");
        public static readonly Guid KonzernAnlagespiegel = new Guid("f6a59d16-c292-48bc-9139-856fb96aaca9");
        public static readonly Guid KonzernEigenkapitalspiegel = new Guid("71293dec-c812-4745-8223-3be3a63f691d");
        public static readonly Guid KonzernKapitalflussrechnung = new Guid("6e5ea444-77d7-445d-98de-9d9069ae259e");


        public static readonly Guid PruefungsTeam = new Guid("827c654d-80ea-45e0-99ed-4bdf6fb08695");
        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten = new Guid("e61c4fb4-10b5-44af-9b70-6f2cfcf919e6");
        public static readonly Guid AnleitungPruefungsteam = new Guid("689b25c1-f204-4bf1-82a9-7794f13af8b7");
        public static readonly Guid KommunikationAufsichtsorgan = new Guid("90873d63-9534-473a-bb68-a35fffa2e2fd");
        /// <summary>
        /// Same rule as the other table-read members: read on each access.
        /// </summary>
        public static Guid TeilnahmeAufsichtsratssitzung => new Guid(EmbeddedStringTable.ReadString(32561));


        public static readonly Guid GoingConcern = new Guid("40181a66-eaf2-454f-9d2b-912197c7d588");

        /// <summary>
        /// These five values come from consecutive table reads, each on access of its own member.
        /// </summary>
        public static Guid AuswirkungenI => new Guid(EmbeddedStringTable.ReadString(27670));
        public static Guid AuswirkungenII => new Guid(EmbeddedStringTable.ReadString(27743));
        public static Guid AuswirkungenIII => new Guid(EmbeddedStringTable.ReadString(27816));
        public static Guid AuswirkungenVI => new Guid(EmbeddedStringTable.ReadString(27889));
        public static Guid AuswirkungenCorona => new Guid(EmbeddedStringTable.ReadString(27962));


        public static readonly Guid NachtraeglicheEreignisse = new Guid("7f5b8ac0-66db-40a4-8168-d99faebcdacb");

        public static readonly Guid UnabhaengigkeitsPruefung = new Guid("fa8da38f-bdd8-46f6-822f-46e0fdbdc1fc");

        public static readonly Guid AbschlussMemo = new Guid("19316c07-a694-49ad-8077-131c5cfe1fe0");

        public static readonly Guid NutzungTaetigkeitInterneRevision = new Guid("4C7FDFCD-3BE0-46B9-AEC3-5444883BB2E3");

        public static readonly Guid PruefungJahresabschluesseKonzernU = new Guid("11e4c43b-bc2a-4d94-a456-092337b916be");
        public static readonly Guid PruefungLagebericht = new Guid("5ab72e70-5eda-4f6a-8600-5675751e15e5");

        public static readonly Guid BeziehungenNahestendePersonen = new Guid("addb3482-0da5-419e-9f2b-f9e42cc1da9a");

        #endregion


        #region ContextPages


        /// <summary>
        /// Each ContextPage field holds a different Guid from the field it sits beside, so the two
        /// names are not interchangeable.
        /// </summary>
        public static readonly Guid NichtGepruefteTeilbereiche = new Guid("289506bc-045c-431d-a8ca-c7c8ac3ed8ff");
        public static readonly Guid NichtGepruefteTeilbereicheContextPage = new Guid("ca56a7a0-e067-4840-b070-1fb4cbd7017b");

        public static readonly Guid VomKonzernabschlussprueferGepruefteTeilbereiche = new Guid("4efd848b-c015-4e18-89a3-3f166016004c");
        public static readonly Guid VomKonzernabschlussprueferGepruefteTeilbereicheContextPage = new Guid("205ba8b1-c73f-4e8c-8caa-8ca29c42d258");




        #endregion

        #region Forms

        /// <summary>
        /// Regions only group source text, so the fields in this second Forms region take part in
        /// AllGuids and GetGuidByName exactly like those in the first.
        /// </summary>
        public static readonly Guid TeilbereichsWesentlichkeiten = new Guid("d6da0123-880d-41d2-98a8-5609dfb7a5b0");

        public static readonly Guid ErsteRisikoEinschaetzung = new Guid("b1ff1782-b72e-4b15-8e9b-8b335f2caf2b");
        public static readonly Guid BesonderheitenErstpruefung = new Guid("c2bc6356-042c-43db-8c37-d879fdcefd2a");

        public static readonly Guid KontrollRisikoKontrollumfeld = new Guid("6b4b8e60-5c9d-4bca-8a19-052dcfb3c0c0");
        public static readonly Guid KontrollenImITBereich = new Guid("22d92930-fab3-4ea5-8870-71b8bd9d9bf9");
        public static readonly Guid KontrollenImKonsolidierungsprozess = new Guid("a37cf824-7d13-44cc-ac25-4a6f83cf9eef");

        public static readonly Guid InterneNachschau = new Guid("c588a819-1ba4-4eba-9c75-53d6fccde62b");

        public static readonly Guid NutzungTaetigkeitSvAbschlusspruefer = new Guid("A4C70D47-16C7-4D1F-A0F7-CE2B8B564225");
        public static readonly Guid NutzungTaetigkeitSvManagement = new Guid("4CA59B33-F952-4F57-847C-B46D05549382");

        public static readonly Guid NutzungTaetigkeitDienstleister = new Guid("D61AFCEC-3813-4FA1-A545-B3D2E333C114");

        public static readonly Guid Verstaendnis = new Guid("0d30fa37-bdd7-4c92-980b-53faf2d5b63b");

        public static readonly Guid PruefungshandlungenBedeutsameTeileinheiten = new Guid("5f2a8c6c-03ad-47c2-bc97-050f3393a156");
        public static readonly Guid PruefungshandlungenNichtBedeutsameTeileinheiten = new Guid("eefb8f31-aa7f-48f8-9f4e-8b6ba17b69b8");

        /// <summary>
        /// Read from the embedded table like the other non-literal members, on each access.
        /// </summary>
        public static Guid EigenschaftenTeilbereichsprueferObsolete => new Guid(EmbeddedStringTable.ReadString(28254));
        /// <summary>
        /// Holds the same literal as GrundlegendesUmfangTeilbereichsprueferObsolete below, so both
        /// names yield equal Guids and AllGuids lists this value once.
        /// </summary>
        public static readonly Guid EigenschaftenTeilbereichspruefer = new Guid("fa047b6a-6ceb-44c8-acf0-2c3720f238d4");
        /// <summary>
        /// GetGuidByName returns the same value for this name as for
        /// EigenschaftenTeilbereichspruefer.
        /// </summary>
        public static readonly Guid GrundlegendesUmfangTeilbereichsprueferObsolete = new Guid("fa047b6a-6ceb-44c8-acf0-2c3720f238d4");

        public static readonly Guid VerstaendnisTeilbereichsprueferUndTeilbereiche = new Guid("441c88f8-39fb-40ad-a9ab-c43037327472");



        public static readonly Guid VomTeilbereichsprueferGepruefteTeilbereiche = new Guid("d1aaab0b-623e-47d6-8af6-8d13cfd71c90");
        public static readonly Guid VomTeilbereichsprueferGepruefteTeilbereicheContextPage = new Guid("5b2f6397-1ee3-44d8-a5e5-fbfb2d343d4e");

        /// <summary>
        /// These numbered fields are distinct from the unnumbered
        /// ZusaetzlichZuPlanendePruefungszeiten field; each suffix is its own name for lookups and
        /// its own value in AllGuids.
        /// </summary>
        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten1 = new Guid("5ea202ae-fc3e-46b9-af69-afa947432abf");
        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten2 = new Guid("19f1ac10-1508-417e-ac14-fc8f2dad648f");
        public static readonly Guid ZusaetzlichZuPlanendePruefungszeiten3 = new Guid("bb1e5c67-a0b3-4e6d-acdb-cd2adadf151a");

        public static readonly Guid UeberpruefungTeilbereichspruefer = new Guid("53140adc-3d00-48da-ba81-4b8e2220894a");


        #endregion

        /// <summary>
        /// These fields sit outside any region, which makes no difference to reflection, so they
        /// are collected like the rest.
        /// </summary>
        public static readonly Guid Unregelmaessigkeiten = new Guid("dd76b94e-86c8-4fc7-8caf-e19b16863dc6");
        public static readonly Guid Auftragsplanung = new Guid("d8bbd21f-b52a-49ae-8a4c-963c782cbdab");
        public static readonly Guid Teilbereichspruefer = new Guid("db54dfa2-4b19-4c4c-9704-d57049c957bf");

        /// <summary>
        /// Returns the distinct values of all public static fields of this class, built once and
        /// cached in _allGuids. Reflection does not promise a field order, so callers should not
        /// rely on the list following declaration order.
        /// </summary>
        public static List<Guid> AllGuids
        {
            get
            {
                if (_allGuids == null)
                {
                    // Static | Public returns fields only, so the property-backed members and the
                    // private _allGuids field are never visited.
                    var fields = typeof(WpDefaultDocumentKonzernGuid).GetFields(BindingFlags.Static | BindingFlags.Public);

                    var list = new List<Guid>();

                    for (int i = 0; i < fields.Length; i++)
                    {
                        // Each field value is converted to its string form and parsed back into a
                        // Guid. A value that did not parse would be skipped rather than throwing;
                        // every field here is a Guid, so each round trip succeeds.
                        if (Guid.TryParse(Convert.ToString(fields[i].GetValue(null)), out var result))
                        {
                            // Skips repeats, such as the value shared by
                            // EigenschaftenTeilbereichspruefer and
                            // GrundlegendesUmfangTeilbereichsprueferObsolete. List.Contains is a
                            // linear scan over the values collected so far.
                            if (!list.Contains(result))
                            {
                                list.Add(result);
                            }
                        }
                    }

                    // Assigned only after the loop finishes, so _allGuids is either null or the
                    // complete list.
                    _allGuids = list;
                }

                return _allGuids;
            }
        }

        /// <summary>
        /// Resolves a Guid by exact, case-sensitive field name: GetGuidByName("Firma") returns the
        /// Firma field's value. Names of property-backed members, unknown names and null all end in
        /// ValueUnavailableException.
        /// </summary>
        public static Guid GetGuidByName(string name)
        {
            try
            {
                // GetField returns null for a name with no public field, and the GetValue call on
                // that null then throws NullReferenceException. A null name makes GetField throw
                // ArgumentNullException. The catch below handles both cases.
                return (Guid)typeof(WpDefaultDocumentKonzernGuid).GetField(name).GetValue(null);

            }
            catch (System.Exception)
            {
                // Every failure is reported as this WPF exception carrying the requested name; the
                // original exception is not attached as the inner exception.
                throw new System.Windows.Data.ValueUnavailableException($"Guid of Document {name} is not available");
            }
        }
    }
}
