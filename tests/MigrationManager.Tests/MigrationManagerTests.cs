/*
 * Checks the migration assembly that holds DefaultConfigHelpers in two ways. The LightSpeed
 * AssemblyMigrationLoader must find each [Migration] type once, and the LSMigrate console program
 * must bring a PostgreSQL schema up or down to a target version. Each database test first rebuilds
 * the migrationmanager schema with only its base tables and a DBVersion row. It then runs the
 * program through its entry point while Console.Out is captured, and checks the exit code, the
 * printed "version Up/Down" lines, the stored version and the resulting columns, read back through
 * Execute. The last test checks the SQL text DefaultConfigHelpers builds for a default document.
 */
using System;
using System.IO;
using System.Linq;
using Mindscape.LightSpeed.Migrations;
using Mindscape.LightSpeed.Migrations.LSMigrate;
using Npgsql;
using Xunit;

namespace MigrationManager.Tests
{
    /// <summary>
    /// xUnit runs the tests of one class one after another, so each database test can drop and
    /// rebuild the shared migrationmanager schema without stepping on another.
    /// </summary>
    public class MigrationManagerTests
    {
        // The LSMigrate tests' database (.ci/run sets LSM_PG); these tables live in a schema of their own.
        static readonly string PostgreSql = (Environment.GetEnvironmentVariable("LSM_PG")
            ?? "Server=127.0.0.1;Port=5432;Database=lsmtest;User Id=lsmtest;Password=lsmtest") + ";Search Path=migrationmanager";

        /// <summary>
        /// Path of the assembly that holds the migrations; the loader test reads it, and the
        /// LSMigrate runs pass it as the /s: source.
        /// </summary>
        static readonly string Dll = typeof(DefaultConfigHelpers).Assembly.Location;

        [Fact]
        public void LoaderYieldsEveryMigrationOnceInVersionOrder()
        {
            // Sorting by Version makes First and Last the oldest and newest migration.
            var migrations = new AssemblyMigrationLoader(Dll).GetMigrations().OrderBy(m => m.Version).ToList();
            // Counts only public types that carry the attribute themselves (inherit false), so the
            // loader must yield exactly those types and no others.
            int declared = typeof(DefaultConfigHelpers).Assembly.GetExportedTypes().Count(t => t.IsDefined(typeof(MigrationAttribute), false));

            Assert.Equal(declared, migrations.Count);
            // Equal counts mean no two migrations share a version.
            Assert.Equal(migrations.Count, migrations.Select(m => m.Version).Distinct().Count());
            Assert.Equal("20091130131119", migrations.First().Version.ToString());
            Assert.Equal("20200415184100", migrations.Last().Version.ToString());
        }

        // DSL-only pairs: the short AddColumn/DropColumn forms, steps whose table and column names come from the resources, and the on-hold dates.
        [Theory]
        [InlineData("CREATE TABLE WpDocumentValues (Id uuid); CREATE TABLE Jahresabschluss (JahresabschlussId uuid);",
            "20100103145519", "20100103145520", "20100103150417",
            "dbversion.version:bigint,jahresabschluss.isdeleted:boolean,jahresabschluss.jahresabschlussid:uuid,wpdocumentvalues.id:uuid,wpdocumentvalues.needsconfirmation:boolean")]
        [InlineData("CREATE TABLE AccountingRecords (Id uuid, Description varchar(100) NOT NULL); CREATE TABLE WpDefaultDocuments (Id uuid);",
            "20150320105428", "20150320105429", "20150320123827",
            "accountingrecords.description:character varying(500),accountingrecords.id:uuid,dbversion.version:bigint,wpdefaultdocuments.id:uuid,wpdefaultdocuments.ismitunterzeichner:boolean")]
        [InlineData("CREATE TABLE Referenzen (Id uuid);", "20111104121222", "20111104154519", "20111110074206",
            "dbversion.version:bigint,referenzen.aufholdgestelltam:timestamp without time zone,referenzen.aufholdgestelltbis:timestamp without time zone,referenzen.aufholdgestelltkommentar:character varying(512)," +
            "referenzen.aufholdgestelltvonid:character varying(255),referenzen.id:uuid,ressourceitem.data:bytea,ressourceitem.id:character(36),ressourceitem.name:character varying(512),ressourceitem.namefile:character varying(255)")]
        public void LSMigrateAppliesDslMigrationsOnPostgreSql(string baseTables, string before, string first, string last, string columns)
        {
            // The base tables the migrations touch, and the version just before the first of them.
            Execute("DROP SCHEMA IF EXISTS migrationmanager CASCADE; CREATE SCHEMA migrationmanager; " + baseTables +
                    "CREATE TABLE DBVersion (version bigint NOT NULL); INSERT INTO DBVersion VALUES (" + before + ");");

            // LSMigrate reports each migration it runs on Console.Out; the finally block restores
            // the console so a throwing run does not leave later output going into this writer.
            var output = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(output);
            int code;
            try
            {
                // The int cast takes the exit code the entry point returns. The switches give the
                // provider, the connection (with the migrationmanager search path), the assembly
                // and the target version; because DBVersion starts at "before", only the
                // migrations above it up to "last" run.
                code = (int)typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "/p:PostgreSql8", "/c:" + PostgreSql, "/s:" + Dll, "/v:" + last } });
            }
            finally
            {
                Console.SetOut(original);
            }

            Assert.Equal(0, code);
            // "first Up" and "last Up" on adjacent lines means they ran in ascending order with no
            // other migration in between.
            Assert.Contains(first + " Up" + Environment.NewLine + last + " Up", output.ToString());
            Assert.Equal(last, Execute("SELECT version FROM DBVersion"));
            // Builds one sorted text of table.column:type(length); the coalesce drops the length
            // for types that have none. In the second case Description starts as varchar(100) and
            // must come back as character varying(500).
            Assert.Equal(columns, Execute("SELECT string_agg(table_name || '.' || column_name || ':' || data_type || coalesce('(' || character_maximum_length || ')', ''), ',' ORDER BY table_name, column_name) " +
                                          "FROM information_schema.columns WHERE table_schema = 'migrationmanager'"));
        }

        // Rolling AddColTempFilename back drops only the TempFilename column its Up added; IsOpened stays.
        [Fact]
        public void LSMigrateRollsBackAddColTempFilenameKeepingIsOpened()
        {
            // The stored version is above the /v: target, so LSMigrate runs Down steps, here from
            // 20100104084622 back to 20100103150417.
            Execute("DROP SCHEMA IF EXISTS migrationmanager CASCADE; CREATE SCHEMA migrationmanager; " +
                    "CREATE TABLE Attachments (Id uuid, IsOpened boolean, TempFilename varchar(100)); " +
                    "CREATE TABLE DBVersion (version bigint NOT NULL); INSERT INTO DBVersion VALUES (20100104084622);");

            var output = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(output);
            int code;
            try
            {
                code = (int)typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "/p:PostgreSql8", "/c:" + PostgreSql, "/s:" + Dll, "/v:20100103150417" } });
            }
            finally
            {
                Console.SetOut(original);
            }

            Assert.Equal(0, code);
            Assert.Contains("20100104084622 Down", output.ToString());
            // This query leaves out lengths: TempFilename must be gone while Id and IsOpened
            // remain.
            Assert.Equal("attachments.id:uuid,attachments.isopened:boolean,dbversion.version:bigint",
                         Execute("SELECT string_agg(table_name || '.' || column_name || ':' || data_type, ',' ORDER BY table_name, column_name) " +
                                 "FROM information_schema.columns WHERE table_schema = 'migrationmanager'"));
        }

        // Callers pass the MappingSchema codes (3 GuV in AddGuvPositions, 4 Debitor beside 5 Kreditor, -1 for the individual
        // statements, which GarlaLio leaves out by Mapping != -1); only the 0 of the short overload leaves the column out.
        [Theory]
        [InlineData(3)]
        [InlineData(-1)]
        public void DefaultDocumentInsertWritesTheMappingItIsGiven(int mapping)
        {
            // The long overload with the mapping as its last argument.
            string sql = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.NewGuid(), "N", "N", "N", "", 1, "", "", false, false, false, null, false, "", false, mapping);

            Assert.Contains("NeedsPermission, WpDefaultMapping)", sql);
            // The mapping is written as given, so -1 ends the values as "'False', -1)".
            Assert.EndsWith("'False', " + mapping + ")", sql);
        }

        /// <summary>
        /// Opens a fresh connection for each call and returns the first column of the first row as
        /// text, so numeric versions compare with strings; the setup batches return nothing, and
        /// that result is ignored.
        /// </summary>
        static string Execute(string sql)
        {
            using (var connection = new NpgsqlConnection(PostgreSql))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
        }
    }
}
