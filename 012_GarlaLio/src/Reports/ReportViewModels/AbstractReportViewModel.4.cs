using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
	{

    }
}
