/*
 * Produces and reopens the Musterbericht Word report on top of WordReportBase. Export copies the
 * template from beside the executing assembly into place when the target file is missing, then
 * opens it, writes the view model's values as document variables, saves it and closes it;
 * ReportViewModel has to be set first. Import opens an existing report, asks the user a question
 * and saves the file back.
 */
namespace GarlaLio.Reports.WordReports
{
  using System;
  using System.IO;
  using System.Reflection;
  using System.Windows;
  using MinoTia;

  public class MusterberichtWordReport : WordReportBase, IReport
  {
    #region Constants and Fields

    /// <summary>
    /// Names under which SetDocVars stores values in the document; the Is entries hold "TRUE" or
    /// "FALSE".
    /// </summary>
    private const string DocVarMandantName = "MandantName";
    private const string DocVarOrt = "Ort";
    private const string DocVarStichtag = "Stichtag";
    private const string DocVarJahresabschluss = "Jahr";
    private const string DocVarIsAG = "IsAG";
    private const string DocVarIsGmbH = "IsGmbh";
    private const string DocVarIsGmbHCoKG = "IsGmbhCoKG";
    private const string DocVarIsPlural = "IsPlural";

    #endregion

    #region Type

    /// <summary>
    /// With no explicit values after the first, ExportUpdate is 1, ExportUpgrade 2, Unknown 3 and
    /// ImportUpdate 4.
    /// </summary>
    public enum MusterberichtStatus
    {
      ExportNew = 0,
      ExportUpdate,
      ExportUpgrade,
      Unknown,
      ImportUpdate,
    }

    #endregion

    #region Public Properties

    public string Appendix { get; set; }

    public override string ReportFilename
    {
      get { return "Musterbericht.doc"; }
    }

    public override string ReportName
    {
      get { return "Musterbericht"; }
    }

    public bool IsUpgradeAvailable { get; private set; }

    public MusterberichtWordReport.MusterberichtStatus ReportStatus { get; private set; }

    public GarlaLio.Reports.ReportViewModels.MusterberichtViewModel ReportViewModel { get; set; }

    #endregion

    #region Public Methods and Operators

    public MusterberichtWordReport()
    {
      ReportStatus = MusterberichtWordReport.MusterberichtStatus.Unknown;
      japAttachmentType = JapAttachmentManager.JapAttachmentType.MusterBericht;
    }

    /// <summary>
    /// A file name with no directory part, such as "Musterbericht.doc", makes GetDirectoryName
    /// return an empty string, and the method returns without writing anything.
    /// </summary>
    public void Export(string filename, string[] worksheets = null, bool watermark = false)
    {
      IsUpgradeAvailable = false;

      ReportStatus = MusterberichtWordReport.MusterberichtStatus.ImportUpdate;

      string dir = Path.GetDirectoryName(filename);
      if (string.IsNullOrEmpty(dir))
      {
        return;
      }

      if (!Directory.Exists(dir))
      {
        Directory.CreateDirectory(dir);
      }

      if (!File.Exists(filename))
      {
        // The template is looked up in Vorlagen\Templates beside the running assembly; an existing
        // target file is reused and not overwritten.
        var dirApp = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Vorlagen\Templates\";
        var fileName = dirApp + this.ReportFilename;
        File.Copy(fileName, filename);
      }

      // Open returns false when a document is already open or the file is locked or unreadable,
      // and then no variables are written.
      if (Open(filename))
      {
        SetDocVars();
        Save(filename);
        Close();
      }
    }

    /// <summary>
    /// A missing file only produces a warning message.
    /// </summary>
    public void Import(string filename)
    {
      if (File.Exists(filename))
      {
        ImportUpdate(filename);
      }
      else
        SynMessageBox.Show("Es wurde kein Report '" + ReportName + "' gefunden.",
          ReportName, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
    }

    #endregion

    #region Methods

    /// <summary>
    /// AddDocVar replaces existing variables, so repeated exports refresh the values rather than
    /// duplicating them.
    /// </summary>
    private void SetDocVars()
    {
      AddDocVar(DocVarIsAG, ConvertDocVarBoolToValue(ReportViewModel.RechtsformAg));
      AddDocVar(DocVarIsGmbH, ConvertDocVarBoolToValue(ReportViewModel.RechtsformGmbH));
      AddDocVar(DocVarIsGmbHCoKG, ConvertDocVarBoolToValue(ReportViewModel.RechtsformGmbhCoKg));
      AddDocVar(DocVarMandantName, this.ReportViewModel.MandantNameMitRechtsform);
      AddDocVar(DocVarOrt, this.ReportViewModel.Ort);
      AddDocVar(DocVarStichtag, this.ReportViewModel.StichtagLong);
      AddDocVar(DocVarJahresabschluss, ReportViewModel.Jahr);
      AddDocVar(DocVarIsPlural, ConvertDocVarBoolToValue(ReportViewModel.IsPlural));
    }

    private void GetDocVars()
    {
    }

    /// <summary>
    /// Opens the file name passed to Import.
    /// </summary>
    private void ImportUpdate(string filename)
    {
      ReportStatus = MusterberichtWordReport.MusterberichtStatus.ImportUpdate;

      if (Open(filename))
      {
        if (SynMessageBox.Show("Möchten Sie die Entscheidungen aus dem Report '" + ReportName + "' nach WpSoft übernehmen?\n",
          ReportName, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question) == SynMessageBoxResult.Yes)
        {
          GetDocVars();
        }
        // The file is saved and closed whichever answer the user gives.
        Save(filename);
        Close();
        SynMessageBox.Show("Entscheidungen wurden erfolgreich in WpSoft übernommen.",
          ReportName, SynMessageBoxButtons.OK, SynMessageBoxIcons.OK);
      }
    }

    #endregion
  }
}
