/*
 * Reads and writes a document's estimated hours and decides whether the document counts as
 * finished or fully transferable. The hours property and HasNewFormalfields open a new
 * WpSoftDatabase connection on every access. The enabled flag is cached in cachedSumEnabled. A
 * read adds up estimates across team members, but a write stores the whole value on one member's
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using GarlaLio.WpSettings;


namespace GarlaLio.Models.Entities
{
	public partial class WpDocument : Entity, IWpTreeItem
	{
		#region SumEstimatedHours

		/// <summary>
		/// Example: two members with items of 3.5 and 2 give 5.5. Setting 8 changes only the first
		/// member's item, so if that item held 3.5, the next read gives 10.
		/// </summary>
		public double SumEstimatedHours
		{
			get
			{
				double sum = 0;

				try
				{
					using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
					{

						foreach (PruefungsTeamMitglied item in db.PruefungsTeamMitglieders.ToList())
						{
							// Only the first matching item for each member counts. Members come
							// from the whole table, not only this document's team.
							TimeManagementItem data = db.TimeManagementItems.FirstOrDefault(x => x.PruefungsTeamMitgliedId == item.Id && x.WpDocumentId == this.Id);
							if (data != null)
							{
								sum += data.EstimatedHours;
							}
						}
					}
				}
					
				catch (Exception e)
				{
					// Errors are only logged, so the getter returns whatever it had summed before
					// the failure.
					Console.WriteLine(e);
				}
				return sum;
			}
			set
			{
				try
				{
					using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
					{
						PruefungsTeamMitglied pruefungsTeamMitglied = db.PruefungsTeamMitglieders
							.ToList().FirstOrDefault();
						if (pruefungsTeamMitglied != null)
						{
							TimeManagementItem data = db.TimeManagementItems.FirstOrDefault(x => x.PruefungsTeamMitgliedId == pruefungsTeamMitglied.Id && x.WpDocumentId == this.Id);
							if (data == null)
							{
								data = new TimeManagementItem() { WpDocumentId = this.Id, PruefungsTeamMitgliedId = pruefungsTeamMitglied.Id };
								db.Attach(data);
							}

							if (data != null)
							{
								// The item is saved only when the value actually changes.
								if (data.EstimatedHours != value)
								{
									data.EstimatedHours = value;
									db.Save(data);
								}
							}

						}
					}
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
					// Unlike the getter, the setter rethrows after logging.
					throw;
				}
			}
		}
		#endregion

		#region IsSumEstimatedHoursEnabled

		public bool IsSumEstimatedHoursEnabled
		{
			get
			{
				// Once set, the cached value is returned without checking the team or the setting
				// again.
				if (!cachedSumEnabled.HasValue)
				{
					if (Jahresabschluss.PruefungsTeamMitglieder.Any())
					{
						// A missing setting defaults to "False", so summing stays off unless it is
						// turned on.
						if (WpSettingsManager.Instance.GetSetting(PropertyName.JAP.IsSumEstimatedHoursEnabled, "False").GetBoolValue() != true)
						{
							cachedSumEnabled = false;
						}
						else
						{
							cachedSumEnabled = true;
						}
					}
					else
					{
						cachedSumEnabled = false;
					}
				}

				return cachedSumEnabled.Value;
			}
		}
		#endregion

		public bool IsFinished(IEnumerable<WpFormalfeld> formalfelder)
		{
			List<WpFormalfeld> fvList = formalfelder.Where(x => MatchesFormalfeld(x)).ToList();
			// With no matching fields this returns false, so such a document never counts as
			// finished.
			return fvList.Any() && fvList.All(x => x.IsFinished);

		}

		public bool IsCompleteTransferable 
		{
			get
			{
				// Each read runs a database query.
				if (this.HasNewFormalfields)
				{
					if (WpDefaultDocumentGuid.GrundlegendeFestlegungen.Equals(this.WpDefaultDocumentId) ||
						   WpDefaultDocumentGuid.BeziehungenNahestendePersonen.Equals(this.WpDefaultDocumentId) ||
						   WpDefaultDocumentGuid.Unregelmaessigkeiten.Equals(this.WpDefaultDocumentId))
					{
						return true;
					}
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// True when this document has rows in the WpFormalfeld table.
		/// </summary>
		private bool HasNewFormalfields
		{
			get
			{
				using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
				{
					return db.WpFormalfelders.Any(f => f.WpDocumentId == this.Id);
				}
			}
		}
	}
}
