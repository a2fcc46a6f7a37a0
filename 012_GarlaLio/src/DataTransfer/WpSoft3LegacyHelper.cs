/*
 * Opens a connection to the WpSoft MSSQL database when constructed and reads the list of WpSoft 3
 * Mandanten from it. It also holds a static map from legacy WpSoft 3 table names to the names of
 * their WpSoft3_ counterparts. The constructor must succeed in opening the connection before
 * GetMandanten is called, because that method reuses the same connection field for its query.
 * Reading is forward-only through a SqlDataReader that is closed before the list is returned.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using log4net;
using Microsoft.Win32;

namespace GarlaLio.DataTransfer
{
	public partial class WpSoft3LegacyHelper : IDisposable
	{
		#region Private fields
		/// <summary>
		/// One logger is shared by all instances. It is only used when opening the connection fails
		/// and the connection string also fails its test.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof(WpSoft3LegacyHelper));

		/// <summary>
		/// Connection string fetched once in the constructor. It is kept so the failure path can
		/// test it again.
		/// </summary>
		private string connectionString;
		/// <summary>
		/// Connection shared by every query of this instance. It stays null if constructing the
		/// SqlConnection throws, and it may stay closed if opening it fails.
		/// </summary>
		private SqlConnection connection;

		/// <summary>
		/// Maps a legacy source table name (key) to its WpSoft3_ table name (value), for example
		/// "P_Bewohner" to "WpSoft3_Bewohner". Most values are "WpSoft3_" plus the key without a
		/// "P_" prefix, but not all: "Bewohner_TagesplanFreitext" maps to
		/// "WpSoft3_Bewohner_Tagesplaneintraege". Keys must stay unique, because the initializer
		/// calls Add and a duplicate would throw ArgumentException when the type is first used.
		/// Lookups use the default case-sensitive comparer, and indexing with an unknown name
		/// throws KeyNotFoundException. The field is public, static and mutable, so changes made
		/// anywhere affect every user.
		/// </summary>
		public static Dictionary<string, string> WpSoft3TableNames = new Dictionary<string, string>
		{
		    {"Stationen", "WpSoft3_Station"},
		    {"Benutzer", "WpSoft3_Benutzer"},
		    {"Krankenkasse", "WpSoft3_Krankenkasse"},
		    {"Benutzergruppen", "WpSoft3_Berechtigungsgruppe"},
		    {"Arbeitszeitverwaltung", "WpSoft3_Arbeitszeitverwaltung"},
		    {"Berechtigung4Gruppe", "WpSoft3_Berechtigung4Gruppe"},
		    {"Berechtigungsgruppe2BeabeiterGruppe", "WpSoft3_Berechtigungsgruppe2BeabeiterGruppe"},
		    {"Mitarbeitergruppen", "WpSoft3_Mitarbeitergruppe"},
		    {"Mitarbeiter", "WpSoft3_Mitarbeiter"},
		    {"P_Bewohnergruppen", "WpSoft3_Bewohnergruppe"},
		    {"Bewohnergruppen_Zeitraeume", "WpSoft3_Bewohnergruppe_Zeitraeume"},
		    {"P_Leistungen", "WpSoft3_Leistungen"},
		    {"P_Leistungszusatzinformationen", "WpSoft3_Leistungszusatzinformationen"},
		    {"P_KostentraegerGruppen", "WpSoft3_KostentraegerGruppe"},
		    {"P_offeneKorrekturen", "WpSoft3_OffeneKorrekturen"},
		    {"Betreuer", "WpSoft3_Betreuer"},
		    {"Betreuertypen", "WpSoft3_Betreuertyp"},
		    {"Erbringungsort", "WpSoft3_Erbringungsort"},
		    {"KostentraegerVersion", "WpSoft3_KostentraegerVersion"},
		    {"ICD", "WpSoft3_Icd"},
		    {"LeistungserbringerGruppen", "WpSoft3_Leistungserbringergruppe"},
		    {"LeistungserbringerGruppen_Zeitraeume", "WpSoft3_Leistungserbringergruppe_Zeitraeume"},
		    {"Leistungserbringer", "WpSoft3_Leistungserbringer"},
		    {"Wunschdienstplanung", "WpSoft3_Wunschdienstplanung"},
		    {"Einrichtungsverzeichnis", "WpSoft3_Einrichtungsverzeichnis"},
		    {"Stationaerebereiche", "WpSoft3_Stationaerebereiche"},
		    {"Landkreise", "WpSoft3_Landkreise"},
		    {"Stationen2Mitarbeiter", "WpSoft3_Station2Mitarbeiter"},
		    {"Erbringungsort2Arbeitsbereichtransferierung", "WpSoft3_Erbringungsort2Arbeitsbereichtransferierung"},
		    {"Stationaerebereich4Station", "WpSoft3_Stationaerebereich4Station"},
		    {"Stationaerebereich4BuM", "WpSoft3_Stationaerebereich4BuM"},
		    {"P_KTGeueBenutzer", "WpSoft3_KTGeueBenutzer"},
		    {"Zeitbasierteleistungsstaffelungen", "WpSoft3_Zeitbasierteleistungsstaffelungen"},
		    {"Zeitbasierteleistungsstaffelungenkosten", "WpSoft3_Zeitbasierteleistungsstaffelungenkosten"},
		    {"AbschlagsrechnungenBewohner", "WpSoft3_AbschlagsrechnungenBewohner"},
		    {"Adressen", "WpSoft3_Adresse"},
		    {"P_Bewohner", "WpSoft3_Bewohner"},
		    {"Zusatzfelder_des_Bewohners", "WpSoft3_Zusatzfelder_des_Bewohners"},
		    {"P_Einstufungen", "WpSoft3_Einstufung"},
		    {"P_Kostentraeger", "WpSoft3_Kostentraeger"},
		    {"P_KTWarengruppenUmsatzsteuer", "WpSoft3_KTWarengruppenUmsatzsteuer"},
		    {"P_Bewohnergruppen2Stationaerebereiche4Station", "WpSoft3_Bewohnergruppe2Stationaerebereich4Station"},
		    {"P_Bewohnergruppen2KostentraegerGruppen", "WpSoft3_Bewohnergruppe2KostentraegerGruppe"},
		    {"P_Bewohnergruppen2Leistungstraeger", "WpSoft3_Bewohnergruppen2Leistungstraeger"},
		    {"P_Budgetzahlungen", "WpSoft3_Budgetzahlungen"},
		    {"P_LeistungenPreisuebersicht", "WpSoft3_LeistungenPreisUebersicht"},
		    {"P_LeistungenPreisUebersichtZuaetzeEinzelpreise", "WpSoft3_LeistungenPreisUebersichtZuaetzeEinzelpreise"},
		    {"P_Zeitzuschlaege", "WpSoft3_Zeitzuschlaege"},
		    {"P_Bewohner2Stationaerebereiche4Station", "WpSoft3_Bewohner2Stationaerebereich4Station"},
		    {"P_Gruppen4EE", "WpSoft3_Gruppen4EE"},
		    {"P_BetreuerKostentraeger", "WpSoft3_BetreuerKostentraeger"},
		    {"Mitarbeiter_Zeitraeume", "WpSoft3_Mitarbeiter_Zeitraeume"},
		    {"ICD4Einstufung", "WpSoft3_Icd4Einstufung"},
		    {"Pflegestufewechsel", "WpSoft3_Pflegestufewechsel"},
		    {"P_Einstufungsstufenwechsel", "WpSoft3_Einstufungsstufenwechsel"},
		    {"P_Einstufungsstufen", "WpSoft3_Einstufungsstufen"},
		    {"Einstufungsgruppen", "WpSoft3_Einstufungsgruppen"},
		    {"Einstufungsschemata", "WpSoft3_Einstufungsschemata"},
		    {"PflegestufenzuEinstufungsstufen", "WpSoft3_Einstufungsstufezurpflegestufe_alt"},
		    {"EinstufungsstufezurEinstufungsgruppe", "WpSoft3_Einstufungsstufezurgruppe"},
		    {"EinstufungsgruppezumSchema", "WpSoft3_Einstufungsgruppezumschema"},
		    {"P_KostentraegerGruppenVerlaeufe", "WpSoft3_KostentraegerGruppenVerlaeufe"},
		    {"P_Wasserzaehler", "WpSoft3_Wasserzaehler"},
		    {"Zeitbasierteleistungsstaffelungenkosten2Mitarbeitern", "WpSoft3_Zeitbasierteleistungsstaffelungenkosten2Mitarbeitern"},
		    {"P_Bewohnergruppen2Mietpreisen", "WpSoft3_Bewohnergruppe2Mietpreise"},
		    {"P_Mietpreissatz", "WpSoft3_Mietpreissatz"},
		    {"P_Bewohner2KostentraegerGruppen", "WpSoft3_Bewohner2KostentraegerGruppen"},
		    {"P_Bewohner2KostentraegerFinanzierung", "WpSoft3_Bewohner2KostentraegerFinanzierung"},
		    {"P_Bewohner2KostentraegerTagespflegezeiten", "WpSoft3_Bewohner2KostentraegerTagespflegezeiten"},
		    {"P_LeistungszusatzinformationenZwLst", "WpSoft3_LeistungszusatzinformationenZwLst"},
		    {"Zeitbasierteleistungsstaffelungen2Betreuertypen", "WpSoft3_Zeitbasierteleistungsstaffelungen2Betreuertypen"},
		    {"Versorgungserbringung", "WpSoft3_Versorgungserbringung"},
		    {"P_Einstufung_Verlauf", "WpSoft3_Einstufung_Verlauf"},
		    {"P_LeistungenPreisUebersicht_Verlauf", "WpSoft3_LeistungenPreisUebersicht_Verlauf"},
		    {"P_Einstufung_Leistungssaetze", "WpSoft3_Einstufung_Leistungssaetze"},
		    {"P_LeistungserbringerForumSozialstationen", "WpSoft3_LeistungserbringerForumSozialstationen"},
		    {"OrgXtra", "WpSoft3_OrgXtra"},
		    {"Rechnungstypen", "WpSoft3_Rechnungstypen"},
		    {"Rechnungsfooterpositionen", "WpSoft3_Rechnungsfooterpositionen"},
		    {"Rechnungsfooterpositionen2Kostentraegergruppen", "WpSoft3_Rechnungsfooterpositionen2Kostentraegergruppen"},
		    {"Pflegetagebuch", "WpSoft3_Pflegetagebuch"},
		    {"Aufnahmevertraege", "WpSoft3_Aufnahmevertrag"},
		    {"P_LeistungenPreisUebersichtNeueneinstufungen", "WpSoft3_LeistungenPreisUebersichtNeueneinstufungen"},
		    {"Bewohner_Abmeldungen", "WpSoft3_Bewohner_Abmeldungen"},
		    {"Gruppierung_Tagespflegezeiten", "WpSoft3_Gruppierung_Tagespflegezeiten"},
		    {"Tagespflegezeiten", "WpSoft3_Tagespflegezeiten"},
		    {"P_Stationaerebereich2BuM", "WpSoft3_Stationaerebereich2BuM"},
		    {"P_Versorgungsvertraege", "WpSoft3_Versorgungsvertraege"},
		    {"Versorgungsvertraege2Kostentraeger", "WpSoft3_Versorgungsvertraege2Kostentraeger"},
		    {"P_Wunschdienst2Mitarbeiter", "WpSoft3_Wunschdienst2Mitarbeiter"},
		    {"Textbausteine", "WpSoft3_Textbausteine"},
		    {"Rechnungstyp2Textbaustein", "WpSoft3_Rechnungstyp2Textbaustein"},
		    {"P_pflegezeiten2Kostentraegern", "WpSoft3_pflegezeiten2Kostentraegern"},
		    {"Rechnungskopfzeilen", "WpSoft3_Rechnungskopfzeilen"},
		    {"Rechnungsvorlagen", "WpSoft3_Rechnungsvorlagen"},
		    {"RechnungsvorlageKST", "WpSoft3_RechnungsvorlageKST"},
		    {"Schichten", "WpSoft3_Schichten"},
		    {"Schichtblock", "WpSoft3_Schichtblock"},
		    {"Schichtbloeckezuwochen", "WpSoft3_Schichtbloeckezuwochen"},
		    {"P_Rechnungsvorlage2Kostentraegergruppen", "WpSoft3_Rechnungsvorlage2Kostentraegergruppen"},
		    {"P_Organisationseinheit", "WpSoft3_Organisationseinheit"},
		    {"Mitarbeiter_Stunden", "WpSoft3_Mitarbeiter_Stunden"},
		    {"Adressen_Zeitraeume", "WpSoft3_Adressen_Zeitraeume"},
		    {"Mitarbeiter2LeQualifikationsliste", "WpSoft3_Mitarbeiter2LeQualifikationsliste"},
		    {"Versicherte", "WpSoft3_Versicherte"},
		    {"Bewohner_TagesplanFreitext", "WpSoft3_Bewohner_Tagesplaneintraege"},
		    {"P_ZeitverbrauchskriteriumKataloge", "WpSoft3_ZeitverbrauchskriteriumKataloge"},
		    {"P_ZeitverbrauchskriteriumKataloge2Zuschlaege", "WpSoft3_ZeitverbrauchskriteriumKataloge2Zuschlaege"},
		    {"P_Wasserverbrauch", "WpSoft3_Wasserverbrauch"},
		    {"P_LeistungserbringerForumSozialstationen2Mitarbeiter", "WpSoft3_LeistungserbringerForumSozialstationen2Mitarbeiter"},
		    {"P_KostentraegerGruppen2LBGruppen_Zeitraeume", "WpSoft3_KostentraegerGruppen2LBGruppen_Zeitraeume"},
		    {"P_BudgetRaten", "WpSoft3_BudgetRaten"},
		    {"P_Einstufungsstufengruppen", "WpSoft3_Einstufungsstufengruppen"},
		    {"P_EinstufungenEinstufungsstufen", "WpSoft3_EinstufungenEinstufungsstufen"},
		    {"P_Einstufungsstufen2Einstufungsstufengruppen", "WpSoft3_Einstufungsstufen2Einstufungsstufengruppen"},
		    {"Gruppierung4Icd", "WpSoft3_Gruppierung4Icd"},
		    {"Bewohnergruppen2Kostentraegern", "WpSoft3_Bewohnergruppen2Kostentraegern"}
        };
		#endregion

		/// <summary>
		///     Instanziiert einen neuen Port-SQL-WpSoft.DataTransfer.WpSoft3LegacyHelper
		/// </summary>
		public WpSoft3LegacyHelper()
		{
			// Read before the try, so an exception while getting the string is not caught here and
			// propagates to the caller.
			this.connectionString = Mssql.GetWpSoftMssqlConnectionString();
			// Errors while creating or opening the connection are caught, so construction itself
			// does not fail. Callers therefore cannot rely on the connection being open.
			try
			{
				// The SqlConnection constructor parses the string and can throw for a malformed
				// one. In that case the field keeps its null value.
				this.connection = new SqlConnection(this.connectionString);
				// Opens the connection that GetMandanten later uses without opening it again.
				this.connection.OpenSafe();
			}
			catch (Exception ex)
			{
				// The error is logged only when the connection string also fails its own test. If
				// the test passes, the exception is swallowed without any log entry.
				if (!Mssql.TestConnectionString(this.connectionString))
				{
					// Logs the original exception from creating or opening the connection, not the
					// result of the test.
					Log.Error(ex);
				}
			}
		}

		#region Standardmethoden
		/// <summary>
		///     Gibt die von WpSoft 3 vorhandenen Mandanten zurück.
		/// </summary>
		/// <returns>Eine List<WpSoft3_Mandant> mit Mandanten.</WpSoft3_Mandant></returns>
		public List<WpSoft3_Mandant> GetMandanten()
		{
			// Relies on the connection set up by the constructor. If that field is null, this call
			// throws NullReferenceException.
			SqlCommand masterCommand = this.connection.CreateCommand();
			masterCommand.CommandText = SqlStatements.SqlGetMandanten;
			// Executed before the try block, so if ExecuteReader throws there is no reader to
			// close and the finally block never runs.
			SqlDataReader result = masterCommand.ExecuteReader();
			// Starts empty; if the query returns no rows, an empty list is returned rather than
			// null.
			List<WpSoft3_Mandant> mandanten = new List<WpSoft3_Mandant>();
			try
			{
				// Read advances one row at a time and returns false after the last row, which ends
				// the loop.
				while (result.Read())
				{
					// list refers to the same object as mandanten, so adding through it fills the
					// list that is returned.
					List<WpSoft3_Mandant> list = mandanten;
					WpSoft3_Mandant item = new WpSoft3_Mandant();
					// The unboxing cast needs the value from column "Datenbank" to be a boxed
					// Guid. Any other value throws InvalidCastException, and the finally block
					// still closes the reader.
					item.MandantenId = (Guid) result.SafeGetValue("Datenbank");
					// Display text comes from column "Bezeichnung", converted by AsNonEmptyString.
					item.DisplayText = result.SafeGetValue("Bezeichnung").AsNonEmptyString();
					list.Add(item);
				}
			}
			finally
			{
				// Closing the reader in finally frees the shared connection for later commands,
				// whether reading succeeded or threw partway through.
				result.Close();
			}
			// Returns the rows in the order the reader delivered them.
			return mandanten;
		}
		#endregion
	}
}
