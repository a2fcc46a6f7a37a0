/*
 * Exposes fixed folder identifiers as static members of one class. Thirty-three are properties
 * that, on every access, read a string from EmbeddedStringTable at a fixed offset and parse it
 * into a Guid. Seven are readonly fields built once from literal text: six Guids and one plain
 * string. The table offsets step by 73 bytes because ReadString uses a one-byte prefix for lengths
 * under 128, and 72 bytes of UTF-16 make 36 characters, the length of a hyphenated Guid string.
 * EmptyDefaultFolders continues the same stride and returns a new list each time.
 */
using System;
using System.Collections.Generic;
using Codec;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Class containing all DefaultFolderGuids
    /// </summary>
    public class WpDefaultFolderGuid
    {
        /// <summary>
        /// The members read from the embedded table are properties read on each access, so a
        /// failing read fails only that member, not the plain fields of this class.
        /// </summary>
        public static Guid AllgemeinerTeil => new Guid(EmbeddedStringTable.ReadString(33802));
        /// <summary>
        /// Each offset is 73 above the one before it: 33875 is 33802 + 73. A new member in this run
        /// needs the offset where its entry sits in the table, not just the next number in the
        /// sequence.
        /// </summary>
        public static Guid AndereEigenleistungen => new Guid(EmbeddedStringTable.ReadString(33875));
        public static Guid Auftragsplanung => new Guid(EmbeddedStringTable.ReadString(33948));
        public static Guid AusserordentlicherAufwand => new Guid(EmbeddedStringTable.ReadString(34021));
        public static Guid AusserordentlicherErtrag => new Guid(EmbeddedStringTable.ReadString(34094));
        /// <summary>
        /// new Guid throws FormatException for any text that is not a Guid, including the empty
        /// string ReadString returns for a zero-length entry. A bad offset therefore surfaces here
        /// on access.
        /// </summary>
        public static Guid BasisDaten => new Guid(EmbeddedStringTable.ReadString(34167));
        /// <summary>
        /// This field is parsed once during type initialization. A literal that is not a valid Guid
        /// would make the first use of any member of this class throw TypeInitializationException.
        /// </summary>
        public static readonly Guid BezugInReNewDesk = new Guid("06bdf5fb-4f49-4343-ad5f-0aa3a212c1e7");
        public static readonly Guid CheckFormulare = new Guid("d0b4ccb3-9b90-48a6-82cb-f4e203bb978b");
        /// <summary>
        /// At 34240 = 34167 + 73, this member sits between BasisDaten and BeachtungWichtigerZiele.
        /// The offsets follow declaration order, not alphabetical order.
        /// </summary>
        public static Guid EmptyDefaultFolderBasisDaten => new Guid(EmbeddedStringTable.ReadString(34240));
        public static Guid BeachtungWichtigerZiele => new Guid(EmbeddedStringTable.ReadString(34313));
        public static Guid Bestandsveraenderung => new Guid(EmbeddedStringTable.ReadString(34386));
        public static Guid EinkommensSteuern => new Guid(EmbeddedStringTable.ReadString(34459));
        public static Guid ErweiterungJahresabschlusspruefung => new Guid(EmbeddedStringTable.ReadString(34532));
        public static Guid GrundsaetzeOrdnungsmaessigerAbschlusspruefung => new Guid(EmbeddedStringTable.ReadString(34605));
        public static Guid GrundsatzfragenBestaetigungsvermerk => new Guid(EmbeddedStringTable.ReadString(34678));
        /// <summary>
        /// Every access repeats the table read and the Guid parse. Callers that use a value many
        /// times, for example in a loop, can keep it in a local variable. ReadString interns the
        /// string, but the parse still happens on each access.
        /// </summary>
        public static Guid GuV => new Guid(EmbeddedStringTable.ReadString(34751));
        public static Guid IDWVeroeffentlichung => new Guid(EmbeddedStringTable.ReadString(34824));
        public static Guid IngangsetzungsAufwand => new Guid(EmbeddedStringTable.ReadString(34897));
        public static Guid Investitionszuschuesse => new Guid(EmbeddedStringTable.ReadString(34970));
        public static Guid KmuKriterien => new Guid(EmbeddedStringTable.ReadString(35043));
        public static Guid KommunikationAufsichtsorgan => new Guid(EmbeddedStringTable.ReadString(35116));
        public static Guid Lagebericht => new Guid(EmbeddedStringTable.ReadString(35189));
        /// <summary>
        /// This field is declared between Lagebericht (35189) and NutzungTaetigkeitDienstleister
        /// (35262) without taking an offset. The 73-byte stride runs unbroken across it.
        /// </summary>
        public static readonly Guid Mitunterzeichner = new Guid("c1dba9c3-48c5-4a21-ba91-fba8d3ac3df9");
        /// <summary>
        /// Unlike its neighbours, this member is a string, so comparing it with a Guid first needs
        /// parsing. new Guid accepts this hyphenated form.
        /// </summary>
        public static readonly string NebenkostenInIntelliDok = "02546e72-9225-4d30-8997-01b591ba60c2";
        public static Guid NutzungTaetigkeitDienstleister => new Guid(EmbeddedStringTable.ReadString(35262));
        public static Guid NutzungTaetigkeitSvAbschlusspruefer => new Guid(EmbeddedStringTable.ReadString(35335));
        public static Guid NutzungTaetigkeitSvManagement => new Guid(EmbeddedStringTable.ReadString(35408));
        public static Guid NutzungTaetigkeitInterneRevision => new Guid(EmbeddedStringTable.ReadString(35481));
        /// <summary>
        /// The identifier contains a non-ASCII letter, which C# allows. Code referring to this
        /// member has to use the same character.
        /// </summary>
        public static readonly Guid Prüfungsbericht = new Guid("a4026f69-1330-4166-a929-c7cd56d46246");
        public static Guid SonderpostenBilanz => new Guid(EmbeddedStringTable.ReadString(35554));
        public static Guid SonderpostenRuecklageanteil => new Guid(EmbeddedStringTable.ReadString(35627));
        public static Guid SonstigeZinsen => new Guid(EmbeddedStringTable.ReadString(35700));
        /// <summary>
        /// Like the other properties, this one returns a freshly parsed value. Equality with a
        /// stored Guid compares the 128-bit values, not instances.
        /// </summary>
        public static Guid UserDefined => new Guid(EmbeddedStringTable.ReadString(35773));
        public static Guid VerlustuebernahmeAufwand => new Guid(EmbeddedStringTable.ReadString(35846));
        public static Guid VorabdurchfuehrungMindestpruefung => new Guid(EmbeddedStringTable.ReadString(35919));
        public static Guid WertpapierAbschreibungen => new Guid(EmbeddedStringTable.ReadString(35992));
        public static Guid WertpapierErtraege => new Guid(EmbeddedStringTable.ReadString(36065));
        public static Guid Zahlenmodul => new Guid(EmbeddedStringTable.ReadString(36138));
        public static readonly Guid ZahlenmodulAllgemeineAuftragsbedingungen = new Guid("ca75ef7a-81ab-4c70-8c7e-e628dcdc2c23");
        /// <summary>
        /// The EmptyDefaultFolders list that follows this field reads 33 entries, from 36211 to
        /// 38547, while it is being built. Any failed read or parse throws before the list is
        /// returned, so a caller gets either all 33 Guids or none.
        /// </summary>
        public static readonly Guid ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse = new Guid("bc184402-52ce-4ecc-aea0-0d0af12d02f7");
        /// <summary>
        /// A new list on each access. Its offsets continue the same 73-byte stride from 36138.
        /// </summary>
        public static List<Guid> EmptyDefaultFolders => new List<Guid>
        {
            new Guid(EmbeddedStringTable.ReadString(36211)),
            new Guid(EmbeddedStringTable.ReadString(36284)),
            new Guid(EmbeddedStringTable.ReadString(36357)),
            new Guid(EmbeddedStringTable.ReadString(36430)),
            new Guid(EmbeddedStringTable.ReadString(36503)),
            new Guid(EmbeddedStringTable.ReadString(36576)),
            new Guid(EmbeddedStringTable.ReadString(36649)),
            new Guid(EmbeddedStringTable.ReadString(36722)),
            new Guid(EmbeddedStringTable.ReadString(36795)),
            new Guid(EmbeddedStringTable.ReadString(36868)),
            new Guid(EmbeddedStringTable.ReadString(36941)),
            new Guid(EmbeddedStringTable.ReadString(37014)),
            new Guid(EmbeddedStringTable.ReadString(37087)),
            new Guid(EmbeddedStringTable.ReadString(37160)),
            new Guid(EmbeddedStringTable.ReadString(37233)),
            new Guid(EmbeddedStringTable.ReadString(37306)),
            new Guid(EmbeddedStringTable.ReadString(37379)),
            new Guid(EmbeddedStringTable.ReadString(37452)),
            new Guid(EmbeddedStringTable.ReadString(37525)),
            new Guid(EmbeddedStringTable.ReadString(37598)),
            new Guid(EmbeddedStringTable.ReadString(37671)),
            new Guid(EmbeddedStringTable.ReadString(37744)),
            new Guid(EmbeddedStringTable.ReadString(37817)),
            new Guid(EmbeddedStringTable.ReadString(37890)),
            new Guid(EmbeddedStringTable.ReadString(37963)),
            new Guid(EmbeddedStringTable.ReadString(38036)),
            new Guid(EmbeddedStringTable.ReadString(38109)),
            new Guid(EmbeddedStringTable.ReadString(38182)),
            new Guid(EmbeddedStringTable.ReadString(38255)),
            new Guid(EmbeddedStringTable.ReadString(38328)),
            new Guid(EmbeddedStringTable.ReadString(38401)),
            new Guid(EmbeddedStringTable.ReadString(38474)),
            new Guid(EmbeddedStringTable.ReadString(38547))
        };
    }
}
