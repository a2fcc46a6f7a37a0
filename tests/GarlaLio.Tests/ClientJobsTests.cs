using System;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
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
    }
}
