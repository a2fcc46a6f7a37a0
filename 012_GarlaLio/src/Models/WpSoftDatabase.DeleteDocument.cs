/*
 * Deletes one WpDocument and the rows that reference it inside a single transaction, working from
 * child tables up to the document row so foreign keys never block a delete. Optional extras (time
 * management, audit strategy, folder and Excel grid rows) go only when asked for. A context id
 * widens the attachment, formal field and value deletions to that context. Any failure is logged
 * and rolled back rather than thrown, so callers get no signal that nothing was removed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using GarlaLio.Models.Entities;
using System.Windows;
using GarlaLio.DataAccess;
using LinqToDB;
using LinqToDB.Data;
using GarlaLio.DataAccess.DataModels;
using System.Data;
using GarlaLio.DataAccess.DataModels.Utils;
using Entity = GarlaLio.DataAccess.DataModels.Utils.Entity;
using LinqToDB.Linq;
using LinqToDB.Expressions;

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase : DataConnection
    {
        /// <summary>
        /// Expects a non-null doc, since its Id drives every filter; returns normally whether or
        /// not the delete succeeded.
        /// </summary>
        public void CascadingDelete(WpDocument doc, bool deleteAdditionalRelations, string contextId = null)
        {
            try
            {
                // deleting from leaf to node. prevent 547 err
                BeginTransaction();
                // unrelated
                if (deleteAdditionalRelations)
                {
                    var tmItems = this.GetTable<TimeManagementItem>();
                    tmItems.Where(s => s.WpDocumentId == doc.Id).Delete<TimeManagementItem>();
                    var auditStrategyItems = this.GetTable<AuditStrategyItem>();
                    int auditItemsToRemove = auditStrategyItems.Where(s => s.WpDocumentId == doc.Id).Delete<AuditStrategyItem>();
                    var folders = this.GetTable<WpFolder>();
                    folders.Where(s => s.WpDocumentId == doc.Id).Delete<WpFolder>();
                    var excelGrids = this.GetTable<WpExcelGrid>();
                    // Grids are loaded into a list first because their cells must be deleted per
                    // grid before the grids themselves are removed below.
                    var eGrids = (from eg in excelGrids where eg.WpDocumentId == doc.Id select eg).ToList();
                    foreach (var excelGrid in eGrids)
                    {
                        var cells = this.GetTable<WpExcelCell>();
                        int cellsToDelete = cells.Where(c => c.WpExcelGridId == excelGrid.Id).Delete<WpExcelCell>();
                    }
                    var excelGridsToremove = excelGrids.Where(s => s.WpDocumentId == doc.Id).Delete<WpExcelGrid>();
                }

                // attachments
                var attachments = (from a in this.GetTable<Attachment>() where a.WpDocumentId == doc.Id select a).ToList();
                // With a contextId, attachments of that context from other documents also get their
                // data and tag links cleared, since they are deleted below as well.
                if (!string.IsNullOrEmpty(contextId))
                {
                    attachments = (from a in this.GetTable<Attachment>() where a.ContextId == contextId || a.WpDocumentId == doc.Id select a).ToList();
                }
                // attData
                try
                {
                    if (attachments.Any())
                        foreach (var attachment in attachments)
                        {
                            var attData = this.GetTable<AttachmentsData>();
                            // Data rows share the attachment's Id, so the attachment Id selects
                            // its data row directly.
                            int attDtoRemove = attData.Where(t => t.Id == attachment.Id).Delete<AttachmentsData>();
                        }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                foreach (var attachment in attachments)
                {
                    var tags2Att = this.GetTable<Tag2Attachment>();
                    var tagsToRemove = tags2Att.Where(t => t.AttachmentId == attachment.Id).Delete<Tag2Attachment>();
                }
                var attachmentsToRemove = this.GetTable<Attachment>();
                // Only this document's attachments go here; context attachments from other
                // documents are removed in the block below. For example, with doc 5 and context
                // "c", an attachment of doc 9 in context "c" has its data and tags cleared above
                // and is deleted there.
                attachmentsToRemove.Where(t => t.WpDocumentId == doc.Id).Delete<Attachment>();
                List<WpDocumentValue> valueDocuments;
                if (!string.IsNullOrEmpty(contextId))
                {
                    var attachs = this.GetTable<Attachment>();
                    int attsToRemove = attachs.Where(t => t.ContextId == contextId).Delete<Attachment>();
                    var formalFelds = this.GetTable<WpFormalfeld>();
                    int formalFeldsToRemove =
                        formalFelds.Where(t => t.ContextId == contextId).Delete<WpFormalfeld>();

                    var dmVals2 = this.GetTable<WpDocumentValue>();
                    // Notes reference values by WpDocumentValueId, so each context value's notes
                    // are deleted before the value itself.
                    foreach (var ctxVal in dmVals2.Where(t => t.ContextId == contextId && t.WpDocumentId == doc.Id).ToList())
                        this.GetTable<Note>().Where(n => n.WpDocumentValueId == ctxVal.Id).Delete();
                    int dmValsToRemove = dmVals2.Where(t => t.ContextId == contextId && t.WpDocumentId == doc.Id).Delete<WpDocumentValue>();
                }
                //formalFelds
                var formFelds = this.GetTable<WpFormalfeld>();
                int formFeldsToRemove = formFelds.Where(t => t.WpDocumentId == doc.Id).Delete<WpFormalfeld>();
                //values
                valueDocuments = this.GetTable<WpDocumentValue>()
                    .Where(dv => dv.WpDocumentId == doc.Id).ToList();
                // Notes of this document's remaining values are cleared here so the value delete
                // further down does not hit them.
                foreach (var valueDoc in valueDocuments)
                {
                    var notes = this.GetTable<Note>().Where(n => n.WpDocumentValueId == valueDoc.Id);
                    int notestorm = notes.Delete();
                }

                var docVals2 = this.GetTable<WpDocumentValue>();
                // Values in other documents that point to this one as their detail document are
                // removed, again notes first.
                foreach (var detVal in docVals2.Where(t => t.DetailWpDocumentId == doc.Id).ToList())
                    this.GetTable<Note>().Where(n => n.WpDocumentValueId == detVal.Id).Delete();
                int detDocsToRemove = docVals2.Where(t => t.DetailWpDocumentId == doc.Id).Delete<WpDocumentValue>();
                var docVals1 = this.GetTable<WpDocumentValue>();
                var dmVals = docVals1.Where(dv => dv.WpDocumentId == doc.Id);
                // Deletes whatever values of this document survived the context-specific pass.
                int dmValsToRemove2 = dmVals.Delete();
                //docment
                var docs = this.GetTable<WpDocument>();
                // The document row goes last, after everything that references it is gone.
                int docsToRemove = docs.Where(t => t.Id == doc.Id).Delete<WpDocument>();
                CommitTransaction();
            }
            catch (Exception ex)
            {
                Logger.Error("Cascading delete failed", ex);
                // Rollback undoes every delete done so far, including the extras and context rows,
                // so a partial failure leaves the database unchanged.
                RollbackTransaction();
            }
        }
    }
}
