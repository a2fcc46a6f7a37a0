using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// The template setting combined with a report setting (CustomizableReport.GetAttachment): the
    /// other setting of the same domain whose value is an attachment id.
    /// </summary>
    internal static class CombinedTemplateSettings
    {
        internal static WpSetting GetCombinedTemplateSetting(this IEnumerable<WpSetting> settings, WpSetting setting)
        {
            return settings.FirstOrDefault(x => x != setting && x.DomainId == setting.DomainId && Guid.TryParse(x.Value, out _));
        }
    }
}
