using System;

namespace GarlaLio.Constants
{
    /// <summary>
    /// The audit report selections of the annual report (report kind, opinion, restrictions, review
    /// report) as combinable flags, and the section values derived from them, which the template
    /// sections carry as tags (see AuditReportTypeExtensions.IncludesFlag). Settings store the names.
    /// </summary>
    [Flags]
    public enum AuditReportType : long
    {
        /// <summary>
        /// Zero means nothing is selected. HasFlag(Unset) is true for every value, so test for it
        /// with == instead.
        /// </summary>
        Unset = 0,
        /// <summary>
        /// Each member is one bit of a long. Settings store the names, so renaming a member breaks
        /// values already stored.
        /// </summary>
        Unknown = 1L << 0,
        Standard = 1L << 1,
        KMU = 1L << 2,
        HYB = 1L << 3,
        Qualified = 1L << 4,
        Unqualified = 1L << 5,
        Failed = 1L << 6,
        Compliance = 1L << 7,
        ComplianceFPF = 1L << 8,
        ComplianceStatusException = 1L << 9,
        ComplianceFPFStatusException = 1L << 10,
        StatusReport = 1L << 11,
        StatusException = 1L << 12,
        StatusNotPresenting = 1L << 13,
        Notes = 1L << 14,
        RestrictionAnnual = 1L << 15,
        RestrictionBalance = 1L << 16,
        RestrictionPaL = 1L << 17,
        RestrictionStatusReport = 1L << 18,
        RestrictionAnnualAndStatus = 1L << 19,
        PartialReportWithAppendix = 1L << 20,
        PartialReportWithAppendixOnly = 1L << 21,
        PartialReportWithoutAppendix = 1L << 22,
        ReviewReportRelated = 1L << 23,
        ReviewReportWithAppendix = 1L << 24,
        ReviewReportWithAppendixEAP = 1L << 25,
        ReviewReportWithAppendixRelated = 1L << 26,
        ReviewReportWithoutAppendix = 1L << 27,
        ReviewReportWithoutAppendixEAP = 1L << 28,
        ReviewReportWithoutAppendixRelated = 1L << 29,

        // Derived section values: computed from the selections above, never stored.
        OwnEvaluationShort = 1L << 30,
        /// <summary>
        /// From bit 31 on, the L suffix is required: 1L &lt;&lt; 32 is 4294967296, while an int 1
        /// &lt;&lt; 32 wraps back to 1.
        /// </summary>
        OwnEvaluationLong = 1L << 31,
        HasRestriction = 1L << 32,
        HasRestriction2 = 1L << 33,
        HasRestrictionAuditReport = 1L << 34,
        HasRestrictionStatus = 1L << 35,
        HasRestrictionShort = 1L << 36,
        ShowStatusReportChecked = 1L << 37,
        ShowStatusReportChecked2 = 1L << 38,
        ShowStatusReportCheckedDetails = 1L << 39,
        ShowStatusReportCheckedDetails2 = 1L << 40,
        ShowRepresentation = 1L << 41,
        ShowRepresentationComplianceAndNotStatusNotPresenting = 1L << 42,
        ShowRepresentationComplianceFPFAndNotStatusNotPresenting = 1L << 43,
        OpinionComplianceAndStatusException = 1L << 44,
        OpinionQualifiedWithoutStatusReport = 1L << 45,
        OpinionQualifiedWithStatusReport = 1L << 46,
        ShowStatusReportResponsibility = 1L << 47,
        RestrictionStatusReportOnly = 1L << 48,
        ShowStatusReportAdditional = 1L << 49,
        StatusReportOk = 1L << 50,
        StatusReportOk2 = 1L << 51,
        CombineAuditReport = 1L << 52,
        StatusNotPresentingException = 1L << 53,
        StatusNotPresentingException2 = 1L << 54,
        StatusNotPresenting2 = 1L << 55,
        MultipleReferrer = 1L << 56,
        /// <summary>
        /// Bit 57 is the highest in use. Bits 58 to 62 are free before bit 63, which is the sign
        /// bit of the long.
        /// </summary>
        AuditReportIsConform = 1L << 57,
    }
}
