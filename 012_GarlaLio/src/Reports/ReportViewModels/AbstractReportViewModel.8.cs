using System;
using System.Collections.Generic;
using System.Linq;
using Holders;
using ReportGenerator.ReportModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel
    {
    }
}
