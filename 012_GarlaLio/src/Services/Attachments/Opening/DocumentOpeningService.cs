/*
 * Forwards requests to open a document or a page to the shared DocumentOpeningManager. The manager
 * executes the matching main-window command, reading Application.Current.MainWindow anew on each
 * call as the command target.
 */
using log4net;
using GarlaLio.Commands;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
namespace GarlaLio.Services.Attachments.Opening
{
    public class DocumentOpeningService : IDocumentOpeningService
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void OpenDocument(WpDocument wpDocument, WpBasicPage page = null)
        {
            DocumentOpeningManager.GetInstance().OpenDocument(wpDocument);
        }

        /// <summary>
        /// A string is treated as a page's full class name and goes to OpenWpPage, not
        /// OpenWpDocument.
        /// </summary>
        public void OpenDocument(string fullClassName)
        {
            DocumentOpeningManager.GetInstance().OpenDocument(fullClassName);
        }

        public void OpenDocument(WpDocument wpDocument)
        {
            DocumentOpeningManager.GetInstance().OpenDocument(wpDocument);
        }
    }

    /// <summary>
    /// Opens documents and pages in the main window through its commands (OpenWpDocument takes a
    /// WpDocument, OpenWpPage the full class name of a page).
    /// </summary>
    public class DocumentOpeningManager
    {
        /// <summary>
        /// Built once on first use of the class. GetInstance hands every caller this object, which
        /// holds no state of its own.
        /// </summary>
        private static readonly DocumentOpeningManager instance = new DocumentOpeningManager();

        public static DocumentOpeningManager GetInstance() => instance;

        public void OpenDocument(WpDocument wpDocument)
        {
            WpCommands.OpenWpDocument.Execute(wpDocument, System.Windows.Application.Current.MainWindow);
        }

        public void OpenDocument(string fullClassName)
        {
            WpCommands.OpenWpPage.Execute(fullClassName, System.Windows.Application.Current.MainWindow);
        }
    }
}
