/*
 * Keeps the in-memory settings list in step with the database for two scopes: global entries and
 * those of one Jahresabschluss. Each load removes that scope's cached entries before appending
 * fresh rows, so repeated calls do not duplicate them. LoadJAPSettings switches the current
 * Jahresabschluss, reloads its rows, calls RebuildSettings and then refreshes the global settings.
 */
using GarlaLio.FrameworkExtensions;
using LinqToDB;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System;
using System.Linq;

namespace GarlaLio.WpSettings
{
	public partial class WpSettingsManager
	{
		public void RemoveJAPSettings(Jahresabschluss jap = null)
		{
			if (jap == null)
				jap = CurrentJahresabschluss;

			using (WpSoftDatabase ctx = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
			{
                // Deletes the matching rows in the database; the cached copies are removed
                // afterwards so the list matches what is stored.
                ctx.WpSettings.Where(ws => ws.DomainType == DomainType.Jahresabschluss && ws.DomainId == jap.Id).Delete();
            }

            settings.RemoveAll(ws => ws.DomainType == DomainType.Jahresabschluss && ws.DomainId == jap.Id);
		}


		public void LoadGlobalSettings()
		{
			_logger.LogMethodStart();
			try
			{
				settings.RemoveAll(ws => ws.DomainType == DomainType.Global);

                using (WpSoftDatabase ctx = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    settings.AddRange(ctx.WpSettings.Where(ws => ws.DomainType == DomainType.Global));
                }
            }
			finally
			{
				_logger.LogMethodEnd();
			}
		}

		public void LoadJAPSettings(Jahresabschluss jap)
		{
			_logger.LogMethodStart();
			try
			{
				if (CurrentJahresabschluss != null)
				{
					// Drops the previous Jahresabschluss's entries before the reference is
					// replaced, because the lambda reads CurrentJahresabschluss at the moment
					// RemoveAll runs.
					this.settings.RemoveAll(ws => ws.DomainType == DomainType.Jahresabschluss && ws.DomainId == CurrentJahresabschluss.Id);
				}

				CurrentJahresabschluss = jap;

				settings.RemoveAll(ws => ws.DomainType == DomainType.Jahresabschluss && ws.DomainId == jap.Id);

				using (WpSoftDatabase ctx = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
				{
					settings.AddRange(ctx.WpSettings.Where(ws => ws.DomainType == DomainType.Jahresabschluss && ws.DomainId == jap.Id));
				}

				RebuildSettings();
				LoadGlobalSettings();
			}
			finally
			{
				_logger.LogMethodEnd();
			}
		}
	}
}
