using System;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Principal;
using LinqToDB.Data;
using log4net;

namespace Holders
{
    /// <summary>
    /// Access-rule checks of the current Windows user on a folder or file.
    /// </summary>
    internal sealed class StaticHolder0307
    {
        internal static WindowsIdentity Call() { return WindowsIdentity.GetCurrent(); }
    }

    internal sealed class InstanceHolder28
    {
        internal static WindowsPrincipal Call(WindowsIdentity identity) { return new WindowsPrincipal(identity); }
    }

    internal sealed class SharedHolder050
    {
        internal static bool Invoke(WindowsPrincipal principal, WindowsBuiltInRole role) { return principal.IsInRole(role); }
    }

    internal sealed class StaticHolder0945
    {
        internal static bool Invoke(WindowsPrincipal principal, SecurityIdentifier sid) { return principal.IsInRole(sid); }
    }

    internal sealed class CreditToken
    {
        internal static WindowsIdentity Call() { return WindowsIdentity.GetCurrent(); }
    }

    internal sealed class InstanceHolder13712
    {
        internal static string Invoke(WindowsIdentity identity) { return identity.Name; }
    }

    internal sealed class BrushHolder2
    {
        internal static SecurityIdentifier Invoke(WindowsIdentity identity) { return identity.User; }
    }

    /// <summary>
    /// Stands for "no identity"; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class InstanceHolder0075
    {
        internal static readonly SecurityIdentifier SecurityIdentity;
    }

    /// <summary>
    /// The SecurityIdentifier inequality operator.
    /// </summary>
    internal sealed class NoriMarker
    {
        internal static bool Call(SecurityIdentifier left, SecurityIdentifier right) { return left != right; }
    }

    /// <summary>
    /// Instance Equals of the first value; a null first value throws.
    /// </summary>
    internal sealed class LocalShell
    {
        internal static bool Invoke(object value, object other) { return value.Equals(other); }
    }

    internal sealed class DirectorySecurityReader
    {
        internal static DirectorySecurity Invoke(DirectoryInfo directory) { return directory.GetAccessControl(); }
    }

    internal sealed class InstanceHolder1217
    {
        internal static FileSecurity Invoke(FileInfo file) { return file.GetAccessControl(); }
    }

    internal sealed class Singleton112
    {
        internal static AuthorizationRuleCollection Invoke(CommonObjectSecurity security, bool includeExplicit, bool includeInherited, Type targetType)
        {
            return security.GetAccessRules(includeExplicit, includeInherited, targetType);
        }
    }

    internal sealed class SecurityIdentifierTypeHelper
    {
        internal static RuntimeTypeHandle TypeHandleOfSecurityIdentifier() { return typeof(SecurityIdentifier).TypeHandle; }
    }

    internal sealed class InstanceHolder12016
    {
        internal static int Invoke(AuthorizationRuleCollection rules) { return rules.Count; }
    }

    internal sealed class SharedHolder092
    {
        internal static AuthorizationRule Invoke(AuthorizationRuleCollection rules, int index) { return rules[index]; }
    }

    internal sealed class FileSystemAccessRuleCaster
    {
        internal static FileSystemAccessRule CastToFileSystemAccessRule(AuthorizationRule rule) { return rule as FileSystemAccessRule; }
    }

    internal sealed class StaticHolder035
    {
        internal static IdentityReference Invoke(AuthorizationRule rule) { return rule.IdentityReference; }
    }

    internal sealed class SecurityIdentifierCasts
    {
        internal static SecurityIdentifier CastToSecurityIdentifier(IdentityReference identity) { return (SecurityIdentifier)identity; }
    }

    internal sealed class Holder1112
    {
        internal static AccessControlType Invoke(AccessRule rule) { return rule.AccessControlType; }
    }

    internal sealed class InstanceHolder09311
    {
        internal static FileSystemRights Invoke(FileSystemAccessRule rule) { return rule.FileSystemRights; }
    }

    internal sealed class SingletonHolder0165
    {
        internal static bool Invoke(AuthorizationRule rule) { return rule.IsInherited; }
    }

    /// <summary>
    /// Reading a diagnostic query row by row.
    /// </summary>
    internal sealed class SingletonHolder19
    {
        internal static SqlCommand Call(string commandText, SqlConnection connection) { return new SqlCommand(commandText, connection); }
    }

    internal sealed class Holder0364
    {
        internal static SqlDataReader Invoke(SqlCommand command) { return command.ExecuteReader(); }
    }

    internal sealed class Holder100
    {
        internal static bool Invoke(SqlDataReader reader) { return reader.HasRows; }
    }

    internal sealed class InstanceHolder10614
    {
        internal static bool Invoke(SqlDataReader reader) { return reader.Read(); }
    }

    internal sealed class ServiceHolder092
    {
        internal static int Invoke(SqlDataReader reader) { return reader.FieldCount; }
    }

    internal sealed class InstanceHolder11810
    {
        internal static string Invoke(SqlDataReader reader, int ordinal) { return reader.GetName(ordinal); }
    }

    internal sealed class InstanceHolder84
    {
        internal static object Invoke(SqlDataReader reader, int ordinal) { return reader.GetValue(ordinal); }
    }

    internal sealed class JicamaMarker
    {
        internal static void Invoke(SqlDataReader reader) { reader.Close(); }
    }

    internal sealed class KeyMapper
    {
        internal static void Invoke(ILog logger, object message) { logger.Debug(message); }
        internal static void Get(ILog logger, object message) { logger.Debug(message); }
    }

    internal sealed class Holder86
    {
        internal static NetworkInterface[] Call() { return NetworkInterface.GetAllNetworkInterfaces(); }
    }

    internal sealed class NetworkInterfaceCountCast
    {
        internal static int GetLength(NetworkInterface[] interfaces) { return interfaces.Length; }
    }

    /// <summary>
    /// Connecting to the SQL server whose details are logged.
    /// </summary>
    internal sealed class InstanceHolder0609
    {
        internal static Microsoft.SqlServer.Management.Common.ServerConnection Call() { return new Microsoft.SqlServer.Management.Common.ServerConnection(); }
    }

    internal sealed class InstanceHolder150
    {
        internal static void Invoke(Microsoft.SqlServer.Management.Common.ServerConnection connection, string connectionString) { connection.ConnectionString = connectionString; }
    }

    internal sealed class SharedHolder104
    {
        internal static Microsoft.SqlServer.Management.Smo.Server Call(Microsoft.SqlServer.Management.Common.ServerConnection connection) { return new Microsoft.SqlServer.Management.Smo.Server(connection); }
    }

    /// <summary>
    /// Building log lines from parts.
    /// </summary>
    internal sealed class Painter
    {
        internal static string Call(string[] parts) { return string.Concat(parts); }
        internal static string Invoke(string[] parts) { return string.Concat(parts); }
        internal static string Concat(string[] parts) { return string.Concat(parts); }
    }

    internal sealed class ObjectArrayFactories
    {
        internal static object[] CreateObjectArray(int length) { return new object[length]; }
    }

    internal sealed class YuccaMarker
    {
        internal static string Call(string format, object[] args) { return string.Format(format, args); }
        internal static string Invoke(string format, object[] args) { return string.Format(format, args); }
    }

    /// <summary>
    /// Runs an SQL statement on a database connection and returns the affected row count.
    /// </summary>
    internal sealed class ComponentHolder92
    {
        internal static int Execute(LinqToDB.Data.DataConnection database, string sql) { return database.Execute(sql); }
        internal static int ApplyDB(LinqToDB.Data.DataConnection database, string sql) { return database.Execute(sql); }
    }
}
