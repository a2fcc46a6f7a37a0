/*
 * Lists the current Jahresabschluss's document versions that have a parent, newest update first,
 * and prints either a chosen version or its parent. InitPage fills the grid once through
 * PopulateTable. Each command reloads the version by Id with its Parent from a fresh connection
 * and passes it to WpPrinter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using LinqToDB;
using log4net;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.View;
using GarlaLio.Reports;

namespace GarlaLio.Documents.Reports;

/// <summary>
/// Interaktionslogik für Documentation60Tage.xaml
/// </summary>
public partial class Documentation60Tage : WpBasicPageWrapper
{
	private ICommand openNewPdf;
	private ICommand openOldPdf;

	public Documentation60Tage()
	{
		InitializeComponent();
	}

	private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	public override void InitPage()
	{
		base.InitPage();
		PopulateTable();
	}

	public void PopulateTable()
	{
		List<DocumentVersion> list = new List<DocumentVersion>();
		using (WpSoftDatabase wpSoftDB = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
		{
			// LoadWith fetches Parent in the same query, and the filter keeps only versions with a
			// ParentId in the current Jahresabschluss.
			list = (from o in wpSoftDB.DocumentVersions.LoadWith((DocumentVersion e) => e.Parent)
				where o.ParentId != null && o.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
				orderby o.UpdatedOn descending
				select o).ToList();
		}
		// Rows are appended to the grid's existing items.
		foreach (DocumentVersion item in list)
		{
			documentsGrid.Items.Add(item);
		}
	}

	public ICommand OpenNewPdf
	{
		get
		{
			// The command is built on first access and then cached, so every binding gets the same
			// instance.
			if (openNewPdf == null)
			{
				openNewPdf = new GarlaLio.Commands.DelegateCommand<DocumentVersion>(delegate(DocumentVersion dv)
				{
					LoadPdfX(dv, true);
				});
			}
			return openNewPdf;
		}
	}

	public ICommand OpenOldPdf
	{
		get
		{
			if (openOldPdf == null)
			{
				openOldPdf = new GarlaLio.Commands.DelegateCommand<DocumentVersion>(delegate(DocumentVersion dv)
				{
					LoadPdfX(dv, false);
				});
			}
			return openOldPdf;
		}
	}

	private volatile bool isLoading = false;
	private void LoadPdfX(DocumentVersion dv, bool isNew)
	{
		DocumentVersion docVersion = dv;
		// A second call arriving while a print is running is dropped instead of being queued.
		if (isLoading)
		{
			return;
		}
		if (docVersion == null)
		{
			Logger.Debug("Fehler beim Laden einer Datei");
			return;
		}
		try
		{
			isLoading = true;
			using (WpSoftDatabase dB = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
			{
				// Re-reading by Id picks up the stored Parent rather than relying on the grid's
				// copy.
				DocumentVersion docVers = (from e in dB.DocumentVersions.LoadWith((DocumentVersion e) => e.Parent)
					where e.Id == docVersion.Id
					select e).FirstOrDefault();
				if (docVers == null)
				{
					Logger.Debug("Fehler beim Laden der Datei: " + docVersion);
				}
				else
				{
					// The "old" command prints the parent of the selected version.
					if (!isNew)
					{
						docVers = docVers.Parent;
					}
					WpPrinter wpPrinter = new WpPrinter();
					List<string> listFixed = wpPrinter.PrintDocumentVersion(docVers);
					return;
				}
			}
		}
		finally
		{
			// Runs on every exit path, including exceptions from printing, so later calls are not
			// blocked.
			isLoading = false;
		}
	}
}
