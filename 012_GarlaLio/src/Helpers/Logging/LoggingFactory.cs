/*
 * Writes diagnostic snapshots to a log4net logger. These cover machine and user details, library
 * file versions, SQL Server instances reached through SMO, ADO.NET connections and commands, and a
 * few domain entities. Each public logging method does nothing when the logger is null or debug
 * output is off, and catches any exception from its body and reports it on the class logger Log.
 * LogDb drives LogDatabaseServer for two connection strings, which calls LogServerPermissions and,
 * through it, LogDatabaseObjectInfo for each selected database. LogMachineInfo uses
 * IsAdministrator and the two HasRights overloads, which share CheckRights. The only shared state
 * is the lazily filled identity and principal caches.
 */
using log4net;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Holders;
using static Helpers2;
namespace GarlaLio.Helpers.Logging
{
    /// <summary>
    /// Static-only helper: the private constructor blocks instances and every member is static, so
    /// the two caches below are shared by all callers in the process.
    /// </summary>
    public class LoggingFactory
    {
        /// <summary>
        /// Backing field for CurrentUser; null until that getter first runs, then it keeps the
        /// identity fetched then and is never reset, so the property does not follow later identity
        /// changes.
        /// </summary>
        private static WindowsIdentity currentUser;
        /// <summary>
        /// Backing field for CurrentPrincipal; filled from its own WindowsIdentity.GetCurrent call,
        /// independent of currentUser, so the two caches can hold separate identity objects.
        /// </summary>
        private static WindowsPrincipal currentPrincipal;
        // private constructor
        private LoggingFactory()
        {
        }

        // class logger
        private static readonly ILog Log = TypeLogger.GetLogger(DeclaringTypeReader.GetDeclaringType(Slot114.GetCurrentMethod()));

        // log machine info
        public static void LogMachineInfo(ILog logger)
        {
            // The whole body is in one catch-all, so a failure at any step skips the remaining
            // lines, and the method reports it on the class Log instead of throwing to the caller.
            try
            {
                if (logger != null)
                {
                    // Nothing is gathered when debug output is off, so the interface scan and the
                    // ACL reads below cost nothing unless debug is enabled.
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(210368));
                        // These three values go through the error writer and are also gated on
                        // error level; since the enclosing block already requires debug, they
                        // appear only when both levels are enabled.
                        if (LogErrorLevel.IsErrorEnabled(logger))
                        {
                            ErrorLogWriter.Write(logger, OneValueFormat.Format(StringPool.ReadPackedString(210413), InstanceHolder1364.Call()));
                            // IsAdministrator catches its own exceptions and returns its default,
                            // so a failing role check does not end this method.
                            ErrorLogWriter.Write(logger, OneValueFormat.Format(StringPool.ReadPackedString(210428), IsAdministrator()));
                            ErrorLogWriter.Write(logger, OneValueFormat.Format(StringPool.ReadPackedString(210453), FlagHolder.Call()));
                        }
                        // Checks debug level again inside a block that already passed the same
                        // check; the outcome differs only if the logger's level changes in
                        // between.
                        if (DebugLogCheck.IsDebugEnabled(logger))
                        {
                            DebugLogWriter.Debug(logger, OneValueFormat.Format(StringPool.ReadPackedString(210470), InstanceHolder822.Call()));
                            DebugLogWriter.Debug(logger, OneValueFormat.Format(StringPool.ReadPackedString(210499), SharedHolder052.Call()));
                            DebugLogWriter.Debug(logger, OneValueFormat.Format(StringPool.ReadPackedString(210538), InstanceHolder1346.Call()));
                            DebugLogWriter.Debug(logger, OneValueFormat.Format(StringPool.ReadPackedString(210569), LabelHolder.Call()));
                            // These three values pass through SelfHolder0242.Invoke and are
                            // appended to their labels by concatenation, unlike the lines above,
                            // which go through OneValueFormat.
                            DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(210608), SelfHolder0242.Invoke(SelfHolder0542.Call())));
                            DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(210657), SelfHolder0242.Invoke(InstanceHolder08814.Call())));
                            DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(210686), SelfHolder0242.Invoke(BackupScheduler.Call())));
                            // HasRights writes its own lines with the identity name, the outcome
                            // and the full path; the rights to test come from EmbeddedData. It
                            // catches its own failures, so the lines after it still run.
                            HasRights(logger, ListSorter.Call(CurrentDirectoryReader.GetCurrentDirectory()), (FileSystemRights)EmbeddedData.ReadInt32(50364));
                            // Same check for the client data file taken from the settings, using a
                            // second rights value from EmbeddedData and the FileInfo overload of
                            // HasRights.
                            bool hasFileRights = HasRights(logger, FileInfoFactory.Call(ClientDataFileReader.GetClientDataFile(SettingsAccess.GetSettings())), (FileSystemRights)EmbeddedData.ReadInt32(50368));
                            DebugLogWriter.Debug(logger, OneValueFormat.Format(StringPool.ReadPackedString(210725), Holder1345.Call()));
                            System.Net.NetworkInformation.NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                            System.Net.NetworkInformation.NetworkInterface[] interfacesToLog = networkInterfaces;
                            // Walks the interface array by index; start and step come from
                            // EmbeddedData, and the bound is the array length read through
                            // NetworkInterfaceArrayLength.
                            for (int index = EmbeddedData.ReadInt32(50372); index < NetworkInterfaceArrayLength.GetLength(interfacesToLog); index += EmbeddedData.ReadInt32(50396))
                            {
                                System.Net.NetworkInformation.NetworkInterface networkInterface = interfacesToLog[index];
                                // A fresh object array per interface receives four values from
                                // four accessors; ArrayFormat fills the format string's
                                // placeholders from those slots, whose indices also come from
                                // EmbeddedData.
                                object[] interfaceValues = ObjectArrayFactories.CreateObjectArray(EmbeddedData.ReadInt32(50376));
                                interfaceValues[EmbeddedData.ReadInt32(50380)] = StaticHolder0653.Invoke(networkInterface);
                                interfaceValues[EmbeddedData.ReadInt32(50384)] = ShapeHost.Invoke(networkInterface);
                                interfaceValues[EmbeddedData.ReadInt32(50388)] = InstanceHolder0476.Invoke(networkInterface);
                                interfaceValues[EmbeddedData.ReadInt32(50392)] = StaticHolder0464.Invoke(networkInterface);
                                DebugLogWriter.Debug(logger, ArrayFormat.Format(StringPool.ReadPackedString(210764), interfaceValues));
                            }
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(210869));
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reported on the class Log with a fixed text, not on the logger argument, so the
                // error is written under the class logger's own configuration.
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(210916), ex);
            }
        }

        /// <summary>
        /// Writes the name and version of each file returned by FileListProvider for two pooled
        /// arguments, reading each file's AssemblyName through LoginHistory.Call.
        /// </summary>
        public static void LogLibraries(ILog logger)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(210945));
                        string[] libraryFiles = FileListProvider.Call(StringPool.ReadPackedString(1836), StringPool.ReadPackedString(210986));
                        string[] files = libraryFiles;
                        // Each file is handled in its own try, and the index step at the bottom
                        // runs after either catch. One unreadable file therefore never ends the
                        // loop.
                        int index = EmbeddedData.ReadInt32(50400);
                        while (index < StringArrayLength.GetLength(files))
                        {
                            string fileName = files[index];
                            try
                            {
                                System.Reflection.AssemblyName assemblyName = LoginHistory.Call(fileName);
                                string name = AssemblyNameReader.Invoke(assemblyName);
                                string version = ObjectText.Get(AssemblyVersionReader.GetVersion(assemblyName));
                                // The name and version go through the error writer, so besides the
                                // outer debug gate this line also needs error level.
                                if (LogErrorLevel.IsErrorEnabled(logger))
                                {
                                    ErrorLogWriter.Write(logger, FourStringConcat.Concat(StringPool.ReadPackedString(21734), name, StringPool.ReadPackedString(21745), version));
                                }
                            }
                            catch (System.BadImageFormatException)
                            {
                            }
                            catch (System.Exception ex)
                            {
                                // BadImageFormatException is dropped with no output at all. Any
                                // other failure is written, except when the file name equals one
                                // pooled string, whose failures are never reported.
                                if (!StringEquality.AreEqual(fileName, StringPool.ReadPackedString(210997)))
                                {
                                    if (LogErrorLevel.IsErrorEnabled(logger))
                                    {
                                        // Only the exception object is written; the file name is
                                        // not included in this entry.
                                        ErrorLogWriter.Write(logger, ex);
                                    }
                                }
                            }
                            index += EmbeddedData.ReadInt32(50404);
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(211022));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(211065), ex);
            }
        }

        /// <summary>
        /// Logs two servers in order: the client context's connection string, then the server
        /// context's, each read afresh from ProgramContext. LogDatabaseServer has its own
        /// catch-all, so a failure for the first server does not stop the second.
        /// </summary>
        public static void LogDb(ILog logger)
        {
            if (logger != null)
            {
                if (DebugLogCheck.IsDebugEnabled(logger))
                {
                    try
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(211090));
                        // ProgramContext.GetCurrentContext must already return a context here. An
                        // exception from it is caught below and skips both servers.
                        LogDatabaseServer(logger, StringPool.ReadPackedString(211117), ConnectionStringReader.GetConnectionString(DbClientContextReader.GetDbClientContext(ProgramContext.GetCurrentContext())));
                        LogDatabaseServer(logger, StringPool.ReadPackedString(211150), ConnectionStringReader.GetConnectionString(DbServerContextReader.GetDbServerContext(ProgramContext.GetCurrentContext())));
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(211183));
                    }
                    catch (System.Exception ex)
                    {
                        LogErrorWriter.Error(Log, StringPool.ReadPackedString(211212), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an SMO Server over a ServerConnection carrying the given connection string and
        /// logs its permissions and databases, version and service details, settings, configuration
        /// and file values. Each property read that can fail on its own has a try that swaps in
        /// pooled placeholder text for the listed SMO exceptions, so one unavailable property does
        /// not hide the rest. Any other exception ends the method at the outer catch.
        /// </summary>
        private static void LogDatabaseServer(ILog logger, string prefix, string connectionString)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(211223));
                        ServerConnection connection = ServerConnectionFactory.Create();
                        // The connection string is set before the Server is built on top of the
                        // connection; nothing in this method opens or closes the connection
                        // explicitly.
                        ServerConnectionString.SetConnectionString(connection, connectionString);
                        Server server = SmoServerFactory.Create(connection);
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211266), prefix));
                        // Permissions and database details are written before any server property
                        // below; LogServerPermissions catches its own failures, so they never stop
                        // the rest of this method.
                        LogServerPermissions(logger, server);
                        // The initial value only satisfies definite assignment. The try or one of
                        // its catches replaces it before use, and any other exception leaves
                        // through the outer catch.
                        string detail = NoText.Value;
                        try
                        {
                            detail = StaticHolder0797.Call(ServerInfoReader.Invoke(server));
                        }
                        catch (Microsoft.SqlServer.Management.Smo.UnsupportedFeatureException ex)
                        {
                            // An unsupported feature logs the exception's own message, while a
                            // connection failure logs fixed pooled text; that same text is reused
                            // for the two file reads further down.
                            detail = ExceptionMessageReader.GetMessage(ex);
                        }
                        catch (ConnectionFailureException)
                        {
                            detail = StringPool.ReadPackedString(211283);
                        }
                        // Execution and connection failures both collapse to one shared
                        // placeholder, the same string used for the three settings below.
                        string serviceDetail = NoText.Value;
                        try
                        {
                            serviceDetail = SingletonHolder1386.Invoke(server);
                        }
                        catch (ExecutionFailureException)
                        {
                            serviceDetail = StringPool.ReadPackedString(211306);
                        }
                        catch (ConnectionFailureException)
                        {
                            serviceDetail = StringPool.ReadPackedString(211306);
                        }
                        // Six slots are filled: three pooled labels and the server value, detail
                        // and service detail. StringPartsConcat joins them in index order, and the
                        // indices come from EmbeddedData.
                        string[] serverParts = StringArrayFactory.NewStringArray(EmbeddedData.ReadInt32(50408));
                        serverParts[EmbeddedData.ReadInt32(50412)] = StringPool.ReadPackedString(211343);
                        serverParts[EmbeddedData.ReadInt32(50416)] = SharedHolder1033.Invoke(server);
                        serverParts[EmbeddedData.ReadInt32(50420)] = StringPool.ReadPackedString(211368);
                        serverParts[EmbeddedData.ReadInt32(50424)] = detail;
                        serverParts[EmbeddedData.ReadInt32(50428)] = StringPool.ReadPackedString(211385);
                        serverParts[EmbeddedData.ReadInt32(50432)] = serviceDetail;
                        DebugLogWriter.Debug(logger, StringPartsConcat.Concat(serverParts));
                        // The first setting catches only ConnectionFailureException, unlike the
                        // next two, which also catch ExecutionFailureException. An execution
                        // failure here goes to the outer catch and ends the method.
                        string firstSetting = NoText.Value;
                        try
                        {
                            firstSetting = StaticHolder79.Invoke(server);
                        }
                        catch (ConnectionFailureException)
                        {
                            firstSetting = StringPool.ReadPackedString(211306);
                        }
                        string secondSetting = NoText.Value;
                        try
                        {
                            secondSetting = InstanceHolder0407.Invoke(server);
                        }
                        catch (ExecutionFailureException)
                        {
                            secondSetting = StringPool.ReadPackedString(211306);
                        }
                        catch (ConnectionFailureException)
                        {
                            secondSetting = StringPool.ReadPackedString(211306);
                        }
                        string thirdSetting = NoText.Value;
                        try
                        {
                            thirdSetting = StaticHolder1073.Invoke(server);
                        }
                        catch (ExecutionFailureException)
                        {
                            thirdSetting = StringPool.ReadPackedString(211306);
                        }
                        catch (ConnectionFailureException)
                        {
                            thirdSetting = StringPool.ReadPackedString(211306);
                        }
                        // This block catches only ConnectionFailureException and writes it through
                        // the error writer without an IsErrorEnabled check. The fourth setting
                        // value and the configuration reads are not guarded one by one, so a
                        // single failure skips all of the block's remaining output.
                        try
                        {
                            object[] settingValues = ObjectArrayFactories.CreateObjectArray(EmbeddedData.ReadInt32(50436));
                            settingValues[EmbeddedData.ReadInt32(50440)] = firstSetting;
                            settingValues[EmbeddedData.ReadInt32(50444)] = secondSetting;
                            settingValues[EmbeddedData.ReadInt32(50448)] = thirdSetting;
                            settingValues[EmbeddedData.ReadInt32(50452)] = Holder1295.Invoke(server);
                            DebugLogWriter.Debug(logger, ArrayFormat.Format(StringPool.ReadPackedString(211406), settingValues));
                            string[] configurationParts = StringArrayFactory.NewStringArray(EmbeddedData.ReadInt32(50456));
                            configurationParts[EmbeddedData.ReadInt32(50460)] = StringPool.ReadPackedString(211499);
                            configurationParts[EmbeddedData.ReadInt32(50464)] = StaticHolder96.Invoke(server);
                            configurationParts[EmbeddedData.ReadInt32(50468)] = StringPool.ReadPackedString(211520);
                            // Reaches a value through three nested accessors starting from
                            // InstanceHolder1166.Invoke(server), which is called again from the
                            // same server for each file value below.
                            configurationParts[EmbeddedData.ReadInt32(50472)] = InstanceHolder01012.Invoke(InstanceHolder192.Invoke(InstanceHolder1166.Invoke(server)));
                            configurationParts[EmbeddedData.ReadInt32(50476)] = StringPool.ReadPackedString(211557);
                            configurationParts[EmbeddedData.ReadInt32(50480)] = InstanceHolder0056.Invoke(server);
                            configurationParts[EmbeddedData.ReadInt32(50484)] = StringPool.ReadPackedString(211578);
                            configurationParts[EmbeddedData.ReadInt32(50488)] = StaticHolder141.Invoke(server);
                            configurationParts[EmbeddedData.ReadInt32(50492)] = StringPool.ReadPackedString(211603);
                            configurationParts[EmbeddedData.ReadInt32(50496)] = InstanceHolder0535.Invoke(server);
                            DebugLogWriter.Debug(logger, StringPartsConcat.Concat(configurationParts));
                        }
                        catch (ConnectionFailureException ex)
                        {
                            ErrorLogWriter.Write(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211626), ExceptionMessageReader.GetMessage(ex)));
                        }
                        // Outside any inner try: an exception here ends the method at the outer
                        // catch. It then skips the file line, DefaultHolder85 and the closing
                        // line.
                        DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(211705), ServerPropertyReader.Invoke(server), InstanceHolder40.Invoke(server), InstanceHolder0657.Invoke(ComponentHolder60.Invoke(InstanceHolder1166.Invoke(server)))));
                        // Both file-info reads catch only UnsupportedFeatureException and
                        // substitute the pooled text used above for connection failures; other
                        // failures end the method.
                        string primaryFileInfo = NoText.Value;
                        try
                        {
                            primaryFileInfo = StaticHolder0797.Call(InstanceHolder0657.Invoke(EstimateToken.Invoke(InstanceHolder1166.Invoke(server))));
                        }
                        catch (Microsoft.SqlServer.Management.Smo.UnsupportedFeatureException)
                        {
                            primaryFileInfo = StringPool.ReadPackedString(211283);
                        }
                        string secondaryFileInfo = NoText.Value;
                        try
                        {
                            secondaryFileInfo = StaticHolder0797.Call(InstanceHolder0657.Invoke(SingletonHolder1336.Invoke(InstanceHolder1166.Invoke(server))));
                        }
                        catch (Microsoft.SqlServer.Management.Smo.UnsupportedFeatureException)
                        {
                            secondaryFileInfo = StringPool.ReadPackedString(211283);
                        }
                        // Of the four slots, two are read directly without a guard and two take
                        // the guarded strings from just above.
                        object[] fileValues = ObjectArrayFactories.CreateObjectArray(EmbeddedData.ReadInt32(50500));
                        fileValues[EmbeddedData.ReadInt32(50504)] = InstanceHolder0657.Invoke(Holder047.Invoke(InstanceHolder1166.Invoke(server)));
                        fileValues[EmbeddedData.ReadInt32(50508)] = primaryFileInfo;
                        fileValues[EmbeddedData.ReadInt32(50512)] = InstanceHolder0657.Invoke(InstanceHolder086.Invoke(InstanceHolder1166.Invoke(server)));
                        fileValues[EmbeddedData.ReadInt32(50516)] = secondaryFileInfo;
                        DebugLogWriter.Debug(logger, ArrayFormat.Format(StringPool.ReadPackedString(211798), fileValues));
                        // The connection string is handed on with the logger only after every
                        // server line has been written.
                        DefaultHolder85.Call(logger, connectionString);
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(211976));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(212021), ex);
            }
        }


        /// <summary>
        /// Builds a Server from the given name through ServerFactory and logs two groups of
        /// properties. Each group has its own try, so a failure in the first still lets the second
        /// run; exception types not listed there go to the outer catch.
        /// </summary>
        public static void LogActualDbServerInfos(ILog logger, string serverName)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(212048));
                        Server server = ServerFactory.Call(serverName);
                        try
                        {
                            DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(212109), ProtectedHolder132.Invoke(server), StaticHolder0110.Invoke(server), InstanceHolder0347.Invoke(server)));
                        }
                        catch (ConnectionFailureException ex)
                        {
                            ErrorLogWriter.Write(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(212190), ExceptionMessageReader.GetMessage(ex)));
                        }
                        try
                        {
                            // The second value is divided by a constant from EmbeddedData before
                            // formatting. Each of the three listed SMO exception types is logged
                            // with its own pooled prefix plus the exception's message.
                            DebugLogWriter.Debug(logger, TwoValueFormat.Format(StringPool.ReadPackedString(212287), ProtectedHolder43.Invoke(server), (Singleton82.Invoke(server) / EmbeddedData.ReadInt32(50520))));
                        }
                        catch (ExecutionFailureException ex)
                        {
                            ErrorLogWriter.Write(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(212370), ExceptionMessageReader.GetMessage(ex)));
                        }
                        catch (ConnectionFailureException ex)
                        {
                            ErrorLogWriter.Write(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(212467), ExceptionMessageReader.GetMessage(ex)));
                        }
                        catch (Microsoft.SqlServer.Management.Smo.UnknownPropertyException ex)
                        {
                            ErrorLogWriter.Write(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(212564), ExceptionMessageReader.GetMessage(ex)));
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(212651));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(212714), ex);
            }
        }

        /// <summary>
        /// Logs each server permission entry, then scans the server's databases and runs four
        /// object queries for every database whose name passes the filter.
        /// </summary>
        private static void LogServerPermissions(ILog logger, Server server)
        {
            try
            {
                if (logger != null)
                {
                    // A null server writes nothing, not even the leading line.
                    if (server != null)
                    {
                        if (DebugLogCheck.IsDebugEnabled(logger))
                        {
                            DebugLogWriter.Debug(logger, StringPool.ReadPackedString(212759));
                            ServerPermissionInfo[] permissions = StaticHolder0056.Invoke(server);
                            int index;
                            ServerPermissionInfo permission;
                            // Index loop over the permission array; start, step and bound come
                            // from EmbeddedData and ServerPermissionInfoArrayLengths.
                            for (index = EmbeddedData.ReadInt32(50524); index < ServerPermissionInfoArrayLengths.GetServerPermissionInfoCount(permissions); index += EmbeddedData.ReadInt32(50552))
                            {
                                permission = permissions[index];
                                object[] permissionValues = ObjectArrayFactories.CreateObjectArray(EmbeddedData.ReadInt32(50528));
                                permissionValues[EmbeddedData.ReadInt32(50532)] = TerminalConfig.Invoke(permission);
                                permissionValues[EmbeddedData.ReadInt32(50536)] = InstanceHolder019.Invoke(permission);
                                permissionValues[EmbeddedData.ReadInt32(50540)] = InstanceHolder0859.Invoke(permission);
                                permissionValues[EmbeddedData.ReadInt32(50544)] = PasswordPolicy.Invoke(permission);
                                permissionValues[EmbeddedData.ReadInt32(50548)] = InstanceHolder11712.Invoke(permission);
                                // Each permission row is written to the class-level Log, not the
                                // logger argument, so its output follows that logger's level and
                                // appenders.
                                DebugLogWriter.Debug(Log, ArrayFormat.Format(StringPool.ReadPackedString(212832), permissionValues));
                            }
                            // Manual enumeration in the shape of foreach: MoveNext and Current in
                            // the loop, and the enumerator is disposed in finally when it
                            // implements IDisposable, so an exception mid-loop still releases it.
                            System.Collections.IEnumerator enumerator = EnumeratorProvider.Invoke(InstanceHolder0552.Invoke(server));
                            try
                            {
                                while (EnumeratorStep.MoveNext(enumerator))
                                {
                                    object current = UntypedEnumeratorReader.GetCurrent(enumerator);
                                    // Items that do not cast to Database are skipped, as are
                                    // databases whose names are null or empty.
                                    Database database = SmoDatabaseCast2.AsSmoDatabase(current);
                                    if (database != null)
                                    {
                                        if (!string.IsNullOrEmpty(DatabaseNameReader.GetName(database)))
                                        {
                                            // A database is selected when its name equals one
                                            // pooled name under the StringComparison read from
                                            // EmbeddedData, or starts with another pooled prefix.
                                            // A name matching the first test is selected even
                                            // without the prefix.
                                            if (string.Equals(StringPool.ReadPackedString(212968), DatabaseNameReader.GetName(database), (StringComparison)EmbeddedData.ReadInt32(50556)) || TextStartsWith.StartsWith(DatabaseNameReader.GetName(database), StringPool.ReadPackedString(24198)))
                                            {
                                                DebugLogWriter.Debug(logger, FourStringConcat.Concat(StringPool.ReadPackedString(212981), DatabaseNameReader.GetName(database), StringPool.ReadPackedString(212990), InstanceHolder10210.Invoke(database)));
                                                // Four queries per selected database, one per pooled
                                                // object name; each runs inside
                                                // LogDatabaseObjectInfo's own catch-all, so one
                                                // failure does not skip the others.
                                                LogDatabaseObjectInfo(logger, server, DatabaseNameReader.GetName(database), StringPool.ReadPackedString(213007));
                                                LogDatabaseObjectInfo(logger, server, DatabaseNameReader.GetName(database), StringPool.ReadPackedString(213024));
                                                LogDatabaseObjectInfo(logger, server, DatabaseNameReader.GetName(database), StringPool.ReadPackedString(213045));
                                                LogDatabaseObjectInfo(logger, server, DatabaseNameReader.GetName(database), StringPool.ReadPackedString(213072));
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                System.IDisposable disposable = DisposableAsCast.AsDisposable(enumerator);
                                if (disposable != null)
                                {
                                    Disposer.Dispose(disposable);
                                }
                            }
                            DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213091));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Uses the same error text as LogActualDbServerInfos, so the log line alone does
                // not show which of the two failed.
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(212714), ex);
            }
        }

        /// <summary>
        /// Builds a query from pooled fragments around databaseName and objectName, runs it against
        /// the server and logs three named columns for each row returned.
        /// </summary>
        private static void LogDatabaseObjectInfo(ILog logger, Server server, string databaseName, string objectName)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213166));
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(213221), objectName));
                        string[] queryParts = StringArrayFactory.NewStringArray(EmbeddedData.ReadInt32(50560));
                        queryParts[EmbeddedData.ReadInt32(50564)] = StringPool.ReadPackedString(213234);
                        queryParts[EmbeddedData.ReadInt32(50568)] = databaseName;
                        queryParts[EmbeddedData.ReadInt32(50572)] = StringPool.ReadPackedString(213317);
                        queryParts[EmbeddedData.ReadInt32(50576)] = objectName;
                        queryParts[EmbeddedData.ReadInt32(50580)] = StringPool.ReadPackedString(213412);
                        // Five parts, joined in index order: pooled fragments with databaseName
                        // and objectName placed between them.
                        string query = StringPartsConcat.Concat(queryParts);
                        SqlDataReader reader = InstanceHolder08511.Invoke(SharedHolder1224.Invoke(server), query);
                        try
                        {
                            // HasRows chooses between per-row output and one fixed line, so an
                            // empty result still leaves a trace in the log.
                            if (SqlReaderHasRows.HasRows(reader))
                            {
                                while (SqlReaderRead.Read(reader))
                                {
                                    // Any exception while reading a row goes to the outer catch;
                                    // the finally block below disposes the reader first.
                                    DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(213465), LockToken.Invoke(reader, StringPool.ReadPackedString(47776)), LockToken.Invoke(reader, StringPool.ReadPackedString(213540)), LockToken.Invoke(reader, StringPool.ReadPackedString(213559))));
                                }
                                SqlReaderClose.Close(reader);
                            }
                            else
                            {
                                DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213582));
                            }
                        }
                        finally
                        {
                            // Close runs only on the row branch; this disposal also covers the
                            // empty branch and every exception path.
                            if (reader != null)
                            {
                                Disposer.Dispose(reader);
                            }
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213609));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(213666), ex);
            }
        }

        /// <summary>
        /// Returns whether the current Windows principal is in a built-in role read from
        /// EmbeddedData; on a null identity or any exception it returns the default read first.
        /// </summary>
        private static bool IsAdministrator()
        {
            bool isAdministrator = EmbeddedData.ReadInt32(50584) != 0;
            try
            {
                System.Security.Principal.WindowsIdentity identity = WindowsIdentity.GetCurrent();
                if (identity != null)
                {
                    System.Security.Principal.WindowsPrincipal principal = WindowsPrincipalFactory.Create(identity);
                    isAdministrator = PrincipalRoleCheck.IsInRole(principal, (System.Security.Principal.WindowsBuiltInRole)EmbeddedData.ReadInt32(50588));
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged on the class Log, gated by its error level, and the default
                // is returned.
                if (LogErrorLevel.IsErrorEnabled(Log))
                {
                    ErrorLogWriter.Write(Log, ex);
                }
            }
            return isAdministrator;
        }
        /// <summary>
        /// Logs the prefix, the context's connection string and one more value read from the
        /// context through InstanceHolder1397.
        /// </summary>
        public static void LogLightSpeedContext(ILog logger, string prefix, WpSoftDatabase context)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213705));
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211266), prefix));
                        DebugLogWriter.Debug(logger, TwoValueFormat.Format(StringPool.ReadPackedString(213762), ConnectionStringReader.GetConnectionString(context), InstanceHolder1397.Invoke(context)));
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213845));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(213904), ex);
            }
        }

        /// <summary>
        /// Runs one pooled command text on the caller's connection and logs every column of every
        /// row as index, name and value. The connection is used as passed; nothing here opens or
        /// closes it.
        /// </summary>
        public static void LogLinkedServers(ILog logger, SqlConnection connection)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(213945));
                        try
                        {
                            SqlCommand command = SqlCommandFactory.Create(StringPool.ReadPackedString(213994), connection);
                            try
                            {
                                SqlDataReader reader = SqlCommandReader.ExecuteReader(command);
                                try
                                {
                                    if (SqlReaderHasRows.HasRows(reader))
                                    {
                                        while (SqlReaderRead.Read(reader))
                                        {
                                            // Writes one debug line for each column of each row;
                                            // for example, 2 rows of 3 columns give 6 lines when
                                            // the loop visits every column.
                                            for (int column = EmbeddedData.ReadInt32(50592); column < SqlReaderFieldCount.GetFieldCount(reader); column += EmbeddedData.ReadInt32(50596))
                                            {
                                                DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(214027), column, SqlReaderFieldName.GetName(reader, column), SqlReaderFieldValue.GetValue(reader, column)));
                                            }
                                        }
                                        SqlReaderClose.Close(reader);
                                    }
                                    else
                                    {
                                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214104));
                                    }
                                }
                                finally
                                {
                                    if (reader != null)
                                    {
                                        Disposer.Dispose(reader);
                                    }
                                }
                            }
                            finally
                            {
                                if (command != null)
                                {
                                    Disposer.Dispose(command);
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // This inner catch logs to the caller's logger with its own text, so
                            // the closing line after it is still written when the query fails.
                            LogErrorWriter.Error(logger, StringPool.ReadPackedString(214149), ex);
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214194));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(214245), ex);
            }
        }

        /// <summary>
        /// Same shape as LogLinkedServers with a different pooled command text and a while loop
        /// over columns; it shares the outer error text with LogLinkedServers.
        /// </summary>
        public static void LogAvailableServers(ILog logger, SqlConnection connection)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214278));
                        try
                        {
                            SqlCommand command = SqlCommandFactory.Create(StringPool.ReadPackedString(214333), connection);
                            try
                            {
                                SqlDataReader reader = SqlCommandReader.ExecuteReader(command);
                                try
                                {
                                    if (SqlReaderHasRows.HasRows(reader))
                                    {
                                        while (SqlReaderRead.Read(reader))
                                        {
                                            int column = EmbeddedData.ReadInt32(50600);
                                            while (column < SqlReaderFieldCount.GetFieldCount(reader))
                                            {
                                                DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(214360), column, SqlReaderFieldName.GetName(reader, column), SqlReaderFieldValue.GetValue(reader, column)));
                                                column += EmbeddedData.ReadInt32(50604);
                                            }
                                        }
                                        SqlReaderClose.Close(reader);
                                    }
                                    else
                                    {
                                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214439));
                                    }
                                }
                                finally
                                {
                                    if (reader != null)
                                    {
                                        Disposer.Dispose(reader);
                                    }
                                }
                            }
                            finally
                            {
                                if (command != null)
                                {
                                    Disposer.Dispose(command);
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            LogErrorWriter.Error(logger, StringPool.ReadPackedString(214490), ex);
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214529));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(214245), ex);
            }
        }

        /// <summary>
        /// Logs the prefix and, unless jap matches NullEntity.Entity under object.Equals, its
        /// Stichtag, required Guid, related entity and workspace index; otherwise it writes one
        /// fixed line.
        /// </summary>
        public static void LogJap(ILog logger, string prefix, Jahresabschluss jap)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214586));
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211266), prefix));
                        if (!object.Equals(jap, NullEntity.Entity))
                        {
                            // EntityIdReader.GetRequiredGuid is read here and is named as a
                            // required value; an exception from it goes to the outer catch and
                            // skips the closing line.
                            DebugLogWriter.Debug(logger, TwoValueFormat.Format(StringPool.ReadPackedString(214615), StichtagReader.GetStichtag(jap), EntityIdReader.GetRequiredGuid(jap)));
                            // The related entity is logged only when it passes the same check
                            // against NullEntity.Entity.
                            if (!object.Equals(InstanceHolder0726.Invoke(jap), NullEntity.Entity))
                            {
                                InternalHolder86.Call(logger, StringPool.ReadPackedString(214658), InstanceHolder0726.Invoke(jap));
                            }
                            // The workspace index is passed on with the logger and the same prefix
                            // after the related entity has been handled.
                            SingletonHolder0894.Call(logger, prefix, WorkspaceIndex.Invoke(jap));
                        }
                        else
                        {
                            DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214681));
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214704));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(214735), ex);
            }
        }

        /// <summary>
        /// Logs two values of the client entity, or a fixed line when the check against
        /// NullEntity.Entity fails.
        /// </summary>
        public static void LogMandant(ILog logger, string prefix, Mandant mandant)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214748));
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211266), prefix));
                        // The closing line below is written on both branches.
                        if (!object.Equals(mandant, NullEntity.Entity))
                        {
                            DebugLogWriter.Debug(logger, TwoValueFormat.Format(StringPool.ReadPackedString(214785), InstanceHolder1028.Invoke(mandant), EntityIdReader.GetRequiredGuid(mandant)));
                        }
                        else
                        {
                            DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214826));
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214857));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(214896), ex);
            }
        }

        /// <summary>
        /// Logs six connection values in two formatted lines, or one fixed line when the connection
        /// is null.
        /// </summary>
        public static void LogSqlConnection(ILog logger, string prefix, SqlConnection connection)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(214917));
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211266), prefix));
                        if (connection != null)
                        {
                            DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(214966), SingletonHolder1299.Invoke(connection), MainRing.Invoke(connection), SingletonHolder492.Invoke(connection)));
                            DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(215055), Slot1052.Invoke(connection), InstanceHolder0718.Invoke(connection), MenuBuilder2.Invoke(connection)));
                        }
                        else
                        {
                            DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215142));
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215179));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(215230), ex);
            }
        }

        /// <summary>
        /// Logs three command values, then passes the prefix and a value read from the command by
        /// StaticHolder1097 on to InstanceHolder0576.Call; a null command gets one fixed line.
        /// </summary>
        public static void LogSqlCommand(ILog logger, string prefix, SqlCommand command)
        {
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215263));
                        DebugLogWriter.Debug(logger, TwoStringConcat.Concat(StringPool.ReadPackedString(211266), prefix));
                        if (command != null)
                        {
                            DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(215306), InstanceHolder0513.Invoke(command), SingletonHolder0056.Invoke(command), DayHelper.Invoke(command)));
                            InstanceHolder0576.Call(logger, prefix, StaticHolder1097.Invoke(command));
                        }
                        else
                        {
                            DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215377));
                        }
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215408));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(215453), ex);
            }
        }


        public static WindowsIdentity CurrentUser
        {
            get
            {
                // The field is read into a local once, so the getter returns the identity it saw
                // or fetched; two threads arriving together may both call GetCurrent, and the last
                // write stays in the field.
                WindowsIdentity user = currentUser;
                if (user == null)
                {
                    user = WindowsIdentity.GetCurrent();
                    currentUser = user;
                }
                return user;
            }
        }

        public static WindowsPrincipal CurrentPrincipal
        {
            get
            {
                // Unlike CurrentUser, the field is read again for the return, and the principal is
                // built from its own GetCurrent call rather than from CurrentUser.
                if (currentPrincipal == null)
                {
                    currentPrincipal = WindowsPrincipalFactory.Create(WindowsIdentity.GetCurrent());
                }
                return currentPrincipal;
            }
        }

        /// <summary>
        /// Returns the default from EmbeddedData unless the logger is non-null with debug enabled,
        /// so the result reflects the ACL only when debug logging is on.
        /// </summary>
        private static bool HasRights(ILog logger, DirectoryInfo directory, FileSystemRights rights)
        {
            bool hasRights = EmbeddedData.ReadInt32(50608) != 0;
            try
            {
                if (logger != null && DebugLogCheck.IsDebugEnabled(logger))
                {
                    DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215480));
                    // Rules are requested with SecurityIdentifier as the target type, so every
                    // identity comes back as a SID; CheckRights compares it with the user's SID
                    // and casts it to SecurityIdentifier, which depends on this. The two include
                    // flags come from EmbeddedData.
                    AuthorizationRuleCollection rules = AccessRulesReader.GetAccessRules(DirectorySecurityReader.GetAccessControl(directory), EmbeddedData.ReadInt32(50612) != 0, EmbeddedData.ReadInt32(50616) != 0, Type.GetTypeFromHandle(SecurityIdentifierTypeHelper.TypeHandleOfSecurityIdentifier()));
                    hasRights = CheckRights(rights, rules);
                    DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(215545), IdentityName.GetName(WindowsIdentity.GetCurrent()), hasRights, FileSystemInfoFullName.GetFullName(directory)));
                    DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215638));
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including one while reading the ACL, is logged on the class Log and
                // the default is returned.
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(215705), ex);
            }
            return hasRights;
        }

        /// <summary>
        /// Same flow as the directory overload, with the two conditions nested; it reads the file's
        /// ACL and logs the file's full path.
        /// </summary>
        private static bool HasRights(ILog logger, FileInfo file, FileSystemRights rights)
        {
            bool hasRights = EmbeddedData.ReadInt32(50620) != 0;
            try
            {
                if (logger != null)
                {
                    if (DebugLogCheck.IsDebugEnabled(logger))
                    {
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215754));
                        AuthorizationRuleCollection rules = AccessRulesReader.GetAccessRules(FileSecurityReader.GetAccessControl(file), EmbeddedData.ReadInt32(50624) != 0, EmbeddedData.ReadInt32(50628) != 0, Type.GetTypeFromHandle(SecurityIdentifierTypeHelper.TypeHandleOfSecurityIdentifier()));
                        hasRights = CheckRights(rights, rules);
                        DebugLogWriter.Debug(logger, ThreeValueFormat.Format(StringPool.ReadPackedString(215545), IdentityName.GetName(WindowsIdentity.GetCurrent()), hasRights, FileSystemInfoFullName.GetFullName(file)));
                        DebugLogWriter.Debug(logger, StringPool.ReadPackedString(215809));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogErrorWriter.Error(Log, StringPool.ReadPackedString(215866), ex);
            }
            return hasRights;
        }

        /// <summary>
        /// Scans access rules that apply to the current user and decides whether they grant all
        /// requested rights, treating explicit and inherited rules of two access types differently.
        /// </summary>
        private static bool CheckRights(FileSystemRights rights, AuthorizationRuleCollection rules)
        {
            // The three flags start from values in EmbeddedData; each is changed only by a rule
            // that matches the user and covers all requested rights.
            bool allowed = (byte)EmbeddedData.ReadInt32(50632) != 0;
            bool inheritedAllowed = (byte)EmbeddedData.ReadInt32(50636) != 0;
            bool inheritedDenied = EmbeddedData.ReadInt32(50640) != 0;
            for (int index = EmbeddedData.ReadInt32(50644); index < AuthorizationRuleCount.GetCount(rules); index += EmbeddedData.ReadInt32(50672))
            {
                FileSystemAccessRule rule = FileSystemAccessRuleCaster.TryCastToFileSystemAccessRule(AuthorizationRuleAt.GetRule(rules, index));
                if (rule != null)
                {
                    if (SecurityIdentifierInequality.AreNotEqual(IdentityUser.GetUser(WindowsIdentity.GetCurrent()), NoSecurityIdentifier.SecurityIdentity))
                    {
                        // A rule applies when its identity equals the user's SID, or when the
                        // principal from SingletonHolder1013.Call passes the role check for that
                        // rule's SID.
                        if (InstanceEquality.AreEqual(IdentityUser.GetUser(WindowsIdentity.GetCurrent()), RuleIdentity.GetIdentityReference(rule)) || PrincipalSidCheck.IsInRole(SingletonHolder1013.Call(), SecurityIdentifierCasts.CastToSecurityIdentifier(RuleIdentity.GetIdentityReference(rule))))
                        {
                            // The two access types are told apart by values from EmbeddedData. For
                            // this first type, an explicit covering rule returns at once, while an
                            // inherited one only sets inheritedDenied.
                            if (AccessRuleType.GetAccessControlType(rule).Equals((AccessControlType)EmbeddedData.ReadInt32(50648)))
                            {
                                // Mask test: a rule granting Read|Write with Read requested gives
                                // (Read|Write)&Read == Read, a match; with Read|Delete requested
                                // it gives Read, no match. Partial coverage never counts.
                                if ((FileSystemRightsReader.GetRights(rule) & rights) == rights)
                                {
                                    if (RuleInheritance.IsInherited(rule))
                                    {
                                        inheritedDenied = EmbeddedData.ReadInt32(50652) != 0;
                                    }
                                    else
                                    {
                                        // This return ends the scan, so an explicit covering rule
                                        // of the first type wins over any rule later in the
                                        // collection.
                                        return EmbeddedData.ReadInt32(50656) != 0;
                                    }
                                }
                            }
                            else if (AccessRuleType.GetAccessControlType(rule).Equals((AccessControlType)EmbeddedData.ReadInt32(50660)))
                            {
                                // For the second type, covering rules only set flags; the scan
                                // continues and the outcome is settled after the loop.
                                if ((FileSystemRightsReader.GetRights(rule) & rights) == rights)
                                {
                                    if (RuleInheritance.IsInherited(rule))
                                    {
                                        inheritedAllowed = (byte)EmbeddedData.ReadInt32(50664) != 0;
                                    }
                                    else
                                    {
                                        allowed = (byte)EmbeddedData.ReadInt32(50668) != 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // An explicit covering rule of the second type decides first. Failing that, an
            // inherited one decides by comparing inheritedDenied with an EmbeddedData value, and
            // otherwise a default is returned. An inherited first-type rule therefore matters only
            // when an inherited second-type rule was seen and no explicit one.
            if (allowed)
            {
                return EmbeddedData.ReadInt32(50676) != 0;
            }
            if (inheritedAllowed)
            {
                return (inheritedDenied ? 1 : 0) == EmbeddedData.ReadInt32(50680);
            }
            return EmbeddedData.ReadInt32(50684) != 0;
        }
    }
}
