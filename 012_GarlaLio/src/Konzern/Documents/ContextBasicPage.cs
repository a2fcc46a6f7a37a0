using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using MinoTia;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents
{
   /// <summary>
   /// Gemeinsame Oberklasse aller Seiten im Konzern-Cockpit.
   /// </summary>
   public class ContextBasicPage : WpBasicPage
   {
      #region Felder

      /// <summary>
      /// The new modifier hides the inherited Logger, so entries are logged under this class's
      /// type.
      /// </summary>
      protected static readonly new ILog Logger = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

      private bool _showFollowingPages = false;

      private bool _hideFollowingPages = false;

      #endregion

      #region Eigenschaften

      /// <summary>
      /// Sichtbarkeit von Folgeseiten kann erzwungen werden.
      /// </summary>
      public bool ShowFollowingPages
      {
         get
         {
            return _showFollowingPages;
         }
         set
         {
            // This flag and HideFollowingPages are stored independently; nothing here stops both
            // from being true.
            _showFollowingPages = value;
         }
      }

      /// <summary>
      /// Sichtbarkeit von Folgeseiten kann erzwungen werden.
      /// </summary>
      public bool HideFollowingPages
      {
         get
         {
            return _hideFollowingPages;
         }
         set
         {
            _hideFollowingPages = value;
         }
      }

      /// <summary>
      /// The main page re-evaluates the following pages when this page's relevance changes; nothing sets it, so it is false.
      /// </summary>
      public bool RefreshOnRelevanzChanged { get; set; }

      #endregion


      #region Methoden

      /// <summary>
      /// True when every sub page of this page is initialized.
      /// </summary>
      public bool AllPagesAvailable() => Pages.All(p => p.IsInitialized);

      /// <summary>
      /// Reloads the result of every sub page.
      /// </summary>
      public void RefreshAllSubPages()
      {
         foreach (WpBasicPage page in Pages)
         {
            page.RefreshResult(true);
         }
      }

      /// <summary>
      /// Von der abgeleiteten Klasse aufzurufende Initialisierung.
      /// </summary>
      public override void InitPage()
      {
         // Base initialisation runs first, then the document values are bound.
         base.InitPage();
         RefreshResult();
      }

      #endregion
   }
}
