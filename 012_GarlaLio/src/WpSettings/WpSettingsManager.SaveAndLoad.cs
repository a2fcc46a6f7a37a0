/*
 * Rebuilds the in-memory settings list from the database for the current Jahresabschluss, saves it
 * back, and pushes stored values into a WPF page. RebuildSettings pairs each document of the
 * current Jahresabschluss with the newest stored setting for its template, keeping the shared
 * settings list and the documentsById map in step and passing each pair to
 * AssignSettingToDocument. SaveAll hands that list to the database, and LoadValues looks settings
 * up through FindSettingByName, using each Border's Name as the key.
 */
#region

using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.FrameworkExtensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;

#endregion

namespace GarlaLio.WpSettings
{
  public partial class WpSettingsManager
  {
    #region Private Methods

    /// <summary>
    ///   Initialization of the Templates related configuration with defaults
    /// </summary>
    private void RebuildSettings()
    {
      if (CurrentJahresabschluss == null)
        return;

      // Settings with DomainType None are dropped before rebuilding; the other settings stay in
      // the list and each per-document setting below replaces its copy from an earlier rebuild.
      settings.RemoveAll(item => item.DomainType == DocMergeSettingsKeys.None);

      using (var DB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
      {
        // LoadWith eager-loads each document's WpDefaultDocument in the same query, so it is
        // available after the connection is disposed.
        var AllDefaultDocsForCurrentJap = (from TemplatesDocument in DB.WpDocuments
          .LoadWith(context => context.WpDefaultDocument)
                                           where TemplatesDocument.JahresabschlussId == CurrentJahresabschluss.Id
                                           select TemplatesDocument).ToList();

        // The descending UpdatedOn order makes the FirstOrDefault below return the most recently
        // updated setting when several match one template.
        var AllSettingsForCurrentJap = (from TemplateSetting in DB.WpSettings
                                        where TemplateSetting.DomainType != DocMergeSettingsKeys.None
                                        orderby TemplateSetting.UpdatedOn descending
                                        select TemplateSetting).ToList();
        foreach (var Doc in AllDefaultDocsForCurrentJap)
        {
          // Documents whose template (WpDefaultDocument) has no stored setting are skipped and get
          // no entry in documentsById.
          var LatestSetting = AllSettingsForCurrentJap.FirstOrDefault(Setting => Setting.DomainType == DomainType.WpDefaultDocument && Setting.DomainId == Doc.WpDefaultDocumentId);
          if (LatestSetting == null)
            continue;

          // Removing by Id before adding keeps at most one copy of each setting in the list across
          // repeated rebuilds.
          settings.RemoveAll(item => item.Id == LatestSetting.Id);
          settings.Add(LatestSetting);
          // If two documents share a template, they get the same setting, and the later document
          // overwrites the earlier one here.
          documentsById[LatestSetting.Id] = Doc;

          AssignSettingToDocument(LatestSetting, Doc);
        }
      } // using
    } // RebuildSettings()


    #endregion

    #region Public Methods

    /// <summary>
    ///   Save all settings
    /// </summary>
    public void SaveAll()
    {
      using (var DB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
      {
        var config = settings.Where(item => item.DomainType != DocMergeSettingsKeys.None);
        // This loop only writes trace output, which Debug.WriteLine emits only in DEBUG builds; it
        // persists nothing.
        foreach (var item in config)
        {
          string CommandText = $@"uspSetWpSettingsForUserProfile";
          object[] Parameters = new object[] { item.Id, item.Name, item.Value, item.DomainType };
          Debug.WriteLine(string.Format(CommandText, Parameters));
        }

        // The whole list is passed here, including any None-type settings, not just the filtered
        // sequence above.
        DB.Save(settings);
      }
    }

    /// <summary>
    ///   Load all setting values from GUI independently of its type.
    /// </summary>
    /// <param name="page"></param>
    public void LoadValues(FrameworkElement page)
    {
      if (page == null) return;

      // Each named Border in the page's logical tree stands for one setting; its Name is the
      // lookup key.
      var borders = page.FindLogicalChildren<Border>().Where(b => b != null).ToList();

      foreach (var Border in borders)
      {
        var propertyName = Border.Name;
        var radioCheckBoxes = Border.FindLogicalChildren<SynRadioCheckBox>().ToList();

        #region Handle SynRadioCheckBox

        // A yes/no pair is recognised only when exactly two radio boxes carry these Uids; with no
        // stored setting, both keep their current state.
        if (radioCheckBoxes.Count == 2)
        {
          var radioNo = radioCheckBoxes.FirstOrDefault(b => b.Uid == "RadioCheckBoxNo");
          var radioYes = radioCheckBoxes.FirstOrDefault(b => b.Uid == "RadioCheckBoxYes");
          if (radioNo != null && radioYes != null)
          {
            var boolVal = FindSettingByName(propertyName)?.GetBoolValue();
            if (boolVal == true)
            {
              radioYes.IsChecked = true;
            }
            else
            {
              if (boolVal == false)
              {
                radioNo.IsChecked = true;
              }
            }
          }
        }
        #endregion

        #region Handle Box Position

        var interactiveBorderControls = Border.FindLogicalChildren<Cyterix.Wpf.Controls.Containers.InteractiveBorderControl.InteractiveBorder>().ToList();

        if (interactiveBorderControls.Count > 0)
        {
          // Only the first InteractiveBorder inside a Border receives the margins.
          var boundControl = interactiveBorderControls.First();
          var margin = FindSettingByName(propertyName)?.GetPrintMargin();
          if (margin == null)
          {
            // Legacy Set if property Name not correct, because Name Attribut is set by JTL
            margin = FindSettingByName(DocMergeSettingsKeys.KundeKaeuferPosition)?.GetPrintMargin();
          }

          if (margin != null)
          {
            // Treats stored margins as centimetres and converts them to WPF units at 96 per inch,
            // for example 2.54 cm becomes 96 and 1 cm about 37.8.
            margin = new WpPrintMargin((float)(margin.Left * 96 / 2.54), (float)(margin.Top * 96 / 2.54), (float)(margin.Right * 96 / 2.54), (float)(margin.Bottom * 96 / 2.54));
            boundControl.BorderLeft = margin.Left;
            boundControl.BorderTop = margin.Top;
            boundControl.BorderRight = margin.Right;
            boundControl.BorderBottom = margin.Bottom;
          }
        }

        #endregion
      } // foreach next Border
    } // LoadValues()

    #endregion
  } // class
} // namespace
