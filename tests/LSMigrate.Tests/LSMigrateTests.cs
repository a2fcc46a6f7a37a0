using System;
using System.Data.Common;
using System.IO;
using Mindscape.LightSpeed.Migrations.LSMigrate;
using MySql.Data.MySqlClient;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LSMigrate.Tests
{
    /// <summary>
    /// The tests share one database per provider and the process-wide Console.Out, so
    /// assembly-level parallelism is turned off.
    /// </summary>
    public class LSMigrateTests
    {
        // .ci/run sets these; the defaults are the local test databases it creates.
        static readonly string PostgreSql = Environment.GetEnvironmentVariable("LSM_PG")
            ?? "Server=127.0.0.1;Port=5432;Database=lsmtest;User Id=lsmtest;Password=lsmtest";
        static readonly string MariaDb = Environment.GetEnvironmentVariable("LSM_MYSQL")
            ?? "Server=127.0.0.1;Port=3306;Database=lsmtest;Uid=lsmtest;Pwd=lsmtest;SslMode=None";

        static readonly string MigrationAssembly = typeof(LSMigrateTests).Assembly.Location;
        // CodeBase: the test host may run a shadow copy, which lacks the copied source folder.
        static readonly string MigrationFolder = Path.Combine(Path.GetDirectoryName(new Uri(typeof(LSMigrateTests).Assembly.CodeBase).LocalPath), "Migrations");

        [Theory]
        [InlineData("PostgreSql8")]
        [InlineData("MySql5")]
        public void MigratesUpToLatestThenDownToAVersion(string provider)
        {
            // Only "MySql5" selects the MariaDB connection; every other provider name goes to
            // PostgreSQL.
            string cs = provider == "MySql5" ? MariaDb : PostgreSql;
            // Dropping the tables first means each run starts from no version, so all three
            // migrations run and the logged order below holds.
            Reset(provider, cs);

            var up = Run("/p:" + provider, "/c:" + cs, "/s:" + MigrationAssembly);
            Assert.True(up.Item1 == 0, up.Item2);
            // Migrations run in ascending version order, one "<version> Up" line each, with
            // nothing else between them.
            Assert.Contains("20240101000000 Up" + Environment.NewLine + "20240102000000 Up" + Environment.NewLine + "20240103000000 Up", up.Item2);
            Assert.Equal("20240103000000", Scalar(provider, cs, "SELECT version FROM DBVersion"));
            // COUNT(Title) only succeeds if the third migration added the Title column; on the
            // empty table it gives "0".
            Assert.Equal("0", Scalar(provider, cs, "SELECT COUNT(Title) FROM Book"));

            // A /v: lower than the current version rolls migrations back newest first, down to the
            // target, which itself stays applied.
            var down = Run("/p:" + provider, "/c:" + cs, "/s:" + MigrationAssembly, "/v:20240101000000");
            Assert.True(down.Item1 == 0, down.Item2);
            Assert.Contains("20240103000000 Down" + Environment.NewLine + "20240102000000 Down", down.Item2);
            Assert.Equal("20240101235959", Scalar(provider, cs, "SELECT version FROM DBVersion"));
            // Names are compared lowercased because PostgreSQL folds unquoted identifiers to lower
            // case. The schema filter leaves out tables with the same name in other schemas or
            // databases.
            Assert.Equal("1", Scalar(provider, cs, "SELECT COUNT(*) FROM information_schema.tables WHERE LOWER(table_name) = 'author' AND table_schema = " + (provider == "MySql5" ? "DATABASE()" : "current_schema()")));
            Assert.Equal("0", Scalar(provider, cs, "SELECT COUNT(*) FROM information_schema.tables WHERE LOWER(table_name) = 'book' AND table_schema = " + (provider == "MySql5" ? "DATABASE()" : "current_schema()")));
        }

        [Fact]
        public void CompilesAndAppliesASourceFolder()
        {
            Reset("PostgreSql8", PostgreSql);

            // A folder of sources is compiled first; stopping at the second version leaves the
            // third unapplied.
            var run = Run("/p:PostgreSql8", "/c:" + PostgreSql, "/s:" + MigrationFolder, "/v:20240102000000");
            Assert.True(run.Item1 == 0, run.Item2);
            Assert.Contains("20240102000000 Up", run.Item2);
            Assert.Equal("20240102000000", Scalar("PostgreSql8", PostgreSql, "SELECT version FROM DBVersion"));
        }

        [Theory]
        [InlineData(0, "/c:<value>", new string[0])]
        [InlineData(1, "Missing mandatory option /c", new[] { "/p:PostgreSql8", "/x" })]
        [InlineData(1, "Unrecognised provider type", new[] { "/p:NoSuchDb", "/c:x" })]
        public void UsageAndCommandLineErrors(int exitCode, string expected, string[] args)
        {
            var run = Run(args);
            Assert.Equal(exitCode, run.Item1);
            Assert.Contains(expected, run.Item2);
            // The help hint appears exactly when the exit code is 1.
            Assert.Equal(exitCode == 1, run.Item2.Contains("For help type"));
        }

        /// <summary>
        /// Runs the tool's Main in-process through the entry point and captures what it writes. The
        /// finally restores Console.Out even when Main throws, which reaches the caller wrapped in
        /// a TargetInvocationException.
        /// </summary>
        static Tuple<int, string> Run(params string[] args)
        {
            var output = new StringWriter();
            TextWriter original = Console.Out;
            Console.SetOut(output);
            try
            {
                // The cast requires Main to return int.
                int code = (int)typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args });
                return Tuple.Create(code, output.ToString());
            }
            finally
            {
                Console.SetOut(original);
            }
        }

        static DbConnection Open(string provider, string cs)
        {
            // Same provider choice as in the tests: only "MySql5" is MySQL.
            DbConnection connection = provider == "MySql5" ? (DbConnection)new MySqlConnection(cs) : new NpgsqlConnection(cs);
            connection.Open();
            return connection;
        }

        static void Reset(string provider, string cs)
        {
            // Run through Scalar only for its side effect; the drop returns no value.
            Scalar(provider, cs, "DROP TABLE IF EXISTS Book, Author, DBVersion");
        }

        static string Scalar(string provider, string cs, string sql)
        {
            using (DbConnection connection = Open(provider, cs))
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // Convert.ToString turns a null result into an empty string, so statements without
                // a result still return.
                return Convert.ToString(command.ExecuteScalar());
            }
        }
    }
}
