using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using LinqToDB.Data;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.WpSettings;


namespace GarlaLio.Models.Entities
{
	/// <summary>
	/// Header record for this job/assessment. Table [Jahresabschluss]/Model Jahresabschluss
	/// I.e. this is the group to which all the review steps (eg assessment of internal controls) for a given review (say a full audit for the year ended 30/6/2013)
	/// belong.
	/// </summary>
	public partial class Jahresabschluss : Entity
	{
		#region Properties

		/// <summary>
		/// All Pruefungsteam members belonging to this Jahresabschluss.
		/// </summary>
		public ObservableCollection<PruefungsTeamMitglied> PruefungsTeamMitglieder
		{
			get
			{
				// Use Lazy Loading to not bombard the DB with unnecessary requests.
				if (pruefungsTeamCache == null)
				{
					// The list is loaded once and cached, so rows added or removed in the database
					// afterwards are not seen until the setter replaces the cache.
					using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
					{
						pruefungsTeamCache = new ObservableCollection<PruefungsTeamMitglied>(
							db.PruefungsTeamMitglieders.Where(pt => pt.JahresabschlussId == Id));
					}
				}
				return pruefungsTeamCache;
			}
			set { pruefungsTeamCache = value; }
		}

		/// <summary>
		/// [dataset=GetAlleAktivenPruefungsteammitglieder]
		/// Der Datenset kann mit dem Datenset GetJahresabschluesse gefüllt werden.
		/// </summary>
		public IEnumerable<PruefungsTeamMitglied> AllActivePruefungsTeamMitglieder
		{
			get
			{
				using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
				{
					// Filters the cached collection in memory; the opened connection is not used
					// by this query.
					return PruefungsTeamMitglieder.Where(pm => !pm.IsArchived);
				}
			}
		}

		public List<PruefungsTeamMitglied> AllActivePruefungsTeamMitgliederFiltered
		{
			get
			{
				using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
				{
					// Works on a copy, so RemoveAll never changes the cached
					// PruefungsTeamMitglieder collection.
					var pm = this.PruefungsTeamMitglieder.ToList();

					if (WpSettingsManager.Instance.GetSetting("DontShowArchivedPruefer", "False").GetBoolValue() == true)
						pm.RemoveAll(x => x.IsArchived);

					return pm;
				}
			}
		}

		public Jahresabschluss PreviousJahresabschluss
		{
			get
			{
				if (previousJahresabschluss == null)
				{
					using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
					{
						// Cached only when a match is found; a null result is looked up again on
						// every read.
						previousJahresabschluss = db.Jahresabschlusses.FirstOrDefault(j => j.Id == PreviousJahresabschlussId);
					}
				}
				return previousJahresabschluss;
			}
			set
			{
				previousJahresabschluss = value;
				// Keeps the stored id in step with the object; assigning null clears both.
				previousJahresabschlussId = value == null ? new Guid?() : value.Id;
			}
		}

		/// <summary>
		/// Kmustandard
		/// </summary>
		/// <returns>True, falls ja, sonst false.</returns>
		public bool IsKmuStandard
		{
			get
			{
				// Uses the current Jahresabschluss from the singleton, not this instance, so every
				// instance gives the same answer.
				return (WpSingleton.Instance.CurrentJahresabschluss != null &&
				       WpSettingsManager.Instance.GetSetting(PropertyName.JAP.IsKmuStandard, "False").GetBoolValue() == true) ||
				       DataConnection.SuppressISAChecks;
			}
		}

        public bool ShowIfKmuStandard
        {
	        get { return IsKmuStandard; }
		}

        public bool HideIfKmuStandard
        {
	        get { return !IsKmuStandard; }
		}

        public bool ShowIfIsaNotKmuStandard
        {
	        get
	        {
				if (WpSingleton.Instance.CurrentJahresabschluss != null)
					return !IsKmuStandard;

				// With no current Jahresabschluss the result depends only on SuppressISAChecks.
				return DataConnection.SuppressISAChecks;
			}
        }

		public static void UpdateDocumentTitle(WpSoftDatabase db, Guid wpDefaultDocumentId, string newTitle)
		{
			// Throws if no current Jahresabschluss is set.
			var doc = db.WpDocuments.FirstOrDefault(d => d.WpDefaultDocumentId == wpDefaultDocumentId && d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);

			if (doc == null)
				return;

			// The title is set when either the SME standard applies or ShowIfIsaNotKmuStandard
			// holds.
			if (doc != null && (WpSingleton.Instance.CurrentJahresabschluss.IsKmuStandard || DataConnection.SuppressISAChecks))
				doc.Name = newTitle;
			else if (doc != null && (WpSingleton.Instance.CurrentJahresabschluss.ShowIfIsaNotKmuStandard || DataConnection.SuppressISAChecks))
				doc.Name = newTitle;
			else
				doc.Name = string.Empty;

			db.Update(doc);
		}

		#endregion

		private static class DataConnection
		{
			/// <summary>
			/// Nothing in this build sets it, so the ISA checks apply.
			/// </summary>
			public static bool SuppressISAChecks { get; set; }
		}
	}
}
