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

      #endregion


      #region Methoden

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
