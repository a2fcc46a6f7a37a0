/*
 * Code-behind for the AuftragsPlanungMain page, which hosts PlanningTabs as its sub-page container
 * and links the first tab back to itself. On close it deletes unnamed user-defined documents of
 * the current Jahresabschluss, then runs the base close. On save it disables the save button
 * around the base save.
 */
using log4net;
using LinqToDB;
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.MVVM.View;

namespace GarlaLio.Documents.AuftragsPlanung.View
{
  /// <summary>
  /// Interaktionslogik für AuftragsPlanungMain.xaml
  /// </summary>
  public partial class AuftragsPlanungMain : WpBasicPageWrapper
  {
    public AuftragsPlanungMain()
    {
      InitializeComponent();
      SubPagesContainer = PlanningTabs;
      FirstPlanningTab.Main = this;
    }

    private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public override void ClosePage()
    {
      try
      {
        using (var wpsoft = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
        {
          // Delete runs as one LinqToDB delete statement in the database and returns the number of
          // affected rows; a null name and an empty name both count as missing.
          int amountOfDeleteRecords = wpsoft.WpDocuments.Where(x => 
                                     x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id 
                                  && x.WpDefaultDocumentId == WpDefaultDocumentGuid.UserDefined
                                  && (x.Name == null || x.Name == "")).Delete();

          if (amountOfDeleteRecords > 0)
          {
            Logger.Warn("Documents without default types or document names are deleted");
          }
        }
      }
      catch (Exception ex)
      {
        // A cleanup failure is only logged, so the page still closes through base.ClosePage.
        Logger.Warn(ex);
      }

      base.ClosePage();
    }

    public override void SavePage()
    {
      try
      {
        // The button stays disabled while the save runs; finally re-enables it even when the save
        // throws.
        SaveButton.IsEnabled = false;
        SaveButton.UpdateLayout();

        // all details are saved by model and method DoDatabaseAccess()

        base.SavePage();
      }
      catch (Exception ex)
      {
        Logger.Fatal(ex);
        MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
      }
      finally
      {
        SaveButton.IsEnabled = true;
        SaveButton.UpdateLayout();
      }
    }
  }
}
