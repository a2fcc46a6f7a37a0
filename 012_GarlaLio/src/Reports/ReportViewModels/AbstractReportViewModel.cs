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
		/// <summary>
		/// Shared by all statement types, so log entries for every concrete report appear under
		/// this one base type.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractReportViewModel));
		public SimpleTree<ReportItem> ReportTree = new SimpleTree<ReportItem>();
		protected List<WpDocument> SumDocuments = new List<WpDocument>();
		protected Dictionary<WpDocument, List<WpDocument>> DocumentDictionary = new Dictionary<WpDocument, List<WpDocument>>();
		protected Dictionary<WpDocument, List<WpDocument>> UnfilteredDocumentDictionary = new Dictionary<WpDocument, List<WpDocument>>();
		protected readonly List<WpDocumentValue> documentValues = new List<WpDocumentValue>();
		private bool silentMode;
		private bool isReportPending;
		protected static List<WpDocument> AllCurrentWpDocuments;
		protected List<WpDocument> CurrentWpDocuments;
		protected List<WpDocument> DavonVermerke;
		protected Jahresabschluss Jahresabschluss;
		protected Guid RootGuid;
		protected bool IsMicroBilGSchema;

		/// <summary>
		/// The accounts object must not be null; otherwise an ArgumentNullException is thrown and
		/// no Report is created.
		/// </summary>
		public AbstractReportViewModel(Jahresabschluss jap)
		{
			if (jap != null)
			{
				Jahresabschluss = jap;
				Report = new Report();
				Report.CompanyID = Jahresabschluss.Firmenwerte.ShortName;
				// Without a balance sheet date the report date keeps its default value.
				if (Jahresabschluss.Bilanzstichtag.HasValue)
				{
					Report.ReportDate = Jahresabschluss.Bilanzstichtag.Value;
				}
				Report.CompanyName = Jahresabschluss.Firmenwerte.Firmierung;
				// Runs after Report has been set up, so a concrete type may rely on the company
				// fields when choosing its root.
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

		/// <summary>
		/// Only under the "Microbilg" schema is numbering of single positions optional; every other
		/// schema always numbers them.
		/// </summary>
		private bool NumberSinglePositions
		{
			get
			{
				if (Jahresabschluss.JahresabschlussHgbSchema == "Microbilg")
				{
					bool? numberSinglePositions = Jahresabschluss.BilanzInNurMussEinzelansatz;
					// An unset flag counts as false, so single positions stay unnumbered.
					return numberSinglePositions ?? false;
				}
				return true;
			}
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
				// Materialised before sorting, so the ordering by Position runs in memory on the
				// loaded rows.
				DavonVermerke = (from row in msDB.WpDocuments.LoadWith(x => x.WpDefaultDocument)
				where row.JahresabschlussId == Jahresabschluss.Id && !row.Mapping.Equals("Vermerk")
				select row).ToList().OrderBy(d => d.Position).ToList();
			}
			return;
		}

		private void AddDocumentItem(int level, int sumLevel, WpDocument singleDocument)
		{
			if (singleDocument != null)
			{
				// Both levels are shifted one deeper, so the document sits below the level the
				// caller passes in.
				ReportItem item = new ReportItem(this, singleDocument, level + 1, sumLevel + 1);
				AddReportItemAsChild(item);
			}
			return;
		}

		protected void AddVirtualPosition(string virtualPosition, int level, int sumLevel)
		{
			// Goes straight into the report hierarchy and not through AddReportItemAsChild, and
			// both year amounts are cleared so the heading shows no figures.
			ReportItem item = new ReportItem(this, virtualPosition, level, sumLevel);
			if (item != null)
			{
				item.VjBestand = null;
				item.GjBestand = null;
				Report.ReportHierarchy.AddChild(item);
			}
			return;
		}

		/// <summary>
		/// Index 0 holds the current year and index 1 the prior year; the array needs at least two
		/// elements.
		/// </summary>
		protected void AddVirtualSum(string virtualPosition, int level, int sumLevel, double?[] currentSum)
		{
			ReportItem item = new ReportItem(this, virtualPosition, level, sumLevel);
			item.GjBestand = currentSum[0];
			item.VjBestand = currentSum[1];
			AddReportItemAsChild(item);
		}

		protected void AddVirtualSum(string virtualPosition, int level, int sumLevel, double[] currentSum)
		{
			ReportItem item = new ReportItem(this, virtualPosition, level, sumLevel);
			item.GjBestand = currentSum[0];
			item.VjBestand = currentSum[1];
			AddReportItemAsChild(item);
		}

		protected void AddRegularSum(ReportItem reportItem, int level, int sumLevel)
		{
			// A sum row is added only when at least one of the two aggregates has a value;
			// otherwise nothing is added.
			bool v = reportItem.aggregierungFürNegativeAktivUndPassivPositionen.HasValue || reportItem.aggregierungFürNegativePassivPositionen.HasValue;
			if (v)
			{
				ReportItem item = new ReportItem(this, "", level, sumLevel);
				// The negative-liability aggregate goes into the prior-year column and the
				// combined aggregate into the current-year column.
				item.VjBestand = reportItem.aggregierungFürNegativePassivPositionen;
				item.GjBestand = reportItem.aggregierungFürNegativeAktivUndPassivPositionen;
				AddReportItemAsChild(item);
			}
			return;
		}

		protected void FilterBilanzpositionen()
		{
		}

		protected void FilterEmptyNodes()
		{
			var _list = this.DocumentDictionary.Where(kvp => kvp.Key.Mapping.Equals("Vermerk"))
				.ToList();
			foreach (var kvp in _list)
			{
				// Throws if a "Vermerk" document has no WpDefaultDocumentId.
				RemoveNode(kvp.Key.WpDefaultDocumentId.Value);
			}
		}
	}
}
