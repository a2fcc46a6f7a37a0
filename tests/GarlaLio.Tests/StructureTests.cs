using System.Reflection;
using GarlaLio.Constants;
using Xunit;

namespace GarlaLio.Tests
{
    public class StructureTests
    {
        // Report template sections are shown through AuditReportTypeExtensions.IncludesFlag: the
        // derived section values must keep apart from the selections they are computed from.
        private static bool Includes(AuditReportType selection, AuditReportType section)
        {
            var extensions = typeof(AuditReportType).Assembly.GetType("AuditReportTypeExtensions", true);
            var includesFlag = extensions.GetMethod("IncludesFlag", BindingFlags.Public | BindingFlags.Static);
            return (bool)includesFlag.Invoke(null, new object[] { selection, section });
        }

        [Fact]
        public void SectionsFollowTheSelectedOpinion()
        {
            var special = AuditReportType.Qualified | AuditReportType.StatusReport |
                          AuditReportType.RestrictionAnnualAndStatus | AuditReportType.StatusNotPresenting |
                          AuditReportType.Compliance;
            Assert.True(Includes(special, AuditReportType.HasRestriction));
            Assert.False(Includes(special, AuditReportType.HasRestriction2));

            var qualifiedAnnual = AuditReportType.Qualified | AuditReportType.RestrictionAnnual | AuditReportType.ComplianceFPF;
            Assert.True(Includes(qualifiedAnnual, AuditReportType.OwnEvaluationShort));
            Assert.False(Includes(qualifiedAnnual, AuditReportType.OwnEvaluationLong));
            Assert.True(Includes(qualifiedAnnual, AuditReportType.RestrictionAnnual));
            Assert.False(Includes(qualifiedAnnual, AuditReportType.RestrictionBalance));
        }
    }
}
