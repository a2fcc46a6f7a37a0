using Holders;

namespace GarlaLio
{
    internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Holds the state shared by one checkout/checkin run: the owning window and the two flags
        /// that choose how the transfer runs.
        /// </summary>
        private sealed class CheckoutCheckinContext
        {
            public MainWindow Owner;
            public bool UseExistingTransfer;
            public bool SkipValidation;

            public CheckoutCheckinContext()
            {
            }

            /// <summary>
            /// Runs when the background work finishes, whether or not the transfer threw. It only
            /// resets the progress window's state and does not look at e.Error or e.Result.
            /// </summary>
            internal void HandleWorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                SingletonHolder0162.SetState(Owner._progressWindow, EmbeddedData.GetInt(120332) != 0);
            }
        }

        /// <summary>
        /// Carries the inputs for one transfer run on a BackgroundWorker thread. All fields must be
        /// set before the worker starts, because RunTransfer reads them without checks.
        /// </summary>
        private sealed class TransferWorkContext
        {
            public GarlaLio.DataTransfer.CheckInOut Transfer;
            public GarlaLio.Models.Entities.Jahresabschluss AnnualStatement;
            public string ConnectionName;
            public MainWindow.CheckoutCheckinContext Context;

            public TransferWorkContext()
            {
            }

            /// <summary>
            /// Runs on the worker thread. Status events from the transfer therefore reach
            /// DtmTransferStatusChanged on that thread, not on the UI thread.
            /// </summary>
            internal void RunTransfer(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                // The status handler is attached before either transfer path starts. Attaching it
                // later would miss the first progress reports.
                SingletonHolder0225.AddTransferStatusChanged(Transfer, new System.EventHandler<GarlaLio.DataTransfer.TransferStatusEventArgs>(Context.Owner.DtmTransferStatusChanged));
                // UseExistingTransfer selects the path that takes the connection name and the
                // validation flag. The other path only takes the transfer object and the
                // statement.
                if (Context.UseExistingTransfer)
                {
                    SingletonHolder0033.TransferInto(Transfer, AnnualStatement, ConnectionName, Context.SkipValidation);
                }
                else
                {
                    bool transferred = SingletonHolder0396.Transfer(Transfer, AnnualStatement);
                }
            }
        }

        private sealed class GuidCapture
        {
            public System.Guid Id;

            public GuidCapture()
            {
            }
        }

        /// <summary>
        /// Builds menu entries that all share one Command. Command and Owner must be set before
        /// either Create method is called.
        /// </summary>
        private sealed class MenuItemFactory
        {
            public System.Windows.Input.ICommand Command;
            public MainWindow Owner;

            public MenuItemFactory()
            {
            }

            /// <summary>
            /// Returns the shared IndentGuide.ContextMenuItem when no entry applies. So callers can
            /// get the same instance back for several tabs.
            /// </summary>
            internal System.Windows.Controls.MenuItem CreateDocumentMenuItem(System.Windows.Controls.TabItem tabItem, GarlaLio.Documents.WpBasicPage page)
            {
                System.Windows.Controls.MenuItem result = IndentGuide.ContextMenuItem;

                GarlaLio.Documents.WpBasicPage resolvedPage = SharedHolder056.ResolvePage(page, tabItem);
                // An entry is built whenever Command is not the owner's special command. For that
                // command, it is built only if a page resolves and is applicable.
                if (Command != StaticHolder0746.GetCommand(Owner) || resolvedPage != null && Aperture.IsApplicable(resolvedPage))
                {
                    object header = Holder16.GetHeader(tabItem);
                    string headerText;
                    if (header == null)
                    {
                        headerText = null;
                    }
                    else
                    {
                        headerText = SharedHolder0192.ConvertToString(header);
                    }
                    // A null or unconvertible header becomes "" so PageRequest never gets a null
                    // title. The menu header itself still shows the raw header object.
                    if (headerText == null)
                    {
                        headerText = "";
                    }
                    MainWindow.PageRequest request = new MainWindow.PageRequest(headerText, resolvedPage);
                    System.Windows.Controls.MenuItem item = StateHolder79.CreateMenuItem();
                    InstanceHolder575.SetHeader(item, Holder16.GetHeader(tabItem));
                    SharedHolder0034.SetCommand(item, Command);
                    InstanceHolder0410.SetCommandParameter(item, request);
                    result = item;
                }
                return result;
            }

            /// <summary>
            /// The label is chosen in this order: document name if it is not empty, else template
            /// name when both document and template exist, else the page title, else the default
            /// label when page is null.
            /// </summary>
            internal System.Windows.Controls.MenuItem CreateFileMenuItem(GarlaLio.Documents.WpBasicPage page)
            {
                string label = StringHolder82.Label;
                if (page != null
                    && InstanceHolder0873.AreNotEqual(null, SingletonHolder57.GetDocument(page))
                    && InstanceHolder0873.AreNotEqual(null, StaticHolder0433.GetTemplate(page)))
                {
                    // An empty document name falls back to the template name. For example,
                    // document "" with template "Balance" gives the label "Balance".
                    label = InstanceHolder1267.IsNullOrEmpty(SharedHolder1003.GetDocumentName(SingletonHolder57.GetDocument(page))) ? SharedHolder0564.GetTemplateName(StaticHolder0433.GetTemplate(page)) : SharedHolder1003.GetDocumentName(SingletonHolder57.GetDocument(page));
                }
                else if (page != null)
                {
                    label = InstanceHolder05012.GetTitle(page);
                }
                System.Windows.Controls.MenuItem item = StateHolder79.CreateMenuItem();
                InstanceHolder575.SetHeader(item, label);
                SharedHolder0034.SetCommand(item, Command);
                // The request carries the same label shown in the menu, so the command handler
                // sees the text the user clicked.
                InstanceHolder0410.SetCommandParameter(item, new MainWindow.PageRequest(label, page));
                return item;
            }
        }

        private sealed class AnnualStatementCapture
        {
            public GarlaLio.Models.Entities.Jahresabschluss AnnualStatement;

            public AnnualStatementCapture()
            {
            }
        }

        private sealed class LastOpenedCapture
        {
            public GarlaLio.Models.Entities.LastOpenedJahresabschluss LastOpened;

            public LastOpenedCapture()
            {
            }
        }

        /// <summary>
        /// Matches settings to one numbered menu item by comparing the setting name with the menu
        /// item's name.
        /// </summary>
        private sealed class MenuItemFilter
        {
            public MinoTia.SynMenuItemNumbered MenuItem;

            public MenuItemFilter()
            {
            }

            internal bool IsMatchingSetting(GarlaLio.Models.Entities.WpSetting setting)
            {
                return StringContains.IsStringEqual(RosemaryMarker.GetSettingName(setting), SingletonHolder63.GetMenuItemName(MenuItem));
            }
        }

        private sealed class AttachmentFilter
        {
            public GarlaLio.Models.Entities.WpDocument Document;
            public string FileName;

            public AttachmentFilter()
            {
            }

            /// <summary>
            /// An attachment with no file name returns a fixed result. An exact name match also
            /// returns a fixed result. Anything else goes to MatchesFileName for a looser
            /// comparison.
            /// </summary>
            internal bool IsAttachmentMatch(GarlaLio.Models.Entities.Attachment attachment)
            {
                if (SingletonHolder1036.GetFileName(attachment) != null)
                {
                    if (!StringContains.IsStringEqual(SingletonHolder1036.GetFileName(attachment), FileName))
                    {
                        return StaticHolder056.MatchesFileName(SingletonHolder1036.GetFileName(attachment), FileName);
                    }
                    return EmbeddedData.GetInt(120336) != 0;
                }
                return EmbeddedData.GetInt(120340) != 0;
            }
        }

        private sealed class ConnectionWorker
        {
            public bool Succeeded;
            public MainWindow Owner;

            public ConnectionWorker()
            {
            }

            /// <summary>
            /// Runs on a BackgroundWorker thread. Server mode only tests the connection. Local mode
            /// may switch the connection type, and as a last step attaches the database file.
            /// </summary>
            internal void RunConnectionCheck(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                // Any exception, including a failed attach or login, is logged and turned into a
                // fixed result. The completed handler therefore always gets a bool in e.Result.
                try
                {
                    // The startup log line is built as alternating label and value pieces:
                    // connection type, database name, then server name.
                    if (Singleton64.IsInfoEnabled(MainWindow.Logger))
                    {
                        log4net.ILog logger = MainWindow.Logger;
                        string[] parts = StringArrayFactory.NewStringArray(EmbeddedData.GetInt(120344));
                        parts[EmbeddedData.GetInt(120348)] = StringPool.GetString2(534382);
                        parts[EmbeddedData.GetInt(120352)] = SelfHolder018.GetConnectionType(XylemMarker.GetSettings());
                        parts[EmbeddedData.GetInt(120356)] = StringPool.GetString2(534423);
                        parts[EmbeddedData.GetInt(120360)] = RouteHandler.GetDatabaseName(XylemMarker.GetSettings());
                        parts[EmbeddedData.GetInt(120364)] = StringPool.GetString2(534468);
                        parts[EmbeddedData.GetInt(120368)] = InstanceHolder1314.GetServerName(XylemMarker.GetSettings());
                        parts[EmbeddedData.GetInt(120372)] = StringPool.GetString2(68992);
                        TokenMapper.Info(logger, Painter.Concat(parts));
                    }
                    if (SelfHolder088.IsServerMode(XylemMarker.GetSettings()))
                    {
                        if (Singleton64.IsInfoEnabled(MainWindow.Logger))
                        {
                            TokenMapper.Info(MainWindow.Logger, StringPool.GetString2(534497));
                        }
                        // In server mode a failed test only sets the result and logs a warning. No
                        // local fallback is tried.
                        if (!Holder0103.GetCurrentContext().TestDefaultDatabaseConnection())
                        {
                            Succeeded = EmbeddedData.GetInt(120376) != 0;
                            if (ComponentHolder21.IsWarnEnabled(MainWindow.Logger))
                            {
                                InstanceHolder634.Warn(MainWindow.Logger, StringPool.GetString2(534627));
                            }
                        }
                    }
                    else
                    {
                        if (Singleton64.IsInfoEnabled(MainWindow.Logger))
                        {
                            TokenMapper.Info(MainWindow.Logger, StringPool.GetString2(534777));
                        }
                        // In local mode a failed test first tries switching between two connection
                        // types. Whatever it switches to is written to the settings and saved
                        // before the retest.
                        if (!Holder0103.GetCurrentContext().TestDefaultDatabaseConnection())
                        {
                            if (SingletonHolder0432.AreStringsEqual(SelfHolder018.GetConnectionType(XylemMarker.GetSettings()), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120380)).ToString()))
                            {
                                if (ComponentHolder21.IsWarnEnabled(MainWindow.Logger))
                                {
                                    InstanceHolder634.Warn(MainWindow.Logger, StringPool.GetString2(534862));
                                }
                                Relay.SetConnectionString(SingletonHolder0692.GetConnectionSettings(Holder0103.GetCurrentContext()), Holder0103.GetCurrentContext().BuildConnectionStringFor((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120384)));
                                InstanceHolder06512.SetConnectionType(XylemMarker.GetSettings(), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120388)).ToString());
                                SharedHolder0302.Save(XylemMarker.GetSettings());
                            }
                            else if (SingletonHolder0432.AreStringsEqual(SelfHolder018.GetConnectionType(XylemMarker.GetSettings()), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120392)).ToString()))
                            {
                                if (ComponentHolder21.IsWarnEnabled(MainWindow.Logger))
                                {
                                    InstanceHolder634.Warn(MainWindow.Logger, StringPool.GetString2(535064));
                                }
                                Relay.SetConnectionString(SingletonHolder0692.GetConnectionSettings(Holder0103.GetCurrentContext()), Holder0103.GetCurrentContext().BuildConnectionStringFor((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120396)));
                                InstanceHolder06512.SetConnectionType(XylemMarker.GetSettings(), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120400)).ToString());
                                SharedHolder0302.Save(XylemMarker.GetSettings());
                            }
                            // The second test covers both the switched connection and an unchanged
                            // one. Attaching is the last resort.
                            if (!Holder0103.GetCurrentContext().TestDefaultDatabaseConnection())
                            {
                                if (ComponentHolder21.IsWarnEnabled(MainWindow.Logger))
                                {
                                    InstanceHolder634.Warn(MainWindow.Logger, StringPool.GetString2(535266));
                                }
                                // The settings are rewritten to point at the database file and
                                // saved before AttachDatabase runs. If the attach fails, the saved
                                // settings still name the file.
                                Microsoft.SqlServer.Management.Smo.Server server = GarlaLio.WpSingleton.ConnectToServerWithLogin(StaticHolder021.GetServer(), StaticHolder068.GetUser(), StaticHolder0893.GetPassword());
                                InstanceHolder23.SetConnectionString(XylemMarker.GetSettings(), SingletonHolder1295.Concat(StaticHolder0983.GetDataSource(), StringPool.GetString2(26482), DatabaseFileHolder.GetFilePath(), StringPool.GetString2(48034)));
                                InstanceHolder06512.SetConnectionType(XylemMarker.GetSettings(), ((GarlaLio.Enums.ConnectionType)EmbeddedData.GetInt(120404)).ToString());
                                SharedHolder0302.Save(XylemMarker.GetSettings());
                                // Only this path and the server-mode failure assign Succeeded in
                                // the try block. On the other paths it keeps the value it had on
                                // entry.
                                Succeeded = GarlaLio.WpSingleton.AttachDatabase(server, DatabaseFileHolder.GetFilePath(), RouteHandler.GetDatabaseName(XylemMarker.GetSettings()));
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    if (InstanceHolder03811.IsErrorEnabled(MainWindow.Logger))
                    {
                        Holder0294.Error(MainWindow.Logger, ex);
                    }
                    Succeeded = EmbeddedData.GetInt(120408) != 0;
                }
                // The result travels through e.Result so that OnConnectionCheckCompleted can read
                // it on the UI thread.
                WorkResultHolder.SetResult(e, Succeeded);
            }

            internal void OnConnectionCheckCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                // Reads the result back from the event args rather than trusting the field, then
                // starts the startup sequence with it.
                Succeeded = (bool)SingletonHolder17.GetResult(e);
                Owner.RunStartupSequence(Succeeded);
            }
        }

        private sealed class DocumentGuidFilter
        {
            public GarlaLio.Models.Entities.WpDocument Document;

            public DocumentGuidFilter()
            {
            }

            /// <summary>
            /// Document's id is read on every call, before the reference id on the candidate is
            /// checked.
            /// </summary>
            internal bool IsDocumentMatch(GarlaLio.Models.Entities.WpDocument document)
            {
                System.Nullable<System.Guid> referenceId = DocumentGuidReader.GetReferenceId(document);
                System.Guid documentId = SingletonHolder0242.GetRequiredGuid(Document);
                if (!InstanceHolder12614.HasNoValue(ref referenceId))
                {
                    return EmbeddedData.GetInt(120412) != 0;
                }
                return InstanceHolder0885.AreEqual(SingletonSlot121.GetValue(ref referenceId), documentId);
            }
        }

        private sealed class DocumentIdFilter
        {
            public GarlaLio.Models.Entities.WpDocument Document;

            public DocumentIdFilter()
            {
            }

            /// <summary>
            /// True only when id equals the captured Document's required id.
            /// </summary>
            internal bool MatchesDocumentId(System.Guid id)
            {
                return InstanceHolder0885.AreEqual(id, SingletonHolder0242.GetRequiredGuid(Document));
            }
        }

        private sealed class DocumentFilter
        {
            public System.Guid ReferenceId;

            public DocumentFilter()
            {
            }
        }
    }
}
