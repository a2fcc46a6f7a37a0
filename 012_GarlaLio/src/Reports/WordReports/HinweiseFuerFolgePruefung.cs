/*
 * Builds the follow-up audit notes section of a Word report. When a document's stored values show
 * the follow-up audit option as chosen, it returns the rich-text field from the appendix page or
 * the cover page; otherwise it returns null. Both public FlowDocument methods follow this path.
 */
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.WordReports
{
	internal class HinweiseFuerFolgePruefung : WordReportBasic
	{

		public HinweiseFuerFolgePruefung(string filename)
		{
			Init(filename);
		}

		public override bool GenerateReport()
		{
			return GenerateReport("Hinweise für Folgeprüfungen");
		}

		public override System.Windows.Documents.FlowDocument GetFlowDocument(WpDocument doc)
		{
			return GetHinweisFolgepruefungen(doc);
		}

		public System.Windows.Documents.FlowDocument GetFlowDocumentForHinweiseFolgepruefungen(WpDocument doc)
		{
			return GetHinweisFolgepruefungen(doc);
		}

		private System.Windows.Documents.FlowDocument GetHinweisFolgepruefungen(WpDocument doc)
		{
			if (HasHinweisFolgepruefung(doc))
			{
				if (doc.WpDefaultDocument.Id == Interface.Constants.WpDefaultDocumentGuid.PruefungAnhang)
				{
					return ExtractFlowDocumentFromWpDocument(doc, "WpSoft.Documents.PruefungAnhangPage", "Folgepruefungen_sRTB");
				}
				else
				{
					return ExtractFlowDocumentFromWpDocument(doc, "ApDeckblattPage", "Folgepruefungen_sRTB");
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// True only if a stored value in the "grpFolgen" group of either page holds
		/// "FolgePruefungJa"; if no such row exists, the method returns false.
		/// </summary>
		private bool HasHinweisFolgepruefung(WpDocument doc)
		{
			using (var context = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
			{
				context.Attach(doc);

				var folgepruefungV = context.WpDocumentValues.FirstOrDefault(dv => dv.WpDocumentId == doc.Id && (dv.ContextId == "WpSoft.Documents.ApDeckblattPage"
					|| dv.ContextId == "WpSoft.Documents.PruefungAnhangPage") && dv.PersistenceId == "grpFolgen" && dv.ControlValue == "FolgePruefungJa");

				if (folgepruefungV != null)
				{
					return true;
				}
			}
			return false;
		}
	}
}
