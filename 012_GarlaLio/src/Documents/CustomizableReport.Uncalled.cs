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
        public object GetViewer()
        {
            object? viewer = null;
            using var db = new WpSoftDatabase(GlobalVarsDataAccess.ConnectionString);
            // Only StandardReport returns the page itself, after its second controls have been
            // made visible; every other report type returns null.
            if (ReportType == (int) DynamicReportType.StandardReport)
            {
                SetSecondControlsVisibility();
                viewer = this;
            }

            return viewer;
        }


    }
}
