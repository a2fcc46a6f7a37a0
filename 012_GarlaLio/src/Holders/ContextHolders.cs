using System;
using GarlaLio;

using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// The program's shared state object (current client, year and database contexts).
    /// </summary>
    internal sealed class Holder0103
    {
        internal static WpSingleton GetCurrentContext() { return WpSingleton.Instance; }
    }

    /// <summary>
    /// The client opened in the program, or null.
    /// </summary>
    internal sealed class SharedHolder0603
    {
        internal static Mandant GetPageState(WpSingleton context) { return context.CurrentMandant; }
    }

    /// <summary>
    /// The annual statement opened in the program, or null.
    /// </summary>
    internal sealed class InstanceHolder893
    {
        internal static Jahresabschluss Invoke(WpSingleton context) { return context.CurrentJahresabschluss; }
        internal static Jahresabschluss GetItem(WpSingleton context) { return context.CurrentJahresabschluss; }
        internal static Jahresabschluss Apply(WpSingleton context) { return context.CurrentJahresabschluss; }
        internal static Jahresabschluss GetSettings(WpSingleton context) { return context.CurrentJahresabschluss; }
    }

    internal sealed class SingletonHolder079
    {
        internal static bool IsClientOpen(WpSingleton context) { return context.IsMandantOpened; }
        internal static bool Invoke(WpSingleton context) { return context.IsMandantOpened; }
    }

    /// <summary>
    /// The database of the opened client.
    /// </summary>
    internal sealed class SingletonHolder0692
    {
        internal static GarlaLio.Models.WpSoftDatabase Get(WpSingleton context) { return context.DbContext; }
        internal static GarlaLio.Models.WpSoftDatabase Invoke(WpSingleton context) { return context.DbContext; }
        internal static GarlaLio.Models.WpSoftDatabase GetConnection(WpSingleton context) { return context.DbContext; }
        internal static GarlaLio.Models.WpSoftDatabase GetConnectionSettings(WpSingleton context) { return context.DbContext; }
    }

    internal sealed class HolderPair58
    {
        internal static GarlaLio.Models.WpSoftDatabase Get(WpSingleton context) { return context.DbServerContext; }
        internal static GarlaLio.Models.WpSoftDatabase Invoke(WpSingleton context) { return context.DbServerContext; }
    }

    internal sealed class SingletonHolder145
    {
        internal static GarlaLio.Models.WpSoftDatabase Invoke(WpSingleton context) { return context.DbClientContext; }
    }

    internal sealed class StaticHolder86
    {
        internal static string Invoke(GarlaLio.Models.WpSoftDatabase database) { return database.ConnectionString; }
        internal static string Get(GarlaLio.Models.WpSoftDatabase database) { return database.ConnectionString; }
        internal static string GetConnectionString(GarlaLio.Models.WpSoftDatabase database) { return database.ConnectionString; }
    }

    /// <summary>
    /// Opens a new database context on a connection string; the caller disposes it.
    /// </summary>
    internal sealed class ComponentHolder48
    {
        internal static GarlaLio.Models.WpSoftDatabase Open(string connectionString) { return new GarlaLio.Models.WpSoftDatabase(connectionString); }
        internal static GarlaLio.Models.WpSoftDatabase CreateDatabase(string connectionString) { return new GarlaLio.Models.WpSoftDatabase(connectionString); }
        internal static GarlaLio.Models.WpSoftDatabase Invoke(string connectionString) { return new GarlaLio.Models.WpSoftDatabase(connectionString); }
    }
}
