using System;
using System.CodeDom.Compiler;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Querying;

namespace GarlaLio.Models
{
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    public partial class WpModelUnitOfWork : UnitOfWork
    {
        public WpModelUnitOfWork()
        { }

		  public System.Collections.Generic.IList<GarlaLio.Models.TimeManagementItem> GetTimeManagementItemsByJahresabschlussId(System.Guid jahresabschlussId)
		  {
				var p0 = new ProcedureParameter("jahresabschlussId", jahresabschlussId);
				var q = new ProcedureQuery("GetTimeManagementItemsByJahresabschlussId", new ProcedureParameter[]
				{
						p0,
				});
				var result = this.Find<GarlaLio.Models.TimeManagementItem>(q);
				return result;
		  }

        public System.Linq.IQueryable<GarlaLio.Models.WpDocumentValue> WpDocumentValues => this.Query<GarlaLio.Models.WpDocumentValue>();

        public System.Linq.IQueryable<GarlaLio.Models.Jahresabschluss> Jahresabschlusses => this.Query<GarlaLio.Models.Jahresabschluss>();

        public System.Linq.IQueryable<GarlaLio.Models.Mandant> Mandants => this.Query<GarlaLio.Models.Mandant>();

        public System.Linq.IQueryable<GarlaLio.Models.PruefungsTeamMitglied> PruefungsTeamMitglieds => this.Query<GarlaLio.Models.PruefungsTeamMitglied>();

        public System.Linq.IQueryable<GarlaLio.Models.AnsprechpartnerMitglied> AnsprechpartnerMitglieds => this.Query<GarlaLio.Models.AnsprechpartnerMitglied>();

        public System.Linq.IQueryable<GarlaLio.Models.WpDocument> WpDocuments => this.Query<GarlaLio.Models.WpDocument>();

        public System.Linq.IQueryable<GarlaLio.Models.WpDefaultDocument> WpDefaultDocuments => this.Query<GarlaLio.Models.WpDefaultDocument>();

        public System.Linq.IQueryable<GarlaLio.Models.TimeManagementItem> TimeManagementItems => this.Query<GarlaLio.Models.TimeManagementItem>();

        public System.Linq.IQueryable<GarlaLio.Models.WpFormalfeld> WpFormalfelds => this.Query<GarlaLio.Models.WpFormalfeld>();

        public System.Linq.IQueryable<GarlaLio.Models.LastOpenedJahresabschluss> LastOpenedJahresabschlusses => this.Query<GarlaLio.Models.LastOpenedJahresabschluss>();

        public System.Linq.IQueryable<GarlaLio.Models.WpDefaultFolder> WpDefaultFolders => this.Query<GarlaLio.Models.WpDefaultFolder>();

        public System.Linq.IQueryable<GarlaLio.Models.WpFolder> WpFolders => this.Query<GarlaLio.Models.WpFolder>();

        public System.Linq.IQueryable<GarlaLio.Models.Attachment> Attachments => this.Query<GarlaLio.Models.Attachment>();

        public System.Linq.IQueryable<GarlaLio.Models.AuditStrategyItem> AuditStrategyItems => this.Query<GarlaLio.Models.AuditStrategyItem>();

        public System.Linq.IQueryable<GarlaLio.Models.JapAttachment> JapAttachments => this.Query<GarlaLio.Models.JapAttachment>();

        public System.Linq.IQueryable<GarlaLio.Models.DbInfo> DbInfos => this.Query<GarlaLio.Models.DbInfo>();

        public System.Linq.IQueryable<GarlaLio.Models.DocumentSession> DocumentSessions => this.Query<GarlaLio.Models.DocumentSession>();

        public System.Linq.IQueryable<GarlaLio.Models.TemplateConfig> TemplateConfigs => this.Query<GarlaLio.Models.TemplateConfig>();

        public System.Linq.IQueryable<GarlaLio.Models.TemplateData> TemplateDatas => this.Query<GarlaLio.Models.TemplateData>();

        public System.Linq.IQueryable<GarlaLio.Models.Logging> Loggings => this.Query<GarlaLio.Models.Logging>();

        public System.Linq.IQueryable<GarlaLio.Models.Account> Accounts => this.Query<GarlaLio.Models.Account>();

        public System.Linq.IQueryable<GarlaLio.Models.AccountingRecord> AccountingRecords => this.Query<GarlaLio.Models.AccountingRecord>();

        public System.Linq.IQueryable<GarlaLio.Models.AccountToWpDocumentAssignment> AccountToWpDocumentAssignments => this.Query<GarlaLio.Models.AccountToWpDocumentAssignment>();

        public System.Linq.IQueryable<GarlaLio.Models.RessourceItem> RessourceItems => this.Query<GarlaLio.Models.RessourceItem>();

        public System.Linq.IQueryable<GarlaLio.Models.CalculatedValue> CalculatedValues => this.Query<GarlaLio.Models.CalculatedValue>();

        public System.Linq.IQueryable<GarlaLio.Models.AccountingRecordTarget> AccountingRecordTargets => this.Query<GarlaLio.Models.AccountingRecordTarget>();

        public System.Linq.IQueryable<GarlaLio.Models.WpSetting> WpSettings => this.Query<GarlaLio.Models.WpSetting>();

        public System.Linq.IQueryable<GarlaLio.Models.DocumentVersion> DocumentVersions => this.Query<GarlaLio.Models.DocumentVersion>();

        public System.Linq.IQueryable<GarlaLio.Models.WpExcelGrid> WpExcelGrids => this.Query<GarlaLio.Models.WpExcelGrid>();

        public System.Linq.IQueryable<GarlaLio.Models.WpExcelCell> WpExcelCells => this.Query<GarlaLio.Models.WpExcelCell>();

        public System.Linq.IQueryable<GarlaLio.Models.MoveableItemInfo> MoveableItemInfos => this.Query<GarlaLio.Models.MoveableItemInfo>();

        public System.Linq.IQueryable<GarlaLio.Models.Note> Notes => this.Query<GarlaLio.Models.Note>();
    }
}
