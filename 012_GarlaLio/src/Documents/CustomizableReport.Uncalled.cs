using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Attachment = GarlaLio.Models.Entities.Attachment;

namespace GarlaLio.Documents
{
    public partial class CustomizableReport
    {
        public Attachment CombinedAttachment
        {
            get
            {
                var attachment = GetCombinedAttachment();
                return attachment;
            }
        }

        public object GetViewer()
        {
            object? viewer = null;
            using var db = new WpSoftDatabase(GlobalVarsDataAccess.ConnectionString);
            if (ReportType == (int) DynamicReportType.StandardReport)
            {
                SetSecondControlsVisibility();
                viewer = this;
            }

            return viewer;
        }

        private Attachment? GetCombinedAttachment()
        {
            return GetAttachment(WpDocument.Id);
        }

        public static Attachment? GetAttachment(Guid wpDocumentId)
        {
            Attachment? attachment = null;
            var setting = Db.GetSettings().FirstOrDefault(x =>
                !string.IsNullOrEmpty(x.Value) && x.DefaultDocumentId == wpDocumentId);
            int parsedValue;
            if (setting != null)
            {
                if (int.TryParse(setting.Value, out parsedValue))
                {
                    if (parsedValue != 0)
                    {
                        var templateSetting = Db.GetSettings().GetCombinedTemplateSetting(setting);
                        if (templateSetting != null && !string.IsNullOrEmpty(templateSetting.Value))
                        {
                            var value = new Guid(templateSetting.Value!);
                            using WpSoftDatabase db = new WpSoftDatabase(GlobalVarsDataAccess.ConnectionString);
                            attachment = db.Attachments.FirstOrDefault(x => x.Id.Equals(value));
                        }
                    }
                }
            }

            return attachment;
        }

    }
}
