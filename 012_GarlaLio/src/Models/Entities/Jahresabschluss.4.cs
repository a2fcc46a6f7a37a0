using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using LinqToDB.Data;
using GarlaLio.DataAccess.DataModels.Utils;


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
					using (var db = WpSoftDatabase.Create(this.DataConnection))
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
				using (var db = WpSoftDatabase.Create(this.DataConnection))
				{
					// Filters the cached collection in memory; the opened connection is not used
					// by this query.
					return PruefungsTeamMitglieder.Where(pm => pm.Activ);
				}
			}
		}

		public List<PruefungsTeamMitglied> AllActivePruefungsTeamMitgliederFiltered
		{
			get
			{
				using (var db = WpSoftDatabase.Create(this.DataConnection))
				{
					// Works on a copy, so RemoveAll never changes the cached
					// PruefungsTeamMitglieder collection.
					var pm = this.PruefungsTeamMitglieder.ToList();

					// Removing archived staff needs each member's Mitarbeiter, so a member without
					// one would throw here.
					if (SettingsManager.Load(UserSettingKeys.DontShowArchivedPruefer, db))
						pm.RemoveAll(x => x.Mitarbeiter.IstAblage);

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
					using (var db = WpSoftDatabase.Create(this.DataConnection))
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
				       WpSoftDatabase.Create().GetWpDefaultDocument(WpSingleton.Instance.CurrentJahresabschluss.WpDefaultDocumentId)
					       .IsKMUStandard) ||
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
				doc.Title = newTitle;
			else if (doc != null && (WpSingleton.Instance.CurrentJahresabschluss.ShowIfIsaNotKmuStandard || DataConnection.SuppressISAChecks))
				doc.Title = newTitle;
			else
				doc.Title = string.Empty;

			db.Update(doc);
		}

		#endregion
	}
}
