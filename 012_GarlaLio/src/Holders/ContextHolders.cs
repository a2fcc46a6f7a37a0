using System;
using GarlaLio;

using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// The program's shared state object (current client, year and database contexts).
    /// </summary>
    internal sealed class ProgramContext
    {
        internal static WpSingleton GetCurrentContext() { return WpSingleton.Instance; }
    }

    /// <summary>
    /// The client opened in the program, or null.
    /// </summary>
    internal sealed class CurrentMandantReader
    {
        internal static Mandant GetCurrentMandant(WpSingleton context) { return context.CurrentMandant; }
    }

    /// <summary>
    /// The annual statement opened in the program, or null.
    /// </summary>
    internal sealed class CurrentJahresabschlussReader
    {
        internal static Jahresabschluss GetCurrentJahresabschluss(WpSingleton context) { return context.CurrentJahresabschluss; }
    }

    internal sealed class MandantOpenCheck
    {
        internal static bool IsMandantOpened(WpSingleton context) { return context.IsMandantOpened; }
    }

    /// <summary>
    /// The database of the opened client.
    /// </summary>
    internal sealed class DbContextReader
    {
        internal static GarlaLio.Models.WpSoftDatabase GetDbContext(WpSingleton context) { return context.DbContext; }
    }

    internal sealed class DbServerContextReader
    {
        internal static GarlaLio.Models.WpSoftDatabase GetDbServerContext(WpSingleton context) { return context.DbServerContext; }
    }

    internal sealed class DbClientContextReader
    {
        internal static GarlaLio.Models.WpSoftDatabase GetDbClientContext(WpSingleton context) { return context.DbClientContext; }
    }

    internal sealed class ConnectionStringReader
    {
        internal static string GetConnectionString(GarlaLio.Models.WpSoftDatabase database) { return database.ConnectionString; }
    }

    /// <summary>
    /// Opens a new database context on a connection string; the caller disposes it.
    /// </summary>
    internal sealed class DatabaseOpener
    {
        internal static GarlaLio.Models.WpSoftDatabase Open(string connectionString) { return new GarlaLio.Models.WpSoftDatabase(connectionString); }
    }
}
