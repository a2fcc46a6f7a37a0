/*
 * Supplies fixed Guid values as static readonly fields. Each value comes from passing an integer
 * to EmbeddedStringTable.ReadString and parsing the returned text with the Guid(string)
 * constructor. The outer class holds one root value, and three nested static classes each hold
 * their own group. Each value is computed once, when the runtime initializes the type that
 * declares it, and after that it is read straight from the field without calling ReadString again.
 * The outer class and each nested class initialize separately, so using one group never reads the
 * strings of another. Callers can only read these values, because readonly stops any assignment
 * outside the initializers.
 */
using System;
using Codec;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Every member is static, so callers reach a value through the type path, for example
    /// WpDefaultFolderKonzernGuid.Hauptakte.Reports. Some names occur in more than one nested
    /// class: PruefungLagebericht, SegmentberichtErstattung and EmptyDefaultFolderVerstaendnis1 are
    /// in both Hauptakte and Arbeitspapiere, and EmptyDefaultFolderRoot1, Root11, Root12 and Root13
    /// are in both Dauerakte and Arbeitspapiere. A reference must therefore name the nested class
    /// to get the field it means.
    /// </summary>
    public class WpDefaultFolderKonzernGuid
    {
        /// <summary>
        /// KonzernRoot is the only field on the outer class, so it is the only ReadString call made
        /// when the outer type initializes. Accessing a nested class such as Dauerakte does not
        /// initialize the outer class, because nested types have their own initialization. If the
        /// text cannot be parsed, the Guid constructor throws (FormatException for bad text,
        /// ArgumentNullException for null). The runtime then wraps that in
        /// TypeInitializationException, and because a failed type initializer is not rerun, every
        /// later access to the type fails the same way.
        /// </summary>
        public static readonly Guid KonzernRoot = new Guid(EmbeddedStringTable.ReadString(38620));
        //ARBEITSPAPIERE DAUERAKTE
        public static class Dauerakte
        {
            /// <summary>
            /// The field initializers of Dauerakte run in textual order as one type-initialization
            /// pass, from AnstellungsvertraegeGeschaeftsfuehrung down to
            /// EmptyDefaultFolderUnterlagenZuGrundbesitz3. The class has no static constructor, so
            /// the runtime may run this pass at first access or earlier. One unparseable string
            /// anywhere in the list makes every Dauerakte field unreachable, not just its own,
            /// because the whole initializer fails together.
            /// </summary>
            public static readonly Guid AnstellungsvertraegeGeschaeftsfuehrung = new Guid(EmbeddedStringTable.ReadString(43228));
            public static readonly Guid Aufsichtsorgan = new Guid(EmbeddedStringTable.ReadString(43301));
            public static readonly Guid BeteiligungsVerhaeltnisse = new Guid(EmbeddedStringTable.ReadString(43374));
            public static readonly Guid Geschaeftsfuehrung = new Guid(EmbeddedStringTable.ReadString(43447));
            /// <summary>
            /// GesellschaftsrechtlicheVerhaeltnisse and the three
            /// EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse fields below are separate
            /// fields, each with its own ReadString argument. No code here links them, so a caller
            /// that needs them together must read each one.
            /// </summary>
            public static readonly Guid GesellschaftsrechtlicheVerhaeltnisse = new Guid(EmbeddedStringTable.ReadString(43520));
            public static readonly Guid GesellschafterVersammlungsprotokolle = new Guid(EmbeddedStringTable.ReadString(43593));
            public static readonly Guid Gesellschaftsvertrag = new Guid(EmbeddedStringTable.ReadString(43666));
            public static readonly Guid HandelsregisterAuszuege = new Guid(EmbeddedStringTable.ReadString(43739));
            public static readonly Guid Pensionszusagen = new Guid(EmbeddedStringTable.ReadString(43812));
            public static readonly Guid UnterlagenZuGrundbesitz = new Guid(EmbeddedStringTable.ReadString(43885));
            /// <summary>
            /// To add a field, give it a ReadString argument whose text the Guid constructor
            /// accepts. The constructor takes the usual forms, such as 32 hex digits with or
            /// without hyphens, braces or parentheses, in any letter case. Any other text is
            /// rejected only when the type initializes at run time, never when compiling.
            /// </summary>
            public static readonly Guid WichtigeVertraege = new Guid(EmbeddedStringTable.ReadString(43958));
            //DEFAULTROOTFOLDER
            public static readonly Guid EmptyDefaultFolderRoot1 = new Guid(EmbeddedStringTable.ReadString(44031));
            //DEFAULTSUBFOLDER ROOT1
            public static readonly Guid EmptyDefaultFolderRoot11 = new Guid(EmbeddedStringTable.ReadString(44104));
            //DEFAULTSUBFOLDER ROOT1
            public static readonly Guid EmptyDefaultFolderRoot12 = new Guid(EmbeddedStringTable.ReadString(44177));
            //DEFAULTSUBFOLDER ROOT1
            public static readonly Guid EmptyDefaultFolderRoot13 = new Guid(EmbeddedStringTable.ReadString(44250));
            //DEFAULTROOTFOLDER
            public static readonly Guid EmptyDefaultFolderRoot2 = new Guid(EmbeddedStringTable.ReadString(44323));
            //DEFAULTSUBFOLDER ROOT2
            public static readonly Guid EmptyDefaultFolderRoot21 = new Guid(EmbeddedStringTable.ReadString(44396));
            //DEFAULTSUBFOLDER ROOT2
            public static readonly Guid EmptyDefaultFolderRoot22 = new Guid(EmbeddedStringTable.ReadString(44469));
            //DEFAULTSUBFOLDER ROOT2
            public static readonly Guid EmptyDefaultFolderRoot23 = new Guid(EmbeddedStringTable.ReadString(44542));
            //DEFAULTROOTFOLDER
            public static readonly Guid EmptyDefaultFolderRoot3 = new Guid(EmbeddedStringTable.ReadString(44615));
            //DEFAULTSUBFOLDER ROOT3
            public static readonly Guid EmptyDefaultFolderRoot31 = new Guid(EmbeddedStringTable.ReadString(44688));
            //DEFAULTSUBFOLDER ROOT3
            public static readonly Guid EmptyDefaultFolderRoot32 = new Guid(EmbeddedStringTable.ReadString(44761));
            //DEFAULTSUBFOLDER ROOT3
            public static readonly Guid EmptyDefaultFolderRoot33 = new Guid(EmbeddedStringTable.ReadString(44834));
            //DEFAULTSUBFOLDER GESELLSCHAFTSRECHTLICHEVERHAELTNISSE
            public static readonly Guid EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse1 = new Guid(EmbeddedStringTable.ReadString(44907));
            //DEFAULTSUBFOLDER GESELLSCHAFTSRECHTLICHEVERHAELTNISSE
            public static readonly Guid EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse2 = new Guid(EmbeddedStringTable.ReadString(44980));
            //DEFAULTSUBFOLDER GESELLSCHAFTSRECHTLICHEVERHAELTNISSE
            public static readonly Guid EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse3 = new Guid(EmbeddedStringTable.ReadString(45053));
            //DEFAULTSUBFOLDER UNTERLAGENZUGRUNDBESITZ
            public static readonly Guid EmptyDefaultFolderUnterlagenZuGrundbesitz1 = new Guid(EmbeddedStringTable.ReadString(45126));
            //DEFAULTSUBFOLDER UNTERLAGENZUGRUNDBESITZ
            public static readonly Guid EmptyDefaultFolderUnterlagenZuGrundbesitz2 = new Guid(EmbeddedStringTable.ReadString(45199));
            //DEFAULTSUBFOLDER UNTERLAGENZUGRUNDBESITZ
            public static readonly Guid EmptyDefaultFolderUnterlagenZuGrundbesitz3 = new Guid(EmbeddedStringTable.ReadString(45272));
        }
        //ARBEITSPAPIERE HAUPTAKTE
        public static class Hauptakte
        {
            /// <summary>
            /// Hauptakte initializes apart from Dauerakte and Arbeitspapiere. The first time it is
            /// used, ReadString is called once for each of its fields in the order written, from
            /// AbschliessendesPruefungsurteil through EmptyDefaultFolderVerstaendnis1. Later reads
            /// come from the stored fields.
            /// </summary>
            public static readonly Guid AbschliessendesPruefungsurteil = new Guid(EmbeddedStringTable.ReadString(45345));
            public static readonly Guid AbschlussMemo = new Guid(EmbeddedStringTable.ReadString(45418));
            public static readonly Guid AllgemeinerTeil = new Guid(EmbeddedStringTable.ReadString(45491));
            public static readonly Guid AnalyseFinanzwirtschaftlicherInformationen = new Guid(EmbeddedStringTable.ReadString(45564));
            public static readonly Guid AnleitungPruefungsteam = new Guid(EmbeddedStringTable.ReadString(45637));
            public static readonly Guid AnsprechPartner = new Guid(EmbeddedStringTable.ReadString(45710));
            public static readonly Guid AuftragsAnnahme = new Guid(EmbeddedStringTable.ReadString(45783));
            public static readonly Guid AuftragsAngebotsschreiben = new Guid(EmbeddedStringTable.ReadString(45856));
            public static readonly Guid AuftragsbegleitendeQualitaetssicherung = new Guid(EmbeddedStringTable.ReadString(45929));
            public static readonly Guid Auftragsplanung = new Guid(EmbeddedStringTable.ReadString(46002));
            /// <summary>
            /// Guid is a value type, so reading BasisDaten or any other field hands the caller a
            /// copy. Comparing it with == or Equals compares the 16-byte values, so a Guid parsed
            /// from another text form of the same value, such as uppercase or with braces, compares
            /// equal.
            /// </summary>
            public static readonly Guid BasisDaten = new Guid(EmbeddedStringTable.ReadString(46075));
            public static readonly Guid BerichtsBegleitbogen = new Guid(EmbeddedStringTable.ReadString(46148));
            public static readonly Guid Berichtskritik = new Guid(EmbeddedStringTable.ReadString(46221));
            public static readonly Guid BesonderheitenErstpruefung = new Guid(EmbeddedStringTable.ReadString(46294));
            public static readonly Guid BeziehungenNahestendePersonen = new Guid(EmbeddedStringTable.ReadString(46367));
            public static readonly Guid ErsteRisikoEinschaetzung = new Guid(EmbeddedStringTable.ReadString(46440));
            public static readonly Guid Firma = new Guid(EmbeddedStringTable.ReadString(46513));
            public static readonly Guid Gesellschafterbeschluss = new Guid(EmbeddedStringTable.ReadString(46586));
            public static readonly Guid GoingConcern = new Guid(EmbeddedStringTable.ReadString(46659));
            public static readonly Guid Groessenklassen = new Guid(EmbeddedStringTable.ReadString(46732));
            public static readonly Guid GrundlegendeFestlegungen = new Guid(EmbeddedStringTable.ReadString(46805));
            public static readonly Guid GrundlegendeFragen = new Guid(EmbeddedStringTable.ReadString(46878));
            public static readonly Guid GrundsaetzeOrdnungsmaessigerAbschlusspruefung = new Guid(EmbeddedStringTable.ReadString(46951));
            public static readonly Guid InhRisikoRechnungslegungspolitik = new Guid(EmbeddedStringTable.ReadString(47024));
            public static readonly Guid InterneNachschau = new Guid(EmbeddedStringTable.ReadString(47097));
            public static readonly Guid KommunikationAufsichtsorgan = new Guid(EmbeddedStringTable.ReadString(47170));
            public static readonly Guid KommunikationMandant = new Guid(EmbeddedStringTable.ReadString(47243));
            public static readonly Guid Konsolidierungskreis = new Guid(EmbeddedStringTable.ReadString(47316));
            public static readonly Guid Konsultationen = new Guid(EmbeddedStringTable.ReadString(47389));
            public static readonly Guid KontrollenImITBereich = new Guid(EmbeddedStringTable.ReadString(47462));
            public static readonly Guid KontrollenImKonsolidierungsprozess = new Guid(EmbeddedStringTable.ReadString(47535));
            public static readonly Guid KontrollRisikoKontrollenImRechnungswesen = new Guid(EmbeddedStringTable.ReadString(47608));
            public static readonly Guid KontrollRisikoKontrollumfeld = new Guid(EmbeddedStringTable.ReadString(47681));
            public static readonly Guid KonzernabschlussLagebericht = new Guid(EmbeddedStringTable.ReadString(47754));
            public static readonly Guid KonzernabschlussDaten = new Guid(EmbeddedStringTable.ReadString(47827));
            public static readonly Guid KonzernErstellungsbericht = new Guid(EmbeddedStringTable.ReadString(47900));
            /// <summary>
            /// This identifier contains the letter ü, while many neighbouring names spell the same
            /// sound as ue, as in PruefungLagebericht. Code that refers to it must use exactly this
            /// spelling, and a search for the ue form will not find it.
            /// </summary>
            public static readonly Guid KonzernPrüfungsbericht = new Guid(EmbeddedStringTable.ReadString(47973));
            public static readonly Guid Konzernrechnungslegungspflicht = new Guid(EmbeddedStringTable.ReadString(48046));
            public static readonly Guid Konzernrichtlinie = new Guid(EmbeddedStringTable.ReadString(48119));
            public static readonly Guid Leseexemplar = new Guid(EmbeddedStringTable.ReadString(48192));
            public static readonly Guid MitunterzeichnerPruefungsbericht = new Guid(EmbeddedStringTable.ReadString(48265));
            public static readonly Guid NutzungTaetigkeitDienstleister = new Guid(EmbeddedStringTable.ReadString(48338));
            public static readonly Guid NutzungTaetigkeitSvAbschlusspruefer = new Guid(EmbeddedStringTable.ReadString(48411));
            public static readonly Guid NutzungTaetigkeitSvManagement = new Guid(EmbeddedStringTable.ReadString(48484));
            public static readonly Guid NutzungTaetigkeitInterneRevision = new Guid(EmbeddedStringTable.ReadString(48557));
            public static readonly Guid OffenePunkte = new Guid(EmbeddedStringTable.ReadString(48630));
            public static readonly Guid OffenlegungKonzernabschluss = new Guid(EmbeddedStringTable.ReadString(48703));
            public static readonly Guid Organisationsstruktur = new Guid(EmbeddedStringTable.ReadString(48776));
            public static readonly Guid PlanungKonzernabschlusspruefung = new Guid(EmbeddedStringTable.ReadString(48849));
            /// <summary>
            /// Hauptakte.PruefungLagebericht and Arbeitspapiere.PruefungLagebericht are distinct
            /// fields, read from different arguments (48922 here and 52280 in Arbeitspapiere).
            /// Outside their own nested class they must be qualified by that class, or the
            /// reference picks up the wrong group.
            /// </summary>
            public static readonly Guid PruefungLagebericht = new Guid(EmbeddedStringTable.ReadString(48922));
            public static readonly Guid PruefungKonzernebene = new Guid(EmbeddedStringTable.ReadString(48995));
            public static readonly Guid PruefungsTeam = new Guid(EmbeddedStringTable.ReadString(49068));
            public static readonly Guid QualitaetsSicherungsMassnahmen = new Guid(EmbeddedStringTable.ReadString(49141));
            /// <summary>
            /// Reports has two related fields further down, EmptyDefaultFolderReports1 and
            /// EmptyDefaultFolderReports2, each with its own argument. Changing Reports does not
            /// affect them.
            /// </summary>
            public static readonly Guid Reports = new Guid(EmbeddedStringTable.ReadString(49214));
            public static readonly Guid Schlussbesprechung = new Guid(EmbeddedStringTable.ReadString(49287));
            /// <summary>
            /// SegmentberichtErstattung also appears in Arbeitspapiere, where it reads argument
            /// 52718 instead of 49360. The two fields are independent, and each is reached only
            /// through its own nested class.
            /// </summary>
            public static readonly Guid SegmentberichtErstattung = new Guid(EmbeddedStringTable.ReadString(49360));
            public static readonly Guid Sonstiges = new Guid(EmbeddedStringTable.ReadString(49433));
            public static readonly Guid TeilnahmeAufsichtsratssitzung = new Guid(EmbeddedStringTable.ReadString(49506));
            public static readonly Guid Umbuchungsliste = new Guid(EmbeddedStringTable.ReadString(49579));
            public static readonly Guid UnabhaengigkeitsPruefung = new Guid(EmbeddedStringTable.ReadString(49652));
            public static readonly Guid Unregelmaessigkeiten = new Guid(EmbeddedStringTable.ReadString(49725));
            public static readonly Guid Verstaendnis = new Guid(EmbeddedStringTable.ReadString(49798));
            public static readonly Guid Vollstaendigkeitserklaerung = new Guid(EmbeddedStringTable.ReadString(49871));
            /// <summary>
            /// Like KonzernPrüfungsbericht, this identifier uses an umlaut (ä), so references must
            /// match this exact spelling rather than an ae form.
            /// </summary>
            public static readonly Guid VorabeinschätzungIks = new Guid(EmbeddedStringTable.ReadString(49944));
            /// <summary>
            /// Wesentlichkeit is the last named field in Hauptakte. The EmptyDefaultFolder fields
            /// that follow are part of the same initialization pass. A parse failure in any of them
            /// also makes Wesentlichkeit and every earlier Hauptakte field unreachable.
            /// </summary>
            public static readonly Guid Wesentlichkeit = new Guid(EmbeddedStringTable.ReadString(50017));
            //DEFAULTSUBFOLDER ALLGEMEINERTEIL
            public static readonly Guid EmptyDefaultFolderAllgemeinerTeil1 = new Guid(EmbeddedStringTable.ReadString(50090));
            //DEFAULTSUBFOLDER AUFTRAGSANNAHME
            public static readonly Guid EmptyDefaultFolderAuftragsAnnahme1 = new Guid(EmbeddedStringTable.ReadString(50163));
            //DEFAULTSUBFOLDER AUFTRAGSANNAHME
            public static readonly Guid EmptyDefaultFolderAuftragsAnnahme2 = new Guid(EmbeddedStringTable.ReadString(50236));
            //DEFAULTSUBFOLDER BASISDATEN
            public static readonly Guid EmptyDefaultFolderBasisDaten1 = new Guid(EmbeddedStringTable.ReadString(50309));
            //DEFAULTSUBFOLDER KOMMUNIKATIONMANDANT
            public static readonly Guid EmptyDefaultFolderKommunikationMandant1 = new Guid(EmbeddedStringTable.ReadString(50382));
            //DEFAULTSUBFOLDER KONZERNABSCHLUSSLAGEBERICHT
            public static readonly Guid EmptyDefaultFolderKonzernabschlussLagebericht1 = new Guid(EmbeddedStringTable.ReadString(50455));
            //DEFAULTSUBFOLDER PRUEFUNGKONZERNEBENE
            public static readonly Guid EmptyDefaultFolderPruefungKonzernebene1 = new Guid(EmbeddedStringTable.ReadString(50528));
            //DEFAULTSUBFOLDER QUALITAETSSICHERUNGSMASSNAHMEN
            public static readonly Guid EmptyDefaultFolderQualitaetsSicherungsMassnahmen1 = new Guid(EmbeddedStringTable.ReadString(50601));
            //DEFAULTSUBFOLDER REPORTS
            public static readonly Guid EmptyDefaultFolderReports1 = new Guid(EmbeddedStringTable.ReadString(50674));
            //DEFAULTSUBFOLDER REPORTS
            public static readonly Guid EmptyDefaultFolderReports2 = new Guid(EmbeddedStringTable.ReadString(50747));
            //DEFAULTSUBFOLDER SONSTIGES
            public static readonly Guid EmptyDefaultFolderSonstiges1 = new Guid(EmbeddedStringTable.ReadString(50820));
            //DEFAULTSUBFOLDER VERSTAENDNIS
            public static readonly Guid EmptyDefaultFolderVerstaendnis1 = new Guid(EmbeddedStringTable.ReadString(50893));
        }
        //ARBEITSPAPIERE ARBEITSPAPIERE
        public static class Arbeitspapiere
        {
            /// <summary>
            /// Arbeitspapiere has its own type initializer, separate from the other groups. Among
            /// the EmptyDefaultFolderRoot fields it declares only Root1, Root11, Root12 and Root13,
            /// and these share their names with the Dauerakte fields but are read from different
            /// arguments.
            /// </summary>
            public static readonly Guid AufwandsErtragsKonsolidierung = new Guid(EmbeddedStringTable.ReadString(50966));
            public static readonly Guid EigenschaftenTeilbereichspruefer = new Guid(EmbeddedStringTable.ReadString(51039));
            public static readonly Guid EinheitlichkeitBilanzierungBewertung = new Guid(EmbeddedStringTable.ReadString(51112));
            public static readonly Guid Fremdwaehrungsumrechnung = new Guid(EmbeddedStringTable.ReadString(51185));
            public static readonly Guid KapitalKonsolidierung = new Guid(EmbeddedStringTable.ReadString(51258));
            public static readonly Guid KonsolidierungNachEquityMethode = new Guid(EmbeddedStringTable.ReadString(51331));
            public static readonly Guid KonzernabschlussStichtag = new Guid(EmbeddedStringTable.ReadString(51404));
            public static readonly Guid KonzernAnhang = new Guid(EmbeddedStringTable.ReadString(51477));
            public static readonly Guid KonzernAnlagespiegel = new Guid(EmbeddedStringTable.ReadString(51550));
            public static readonly Guid KonzernEigenkapitalspiegel = new Guid(EmbeddedStringTable.ReadString(51623));
            public static readonly Guid KonzernKapitalflussrechnung = new Guid(EmbeddedStringTable.ReadString(51696));
            public static readonly Guid LatenteSteuern = new Guid(EmbeddedStringTable.ReadString(51769));
            public static readonly Guid NachtraeglicheEreignisse = new Guid(EmbeddedStringTable.ReadString(51842));
            public static readonly Guid NichtGepruefteTeilbereiche = new Guid(EmbeddedStringTable.ReadString(51915));
            /// <summary>
            /// NichtGepruefteTeilbereicheContextFolder sits next to NichtGepruefteTeilbereiche as a
            /// separate field with its own argument. The same pairing appears for
            /// VomKonzernabschlussprueferGepruefteTeilbereiche and
            /// VomTeilbereichsprueferGepruefteTeilbereiche. Nothing here ties the members of a pair
            /// together, so callers that need both must read both.
            /// </summary>
            public static readonly Guid NichtGepruefteTeilbereicheContextFolder = new Guid(EmbeddedStringTable.ReadString(51988));
            public static readonly Guid PruefungshandlungenBedeutsameTeileinheiten = new Guid(EmbeddedStringTable.ReadString(52061));
            public static readonly Guid PruefungshandlungenNichtBedeutsameTeileinheiten = new Guid(EmbeddedStringTable.ReadString(52134));
            public static readonly Guid PruefungKonsolidierungsschritte = new Guid(EmbeddedStringTable.ReadString(52207));
            /// <summary>
            /// This is the Arbeitspapiere twin of Hauptakte.PruefungLagebericht, filled from a
            /// different ReadString argument. Which one a caller gets depends only on the nested
            /// class named in the reference.
            /// </summary>
            public static readonly Guid PruefungLagebericht = new Guid(EmbeddedStringTable.ReadString(52280));
            public static readonly Guid PruefungJahresabschluesse = new Guid(EmbeddedStringTable.ReadString(52353));
            public static readonly Guid PruefungJahresabschluesseKonzernU = new Guid(EmbeddedStringTable.ReadString(52426));
            public static readonly Guid PruefungUeberleitungHbIZuHbII = new Guid(EmbeddedStringTable.ReadString(52499));
            public static readonly Guid PruefungWeitereBestandteile = new Guid(EmbeddedStringTable.ReadString(52572));
            public static readonly Guid Schuldenkonsolidierung = new Guid(EmbeddedStringTable.ReadString(52645));
            /// <summary>
            /// This is the Arbeitspapiere twin of Hauptakte.SegmentberichtErstattung, declared
            /// separately and read from its own argument.
            /// </summary>
            public static readonly Guid SegmentberichtErstattung = new Guid(EmbeddedStringTable.ReadString(52718));
            public static readonly Guid Teilbereichspruefer = new Guid(EmbeddedStringTable.ReadString(52791));
            public static readonly Guid TeilbereichsWesentlichkeiten = new Guid(EmbeddedStringTable.ReadString(52864));
            public static readonly Guid UeberpruefungTeilbereichspruefer = new Guid(EmbeddedStringTable.ReadString(52937));
            public static readonly Guid VerstaendnisTeilbereichsprueferUndTeilbereiche = new Guid(EmbeddedStringTable.ReadString(53010));
            public static readonly Guid VomKonzernabschlussprueferGepruefteTeilbereiche = new Guid(EmbeddedStringTable.ReadString(53083));
            /// <summary>
            /// Second of the three ContextFolder fields. It is initialized in the same pass as its
            /// partner VomKonzernabschlussprueferGepruefteTeilbereiche and does not depend on it.
            /// </summary>
            public static readonly Guid VomKonzernabschlussprueferGepruefteTeilbereicheContextFolder = new Guid(EmbeddedStringTable.ReadString(53156));
            public static readonly Guid VomTeilbereichsprueferGepruefteTeilbereiche = new Guid(EmbeddedStringTable.ReadString(53229));
            /// <summary>
            /// Third ContextFolder field, paired by name with
            /// VomTeilbereichsprueferGepruefteTeilbereiche, with its own ReadString argument.
            /// </summary>
            public static readonly Guid VomTeilbereichsprueferGepruefteTeilbereicheContextFolder = new Guid(EmbeddedStringTable.ReadString(53302));
            /// <summary>
            /// ZwischenergebnisEliminierung is the last named field of Arbeitspapiere. It is
            /// followed by the EmptyDefaultFolder fields, which ends with
            /// EmptyDefaultFolderVerstaendnis1, a field whose name also occurs in Hauptakte. Any
            /// field added here joins the same initialization pass, so a bad string in it would
            /// block access to every Arbeitspapiere field.
            /// </summary>
            public static readonly Guid ZwischenergebnisEliminierung = new Guid(EmbeddedStringTable.ReadString(53375));
            //DEFAULTROOTFOLDER
            public static readonly Guid EmptyDefaultFolderRoot1 = new Guid(EmbeddedStringTable.ReadString(53448));
            //DEFAULTSUBFOLDER ROOT1
            public static readonly Guid EmptyDefaultFolderRoot11 = new Guid(EmbeddedStringTable.ReadString(53521));
            //DEFAULTSUBFOLDER ROOT1
            public static readonly Guid EmptyDefaultFolderRoot12 = new Guid(EmbeddedStringTable.ReadString(53594));
            //DEFAULTSUBFOLDER ROOT1
            public static readonly Guid EmptyDefaultFolderRoot13 = new Guid(EmbeddedStringTable.ReadString(53667));
            //DEFAULTSUBFOLDER PRUEFUNGKONSOLIDIERUNGSSCHRITTE
            public static readonly Guid EmptyDefaultFolderPruefungKonsolidierungsschritte1 = new Guid(EmbeddedStringTable.ReadString(53740));
            //DEFAULTSUBFOLDER PRUEFUNGUEBERLEITUNG
            public static readonly Guid EmptyDefaultFolderPruefungUeberleitung1 = new Guid(EmbeddedStringTable.ReadString(53813));
            //DEFAULTSUBFOLDER PRUEFUNGWEITEREBESTANDTEILE
            public static readonly Guid EmptyDefaultFolderPruefungWeitereBestandteile1 = new Guid(EmbeddedStringTable.ReadString(53886));
            //DEFAULTSUBFOLDER VERSTAENDNIS
            public static readonly Guid EmptyDefaultFolderVerstaendnis1 = new Guid(EmbeddedStringTable.ReadString(53959));
        }
    }
}
