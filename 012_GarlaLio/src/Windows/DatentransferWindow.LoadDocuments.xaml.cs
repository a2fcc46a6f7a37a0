/*
 * Loads the document trees shown in the transfer window's two tabs. When a current annual
 * statement is set, the previous statement's documents and the legacy documents are first gathered
 * through a DocumentCollector. Each tree is then filled by its own ImportWorker, with a filter
 * that depends on the transfer source or the extra tab. The loading runs either on a
 * BackgroundWorker or directly on the calling thread.
 */
using LinqToDB;
using MinoTia;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für DatentransferWindow.xaml
    /// </summary>
    public partial class DatentransferWindow : Window
    {
        private void LoadDocuments(bool calledFromTimer = false, Action finallyInvoked = null)
        {
            Func<WpDocument, bool> sourceFilter = null;
            Func<WpDocument, bool> targetFilter = null;

            if (CurrentAnnualStatement != null)
            {
                // An empty Id on the current statement falls back to its OriginalJahresabschlussId, so
                // that older documents can still be read for it.
                legacyDocuments = CopyLegacyData.GetKonzernabschlussDetailsFile(CurrentAnnualStatement.Id == Guid.Empty ? CurrentAnnualStatement.OriginalJahresabschlussId : CurrentAnnualStatement.Id, database.DbName, null);

                // The context is disposed right after the query and the collection, so the
                // database connection is held only for this block.
                using (WpSoftDatabase conn = WpSingleton.CreateDbContext(database.DbName))
                {
                    DocumentCollector collector = new DocumentCollector();

                    // LoadWith fetches each document's default document in the same query, and
                    // ToList runs it before the context is disposed.
                    collector.collectedDocuments = conn
                        .WpDocuments
                        .LoadWith(d => d.WpDefaultDocument)
                        .Where(d => d.JahresabschlussId == PreviousAnnualStatement.Id)
                        .ToList();

                    // Every legacy document is handed to the collector after the previous
                    // statement's documents are already in collectedDocuments.
                    legacyDocuments.ForEach(collector.CollectDocument);
                }
            }

            // For any other transfer source, sourceFilter stays null and is passed on as null.
            if (transferSource == TransferSource.Archive)
            {
                sourceFilter = DelegateCache.Instance.IsDefaultDocument;
            }
            else if (transferSource == TransferSource.Project)
            {
                sourceFilter = DelegateCache.Instance.IsAdditionalPlanningDocument;
            }

            LoadTreeInBackground(SourceListPanel, FirstTabPanel, sourceDocuments, true, sourceFilter, calledFromTimer, finallyInvoked);

            // The target tree is only loaded while its tab is visible or the window is active;
            // otherwise only the source tree is refreshed.
            if (SecondTabItem.IsVisible || IsActive)
            {
                if (hasExtraTab)
                {
                    targetFilter = DelegateCache.Instance.IsExtraTabDocument;
                }
                else
                {
                    targetFilter = DelegateCache.Instance.IsStandardDocument;
                }

                // The same finallyInvoked callback is handed to both workers.
                LoadTreeInBackground(TargetListPanel, SecondTabPanel, DocumentsTree, true, targetFilter, calledFromTimer, finallyInvoked);
            }
        }

        private void LoadTreeInBackground(
            StackPanel contentPanel,
            StackPanel buttonPanel,
            WpDocumentsTree documentsTree,
            bool isInitialLoad,
            Func<WpDocument, bool> documentFilter,
            bool calledFromTimer = false,
            System.Action finallyInvoked = null)
        {
            ImportWorker importWorker = new ImportWorker();
            importWorker.Owner = this;
            importWorker.DocumentsTree = documentsTree;
            importWorker.documentFilter = documentFilter;
            importWorker.IsInitialLoad = isInitialLoad;
            importWorker.ContentPanel = contentPanel;
            importWorker.ButtonPanel = buttonPanel;
            importWorker.OnCompleted = finallyInvoked;

            // Both panels are emptied, and Documents is reset to null, before the import begins.
            importWorker.ContentPanel.Children.Clear();
            importWorker.ButtonPanel.Children.Clear();

            importWorker.Documents = null;

            BackgroundWorker bgw = new BackgroundWorker();

            Action<object, DoWorkEventArgs> doWork = importWorker.RunImport;
            Action<object, RunWorkerCompletedEventArgs> workCompleted = importWorker.OnLoadCompleted;

            bgw.DoWork += new DoWorkEventHandler(doWork.Invoke);

            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted.Invoke);

            // Timer calls run the import off the UI thread, and this method returns before it has
            // finished.
            if (calledFromTimer)
            {
                bgw.RunWorkerAsync();
                return;
            }

            // Otherwise both handlers run inline with null sender and arguments, so the tree is
            // fully loaded when this method returns.
            doWork(null, null);

            workCompleted(null, null);
        }

        private UIElement CreateCheckBox(string text)
        {
            CheckBox box = new CheckBox();

            box.Margin = new Thickness(0, 0, 5, 0);

            box.Background = Brushes.Transparent;

            box.Content = text;

            // Unchecked and Checked go to the same handler, so it runs on every toggle in either
            // direction.
            box.Unchecked += CheckBox_Checked;

            box.Checked += CheckBox_Checked;

            return box;
        }
    }
}
