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
    internal sealed class WindowsPrincipalFactory
    {
        internal static WindowsPrincipal Create(WindowsIdentity identity) { return new WindowsPrincipal(identity); }
    }

    internal sealed class PrincipalRoleCheck
    {
        /// <summary>
        /// This checks a built-in group such as Administrators by role, whereas the overload below
        /// checks by SID.
        /// </summary>
        internal static bool IsInRole(WindowsPrincipal principal, WindowsBuiltInRole role) { return principal.IsInRole(role); }
    }

    internal sealed class PrincipalSidCheck
    {
        internal static bool IsInRole(WindowsPrincipal principal, SecurityIdentifier sid) { return principal.IsInRole(sid); }
    }

    internal sealed class IdentityName
    {
        internal static string GetName(WindowsIdentity identity) { return identity.Name; }
    }

    internal sealed class IdentityUser
    {
        /// <summary>
        /// This is null for an anonymous identity.
        /// </summary>
        internal static SecurityIdentifier GetUser(WindowsIdentity identity) { return identity.User; }
    }

    /// <summary>
    /// Stands for "no identity"; it is never assigned, so it always reads null.
    /// </summary>
    internal sealed class NoSecurityIdentifier
    {
        internal static readonly SecurityIdentifier SecurityIdentity;
    }

    /// <summary>
    /// The SecurityIdentifier inequality operator.
    /// </summary>
    internal sealed class SecurityIdentifierInequality
    {
        internal static bool AreNotEqual(SecurityIdentifier left, SecurityIdentifier right) { return left != right; }
    }

    /// <summary>
    /// Instance Equals of the first value; a null first value throws.
    /// </summary>
    internal sealed class InstanceEquality
    {
        internal static bool AreEqual(object value, object other) { return value.Equals(other); }
    }

    internal sealed class DirectorySecurityReader
    {
        /// <summary>
        /// This throws when the folder does not exist or its security descriptor cannot be read by
        /// the current user.
        /// </summary>
        internal static DirectorySecurity GetAccessControl(DirectoryInfo directory) { return directory.GetAccessControl(); }
    }

    internal sealed class FileSecurityReader
    {
        internal static FileSecurity GetAccessControl(FileInfo file) { return file.GetAccessControl(); }
    }

    internal sealed class AccessRulesReader
    {
        internal static AuthorizationRuleCollection GetAccessRules(CommonObjectSecurity security, bool includeExplicit, bool includeInherited, Type targetType)
        {
            // With targetType typeof(SecurityIdentifier), every rule's identity comes back as a
            // SID, which lets the cast in SecurityIdentifierCasts succeed. With NTAccount the
            // identities would be account names instead.
            return security.GetAccessRules(includeExplicit, includeInherited, targetType);
        }
    }

    internal sealed class SecurityIdentifierTypeHelper
    {
        /// <summary>
        /// Type.GetTypeFromHandle turns this handle back into typeof(SecurityIdentifier).
        /// </summary>
        internal static RuntimeTypeHandle TypeHandleOfSecurityIdentifier() { return typeof(SecurityIdentifier).TypeHandle; }
    }

    internal sealed class AuthorizationRuleCount
    {
        internal static int GetCount(AuthorizationRuleCollection rules) { return rules.Count; }
    }

    internal sealed class AuthorizationRuleAt
    {
        /// <summary>
        /// Valid indexes run from 0 to GetCount - 1.
        /// </summary>
        internal static AuthorizationRule GetRule(AuthorizationRuleCollection rules, int index) { return rules[index]; }
    }

    internal sealed class FileSystemAccessRuleCaster
    {
        /// <summary>
        /// Rules of any other kind give null here instead of throwing.
        /// </summary>
        internal static FileSystemAccessRule TryCastToFileSystemAccessRule(AuthorizationRule rule) { return rule as FileSystemAccessRule; }
    }

    internal sealed class RuleIdentity
    {
        internal static IdentityReference GetIdentityReference(AuthorizationRule rule) { return rule.IdentityReference; }
    }

    internal sealed class SecurityIdentifierCasts
    {
        /// <summary>
        /// This throws InvalidCastException when the rules were read with a target type other than
        /// SecurityIdentifier.
        /// </summary>
        internal static SecurityIdentifier CastToSecurityIdentifier(IdentityReference identity) { return (SecurityIdentifier)identity; }
    }

    internal sealed class AccessRuleType
    {
        /// <summary>
        /// The result is Allow or Deny. A Deny rule for the same identity removes rights that an
        /// Allow rule grants.
        /// </summary>
        internal static AccessControlType GetAccessControlType(AccessRule rule) { return rule.AccessControlType; }
    }

    internal sealed class FileSystemRightsReader
    {
        /// <summary>
        /// FileSystemRights is a flags value, so test single rights with a bitwise AND rather than
        /// with ==.
        /// </summary>
        internal static FileSystemRights GetRights(FileSystemAccessRule rule) { return rule.FileSystemRights; }
    }

    internal sealed class RuleInheritance
    {
        /// <summary>
        /// Inherited rules come from a parent folder, and explicit rules are set on this object
        /// itself.
        /// </summary>
        internal static bool IsInherited(AuthorizationRule rule) { return rule.IsInherited; }
    }

    /// <summary>
    /// Reading a diagnostic query row by row.
    /// </summary>
    internal sealed class SqlCommandFactory
    {
        internal static SqlCommand Create(string commandText, SqlConnection connection) { return new SqlCommand(commandText, connection); }
    }

    internal sealed class SqlCommandReader
    {
        /// <summary>
        /// The connection must be open, or this throws InvalidOperationException.
        /// </summary>
        internal static SqlDataReader ExecuteReader(SqlCommand command) { return command.ExecuteReader(); }
    }

    internal sealed class SqlReaderHasRows
    {
        /// <summary>
        /// HasRows does not move to the first row, so Read must still be called before reading
        /// values.
        /// </summary>
        internal static bool HasRows(SqlDataReader reader) { return reader.HasRows; }
    }

    internal sealed class SqlReaderRead
    {
        /// <summary>
        /// This returns false after the last row. Values can be read only after it has returned
        /// true.
        /// </summary>
        internal static bool Read(SqlDataReader reader) { return reader.Read(); }
    }

    internal sealed class SqlReaderFieldCount
    {
        internal static int GetFieldCount(SqlDataReader reader) { return reader.FieldCount; }
    }

    internal sealed class SqlReaderFieldName
    {
        internal static string GetName(SqlDataReader reader, int ordinal) { return reader.GetName(ordinal); }
    }

    internal sealed class SqlReaderFieldValue
    {
        /// <summary>
        /// A SQL NULL comes back as DBNull.Value, not as null.
        /// </summary>
        internal static object GetValue(SqlDataReader reader, int ordinal) { return reader.GetValue(ordinal); }
    }

    internal sealed class SqlReaderClose
    {
        /// <summary>
        /// Closing frees the connection for the next command, but the connection itself stays open.
        /// </summary>
        internal static void Close(SqlDataReader reader) { reader.Close(); }
    }

    internal sealed class DebugLogWriter
    {
        internal static void Debug(ILog logger, object message) { logger.Debug(message); }
    }

    internal sealed class NetworkInterfaceArrayLength
    {
        internal static int GetLength(NetworkInterface[] interfaces) { return interfaces.Length; }
    }

    /// <summary>
    /// Connecting to the SQL server whose details are logged.
    /// </summary>
    internal sealed class ServerConnectionFactory
    {
        /// <summary>
        /// The parameterless form has no target, so a connection string must be set before the
        /// Server is used.
        /// </summary>
        internal static Microsoft.SqlServer.Management.Common.ServerConnection Create() { return new Microsoft.SqlServer.Management.Common.ServerConnection(); }
    }

    internal sealed class ServerConnectionString
    {
        internal static void SetConnectionString(Microsoft.SqlServer.Management.Common.ServerConnection connection, string connectionString) { connection.ConnectionString = connectionString; }
    }

    internal sealed class SmoServerFactory
    {
        internal static Microsoft.SqlServer.Management.Smo.Server Create(Microsoft.SqlServer.Management.Common.ServerConnection connection) { return new Microsoft.SqlServer.Management.Smo.Server(connection); }
    }

    /// <summary>
    /// Building log lines from parts.
    /// </summary>
    internal sealed class StringPartsConcat
    {
        /// <summary>
        /// Null entries count as empty strings, but a null array throws ArgumentNullException.
        /// </summary>
        internal static string Concat(string[] parts) { return string.Concat(parts); }
    }

    internal sealed class ObjectArrayFactories
    {
        /// <summary>
        /// All entries start as null.
        /// </summary>
        internal static object[] CreateObjectArray(int length) { return new object[length]; }
    }

    internal sealed class ArrayFormat
    {
        /// <summary>
        /// Every {n} in the format must be below args.Length, or this throws FormatException. For
        /// example, "{0} of {1}" with {3, 5} gives "3 of 5".
        /// </summary>
        internal static string Format(string format, object[] args) { return string.Format(format, args); }
    }

    /// <summary>
    /// Runs an SQL statement on a database connection and returns the affected row count.
    /// </summary>
    internal sealed class SqlStatementRunner
    {
        /// <summary>
        /// For statements that affect no rows, such as DDL, SQL Server reports -1 instead of a row
        /// count.
        /// </summary>
        internal static int Execute(LinqToDB.Data.DataConnection database, string sql) { return database.Execute(sql); }
    }
}
