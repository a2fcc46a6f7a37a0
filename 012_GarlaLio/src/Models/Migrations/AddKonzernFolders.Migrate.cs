/*
 * Seeds the default group-audit tree through two database calls: db.AddWpFolder adds folders and
 * db.AddWpDocumentToFolder places documents. Each call passes an id, a display name, a sort order,
 * an icon or text string, four flags (false in every call), a parent id and the AccessRightText
 * lookup. Ids come from the GUID constants in WpDefaultFolderKonzernGuid and
 * WpDefaultDocumentKonzernGuid, except one folder entry that takes Guid.NewGuid(). Names are
 * looked up with LocalizationManager.GetString, apart from placeholder folders, which pass an
 * empty string. The calls have no shared state beyond db, so the sequence of lines is the only
 * thing that ties parents to children.
 */
using GarlaLio.Models.MigrationManagement;
using GarlaLio.Models.Entities;
using LinqToDB;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Models.Migrations
{
	[Migration(20210910162000)]
	public partial class AddKonzernFolders : Migration
	{
		/// <summary>
		/// Builds the whole group-audit tree in one pass. Every folder is added before any folder
		/// or document that names it as parent, so when inserting new entries, place them after
		/// their parent's line.
		/// </summary>
		public override void Migrate(WpSoftDatabase db)
		{
			// The root passes its own GUID as the parent argument, unlike every other entry. Its
			// sort order of 100 is the only value above 20 in this migration.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("DefaultRoot"), 100, null, false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));

			#region DauerAkte

			// Many name keys are full German display phrases with umlauts, spaces and hyphens, not
			// identifiers. The resource file must hold these exact strings as keys, or the lookup
			// gets a different string.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("Gesellschaftsrechtliche Verhältnisse"), 1, "LocationIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// Every child of GesellschaftsrechtlicheVerhaeltnisse, the ten named folders and the
			// three placeholders alike, passes sort order 1, so that number alone does not order
			// these siblings against each other.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.Gesellschaftsvertrag, LocalizationManager.GetString("Gesellschaftsvertrag"), 1, "ContractIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The key holds a space between its two words. A resource entry spelled as one word,
			// or with a hyphen, would not be found by this lookup.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.BeteiligungsVerhaeltnisse, LocalizationManager.GetString("Beteiligungs Verhältnisse"), 1, "GroupIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// Icon names are plain literals handed on unchanged. Whatever resolves them receives
			// exactly this text, so the icon shown depends on that exact spelling.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.HandelsregisterAuszuege, LocalizationManager.GetString("Handelsregister-Auszüge"), 1, "ExtraxctIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The hyphen is part of the key, as in the entry above. The GUID constant name is
			// spelled without umlauts, but only the string literal is looked up.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.GesellschafterVersammlungsprotokolle, LocalizationManager.GetString("Gesellschafter-Versammlungsprotokolle"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// GroupIcon is shared by several siblings in this group. Icons carry no identity, and
			// only the GUID tells these folders apart.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.WichtigeVertraege, LocalizationManager.GetString("Wichtige Verträge"), 1, "GroupIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The constant name spells the umlauts as ue, while the key uses the umlaut
			// characters. The two are independent, so renaming the constant leaves the lookup
			// untouched.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.Geschaeftsfuehrung, LocalizationManager.GetString("Geschäftsführung"), 1, "GroupIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The key joins two nouns with a space. Only the literal string decides which resource
			// entry is read.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.AnstellungsvertraegeGeschaeftsfuehrung, LocalizationManager.GetString("Anstellungsverträge Geschäftsführung"), 1, "IdentityWorkIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The name of a single-word key matches its constant name exactly here. That happens
			// only because neither contains an umlaut or a space.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.Aufsichtsorgan, LocalizationManager.GetString("Aufsichtsorgan"), 1, "GroupIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// This is the last named child of GesellschaftsrechtlicheVerhaeltnisse. The
			// placeholders that follow must stay below it only because they share its parent, not
			// because of any link to this folder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.Pensionszusagen, LocalizationManager.GetString("Pensionszusagen"), 1, "CoinIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// Placeholder folders pass an empty literal as name, bypassing LocalizationManager,
			// and use the "EmptyFolder" icon. Each placeholder needs its own GUID constant, so
			// adding one means adding a constant too.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse1, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The second placeholder matches the first in every argument except the GUID constant.
			// Swapping the two constants would change which id gets which insert, but nothing
			// visible.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse2, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));
			// The third placeholder closes the group. Together with the two above, this parent
			// ends up with thirteen children.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderGesellschaftsrechtlicheVerhaeltnisse3, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.GesellschaftsrechtlicheVerhaeltnisse, LocalizationManager.GetString("AccessRightText"));

			// Sort order 10 sets this top-level group apart from the other root children, which
			// use 1. Its placeholders below use 1 under their own parent.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.UnterlagenZuGrundbesitz, LocalizationManager.GetString("Unterlagen zu Grundbesitz"), 10, "LocationIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The first of three placeholders under UnterlagenZuGrundbesitz. Its parent was added
			// on the line just above, which keeps the parent-before-child sequence.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderUnterlagenZuGrundbesitz1, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.UnterlagenZuGrundbesitz, LocalizationManager.GetString("AccessRightText"));
			// The second placeholder under UnterlagenZuGrundbesitz takes sort order 1, like its
			// siblings, even though its parent sits at 10 under the root.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderUnterlagenZuGrundbesitz2, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.UnterlagenZuGrundbesitz, LocalizationManager.GetString("AccessRightText"));
			// The third placeholder closes this group. UnterlagenZuGrundbesitz gets no named
			// children in this migration.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderUnterlagenZuGrundbesitz3, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.UnterlagenZuGrundbesitz, LocalizationManager.GetString("AccessRightText"));

			// The three root placeholders below take sort order 20, above the named root children
			// at 1 and 10. Each gets three placeholder children of its own, with sort order 1, and
			// those children name it as parent.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The first child of EmptyDefaultFolderRoot1. It can be added only because its parent
			// was inserted on the previous call, at sort order 20 under the root.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot11, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot1, LocalizationManager.GetString("AccessRightText"));
			// The second child of EmptyDefaultFolderRoot1. The constant name adds a digit to the
			// parent's name, here 1 then 2, to pick the child.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot12, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot1, LocalizationManager.GetString("AccessRightText"));
			// The third child, EmptyDefaultFolderRoot13, closes the first root placeholder block.
			// The root now has one placeholder folder with three empty children.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot13, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot1, LocalizationManager.GetString("AccessRightText"));

			// The second root placeholder comes only after all children of the first. Each
			// placeholder block therefore stays contiguous in the call sequence.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot2, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// A child of EmptyDefaultFolderRoot2, which the line above added. Its parent differs
			// from the children of Root1 only by that parent GUID.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot21, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot2, LocalizationManager.GetString("AccessRightText"));
			// The second child of Root2. Same arguments as its sibling apart from the id.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot22, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot2, LocalizationManager.GetString("AccessRightText"));
			// The third child of Root2. After this call the root holds two placeholder blocks of
			// four folders each.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot23, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot2, LocalizationManager.GetString("AccessRightText"));

			// The third and last root placeholder in the permanent file section. This gives the
			// root three children at sort order 20.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot3, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The first child of Root3, following the same pattern as the Root1 and Root2 blocks.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot31, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot3, LocalizationManager.GetString("AccessRightText"));
			// The second child of Root3.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot32, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot3, LocalizationManager.GetString("AccessRightText"));
			// The last placeholder of the permanent file section. Any new permanent file entry
			// should be inserted before the region end that follows, or after its parent if the
			// parent sits elsewhere.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot33, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderRoot3, LocalizationManager.GetString("AccessRightText"));

			#endregion DauerAkte

			#region HauptAkte

			// Main file entries start here. Named folders and documents take sort order 1, and the
			// placeholder closing each group takes 20.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("BasisDaten"), 1, "NoteIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// For documents the fourth argument is a text lookup, where folder calls put an icon
			// name. The text key is mostly the constant name plus "Text", for example
			// PruefungsTeam and PruefungsTeamText.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.PruefungsTeam, LocalizationManager.GetString("PruefungsTeam"), 1, LocalizationManager.GetString("PruefungsTeamText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));
			// The fourth argument here is the same AccessRightText lookup used as the last
			// argument, not a key of the form "FirmaText" like its siblings.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Firma, LocalizationManager.GetString("Firma"), 1, LocalizationManager.GetString("AccessRightText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));
			// Name key and text key follow the constant name exactly: AnsprechPartner and
			// AnsprechPartnerText.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.AnsprechPartner, LocalizationManager.GetString("AnsprechPartner"), 1, LocalizationManager.GetString("AnsprechPartnerText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));
			// The same pattern holds: Konzernrechnungslegungspflicht and
			// KonzernrechnungslegungspflichtText. Both entries must exist in the resources as
			// written.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht, LocalizationManager.GetString("Konzernrechnungslegungspflicht"), 1, LocalizationManager.GetString("KonzernrechnungslegungspflichtText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));
			// The name key uses the umlaut form, while the text key spells it as oe. The resources
			// therefore need both spellings, each under its own key.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Groessenklassen, LocalizationManager.GetString("Größenklassen"), 1, LocalizationManager.GetString("GroessenklassenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));
			// This is the sixth and last document in BasisDaten. The placeholder below closes the
			// group.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.GrundlegendeFestlegungen, LocalizationManager.GetString("GrundlegendeFestlegungen"), 1, LocalizationManager.GetString("GrundlegendeFestlegungenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));

			// A single placeholder after each main file group, parented to that group, with sort
			// order 20.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderBasisDaten1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.BasisDaten, LocalizationManager.GetString("AccessRightText"));

			// KonzernabschlussDaten gets two subfolders and one document below, but no placeholder
			// of its own, unlike most main file groups.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussDaten, LocalizationManager.GetString("KonzernabschlussDaten"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The key starts a lowercase e after Konzern, while the constant name capitalises it.
			// Only the string literal reaches LocalizationManager.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.KonzernErstellungsbericht, LocalizationManager.GetString("Konzernerstellungsbericht"), 1, "NoteIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussDaten, LocalizationManager.GetString("AccessRightText"));
			// A null icon is passed here, the same as for the root.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.SegmentberichtErstattung, LocalizationManager.GetString("SegmentberichtInkl.Erstattung"), 1, null, false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussDaten, LocalizationManager.GetString("AccessRightText"));
			// This document GUID also appears in the folder entry added near the end of Migrate.
			// Changing this constant therefore changes two places in the tree.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.PruefungLagebericht, LocalizationManager.GetString("Prüfung des Lageberichts"), 1, LocalizationManager.GetString("PruefungLageberichtText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussDaten, LocalizationManager.GetString("AccessRightText"));

			// AuftragsAnnahme is a top-level folder holding two documents, two subfolders and two
			// placeholders, in that call sequence.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AuftragsAnnahme"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The name key uses the umlaut form, while the text key writes it as ae. These are two
			// separate resource entries.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.UnabhaengigkeitsPruefung, LocalizationManager.GetString("Unabhängigkeitsprüfung"), 1, LocalizationManager.GetString("UnabhaengigkeitsPruefungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AccessRightText"));
			// The fourth argument is the literal "NoteIcon", passed directly rather than through
			// LocalizationManager.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.ErsteRisikoEinschaetzung, LocalizationManager.GetString("Erste Risiko-und Planungsüberlegungen"), 1, "NoteIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AccessRightText"));
			// This subfolder is added after the two documents of the same parent. Folders and
			// documents under one parent can be mixed in any sequence, as long as the parent came
			// first.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAngebotsschreiben, LocalizationManager.GetString("Auftragsangebotsschreiben"), 1, "GlasseIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AccessRightText"));
			// Gesellschafterbeschluss is the second subfolder of AuftragsAnnahme and gets no
			// children in this migration.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.Gesellschafterbeschluss, LocalizationManager.GetString("Gesellschafterbeschluss"), 1, "NoteIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AccessRightText"));

			// Two placeholders share this parent and sort order 20. They differ only by GUID.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderAuftragsAnnahme1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AccessRightText"));

			// The second placeholder under AuftragsAnnahme. Its arguments match the first one
			// apart from the GUID constant.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderAuftragsAnnahme2, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AuftragsAnnahme, LocalizationManager.GetString("AccessRightText"));

			// PlanungKonzernabschlusspruefung is the parent of three subfolders and one document
			// added below. All of them must stay after this line.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.PlanungKonzernabschlusspruefung, LocalizationManager.GetString("Planung der Konzernabschlussprüfung"), 1, "MoneyIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// AllgemeinerTeil is nested one level below the top-level planning folder and gets
			// three documents and a placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil, LocalizationManager.GetString("Allgemeiner Teil"), 1, "LocationIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PlanungKonzernabschlusspruefung, LocalizationManager.GetString("AccessRightText"));
			// The first document in AllgemeinerTeil. Its keys follow the constant name:
			// Auftragsplanung and AuftragsplanungText.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Auftragsplanung, LocalizationManager.GetString("Auftragsplanung"), 1, LocalizationManager.GetString("AuftragsplanungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil, LocalizationManager.GetString("AccessRightText"));
			// The name key here is a longer display phrase, while the text key is
			// AuswirkungenCoronaText, built from the constant name.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.AuswirkungenCorona, LocalizationManager.GetString("Auswirkungen der Corona-Pandemie"), 1, LocalizationManager.GetString("AuswirkungenCoronaText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil, LocalizationManager.GetString("AccessRightText"));
			// The third document of AllgemeinerTeil. The name key contains an umlaut and spaces,
			// and the text key does not.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.AnleitungPruefungsteam, LocalizationManager.GetString("Anleitung des Prüfungsteams"), 1, LocalizationManager.GetString("AnleitungPruefungsteamText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil, LocalizationManager.GetString("AccessRightText"));

			// The placeholder closing AllgemeinerTeil, parented to that subfolder rather than to
			// the planning folder above it.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderAllgemeinerTeil1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil, LocalizationManager.GetString("AccessRightText"));

			// Verstaendnis is the second subfolder of the planning folder. It receives eight
			// documents and one placeholder below.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("Verständnis von Mandant und Umfeld"), 1, "PeopleIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PlanungKonzernabschlusspruefung, LocalizationManager.GetString("AccessRightText"));
			// The name key contains an en dash, not a hyphen. The resource key must use the same
			// character.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.GrundlegendeFragen, LocalizationManager.GetString("Vorbereitung – Beantwortung der grundlegenden Fragen"), 1, LocalizationManager.GetString("GrundlegendeFragenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// The constant name itself contains an umlaut, which C# allows in identifiers. The
			// text key keeps that umlaut too, unlike most text keys, which spell umlauts out.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.VorabeinschätzungIks, LocalizationManager.GetString("Vorabeinschätzung des IKS"), 1, LocalizationManager.GetString("VorabeinschätzungIksText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// Konzernrichtlinie uses the same string for its name key and constant name, with Text
			// appended for the text key.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Konzernrichtlinie, LocalizationManager.GetString("Konzernrichtlinie"), 1, LocalizationManager.GetString("KonzernrichtlinieText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// Konsolidierungskreis follows the same plain pattern: a single-word name key and a
			// Text-suffixed text key.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Konsolidierungskreis, LocalizationManager.GetString("Konsolidierungskreis"), 1, LocalizationManager.GetString("KonsolidierungskreisText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// Wesentlichkeit is another single-word key. The Arbeitspapiere section has a separate
			// TeilbereichsWesentlichkeiten document with its own GUID.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Wesentlichkeit, LocalizationManager.GetString("Wesentlichkeit"), 1, LocalizationManager.GetString("WesentlichkeitText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// The name key is a display phrase with spaces, and the text key comes from the
			// constant name. Renaming the constant does not touch either resource entry.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.BeziehungenNahestendePersonen, LocalizationManager.GetString("Beziehungen zu nahestehenden Personen"), 1, LocalizationManager.GetString("BeziehungenNahestendePersonenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// The name key uses the umlaut and sharp s characters, while the text key spells them
			// as ae and ss.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Unregelmaessigkeiten, LocalizationManager.GetString("Unregelmäßigkeiten"), 1, LocalizationManager.GetString("UnregelmaessigkeitenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));
			// The name key includes a space, while the constant and text key run the two words
			// together.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.GoingConcern, LocalizationManager.GetString("Going Concern"), 1, LocalizationManager.GetString("GoingConcernText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));

			// The placeholder closing Verstaendnis. The Arbeitspapiere section has a constant with
			// the same short name but a different parent.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderVerstaendnis1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, LocalizationManager.GetString("AccessRightText"));

			// A document placed directly in the planning folder, next to its subfolders, with
			// "FileIcon" as its fourth argument.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KommunikationAufsichtsorgan, LocalizationManager.GetString("Kommunikation mit dem Aufsichtsorgan"), 1, "FileIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PlanungKonzernabschlusspruefung, LocalizationManager.GetString("AccessRightText"));

			// PruefungKonzernebene is the last subfolder of the planning folder. It comes after
			// the document added directly to that folder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("Prüfung auf Konzernebene"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PlanungKonzernabschlusspruefung, LocalizationManager.GetString("AccessRightText"));
			// The name key contains an umlaut and spaces. The text key keeps the abbreviated
			// constant name with Text appended.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.InhRisikoRechnungslegungspolitik, LocalizationManager.GetString("Inhärentes Risiko und Rechnungslegungspolitik"), 1, LocalizationManager.GetString("InhRisikoRechnungslegungspolitikText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("AccessRightText"));
			// This key contains an en dash like the GrundlegendeFragen key, so typing a hyphen in
			// the resources would not match it.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KontrollRisikoKontrollumfeld, LocalizationManager.GetString("Kontrollrisiko – Kontrollumfeld"), 1, LocalizationManager.GetString("KontrollRisikoKontrollumfeldText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("AccessRightText"));
			// Keys are looked up exactly as written, spelling included, so correcting the text
			// here also means changing the resource key.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KontrollRisikoKontrollenImRechnungswesen, LocalizationManager.GetString("Kontrollrsiko – Kontrollen im Rechnungswesen des Konzerns"), 1, LocalizationManager.GetString("KontrollRisikoKontrollenImRechnungswesenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("AccessRightText"));
			// The key contains a hyphen between IT and the noun that follows. It must match the
			// resource entry as written.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KontrollenImITBereich, LocalizationManager.GetString("Kontrollen im IT-Bereich"), 1, LocalizationManager.GetString("KontrollenImITBereichText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("AccessRightText"));
			// This is the fifth document in PruefungKonzernebene. The placeholder below closes the
			// subfolder.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KontrollenImKonsolidierungsprozess, LocalizationManager.GetString("Kontrollen im Konsolidierungsprozess"), 1, LocalizationManager.GetString("KontrollenImKonsolidierungsprozessText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("AccessRightText"));

			// The placeholder under PruefungKonzernebene, at sort order 20 like the other main
			// file closers.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderPruefungKonzernebene1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene, LocalizationManager.GetString("AccessRightText"));

			// A top-level folder with no children or placeholder in this migration.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.OffenlegungKonzernabschluss, LocalizationManager.GetString("Offenlegung des Konzernabschlusses"), 1, "MoneyIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));

			// AbschlussMemo also stays empty in this migration, with neither named children nor a
			// placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.AbschlussMemo, LocalizationManager.GetString("Abschluss-Memo"), 1, "CofferIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// QualitaetsSicherungsMassnahmen gets five documents and a placeholder in the calls
			// that follow directly.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("Qualitätssicherungsmaßnahmen"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The name key uses the sharp s and umlaut, while the text key spells them out.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.AbschliessendesPruefungsurteil, LocalizationManager.GetString("Abschließendes Prüfungsurteil"), 1, LocalizationManager.GetString("AbschliessendesPruefungsurteilText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("AccessRightText"));
			// Berichtskritik uses one word for its name key and the usual Text suffix for the text
			// key.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Berichtskritik, LocalizationManager.GetString("Berichtskritik"), 1, LocalizationManager.GetString("BerichtskritikText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("AccessRightText"));
			// The name key has spaces and an umlaut. The text key comes from the constant name.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.AuftragsbegleitendeQualitaetssicherung, LocalizationManager.GetString("Auftragsbegleitende Qualitätssicherung"), 1, LocalizationManager.GetString("AuftragsbegleitendeQualitaetssicherungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("AccessRightText"));
			// The fourth document of the quality group. Its name key is a display phrase, and its
			// text key follows the constant.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.MitunterzeichnerPruefungsbericht, LocalizationManager.GetString("Mitunterzeichner des Prüfungsberichts"), 1, LocalizationManager.GetString("MitunterzeichnerPruefungsberichtText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("AccessRightText"));
			// InterneNachschau is the last document of the group. Its name key splits the constant
			// name with a space.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.InterneNachschau, LocalizationManager.GetString("Interne Nachschau"), 1, LocalizationManager.GetString("InterneNachschauText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("AccessRightText"));
			// The placeholder closing QualitaetsSicherungsMassnahmen directly follows the last
			// document, with no blank line between them.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderQualitaetsSicherungsMassnahmen1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, LocalizationManager.GetString("AccessRightText"));

			// KommunikationMandant is a top-level folder with one subfolder, one document and one
			// placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant, LocalizationManager.GetString("Kommunikation mit dem Mandanten"), 1, "WorldIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// Schlussbesprechung gets no children or placeholder in this migration. The document
			// on the next call goes to its parent instead.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.Schlussbesprechung, LocalizationManager.GetString("Schlussbesprechung"), 1, "GroupIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant, LocalizationManager.GetString("AccessRightText"));
			// This document is parented to KommunikationMandant, not to the Schlussbesprechung
			// folder added just above.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.TeilnahmeAufsichtsratssitzung, LocalizationManager.GetString("Teilnahme an der Aufsichstratssitzung / an weiteren Sitzungen des Mandanten"), 1, LocalizationManager.GetString("TeilnahmeAufsichtsratssitzungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant, LocalizationManager.GetString("AccessRightText"));

			// The placeholder under KommunikationMandant, at sort order 20.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderKommunikationMandant1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant, LocalizationManager.GetString("AccessRightText"));

			// Reports gets no named children here, only the two placeholders below.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.Reports, LocalizationManager.GetString("Reports"), 1, "FileIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));

			// The first of two placeholders under Reports.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderReports1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Reports, LocalizationManager.GetString("AccessRightText"));

			// The second placeholder under Reports. It differs from the first only by its GUID
			// constant.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderReports2, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Reports, LocalizationManager.GetString("AccessRightText"));

			// Sonstiges is the last top-level main file folder. It holds two subfolders and a
			// placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.Sonstiges, LocalizationManager.GetString("Sonstiges"), 1, "FileIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// OffenePunkte is a subfolder with no children in this migration.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.OffenePunkte, LocalizationManager.GetString("Offene Punkte"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Sonstiges, LocalizationManager.GetString("AccessRightText"));
			// Konsultationen is the second subfolder of Sonstiges and also stays empty here.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.Konsultationen, LocalizationManager.GetString("Konsultationen"), 1, "GroupIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Sonstiges, LocalizationManager.GetString("AccessRightText"));

			// The placeholder closing Sonstiges and the main file section.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderSonstiges1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Hauptakte.Sonstiges, LocalizationManager.GetString("AccessRightText"));

			#endregion HauptAkte

			#region Arbeitspapiere

			// Working paper entries start here. They are parented under the same KonzernRoot as
			// the permanent and main file entries, so all three sections share one tree.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, LocalizationManager.GetString("Prüfung des Jahresabschlusses des KU (einbezogen in Konzernabschluss)"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The first document of this working paper folder, added before either of its
			// subfolders. The name key differs from the folder's key above only in its wording.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.PruefungJahresabschluesseKonzernU, LocalizationManager.GetString("Prüfung des Jahresabschlusses des Konzernunternehmens (für KA einbezogen)"), 1, LocalizationManager.GetString("PruefungJahresabschluesseKonzernUText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, LocalizationManager.GetString("AccessRightText"));

			// The first subfolder of PruefungJahresabschluesse. It gets three documents and a
			// placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.VerstaendnisTeilbereichsprueferUndTeilbereiche, LocalizationManager.GetString("Verständnis von Teilbereichsprüfern und Teilbereichen"), 1, "PeopleIcon", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, LocalizationManager.GetString("AccessRightText"));
			// The text key here is EigenschaftenTeilbereichspruefungText, which does not follow
			// the document's name, so renaming one does not rename the other.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.EigenschaftenTeilbereichspruefer, LocalizationManager.GetString("Eigenschaften Teilbereichsprüfer"), 1, LocalizationManager.GetString("EigenschaftenTeilbereichspruefungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.VerstaendnisTeilbereichsprueferUndTeilbereiche, LocalizationManager.GetString("AccessRightText"));
			// Teilbereichspruefer has a name key with an umlaut and a text key built from the
			// constant name.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Teilbereichspruefer, LocalizationManager.GetString("Teilbereichsprüfer"), 1, LocalizationManager.GetString("TeilbereichsprueferText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.VerstaendnisTeilbereichsprueferUndTeilbereiche, LocalizationManager.GetString("AccessRightText"));
			// The name key contains a hyphen, while the constant and text key run the words
			// together.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.TeilbereichsWesentlichkeiten, LocalizationManager.GetString("Teilbereichs-Wesentlichkeiten"), 1, LocalizationManager.GetString("TeilbereichsWesentlichkeitenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.VerstaendnisTeilbereichsprueferUndTeilbereiche, LocalizationManager.GetString("AccessRightText"));

			// This placeholder constant shares its short name with the one in the Hauptakte
			// section. The two are told apart only by their enclosing class.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderVerstaendnis1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.VerstaendnisTeilbereichsprueferUndTeilbereiche, LocalizationManager.GetString("AccessRightText"));

			// A null icon is passed here as well.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.UeberpruefungTeilbereichspruefer, LocalizationManager.GetString("Überprüfung Teilbereichsprüfer"), 1, null, false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, LocalizationManager.GetString("AccessRightText"));
			// Both documents in this subfolder use en dash keys. That character must appear
			// unchanged in the resource entries.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.PruefungshandlungenBedeutsameTeileinheiten, LocalizationManager.GetString("Prüfungshandlungen – bedeutsame Teileinheiten"), 1, LocalizationManager.GetString("PruefungshandlungenBedeutsameTeileinheitenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.UeberpruefungTeilbereichspruefer, LocalizationManager.GetString("AccessRightText"));
			// The second and last document of UeberpruefungTeilbereichspruefer. No placeholder
			// follows under this subfolder.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.PruefungshandlungenNichtBedeutsameTeileinheiten, LocalizationManager.GetString("Prüfungshandlungen – nicht bedeutsame Teileinheiten"), 1, LocalizationManager.GetString("PruefungshandlungenNichtBedeutsameTeileinheitenText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.UeberpruefungTeilbereichspruefer, LocalizationManager.GetString("AccessRightText"));

			// The two literals are joined at compile time into one constant, so the resource key
			// looked up is the full joined text. A resource entry must match it character for
			// character.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungUeberleitungHbIZuHbII, LocalizationManager.GetString("Prüfung der Überleitung HB I zu HB II (" + "einbezogen in Konzernabschluss)"), 1, "BookIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The name key contains a slash with spaces on both sides. It is looked up as a single
			// string.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KonzernabschlussStichtag, LocalizationManager.GetString("Konzernabschlussstichtag / Geschäftsjahr"), 1, LocalizationManager.GetString("KonzernabschlussStichtagText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungUeberleitungHbIZuHbII, LocalizationManager.GetString("AccessRightText"));
			// The second document under PruefungUeberleitungHbIZuHbII. Its keys follow the usual
			// display phrase and Text pattern.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.EinheitlichkeitBilanzierungBewertung, LocalizationManager.GetString("Einheitlichkeit der Bilanzierung und Bewertung"), 1, LocalizationManager.GetString("EinheitlichkeitBilanzierungBewertungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungUeberleitungHbIZuHbII, LocalizationManager.GetString("AccessRightText"));
			// The third document of the group. The name key uses the umlaut form, and the text key
			// spells it as ae.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Fremdwaehrungsumrechnung, LocalizationManager.GetString("Fremdwährungsumrechnung"), 1, LocalizationManager.GetString("FremdwaehrungsumrechnungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungUeberleitungHbIZuHbII, LocalizationManager.GetString("AccessRightText"));

			// The placeholder closing PruefungUeberleitungHbIZuHbII, at sort order 20.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderPruefungUeberleitung1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungUeberleitungHbIZuHbII, LocalizationManager.GetString("AccessRightText"));

			// PruefungKonsolidierungsschritte is a top-level working paper folder with six
			// documents and one placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("Prüfung der Konsolidierungsschritte"), 1, "MoneyIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The name key starts a lowercase k after Kapital, while the constant name capitalises
			// it. Only the string is looked up.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KapitalKonsolidierung, LocalizationManager.GetString("Kapitalkonsolidierung"), 1, LocalizationManager.GetString("KapitalKonsolidierungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));
			// Schuldenkonsolidierung uses the same single-word key for both the name and the
			// constant.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.Schuldenkonsolidierung, LocalizationManager.GetString("Schuldenkonsolidierung"), 1, LocalizationManager.GetString("SchuldenkonsolidierungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));
			// The name key contains a hyphen and the word und. The text key is built from the
			// constant name.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.AufwandsErtragsKonsolidierung, LocalizationManager.GetString("Aufwands- und Ertragskonsolidierung"), 1, LocalizationManager.GetString("AufwandsErtragsKonsolidierungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));
			// The name key is one lowercase-joined word, while the constant name capitalises
			// Eliminierung.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.ZwischenergebnisEliminierung, LocalizationManager.GetString("Zwischenergebniseliminierung"), 1, LocalizationManager.GetString("ZwischenergebnisEliminierungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));
			// The name key includes a hyphen in Equity-Methode.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KonsolidierungNachEquityMethode, LocalizationManager.GetString("Konsolidierung nach der Equity-Methode"), 1, LocalizationManager.GetString("KonsolidierungNachEquityMethodeText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));
			// The last of the six consolidation documents.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.LatenteSteuern, LocalizationManager.GetString("Latente Steuern"), 1, LocalizationManager.GetString("LatenteSteuernText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));

			// The placeholder closing PruefungKonsolidierungsschritte.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderPruefungKonsolidierungsschritte1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungKonsolidierungsschritte, LocalizationManager.GetString("AccessRightText"));

			// PruefungWeitereBestandteile gets five documents and a placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("Prüfung weitere Bestandteile"), 1, "MoneyIcon", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));
			// The name key drops the Konzern prefix that the constant and text key carry, so the
			// display name and text come from differently formed keys.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KonzernEigenkapitalspiegel, LocalizationManager.GetString("Eigenkapitalspiegel"), 1, LocalizationManager.GetString("KonzernEigenkapitalspiegelText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("AccessRightText"));
			// The name key is again the short form without the Konzern prefix.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KonzernAnlagespiegel, LocalizationManager.GetString("Anlagespiegel"), 1, LocalizationManager.GetString("KonzernAnlagespiegelText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("AccessRightText"));
			// The short name key is Anhang, and the text key is KonzernAnhangText.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KonzernAnhang, LocalizationManager.GetString("Anhang"), 1, LocalizationManager.GetString("KonzernAnhangText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("AccessRightText"));
			// The short name key is Kapitalflussrechnung, and the text key keeps the Konzern
			// prefix.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.KonzernKapitalflussrechnung, LocalizationManager.GetString("Kapitalflussrechnung"), 1, LocalizationManager.GetString("KonzernKapitalflussrechnungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("AccessRightText"));
			// This document GUID has the same member name as the Hauptakte folder
			// SegmentberichtErstattung, but it comes from the document GUID class, not the folder
			// one.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.SegmentberichtErstattung, LocalizationManager.GetString("Segmentbericht (inkl. Erstattung)"), 1, LocalizationManager.GetString("SegmentberichtErstattungText"), false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("AccessRightText"));

			// The placeholder closing PruefungWeitereBestandteile.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderPruefungWeitereBestandteile1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungWeitereBestandteile, LocalizationManager.GetString("AccessRightText"));

			// The PruefungLagebericht document was added at the Hauptakte step, so here it only gets
			// a second folder entry, with the root as parent.
			db.AddWpFolder(System.Guid.NewGuid(), LocalizationManager.GetString("Prüfung des Lageberichts"), 1, string.Empty, false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, WpDefaultDocumentKonzernGuid.PruefungLagebericht, LocalizationManager.GetString("AccessRightText"));
			// Added directly under the root like the entry above, with no wrapping folder.
			db.AddWpDocumentToFolder(WpDefaultDocumentKonzernGuid.NachtraeglicheEreignisse, LocalizationManager.GetString("Nachträgliche Ereignisse"), 1, LocalizationManager.GetString("NachtraeglicheEreignisseText"), false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));

			// The working paper section ends with a root placeholder at sort order 20 and three
			// children at sort order 1. This mirrors the permanent file placeholders, but uses the
			// Arbeitspapiere constants.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot1, "", 20, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.KonzernRoot, LocalizationManager.GetString("AccessRightText"));

			// The first child of the working paper root placeholder. It is added after its parent,
			// two calls above.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot11, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot1, LocalizationManager.GetString("AccessRightText"));

			// The second child of the working paper root placeholder.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot12, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot1, LocalizationManager.GetString("AccessRightText"));

			// The last call of Migrate. This section has one root placeholder block, where the
			// permanent file section has three.
			db.AddWpFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot13, "", 1, "EmptyFolder", false, false, false, false, WpDefaultFolderKonzernGuid.Arbeitspapiere.EmptyDefaultFolderRoot1, LocalizationManager.GetString("AccessRightText"));

			#endregion Arbeitspapiere
		}
	}
}
