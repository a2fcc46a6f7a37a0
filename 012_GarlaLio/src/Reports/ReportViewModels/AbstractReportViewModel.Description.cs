using System;
using System.Collections.Generic;
using System.Linq;
using Holders;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary> a simple implementor of a <see cref="Reports.ReportViewModels.IReportViewModel"/>. </summary>
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {

    }
}
