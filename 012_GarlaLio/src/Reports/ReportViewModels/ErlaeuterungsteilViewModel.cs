/*
 * Report view model that hands a Jahresabschluss to the shared report base and fixes its root
 * document GUID; it offers no item numbering.
 */
using ReportGenerator.ReportModels;
using MinoTia;
using MinoTia.Moveable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public partial class ErlaeuterungsteilViewModel : AbstractReportViewModel
    {
        public ErlaeuterungsteilViewModel( Jahresabschluss jap )
            : base( jap )
        {
            // Runs after the base constructor, so RootGuid holds this report's value once
            // construction finishes.
            SetRootGuid();
        }

        protected override string GetNumbering( int level, int count, ReportItem item )
        {
            // Any request for item numbering on this report fails with NotSupportedException.
            throw new NotSupportedException();
        }

        protected override void SetRootGuid()
        {
            RootGuid = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil;
        }
    }
}
