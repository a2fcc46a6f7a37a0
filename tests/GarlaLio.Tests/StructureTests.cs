using System;
using System.Linq;
using System.Reflection;
using GarlaLio.Constants;
using GarlaLio.Models.MigrationManagement;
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

        // At start MigrationManager.Perform runs every Migration class of the program once, oldest first,
        // by the version its [Migration] attribute gives: a class without one, an invalid version or two
        // classes with the same version would stop the database update or run in no fixed order.
        [Fact]
        public void EveryMigrationHasItsOwnValidVersion()
        {
            Type[] types;
            try { types = typeof(Migration).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var version = typeof(Migration).GetProperty("Version", BindingFlags.NonPublic | BindingFlags.Instance);

            var versions = types.Where(t => t.IsSubclassOf(typeof(Migration)))
                .Select(t => (long)version.GetValue(Activator.CreateInstance(t))).ToList();

            Assert.NotEmpty(versions);
            Assert.All(versions, v => Assert.True(Migration.ValidateVersion(v), v.ToString()));
            Assert.Equal(versions.Count, versions.Distinct().Count());
        }

        // PruefungsTeamMitglied maps IsBefangen [NotNull]: its column comes from AddPfruefungsTeamMitgliedIsBefangen. While
        // that migration was kept out, the start brought databases up to 20260506111600, and Perform runs only migrations
        // above a database's stored version, so the column's migration must be numbered above that.
        [Fact]
        public void IsBefangenColumnIsAddedOnADatabaseTheStartHasMigrated()
        {
            var type = typeof(Migration).Assembly.GetType("GarlaLio.Models.Migrations.AddPfruefungsTeamMitgliedIsBefangen", true);
            var version = typeof(Migration).GetProperty("Version", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.True((long)version.GetValue(Activator.CreateInstance(type)) > 20260506111600);
        }

        // The page migrations run this statement as it is: it must name the preset year-end its
        // defaults are copied for, not leave a placeholder that SQL Server refuses.
        [Fact]
        public void DocumentsOfANewPageGoToThePresetYearEnd()
        {
            var sql = DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(Guid.Empty.ToString());
            Assert.DoesNotContain("{0}", sql);
            Assert.Contains("'" + GarlaLio.Interface.Constants.WpPresetGuid.Jahresabschluss + "' JahresabschlussId", sql);
        }
    }
}
