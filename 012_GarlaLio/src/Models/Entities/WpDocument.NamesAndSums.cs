/*
 * Works out display names for a document from its own Name or its linked default document, and
 * computes values that need the database: the Jahresabschluss, descendant documents and sums of
 * assigned accounts. The name members build on one another: the list overload is the base, the
 * single-default overload wraps it, and LegalFormSpecificNameOrDefault falls back to
 * UserdefinedNameOrDefault. Jahresabschluss, DocumentSum and DocumentSumWithoutAccountingRecords
 * each open their own WpSoftDatabase from the singleton connection string and dispose it after one
 * query. GetAllChildDocuments uses the database the caller passes in.
 */
namespace GarlaLio.Models.Entities
{
    using MinoTia;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GarlaLio.DataAccess.DataModels.Utils;

    public partial class WpDocument : Entity, IWpTreeItem
    {

        public string UserdefinedNameOrDefault
        {
            get
            {
                // Only an exactly empty Name falls back to the default document's name here, so a
                // Name of spaces is returned as it is.
                if (Name.Equals(String.Empty) && this.WpDefaultDocument != null)
                {
                    return this.WpDefaultDocument.Name;
                }
                else
                {
                    return Name;
                }
            }
        }
        
        public string GetUserdefinedNameOrDefault(IEnumerable<WpDefaultDocument> defaultDocumentList)
        {
            var returnString = this.Name;

            // Unlike the property, a null or whitespace-only Name counts as missing. For example,
            // Name "  " with a list holding a default whose Id equals WpDefaultDocumentId returns
            // that default's name.
            if (String.IsNullOrWhiteSpace(returnString))
            {
                if (defaultDocumentList != null)
                {
                    // A default with a different Id is ignored and the blank Name is returned.
                    var lastRename = defaultDocumentList.FirstOrDefault(dd => dd.Id == this.WpDefaultDocumentId);

                    if (lastRename != null)
                    {
                        returnString = lastRename.Name;
                    }
                }
            }
            return returnString;
        }

        public string GetUserdefinedNameOrDefault(WpDefaultDocument defaultDocument)
        {
            List<WpDefaultDocument> defaultDocumentList = null;
            string returnString = null;

            if (defaultDocument != null)
            {
                // The given default wins only if its Id matches WpDefaultDocumentId, because the
                // list overload filters by that Id.
                var locList = new List<WpDefaultDocument>();
                locList.Add(defaultDocument);
                defaultDocumentList = locList;
                returnString = this.GetUserdefinedNameOrDefault(defaultDocumentList);
            }
            else
            {
                // Any exception from the property is swallowed, and the method then returns null.
                try
                {
                    returnString = this.UserdefinedNameOrDefault;
                }
                catch (Exception)
                {

                }
            }

            return returnString;
        }

        public string LegalFormSpecificNameOrDefault
        {
            get
            {
                var returnString = null as string;
                var docDefaultLegalForm = null as string;
                var locDefaultDocumentId = this.WpDefaultDocumentId;
                // The navigation property is read only when a foreign key is set. The `?.` still
                // yields null if WpDefaultDocument is not loaded.
                if (locDefaultDocumentId != null)
                {
                    docDefaultLegalForm = this.WpDefaultDocument?.Name;

                }
                if (String.IsNullOrWhiteSpace(this.Name))
                {
                    if (!String.IsNullOrWhiteSpace(docDefaultLegalForm))
                    {
                        returnString = docDefaultLegalForm;
                        return returnString;
                    }
                }
                // Reached when Name is non-blank or the default's name is blank, so the
                // empty-string rule of UserdefinedNameOrDefault decides the result.
                returnString = this.UserdefinedNameOrDefault;

                return returnString;


            }
        }

        public Models.Entities.Jahresabschluss Jahresabschluss
        {
            get
            {
                // A Find that returns null leaves the cache empty, so the next get queries again.
                // Setting the property to null also forces a reload.
                if (cachedJahresabschluss == null)
                {
                    // signlaisiert, dass das Jahrsabschluss Objekt geladen werden soll   

                    var locDb = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                    {
                        try
                        {
                            cachedJahresabschluss = locDb.Jahresabschlusses.Find(this.JahresabschlussId);
                        }
                        finally
                        {
                            if (locDb != null)
                            {
                                locDb.Dispose();
                            }
                        }
                    }
                }
                return cachedJahresabschluss;
            }
            set
            {
                cachedJahresabschluss = value;
            }
        }

        public List<WpDocument> GetAllChildDocuments(WpSoftDatabase db)
        {
            return this.CollectChildDocuments(db, this);

        }

        /// <summary>
        /// Descends depth first with one query per visited document and expects the parent links to
        /// form a tree. Each child's descendants are added before the children themselves, so for A
        /// with child B and grandchild C, A's list is [C, B]. The starting document is never
        /// included.
        /// </summary>
        private List<WpDocument> CollectChildDocuments(WpSoftDatabase db, WpDocument wpDocument)
        {
            var returnList = new List<WpDocument>();
            var allChilds = db.WpDocuments.Where(wpd => wpd.ParentWpDocumentId == wpDocument.Id).ToList();
            foreach (var item in allChilds)
            {
                returnList.AddRange(this.CollectChildDocuments(db, item));
            }
            returnList.AddRange(allChilds);
            return returnList;
        }
        
        public string PositionNumbering
        {
            get
            {
                var returnString = null as string;
                // Null is returned unless a numbering exists and the document is visible for
                // accounting.
                if (!String.IsNullOrWhiteSpace(this.AccountingNumbering))
                {
                    if (this.IsVisibleForAccounting)
                    {
                        returnString = this.AccountingNumbering;
                        if (!String.IsNullOrWhiteSpace(returnString))
                        {
                            var pos = returnString.IndexOf(')');
                            if (pos > 1)
                            {
                                // Cuts off the character before the first ')' and everything after
                                // it, then trims. For example, "12 a) Text" has ')' at index 4,
                                // and Remove(3) gives "12 ", which trims to "12". A ')' at index 0
                                // or 1 leaves the string unchanged.
                                returnString = returnString.Remove(pos - 1).Trim();
                            }
                        }
                    }
                }
                return returnString;
            }
        }

        public bool HasFixedSum
        {
            get
            {
                var locSum = this.FixedSum;
                var locReturn = locSum.HasValue;
                return locReturn;
            }
        }

        public double? DocumentSum
        {
            get
            {
                // Each read opens a fresh database and runs a query, so repeated reads are not
                // cached. FixedSum is not consulted.
                var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                try
                {
                    return _getDocumentSum(this, true, db);
                }
                finally
                {
                    if (db != null)
                    {
                        db.Dispose();
                    }
                }
            }
        }

        public double? DocumentSumWithoutAccountingRecords
        {
            get
            {
                var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                try
                {
                    // False selects each account's Value instead of CurrentAccountSum.
                    return _getDocumentSum(this, false, db);
                }
                finally
                {
                    if (db != null)
                    {
                        db.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Write-only property. It only stores the value in the uniqueKey field.
        /// </summary>
        public string UniqueKey
        {
            set
            {
                this.uniqueKey = value;
            }
        }

        /// <summary>
        /// Sum of the accounts assigned to the document: with accounting records the booked sum of
        /// each account, else its value. Null when no account is assigned.
        /// </summary>
        private static double? _getDocumentSum(WpDocument document, bool withAccountingRecords, WpSoftDatabase db)
        {
            // ToList loads the assigned accounts, so the count check and the sum run in memory on
            // the loaded list.
            var accounts = db.AccountToWpDocumentAssignments.Where(a => a.WpDocumentId == document.Id).Select(a => a.Account).ToList();
            if (accounts.Count == 0)
            {
                return null;
            }
            return accounts.Sum(a => withAccountingRecords ? a.CurrentAccountSum : a.Value);
        }
    }
}
