/*
 * Answers whether a document or one of its direct children is linked to an account;
 * HasAssignmentInHierarchy checks the document first, then loads the children through
 * GetDependentDocuments on the same connection and tests each one.
 */
namespace GarlaLio.Models.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using DataAccess.DataModels.Utils;

    using LinqToDB;
    using LinqToDB.Data;
    using LinqToDB.Mapping;
    using LinqToDB.Linq;
    using LinqToDB.Expressions;
    using LinqToDB.DataProvider;
    using LinqToDB.DataProvider.SqlServer;
    using LinqToDB.Tools;

    public partial class WpDocument : Entity, IWpTreeItem
    {
        private bool HasAssignmentInHierarchy()
        {
            var res = false;
            // A private connection built from the singleton's connection string, released in the
            // finally block even when a query throws.
            var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
            try
            {
                if (db.AccountToWpDocumentAssignments != null)
                {
                    res = db.AccountToWpDocumentAssignments
                        .Any(x => x.WpDocumentId == Id);
                    if (!res)
                    {
                        var dep = WpDocument.GetDependentDocuments(this, db);
                        if (dep != null && dep.Count > 0)
                        {
                            foreach (var item in dep)
                            {
                                // Stops at the first match, including one found by number range on
                                // the previous pass.
                                if (res)
                                {
                                    break;
                                }
                                decimal? number = item.Number;
                                // A child whose Number falls in either inclusive range counts as
                                // assigned without a query; 41370 matches, 41383 does not, and a
                                // null Number goes to the query.
                                if (number != null && ((number >= 41366M && number <= 41382M) || (number >= 14005M && number <= 14033M)))
                                {
                                    res = true;
                                    continue;
                                }
                                res = db.AccountToWpDocumentAssignments
                                    .Any(x => x.WpDocumentId == item.Id);
                            }
                        }
                    }
                }
            }
            finally
            {
                db?.Dispose();
            }
            return res;
        }

        /// <summary>
        /// The documents below the given one.
        /// </summary>
        private static List<WpDocument> GetDependentDocuments(WpDocument document, WpSoftDatabase db)
        {
            // Only direct children, matched on ParentWpDocumentId; returns an empty list when
            // there are none.
            return db.WpDocuments.Where(x => x.ParentWpDocumentId == document.Id).ToList();
        }
    }
}
