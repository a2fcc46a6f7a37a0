/*
 * Checks at startup whether the configured database can be reached and, outside terminal-server
 * mode, tries to recover when it cannot. ConnectionWorker does this through a
 * BackgroundWorker-style pair of handlers: RunConnectionCheck logs the current settings, tests the
 * connection and may change and save the settings. The outcome travels through the event arguments
 * to OnConnectionCheckCompleted, which passes it to MainWindow.RunStartupSequence. The remaining
 * nested classes are small holders that carry a Guid, entity or document, plus two predicates that
 * compare document Guids.
 */
using Holders;

namespace GarlaLio
{
    internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {

        /// <summary>
        /// Wraps one Guid in a reference-type object whose public field is read and written
        /// directly, without checks.
        /// </summary>
        private sealed class GuidCapture
        {
            public System.Guid Id;

            public GuidCapture()
            {
            }
        }

        /// <summary>
        /// Holds one Jahresabschluss entity in a public field, with no validation or copying.
        /// </summary>
        private sealed class AnnualStatementCapture
        {
            public GarlaLio.Models.Entities.Jahresabschluss AnnualStatement;

            public AnnualStatementCapture()
            {
            }
        }

        /// <summary>
        /// Holds one LastOpenedJahresabschluss entity in a public field.
        /// </summary>
        private sealed class LastOpenedCapture
        {
            public GarlaLio.Models.Entities.LastOpenedJahresabschluss LastOpened;

            public LastOpenedCapture()
            {
            }
        }

        /// <summary>
        /// Succeeded carries the check result from the work handler to the completion handler.
        /// Owner must be assigned before OnConnectionCheckCompleted runs, because that handler
        /// calls into it without a null check.
        /// </summary>
        private sealed class ConnectionWorker
        {
            public bool Succeeded;
            public MainWindow Owner;

            public ConnectionWorker()
            {
            }

            /// <summary>
            /// Meant as a DoWork handler. Every path, including an exception, ends by storing
            /// Succeeded in e.Result.
            /// </summary>
            internal void RunConnectionCheck(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                try
                {
                    // The message is built only when info logging is on, so the settings are not
                    // read for nothing. Pooled labels are interleaved with the connection type,
                    // client data file and server name, then joined into one line.
                    if (LogInfoLevel.IsInfoEnabled(MainWindow.Logger))
                    {
                        log4net.ILog logger = MainWindow.Logger;
                        string[] parts = StringArrayFactory.NewStringArray(EmbeddedData.GetInt(120344));
                        parts[EmbeddedData.GetInt(120348)] = StringPool.GetString2(534382);
                        parts[EmbeddedData.GetInt(120352)] = ConnectionTypeReader.GetConnectionType(SettingsAccess.GetSettings());
                        parts[EmbeddedData.GetInt(120356)] = StringPool.GetString2(534423);
                        parts[EmbeddedData.GetInt(120360)] = ClientDataFileReader.GetClientDataFile(SettingsAccess.GetSettings());
                        parts[EmbeddedData.GetInt(120364)] = StringPool.GetString2(534468);
                        parts[EmbeddedData.GetInt(120368)] = ServerNameReader.GetServerName(SettingsAccess.GetSettings());
                        parts[EmbeddedData.GetInt(120372)] = StringPool.GetString2(68992);
                        LogInfoWriter.Info(logger, StringPartsConcat.Concat(parts));
                    }
                    // In terminal-server mode the connection is only tested and reported. No
                    // fallback or local attach is attempted.
                    if (TerminalServerSetting.IsTerminalServer(SettingsAccess.GetSettings()))
                    {
                        if (LogInfoLevel.IsInfoEnabled(MainWindow.Logger))
                        {
                            LogInfoWriter.Info(MainWindow.Logger, StringPool.GetString2(534497));
                        }
                        if (!ProgramContext.GetCurrentContext().TestDefaultDatabaseConnection())
                        {
                            // On failure Succeeded takes a stored flag value. When the test
                            // passes, Succeeded is left as it was.
                            Succeeded = EmbeddedData.GetInt(120376) != 0;
                            if (LogWarnLevel.IsWarnEnabled(MainWindow.Logger))
                            {
                                WarningLogWriter.Write(MainWindow.Logger, StringPool.GetString2(534627));
                            }
                        }
                    }
                    else
                    {
                        if (LogInfoLevel.IsInfoEnabled(MainWindow.Logger))
                        {
                            LogInfoWriter.Info(MainWindow.Logger, StringPool.GetString2(534777));
                        }
                        // Outside terminal-server mode a failed test starts a recovery chain:
                        // switch the connection type, retest, and then attach a local database if
                        // still needed.
                        if (!ProgramContext.GetCurrentContext().TestDefaultDatabaseConnection())
                        {
                            // The setting is a string, so it is compared with the enum member's
                            // ToString name. object.Equals returns false when the setting is null,
                            // so neither branch runs in that case.
                            if (object.Equals(ConnectionTypeReader.GetConnectionType(SettingsAccess.GetSettings()), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120380)).ToString()))
                            {
                                if (LogWarnLevel.IsWarnEnabled(MainWindow.Logger))
                                {
                                    WarningLogWriter.Write(MainWindow.Logger, StringPool.GetString2(534862));
                                }
                                // The DbContext gets the new connection string first so the retest
                                // below uses it. Then the settings record the type and are saved,
                                // so the switch persists.
                                DatabaseConnectionSetter.SetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext()), ProgramContext.GetCurrentContext().BuildConnectionStringFor((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120384)));
                                ConnectionTypeSetter.SetConnectionType(SettingsAccess.GetSettings(), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120388)).ToString());
                                SettingsPersistence.Save(SettingsAccess.GetSettings());
                            }
                            else if (object.Equals(ConnectionTypeReader.GetConnectionType(SettingsAccess.GetSettings()), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120392)).ToString()))
                            {
                                if (LogWarnLevel.IsWarnEnabled(MainWindow.Logger))
                                {
                                    WarningLogWriter.Write(MainWindow.Logger, StringPool.GetString2(535064));
                                }
                                // Same three steps as the branch above, for the other connection
                                // type: set the context's connection string, record the type,
                                // save.
                                DatabaseConnectionSetter.SetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext()), ProgramContext.GetCurrentContext().BuildConnectionStringFor((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120396)));
                                ConnectionTypeSetter.SetConnectionType(SettingsAccess.GetSettings(), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120400)).ToString());
                                SettingsPersistence.Save(SettingsAccess.GetSettings());
                            }
                            // The retest covers both a switched type and an unchanged one. Only a
                            // second failure leads to attaching the database.
                            if (!ProgramContext.GetCurrentContext().TestDefaultDatabaseConnection())
                            {
                                if (LogWarnLevel.IsWarnEnabled(MainWindow.Logger))
                                {
                                    WarningLogWriter.Write(MainWindow.Logger, StringPool.GetString2(535266));
                                }
                                // Connects to the default local instance with the default user and
                                // password.
                                Microsoft.SqlServer.Management.Smo.Server server = GarlaLio.WpSingleton.ConnectToServerWithLogin(DefaultDatabaseUser.GetUser(), DefaultDatabasePassword.GetPassword(), DefaultLocalInstance.GetInstanceName());
                                // The client data file path is built from the current directory,
                                // the default database name and two pooled strings. It is saved to
                                // settings before the attach.
                                ClientDataFileSetter.SetClientDataFile(SettingsAccess.GetSettings(), FourStringConcat.Concat(CurrentDirectoryReader.GetCurrentDirectory(), StringPool.GetString2(26482), DefaultDatabaseName.GetName(), StringPool.GetString2(48034)));
                                ConnectionTypeSetter.SetConnectionType(SettingsAccess.GetSettings(), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120404)).ToString());
                                SettingsPersistence.Save(SettingsAccess.GetSettings());
                                // The attach reads the file path back from the settings just
                                // saved. Its return value becomes the overall result.
                                Succeeded = GarlaLio.WpSingleton.AttachDatabase(server, DefaultDatabaseName.GetName(), ClientDataFileReader.GetClientDataFile(SettingsAccess.GetSettings()));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception is logged, when error logging is enabled, rather than
                    // rethrown. Succeeded then takes a stored flag value, so the completion
                    // handler still receives a result.
                    if (LogErrorLevel.IsErrorEnabled(MainWindow.Logger))
                    {
                        ErrorLogWriter.Write(MainWindow.Logger, ex);
                    }
                    Succeeded = EmbeddedData.GetInt(120408) != 0;
                }
                WorkResultSetter.SetResult(e, Succeeded);
            }

            internal void OnConnectionCheckCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                // Reads the bool back from the completed event's Result and hands it to the owner,
                // which continues startup based on it.
                Succeeded = (bool)WorkerResultReader.GetResult(e);
                Owner.RunStartupSequence(Succeeded);
            }
        }

        /// <summary>
        /// Predicate that tests whether a document's parent id equals the id of the captured
        /// Document.
        /// </summary>
        private sealed class DocumentGuidFilter
        {
            public GarlaLio.Models.Entities.WpDocument Document;

            public DocumentGuidFilter()
            {
            }

            internal bool IsDocumentMatch(GarlaLio.Models.Entities.WpDocument document)
            {
                System.Nullable<System.Guid> referenceId = DocumentParentId.GetParentId(document);
                // The captured Document's id is read before the null check, so that read happens
                // even for documents without a parent.
                System.Guid documentId = EntityIdReader.GetRequiredGuid(Document);
                if (!NullableHasValue.HasValue(ref referenceId))
                {
                    // A document with no parent id gets a fixed stored flag value instead of a
                    // comparison.
                    return EmbeddedData.GetInt(120412) != 0;
                }
                return GuidEquality.AreEqual(NullableValue.GetValue(ref referenceId), documentId);
            }
        }

        private sealed class DocumentIdFilter
        {
            public GarlaLio.Models.Entities.WpDocument Document;

            public DocumentIdFilter()
            {
            }

            /// <summary>
            /// Predicate that is true when the given id equals the captured Document's required
            /// Guid.
            /// </summary>
            internal bool MatchesDocumentId(System.Guid id)
            {
                return GuidEquality.AreEqual(id, EntityIdReader.GetRequiredGuid(Document));
            }
        }

        /// <summary>
        /// Holds a single reference Guid in a public field.
        /// </summary>
        private sealed class DocumentFilter
        {
            public System.Guid ReferenceId;

            public DocumentFilter()
            {
            }
        }
    }
}
