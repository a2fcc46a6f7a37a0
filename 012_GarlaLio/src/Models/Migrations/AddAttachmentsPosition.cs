/*
 * Sets the display order of a fixed set of FileObject rows by writing Position values 1 through 66
 * to them, with one UPDATE per row keyed by Id, all sent as one batch. Migrate is the only method:
 * it builds the SQL text once and hands it to db.Execute. Rows whose Id is not listed keep
 * whatever Position they had. A listed Id with no matching row updates nothing and raises no
 * error. Because every statement writes a constant, running the migration a second time leaves the
 * table as the first run left it.
 */
using Holders;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
	/// <summary>
	/// The number given to Migration identifies this step and is greater than the numbers on
	/// RemoveIdwPs and RemoveIdwPs2.
	/// </summary>
	[Migration(20241129135900)]
	public class AddAttachmentsPosition : Migration
	{
		/// <summary>
		/// The constructor does no setup; the class holds no fields, so Migrate depends only on the
		/// database it is given.
		/// </summary>
		public AddAttachmentsPosition()
		{
		}

		/// <summary>
		/// Receives the database from the migration framework and applies the whole ordering in
		/// this one call, with nothing kept on the instance before or after it.
		/// </summary>
		public override void Migrate(WpSoftDatabase db)
		{
			// The -- lines are SQL comments that the server ignores, so only the UPDATE lines
			// change data. Positions follow the order of the statements, not Id order: for
			// example, Id 1817 gets 51 and Id 1974 gets 63, while Ids 1597, 1600 and 171 come
			// after them as 64, 65 and 66. Each value from 1 to 66 is written exactly once, so
			// sorting these rows by Position gives exactly this statement order with no gaps or
			// ties among them. The verbatim string has no interpolation holes, so FmtSql receives
			// the SQL with no values filled in.
			var sql = Sql.FmtSql($@"
-- NachweisGesetzOderAnderNutzung=21,
UPDATE [dbo].[FileObject] SET [Position] = 1 WHERE [Id] = 21;
-- NachweisOereichtPaprueferNutzer=38,
UPDATE [dbo].[FileObject] SET [Position] = 2 WHERE [Id] = 38;
-- NachweisPruefungsstandards=51,
UPDATE [dbo].[FileObject] SET [Position] = 3 WHERE [Id] = 51;
-- NachweisPruefungsaussageElemente=81,
UPDATE [dbo].[FileObject] SET [Position] = 4 WHERE [Id] = 81;
-- NachweisSelbstbeurteilung=101,
UPDATE [dbo].[FileObject] SET [Position] = 5 WHERE [Id] = 101;
-- NachweisStichtagsAbgrenzung=128,
UPDATE [dbo].[FileObject] SET [Position] = 6 WHERE [Id] = 128;
-- NachweisVollstaendigkeit=141,
UPDATE [dbo].[FileObject] SET [Position] = 7 WHERE [Id] = 141;
-- NachweisAuswertungUnregelmaessig=149,
UPDATE [dbo].[FileObject] SET [Position] = 8 WHERE [Id] = 149;
-- NachweisUnangekuendigtePruefung=160,
UPDATE [dbo].[FileObject] SET [Position] = 9 WHERE [Id] = 160;
-- NachweisZuordnungUseraccount=163,
UPDATE [dbo].[FileObject] SET [Position] = 10 WHERE [Id] = 163;
-- NachweisLadungsfaehigeAnschrift=164,
UPDATE [dbo].[FileObject] SET [Position] = 11 WHERE [Id] = 164;
-- NachweisPruefungshandlungenAllgemein=167,
UPDATE [dbo].[FileObject] SET [Position] = 12 WHERE [Id] = 167;
-- NachweisUebereinstimmungZuordnung=170,
UPDATE [dbo].[FileObject] SET [Position] = 13 WHERE [Id] = 170;
-- NachweisMahnung=188,
UPDATE [dbo].[FileObject] SET [Position] = 14 WHERE [Id] = 188;
-- NachweisWeitereNachweiseErforderlich=190,
UPDATE [dbo].[FileObject] SET [Position] = 15 WHERE [Id] = 190;
-- NachweisEinsatzLei=197,
UPDATE [dbo].[FileObject] SET [Position] = 16 WHERE [Id] = 197;
-- NachweisEinschaetzungNutzer=198,
UPDATE [dbo].[FileObject] SET [Position] = 17 WHERE [Id] = 198;
-- NachweisVereinbarungUmfang=202,
UPDATE [dbo].[FileObject] SET [Position] = 18 WHERE [Id] = 202;
-- NachweisDokumentationPfad=202,
UPDATE [dbo].[FileObject] SET [Position] = 19 WHERE [Id] = 208;
-- NachweisAnleitungZustaendigkeit=247,
UPDATE [dbo].[FileObject] SET [Position] = 20 WHERE [Id] = 247;
-- NachweisAgbsWpgBestaetigung=268,
UPDATE [dbo].[FileObject] SET [Position] = 21 WHERE [Id] = 268;
-- NachweisLetzterMangel=269,
UPDATE [dbo].[FileObject] SET [Position] = 22 WHERE [Id] = 269;
-- NachweisKlarerAuftrag=270,
UPDATE [dbo].[FileObject] SET [Position] = 23 WHERE [Id] = 270;
-- NachweisPflichtenheftAgbs=276,
UPDATE [dbo].[FileObject] SET [Position] = 24 WHERE [Id] = 276;
-- NachweisFragebogenEinsatzLei=291,
UPDATE [dbo].[FileObject] SET [Position] = 25 WHERE [Id] = 291;
-- NachweisPhi=299,
UPDATE [dbo].[FileObject] SET [Position] = 26 WHERE [Id] = 299;
-- NachweisDokumentationPnd=300,
UPDATE [dbo].[FileObject] SET [Position] = 27 WHERE [Id] = 300;
-- NachweisDurchfuehrungUeAufgaben=301,
UPDATE [dbo].[FileObject] SET [Position] = 28 WHERE [Id] = 301;
-- NachweisDatenschutz=303,
UPDATE [dbo].[FileObject] SET [Position] = 29 WHERE [Id] = 303;
-- NachweisKritDokumente=307,
UPDATE [dbo].[FileObject] SET [Position] = 30 WHERE [Id] = 307;
-- NachweisEnthaltungWahlrecht=309,
UPDATE [dbo].[FileObject] SET [Position] = 31 WHERE [Id] = 309;
-- NachweisVergr40Ausnahme=330,
UPDATE [dbo].[FileObject] SET [Position] = 32 WHERE [Id] = 330;
-- NachweisBerichtHinweis=335,
UPDATE [dbo].[FileObject] SET [Position] = 33 WHERE [Id] = 335;
-- NachweisErgebnisseBerichtsaendeurng=336,
UPDATE [dbo].[FileObject] SET [Position] = 34 WHERE [Id] = 336;
-- NachweisVereinbarungUmfangIAMd=337,
UPDATE [dbo].[FileObject] SET [Position] = 35 WHERE [Id] = 337;
-- NachweisVereinbarungInfoBiIa=362,
UPDATE [dbo].[FileObject] SET [Position] = 36 WHERE [Id] = 362;
-- NachweisAdhocMass=371,
UPDATE [dbo].[FileObject] SET [Position] = 37 WHERE [Id] = 371;
-- NachweisProjektzeit=374,
UPDATE [dbo].[FileObject] SET [Position] = 38 WHERE [Id] = 374;
-- NachweisInHouseLei=387,
UPDATE [dbo].[FileObject] SET [Position] = 39 WHERE [Id] = 387;
-- NachweisStrategie=399,
UPDATE [dbo].[FileObject] SET [Position] = 40 WHERE [Id] = 399;
-- NachweisIkks=414,
UPDATE [dbo].[FileObject] SET [Position] = 41 WHERE [Id] = 414;
-- NachweisThorsas=416,
UPDATE [dbo].[FileObject] SET [Position] = 42 WHERE [Id] = 416;
-- NachweisSchlussbilanzreife=418,
UPDATE [dbo].[FileObject] SET [Position] = 43 WHERE [Id] = 418;
-- NachweisStichtagsinventur=419,
UPDATE [dbo].[FileObject] SET [Position] = 44 WHERE [Id] = 419;
-- NachweisNichtBestehen=424,
UPDATE [dbo].[FileObject] SET [Position] = 45 WHERE [Id] = 424;
-- NachweisDatenzugriff=426,
UPDATE [dbo].[FileObject] SET [Position] = 46 WHERE [Id] = 426;
-- NachweisMengengeruest=428,
UPDATE [dbo].[FileObject] SET [Position] = 47 WHERE [Id] = 428;
-- NachweisAnhangV=430,
UPDATE [dbo].[FileObject] SET [Position] = 48 WHERE [Id] = 430;
-- NachweisErweiterteJahresabschlussanalyse=433,
UPDATE [dbo].[FileObject] SET [Position] = 49 WHERE [Id] = 433;
-- NachweisRisikoinventar=434,
UPDATE [dbo].[FileObject] SET [Position] = 50 WHERE [Id] = 434;
-- NachweisErstprSystemgrenze=1_817,
UPDATE [dbo].[FileObject] SET [Position] = 51 WHERE [Id] = 1817;
-- NachweisExtraVorruhestand=1_822,
UPDATE [dbo].[FileObject] SET [Position] = 52 WHERE [Id] = 1822;
-- NachweisUmgVollsDaten=1_858,
UPDATE [dbo].[FileObject] SET [Position] = 53 WHERE [Id] = 1858;
-- NachweisEgdMitwirkungNachTeilbereich=1_928,
UPDATE [dbo].[FileObject] SET [Position] = 54 WHERE [Id] = 1928;
-- NachweisDatenzugriffDaten=1_935,
UPDATE [dbo].[FileObject] SET [Position] = 55 WHERE [Id] = 1935;
-- NachweisAllgemeineKontrollumgebung=1_944,
UPDATE [dbo].[FileObject] SET [Position] = 56 WHERE [Id] = 1944;
-- NachweisKmImRechnungswesen=1_948,
UPDATE [dbo].[FileObject] SET [Position] = 57 WHERE [Id] = 1948;
-- NachweisErpInformationssysteme=1_950,
UPDATE [dbo].[FileObject] SET [Position] = 58 WHERE [Id] = 1950;
-- NachweisWesentlicheRisiken=1_954,
UPDATE [dbo].[FileObject] SET [Position] = 59 WHERE [Id] = 1954;
-- NachweisErmessensspielraumVorgenommen=1_962,
UPDATE [dbo].[FileObject] SET [Position] = 60 WHERE [Id] = 1962;
-- NachweisRueckstellungenErmittelt=1_966,
UPDATE [dbo].[FileObject] SET [Position] = 61 WHERE [Id] = 1966;
-- NachweisUnguenstigerVorjahresabschluss=1_972,
UPDATE [dbo].[FileObject] SET [Position] = 62 WHERE [Id] = 1972;
-- NachweisUnmittelbaresfoerderprogramm=1_974,
UPDATE [dbo].[FileObject] SET [Position] = 63 WHERE [Id] = 1974;
-- NachweisPruefungsfelderVollstaendig=1_597,
UPDATE [dbo].[FileObject] SET [Position] = 64 WHERE [Id] = 1597;
-- NachweisPruefungshandlungenGkv=1_600,
UPDATE [dbo].[FileObject] SET [Position] = 65 WHERE [Id] = 1600;
-- NachweisIdwPs350Ikv=171,
UPDATE [dbo].[FileObject] SET [Position] = 66 WHERE [Id] = 171;
");
			// A single Execute call carries all 66 UPDATEs, so the ordering is applied as one
			// batch rather than through a loop of calls from C#.
			int affected = db.Execute(sql);
		}
	}
}
