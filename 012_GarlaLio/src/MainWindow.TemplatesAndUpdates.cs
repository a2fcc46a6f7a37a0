/*
 * Keeps the local template folder in step with the templates stored in a database, checks for a
 * newer program version, and opens documents from the menu. RunUpdateDoWork runs on a background
 * worker: it opens the database chosen by the current template config, decides whether to write
 * every template row to disk through CopyTemplate, and stores the update-check results in
 * _hasCriticalUpdate and _successorUpdateInformation. RunUpdateRunWorkerCompleted then reads those
 * two fields on the UI thread, rebuilds the documents menu and shows the messages. A menu command
 * repeats the copy on demand, and two handlers record and mark the menu path for the active page.
 */
using System.Windows.Controls;
using System.Linq;
using System.Windows.Interop;
using System.Xml.Schema;
using System.ComponentModel;

using Holders;

namespace GarlaLio
{
    internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector   
    {
        /// <summary>
        /// Writes the file of the template that is passed in into the data folder
        /// </summary>
        /// <param name="templateData"></param>
        private void CopyTemplate(GarlaLio.Models.Entities.TemplateData templateData)
        {
            // Only real entities are written; an argument equal to the NullEntity sentinel is
            // skipped without any error.
            if (!object.Equals(templateData, NullEntity.Entity))
            {
                // FilePath is taken as relative to _templateDir, so each template lands in its own
                // subfolder, and the file name is joined on after that.
                var folderPath = System.IO.Path.Combine(_templateDir, templateData.FilePath);
                var filePath = System.IO.Path.Combine(folderPath, templateData.FileName);

                // The folder has to exist before the write, because WriteAllBytes does not create
                // missing directories; CreateDirectory also creates any intermediate folders.
                if (!System.IO.Directory.Exists(folderPath))
                {
                    var directory = System.IO.Directory.CreateDirectory(folderPath);
                }

                // WriteAllBytes replaces an existing file of the same name, so running the copy
                // again overwrites templates rather than adding duplicates.
                System.IO.File.WriteAllBytes(filePath, templateData.FileContent);
            }
        }

        /// <summary>
        /// Proc that is run on another thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RunUpdateDoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Gives the initial copy decision; it is overridden below only when the database
            // carries a version date that passes the comparison.
            System.Boolean copyTemplates = EmbeddedData.ReadInt32(10532) != 0;
            // The folder's last write time serves as the local version stamp that the database
            // VersionDate is compared with.
            var lastWriteTime = System.IO.Directory.GetLastWriteTime(_templateDir);
            var database = UnsetDatabase.Database;
            System.Boolean isConnected;

            // UsedDatabase chooses between the server context and the other context;
            // SynchronizeMenuItemClick makes the same choice, so both places must change together.
            if (ProgramContext.GetCurrentContext().CurrentTemplateConfig.UsedDatabase == EmbeddedData.ReadInt32(10536))
            {
                database = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbServerContextReader.GetDbServerContext(ProgramContext.GetCurrentContext())));
                isConnected = GarlaLio.WpSingleton.TestConnection(DbServerContextReader.GetDbServerContext(ProgramContext.GetCurrentContext()));
            }
            else
            {
                database = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext())));
                isConnected = GarlaLio.WpSingleton.TestConnection(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext()));
            }

            // When the connection test fails, the error is logged and the method still goes on to
            // the update check, so a database that cannot be reached does not block the version
            // check.
            if (isConnected)
            {
                // Disposing at the end of this block closes the database after every template row
                // has been read and written.
                using (var db = database)
                {
                    // Only the first TemplateConfig row is consulted.
                    var templateConfig = db.TemplateConfigs.FirstOrDefault();

                    if (!object.Equals(templateConfig, NullEntity.Entity))
                    {
                        var lastUpdate = templateConfig.VersionDate;
                        // Without a VersionDate, copyTemplates keeps its initial embedded value.
                        if (lastUpdate.HasValue)
                        {
                            lastUpdate = templateConfig.VersionDate;
                            var updateDate = lastUpdate.GetValueOrDefault();

                            // CompareTo gives a negative, zero or positive result for the database
                            // date against the folder time, and that result is compared with an
                            // embedded threshold to decide whether the database counts as newer.
                            if (updateDate.CompareTo(lastWriteTime) > EmbeddedData.ReadInt32(10540))
                            {
                                copyTemplates = EmbeddedData.ReadInt32(10544) != 0;
                            }
                        }

                        if (copyTemplates)
                        {
                            OpenDocumentFile(_templateDir);
                            // ToList runs the whole query before the loop, so every row is in
                            // memory before any file is written.
                            var templates = db.TemplateDatas.ToList();
                            foreach (var templateData in templates)
                            {
                                CopyTemplate(templateData);
                            }
                        }
                    }
                }
            }
            else
            {
                ErrorLogWriter.Write(Logger, StringPool.ReadPackedString(30914));
            }

            // The update check runs whatever happened with the database above.
            var checker = new UpdateChecker();
            checker.Url = this.UpdateUrl;
            var updateChecker = checker;
            // If the update document cannot be fetched, neither field is assigned, so the
            // completion handler sees whatever values they already held.
            if (!updateChecker.FetchDocument(Logger))
            {
                return;
            }

            _hasCriticalUpdate = updateChecker.HasNewerVersion(Logger);
            _successorUpdateInformation = updateChecker.ReadUpdateInfo(Logger);
        }

        /// <summary>
        /// Launches after the background procedure is complete on another thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RunUpdateRunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the worker ends, so any templates copied in the
            // background show up in the menu.
            InitializeDocumentsMenu();

            if (_hasCriticalUpdate)
            {
                OwnedMessageBoxDisplay.ShowMessage(this, StringPool.ReadPackedString(30983), StringPool.ReadPackedString(31345), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons) EmbeddedData.ReadInt32(10548));
            }

            if (_successorUpdateInformation != null)
            {
                var owner = this;
                // The message is assembled from fixed text fragments interleaved with the version,
                // URL and audit date; the array size and every index come from embedded values, so
                // they must stay consistent with each other.
                var messageParts = StringArrayFactory.NewStringArray(EmbeddedData.ReadInt32(10552));
                messageParts[EmbeddedData.ReadInt32(10556)] = StringPool.ReadPackedString(31416);
                messageParts[EmbeddedData.ReadInt32(10560)] = _successorUpdateInformation.Version;
                messageParts[EmbeddedData.ReadInt32(10564)] = StringPool.ReadPackedString(31537);
                messageParts[EmbeddedData.ReadInt32(10568)] = _successorUpdateInformation.Url;
                messageParts[EmbeddedData.ReadInt32(10572)] = StringPool.ReadPackedString(31590);
                messageParts[EmbeddedData.ReadInt32(10576)] = _successorUpdateInformation.AuditDate;
                messageParts[EmbeddedData.ReadInt32(10580)] = StringPool.ReadPackedString(31631);
                var messageResult = OwnedMessageBoxDisplay.ShowMessage(owner, StringPartsConcat.Concat(messageParts), StringPool.ReadPackedString(31839), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons) EmbeddedData.ReadInt32(10584));

                // Clearing the field makes sure the successor notice is shown only once per update
                // check.
                _successorUpdateInformation = null;
            }
        }

        /// <summary>
        /// Copies the templates of the database into the data folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SynchronizeMenuItemClick(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Anything other than a menu item as sender ends the handler at once.
            if (MenuItemConverter.TryAsMenuItem(sender) == null)
            {
                return;
            }

            var chooseDbDialog = new GarlaLio.Windows.ChooseDBDialog();
            System.Nullable<System.Boolean> dialogResult = null;
            // The default result lets the sync go ahead without asking whenever the database
            // dialog is not needed.
            dialogResult = EmbeddedData.ReadInt32(10588) != 0;

            if (chooseDbDialog.IsNeeded)
            {
                chooseDbDialog.ShowDialog();
                // When the dialog is shown, its result replaces the default; a null result, such
                // as from closing the dialog without a choice, fails the check below and counts as
                // a cancel.
                dialogResult = DialogRunner.GetDialogResult(chooseDbDialog);
            }
            
            if ( NullableHasValue.HasValue(ref dialogResult) && NullableBoolReader.GetValueOrDefault(ref dialogResult) )
            {
                var database = UnsetDatabase.Database;
                // Uses the same database selection as the background worker but without a
                // connection test, so a failure shows up from the opener or the query.
                if (ProgramContext.GetCurrentContext().CurrentTemplateConfig.UsedDatabase == EmbeddedData.ReadInt32(10592))
                {
                    database = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbServerContextReader.GetDbServerContext(ProgramContext.GetCurrentContext())));
                }
                else
                {
                    database = DatabaseOpener.Open(ConnectionStringReader.GetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext())));
                }

                using (var db = database)
                {
                    var templates = db.TemplateDatas.ToList();
                    // With no templates in the database, the user is told and the folder is left
                    // untouched.
                    if (templates.Count() == 0)
                    {
                        var emptyResult = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(31914), StringPool.ReadPackedString(32176), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons) EmbeddedData.ReadInt32(10596));
                        return;
                    }

                    OpenDocumentFile(_templateDir);
                    foreach (var templateData in templates)
                    {
                        CopyTemplate(templateData);
                    }

                    // The menu is rebuilt straight after the copy so that the new templates can be
                    // picked at once.
                    InitializeDocumentsMenu();

                    var doneResult = MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(32225), StringPool.ReadPackedString(32176), OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons) EmbeddedData.ReadInt32(10600));
                }
            }
        }

        /// <summary>
        /// Collects garbage (collect, wait for finalizers, collect again) once the configured interval has passed since the last collection.
        /// </summary>
        private static void RunScheduledCleanup()
        {
            var now = System.DateTime.Now;

            // The configured number of minutes is added to the current time, and the sum is
            // compared with the stored time of the last collection.
            if (now.AddMinutes(EmbeddedData.ReadDouble(10604)) > ProgramContext.GetCurrentContext().LastGarbageCollection)
            {
                // The timestamp is stored before collecting, so the next call measures from this
                // collection.
                ProgramContext.GetCurrentContext().LastGarbageCollection = System.DateTime.Now;

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                // The second collection reclaims objects whose finalizers only ran during
                // WaitForPendingFinalizers.
                System.GC.Collect();
            }
        }

        /// <summary>
        /// When the active page of the main window changes, disables or enables the sort order menu item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActivePageSelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Acts only when both the added and the removed lists are present and their counts
            // match embedded values; the added item at an embedded index is then taken as the new
            // document content.
            if (AddedItemsReader.GetAddedItems(e) != null)
            {
                if (RemovedItemsReader.GetRemovedItems(e) != null)
                {
                    if (UntypedListCounter.GetCount(AddedItemsReader.GetAddedItems(e)) == EmbeddedData.ReadInt32(10676) )
                    {
                        if (UntypedListCounter.GetCount(RemovedItemsReader.GetRemovedItems(e)) == EmbeddedData.ReadInt32(10680))
                        {
                            var documentContent = DocumentContentTryCastHelper.TryCast(UntypedListItemReader.GetItem(AddedItemsReader.GetAddedItems(e), EmbeddedData.ReadInt32(10684)));
                            if (documentContent != null)
                            {
                                // The content's Tag is expected to hold the page; any other tag is
                                // ignored.
                                var page = TagReader.GetTag(documentContent) as GarlaLio.Documents.WpBasicPage;
                                if (page != null)
                                {
                                    var pageContent = PagePathReader.GetPathToPage(page);
                                    // A page that already has a menu path gets it marked;
                                    // otherwise the main menu is unmarked so that no stale path
                                    // stays highlighted.
                                    if (pageContent != null)
                                    {
                                        MenuPathMarker.Mark(pageContent);
                                        return;
                                    }

                                    GarlaLio.Helpers.Menus.MenuPath.UnMark(MainMenu);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the WP Document that belongs to the clicked menu item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenWpDocumentClick(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // The debug entries at the start and end bracket the whole handler in the log.
            if (DebugLogCheck.IsDebugEnabled(Logger))
            {
                DebugLogWriter.Debug(Logger, StringPool.ReadPackedString(32426));
            }

            try
            {
                // The wait cursor is set before loading; the catch block clears the override when
                // an exception is thrown.
                WaitCursorSetter.SetWaitCursor();

                if (MenuItemConverter.TryAsMenuItem(sender) != null)
                {
                    var menuItem = MenuItemCast.CastToMenuItem(sender);

                    if (TagReader.GetTag(menuItem) != null)
                    {
                        // Only a menu item whose tag is a WP document is handled; any other tag
                        // does nothing.
                        if (WpDocumentCast.AsWpDocument(TagReader.GetTag(menuItem)) != null)
                        {
                            var document = WpDocumentCastHelper.CastToWpDocument(TagReader.GetTag(menuItem));

                            LoadDocument(document);
                            // ActivePage is read after LoadDocument, and the menu path is recorded
                            // only when the active page holds the same document, compared by Guid.
                            var page = ActivePage;
                            
                            if (page != null)
                            {
                                if (!object.Equals(page.WpDocument, NullEntity.Entity))
                                {
                                    if (!object.Equals(document, NullEntity.Entity))
                                    {
                                        if (GuidEquality.AreEqual(EntityIdReader.GetRequiredGuid(page.WpDocument), EntityIdReader.GetRequiredGuid(document)))
                                        {
                                            // The stored path lets ActivePageSelectionChanged mark
                                            // this menu item again when the user switches back to
                                            // the page.
                                            PagePathSetter.SetPathToPage(page, MenuPathFactory.Create(menuItem));

                                            MenuPathMarker.Mark(PagePathReader.GetPathToPage(page));
                                        }
                                    }
                                }
                            }

                            // Cleanup is attempted after each successful document load.
                            RunScheduledCleanup();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed open leaves the window
                // running.
                if (LogErrorLevel.IsErrorEnabled(Logger))
                {
                    ErrorLogWriter.Write(Logger, ex);
                }

                CursorOverrideClearer.ClearOverride();
            }

            if (DebugLogCheck.IsDebugEnabled(Logger))
            {
                DebugLogWriter.Debug(Logger, StringPool.ReadPackedString(32483));
            }
        }
    }
}
