/*
 * Sets the report's validity flag from an embedded integer and exposes that flag through a
 * property that derived classes may also set.
 */
namespace GarlaLio.Reports.ReportViewModels
{
    #region Using Directives

    using System;
    using System.Linq;

    using Holders;
    using ReportGenerator.ReportModels;
    using MinoTia.Algorithm;
    using Models.Entities;
    using Interface.Constants;
    #endregion

    public abstract partial class AbstractReportViewModel : IReportViewModel
    {

        /// <summary>
        /// Any nonzero value read there marks the report valid; zero marks it invalid.
        /// </summary>
        public virtual void CheckReport() => ReportIsValid = EmbeddedData.ReadInt32(23888) != 0;

        public bool ReportIsValid
        {
            // Backed by the isReportPending field, so reads reflect the last CheckReport call or
            // subclass assignment.
            get => isReportPending;
            protected set => isReportPending = value;
        }

    }
}
