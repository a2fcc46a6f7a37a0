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
			// With no argument, the current statement's settings are removed.
			if (jap == null)
				jap = CurrentJahresabschluss;

			using (WpSoftDatabase ctx = WpSoftDatabase.GetContext())
			{
                ctx.WpSettings.Where(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Jahresabschluss && ws.DomainId == jap.Id).Delete();
            }

            // The database rows are deleted first, then the in-memory copies, so the list never
            // keeps settings the database no longer has.
            settings.RemoveAll(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Jahresabschluss && ws.DomainId == jap.Id);
		}


		public void LoadGlobalSettings()
		{
			_logger.LogMethodStart();
			try
			{
				settings.RemoveAll(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Global);

                using (WpSoftDatabase ctx = WpSoftDatabase.GetContext())
                {
                    settings.AddRange(ctx.WpSettings.Where(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Global));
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
					// The previous statement's settings are dropped before the switch, because
					// CurrentJahresabschluss.Id changes on the next line.
					this.settings.RemoveAll(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Jahresabschluss && ws.DomainId == CurrentJahresabschluss.Id);
				}

				CurrentJahresabschluss = jap;

				// Existing entries for this statement are cleared so that reloading the same
				// statement does not add duplicates.
				settings.RemoveAll(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Jahresabschluss && ws.DomainId == jap.Id);

				using (WpSoftDatabase ctx = WpSoftDatabase.GetContext())
				{
					settings.AddRange(ctx.WpSettings.Where(ws => ws.DomainType == (Int32)WpSettingDomainTypes.Jahresabschluss && ws.DomainId == jap.Id));
				}

				// Any settings entry with an empty Guid Id counts as unsaved. This checks the
				// whole list, global settings included, not only this statement's.
				CurrentJahresabschluss.HasUnsavedSettings = this.settings.Any((ws) => ws.Id == Guid.Empty);

				RebuildSettings();
				ReloadFromDatabase();
			}
			finally
			{
				_logger.LogMethodEnd();
			}
		}
	}
}
