/*
 * Base for report view models. The constructor requires a Jahresabschluss, creates a Report
 * stamped with its company short name, Stichtag and Mandant name, and then calls the subclass's
 * SetRootGuid. Subclasses supply report generation, item numbering and the root Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using LinqToDB;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
	public abstract partial class AbstractReportViewModel : IReportViewModel
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractReportViewModel));
		protected List<WpDocument> SumDocuments = new List<WpDocument>();
		protected Dictionary<WpDocument, List<WpDocument>> DocumentDictionary = new Dictionary<WpDocument, List<WpDocument>>();
		protected Dictionary<WpDocument, List<WpDocument>> UnfilteredDocumentDictionary = new Dictionary<WpDocument, List<WpDocument>>();
		protected readonly List<WpDocumentValue> documentValues = new List<WpDocumentValue>();
		private bool silentMode;
		private bool isReportPending;
		/// <summary>
		/// Static, so one list is shared by every instance of every subclass.
		/// </summary>
		protected static List<WpDocument> AllCurrentWpDocuments;
		protected List<WpDocument> CurrentWpDocuments;
		protected List<WpDocument> DavonVermerke;
		protected Jahresabschluss Jahresabschluss;
		protected Guid RootGuid;
		protected bool IsMicroBilGSchema;

		public AbstractReportViewModel(Jahresabschluss jap)
		{
			if (jap != null)
			{
				Jahresabschluss = jap;
				Report = new Report();
				Report.CompanyID = Jahresabschluss.Firmenwerte.ShortName;
				// Without a Stichtag, Report.Stichtag keeps the value Report gave it.
				if (Jahresabschluss.Stichtag.HasValue)
				{
					Report.Stichtag = Jahresabschluss.Stichtag.Value;
				}
				Report.MandantName = Jahresabschluss.Mandant.MandantName;
				// The override runs before the subclass constructor body, so it can rely only on
				// Jahresabschluss and Report being set.
				SetRootGuid();
				return;
			}
			throw new ArgumentNullException("Error creating Report ");
		}

		protected abstract void GenerateReport();

		protected abstract string GetNumbering(int level, int count, ReportItem item);

		protected abstract void SetRootGuid();

		public bool IsSilent
		{
			get { return silentMode; }
			set { silentMode = value; }
		}

		protected virtual bool IsIndividual
		{
			get { return false; }
		}

		protected virtual bool IsTeur
		{
			get { return true; }
		}

		public Report Report
		{
			get;
			set;
		}

		protected void LoadDavonVermerke()
		{
			using (WpSoftDatabase msDB = new WpSoftDatabase("WpSoft"))
			{
				// This selects this Jahresabschluss's documents whose Mapping is not "Vermerk",
				// loading WpDefaultDocument with each. ToList runs the query first, so the sort by
				// Position happens in memory.
				DavonVermerke = (from row in msDB.WpDocuments.LoadWith(x => x.WpDefaultDocument)
				where row.JahresabschlussId == Jahresabschluss.Id && !row.Mapping.Equals("Vermerk")
				select row).ToList().OrderBy(d => d.Position).ToList();
			}
			return;
		}

		protected void FilterBilanzpositionen()
		{
		}

	}
}
