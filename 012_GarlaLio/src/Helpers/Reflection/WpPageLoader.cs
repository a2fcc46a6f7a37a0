/*
 * Creates a WPF page from its full class name and, for pages that are both WpBasicPage and
 * IWpLoadablePage, resets the page's initialized flag, updates its layout and runs
 * RefreshResult(true). The refresh runs either on the page's first Loaded event or right away.
 * CreateTab builds on this: it wraps a page in an AvalonDock DocumentContent, adds it to a
 * DocumentPane and activates it.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using AvalonDock;
using log4net;
using GarlaLio.Documents;

namespace GarlaLio.Helpers.Reflection
{
    public static class WpPageLoader
    {
        private static readonly ILog _log = LogManager.GetLogger(
            MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Defers the refresh to the page's Loaded event.
        /// </summary>
        public static Page CreateAndLoad(string fullClassName)
        {
            return CreateAndLoad(fullClassName, true);
        }

        /// <summary>
        /// Load un document à partir du chemin complet de la classe.
        /// </summary>
        public static Page CreateAndLoad(string fullClassName, bool loadPageThreaded)
        {
            // A null result means the instance could not be created, which leads to the error
            // branch below.
            Page page = ActivatorHelper.CreateInstance<Page>(fullClassName);

            if (page != null)
            {
                WpBasicPage wpPage = page as WpBasicPage;

                // Pages that are not WpBasicPage are returned with no refresh and no log entry.
                if (wpPage != null)
                {
                    if (wpPage is IWpLoadablePage)
                    {
                        if (loadPageThreaded)
                        {
                            // The handler starts as null so the lambda can refer to itself and
                            // unsubscribe.
                            RoutedEventHandler pageLoaded = null;
                            pageLoaded = (sender, e) =>
                                {
                                    // IsPageInitialized is set to false before RefreshResult runs, so the
                                    // page is treated as not yet loaded during the refresh.
                                    wpPage.IsPageInitialized = false;
                                    wpPage.UpdateLayout();
                                    wpPage.RefreshResult(true);
                                    // Unsubscribing makes the refresh run only on the first
                                    // Loaded, not each time the page is loaded again.
                                    wpPage.Loaded -= pageLoaded;                                    
                                };
                            wpPage.Loaded += pageLoaded;
                        }
                        else
                        {
                            wpPage.IsPageInitialized = false;
                            wpPage.UpdateLayout();
                            wpPage.RefreshResult(true);
                            // Invoking an empty delegate at Background priority blocks until the
                            // dispatcher has processed its pending higher-priority work, such as
                            // layout and rendering, before the page is returned.
                            wpPage.Dispatcher.Invoke(delegate { }, System.Windows.Threading.DispatcherPriority.Background);
                        }
                        if (_log.IsInfoEnabled)
                        {
                            _log.Info(String.Format("La page {0} a été créé", wpPage.GetType()));
                        }
                    }
                    else
                    {
                        if (_log.IsInfoEnabled)
                        {
                            _log.Info(String.Format("La page {0} ne peut être chargé. Elle n'utilise pas IWpLoadable", wpPage.GetType()));
                        }
                    }
                }
            }
            else
            {
                // Unlike the info messages, this error is logged without checking the level.
                _log.Error(String.Format("Impossible de récupérer l'élément {0}.", fullClassName));
            }

            return page;
        }

        public static void CreateTab(DocumentPane tabs, string fullClassName)
        {
            // Uses the deferred, Loaded-driven refresh.
            Page page = CreateAndLoad(fullClassName);
            CreateTab(tabs, page);
        }

        public static void CreateTab(DocumentPane tabs, Page page)
        {
            DocumentContent document = new DocumentContent();
            // Title and tooltip come from attached properties on the page, cast to string.
            document.Title = (string)page.GetValue(WpProperty.DocumentTitleProperty);
            document.ToolTip = (string)page.GetValue(WpProperty.TooltipProperty);
            document.Content = page;
            // Tag also holds the page, so code that reads the tab can get the page back from
            // either Content or Tag.
            document.Tag = page;

            int ldx = tabs.Items.Add(document);
            // Activating the document makes the new tab the selected one in the pane.
            document.Activate();
        }
    }
}
