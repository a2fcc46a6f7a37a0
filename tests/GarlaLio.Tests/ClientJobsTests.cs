using System;
using System.Globalization;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;
using Xunit;

namespace GarlaLio.Tests
{
    public class ClientJobsTests
    {
        // J13: freezing/unfreezing a year-end saves a new Logging row with it (SaveCurrentJahresabschluss attaches
        // both, SaveChanges runs ProcessSave on each). The new row must be inserted, not skipped as never stored;
        // with no database server here the insert fails when it opens its connection, a skipped row throws nothing.
        [Fact]
        public void FreezeLogRowIsInserted()
        {
            using (var db = new WpSoftDatabase("Data Source=127.0.0.1;Initial Catalog=wpsoft;Connect Timeout=1"))
            {
                var logging = new Logging { UserName = "user", Description = "Freezed by user", ActionType = "FREEZED", JahresabschlussId = Guid.NewGuid() };

                var error = Record.Exception(() => db.ProcessSave(logging));

                Assert.NotNull(error);
                Assert.Contains("WpSoftDatabase.Insert", error.StackTrace);
            }
        }

        // J16: the check-out/in window lists the clients of the server (check-out) or local (check-in) database, and
        // the transfer refuses when both databases are the same; both open their connections with the connection
        // string the program's server and client contexts hand out.
        [Fact]
        public void ServerAndLocalDatabasesHandOutTheirOwnConnectionStrings()
        {
            var singleton = typeof(Mandant).Assembly.GetType("GarlaLio.WpSingleton", true);
            var instance = singleton.GetProperty("Instance").GetValue(null);
            var server = (WpSoftDatabase)singleton.GetProperty("DbServerContext").GetValue(instance);
            var local = (WpSoftDatabase)singleton.GetProperty("DbClientContext").GetValue(instance);

            Assert.StartsWith("Data Source=", server.ConnectionString);
            Assert.Contains(@"\SQLEXPRESS2013;", local.ConnectionString);
            Assert.NotEqual(server.ConnectionString, local.ConnectionString);
        }

        // A document row written as SQL text for SQL Server: a flag goes in as 1/0 (a bare True is read as a column
        // name) and the used hours with a point in the German culture too (a comma splits the value in two).
        [Fact]
        public void InsertedDocumentRowTakesFlagsAsBitsAndHoursWithAPoint()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var sql = DefaultConfigHelpers.GetSqlInsertDocument(Guid.Empty, "Seite", "S", "", true, true, true, true, Guid.Empty, null, false,
                    1.5f, "", 3, null, null, null, 0, null, false, true, 0, false);

                Assert.DoesNotContain("True", sql);
                Assert.Contains(",1.5,", sql);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
