/*
 * Builds the balance-sheet document tree for the current Jahresabschluss and the account rows
 * shown under each of its positions. Load must run first: it keeps only documents with the chosen
 * GUID mapping that are not in the static exclusion list, reads the previous year's documents and,
 * when asked, this year's and last year's accounts and assignments. PopulateTree rearranges the
 * root level through AddItems and orders it with getSortNumber. GetAccounts builds a position's
 * rows by pairing current assignments and child positions with their previous-year counterparts
 * through constructAccountItems.
 */
#region

using LinqToDB;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

#endregion

namespace GarlaLio.MVVM
{
    public partial class WpBilanzDocumentsTree : WpDocumentsTreeBase
    {
        /// <summary>
        /// Only documents whose GuidMapping equals this value stay in Documents after Load; the
        /// GuidMappingHash value also switches on the root-level rearranging in AddItems.
        /// </summary>
        readonly int mappingOption;
        private int accountsCounter;

        /// <summary>
        /// Only filled when mappingOption is GuidMappingHash, and only with new or deleted
        /// documents that hang directly under the MenuV root; AddItems swaps them for a summary
        /// position.
        /// </summary>
        List<WpDocument> newDocumentsFAV;
        List<WpDocument> deletionDocumentsFAV;
        /// <summary>
        /// The four account lists are reset to null on every Load and filled only when withAccounts
        /// is true, so GetAccounts and constructAccountItems need such a Load first. The "Before"
        /// lists hold the previous Jahresabschluss and stay empty when there is none.
        /// </summary>
        List<Account> accounts;
        List<AccountToWpDocumentAssignment> accountAssignments;
        List<Account> accountsBefore;
        List<AccountToWpDocumentAssignment> accountAssignmentsBefore;

        /// <summary>
        /// Default-document ids that Load removes from Documents even when their mapping matches.
        /// </summary>
        static readonly List<Guid> documenstAllowedBelowUebernahmebilanzGuids;

        public WpBilanzDocumentsTree(int mapping)
        {
            mappingOption = mapping;
        }

        static WpBilanzDocumentsTree()
        {
            documenstAllowedBelowUebernahmebilanzGuids = new List<Guid>();
            documenstAllowedBelowUebernahmebilanzGuids.Add(WpDefaultDocumentGuid.NennbetraegeEigenerAnteile);
            documenstAllowedBelowUebernahmebilanzGuids.Add(WpDefaultDocumentGuid.AusstehendeEinlagen);
            documenstAllowedBelowUebernahmebilanzGuids.Add(WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten);
            documenstAllowedBelowUebernahmebilanzGuids.Add(WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere);
            documenstAllowedBelowUebernahmebilanzGuids.Add(WpDefaultDocumentGuid.KapitalanteileKommanditisten);
            documenstAllowedBelowUebernahmebilanzGuids.Add(WpDefaultDocumentGuid.KapitalanteileKomplementaer);
        }



        public List<WpDocument> PreviousDocuments {get; private set;}
        public List<WpDocument> AllDocuments {get; private set;}
        /// <summary>
        /// Starts empty on every Load; an entry for a document id replaces the computed rows in
        /// GetAccounts, which then only sorts them.
        /// </summary>
        public Dictionary<Guid, List<WpBilanzAccount>> DocToAccountsExceptions {get; private set;}

        /// <summary>
        /// Fügt den Dokumenten zu zuordnende Konten hinzu
        /// </summary>
        public List<WpBilanzAccount> GetAccounts(WpDocument document)
        {
            List<WpBilanzAccount> tmpAccounts = new List<WpBilanzAccount>();

            // A precomputed list short-circuits all assignment and previous-year lookups below.
            if (DocToAccountsExceptions.ContainsKey(document.Id))
            {
                tmpAccounts = DocToAccountsExceptions[document.Id];
            }
            else
            {
                var previousDocument = document.PreviousDocument;
                List<Account> accountsOfDocument = new List<Account>();

                // The fetched previous value, not a recalculated one, decides calculationType
                // further down.
                Nullable<double> prevValue = document.GetFetchedPreviousValue();
                if (previousDocument != null)
                {
                    var previousAssignments = accountAssignmentsBefore.Where(x => x.WpDocumentId == previousDocument.Id).ToList();
                    // Maps each previous-year assignment to its account in accountsBefore; these
                    // accounts are handed to setChildNumbering together with the built rows.
                    accountsOfDocument = previousAssignments.Select(x => accountsBefore.First(c => c.Id == x.AccountId)).ToList();
                }

                var calcValue = document.GetCalculatedValue();
                var documentAssignments = accountAssignments.Where(x => x.WpDocumentId == document.Id).ToList();

                var accountType = WpBilanzAccountType.None;
                var parentId = document.GetParentId();
                // Root documents without a parent keep WpBilanzAccountType.None for the current
                // value.
                if (parentId != null)
                {
                    accountType = getAccountType(document, calcValue, accountType);
                }

                var calculationType = accountType;
                // calculationType starts from accountType and is then derived again from the
                // previous value, so current and previous amounts can carry different types.
                calculationType = getAccountType(document, prevValue, calculationType);

                foreach (var accountAssignment in documentAssignments)
                {
                    tmpAccounts.Add(new WpBilanzAccount(accountAssignment, null, accountType, calculationType));
                }

                // Child positions come from the filtered Documents list, so excluded or
                // differently mapped documents never add rows.
                var childDocuments = Documents.Where(x => x.GetParentId() == document.Id).ToList();
                foreach (var childDocument in childDocuments)
                {
                    tmpAccounts.AddRange(constructAccountItems(childDocument, accountType, calculationType, false));
                }

                if (previousDocument != null)
                {
                    var previousChildDocuments = PreviousDocuments.Where(x => x.GetParentId() == previousDocument.Id);
                    foreach (var previousChildDocument in previousChildDocuments)
                    {
                        // A previous-year child only gets rows when no current child points back
                        // to it through PreviousDocument; such rows are built in the editable
                        // mode, with a current value of 0 and last year's amount as previous
                        // value.
                        if (!childDocuments.Any(x => x.PreviousDocument != null && x.PreviousDocument.Id == previousChildDocument.Id))
                        {
                            tmpAccounts.AddRange(constructAccountItems(previousChildDocument, accountType, calculationType, true));
                        }
                    }
                }

                setChildNumbering(tmpAccounts, accountsOfDocument, accountType, calculationType);

                // Sum positions additionally list the accounts of every child returned by
                // GetChildren.
                if (WpDefaultDocumentGuid.IsSumPosition(document.WpDefaultDocumentId))
                {
                    foreach (var childDocument in GetChildren(document, true))
                    {
                        tmpAccounts.AddRange(constructChildAccounts(childDocument));
                    }
                }
            }

            // Both branches return their rows sorted by VirtualChildNumber.
            return tmpAccounts.OrderBy(x => x.VirtualChildNumber).ToList();
        }

        /// <summary>
        /// Builds the rows for one position: a single row when the position hides its accounts,
        /// otherwise one row per assignment, paired with the previous document's accounts.
        /// isEditable marks a previous-year position without a successor.
        /// </summary>
        private List<WpBilanzAccount> constructAccountItems(WpDocument position, WpBilanzAccountType mainType, WpBilanzAccountType parentType, bool isEditable)
        {
            List<WpBilanzAccount> accounts = new List<WpBilanzAccount>();
            if (position != null)
            {
                // Example with isEditable true and a previous-year calculated value of 800: value
                // becomes 0 and previousValue 800.
                double? value = isEditable ? 0d : position.GetCalculatedValue();
                double? previousValue = isEditable ? position.GetCalculatedValue() : position.GetFetchedPreviousValue();

                // With a side switch, an amount is hidden when it is missing or lies on the other
                // side. For an asset, -500 is hidden and 300 is shown; for a non-asset, any value
                // of 0 or more is hidden.
                bool hideValue = position.HasSideSwitch()
                    && (!value.HasValue || (position.IsAssets() && value < 0) || (!position.IsAssets() && value >= 0));
                bool hidePreviousValue = position.HasSideSwitch()
                    && (!previousValue.HasValue || (position.IsAssets() && previousValue < 0) || (!position.IsAssets() && previousValue >= 0));

                // Nothing is shown when both amounts are hidden, so the position adds no rows.
                if (hideValue && hidePreviousValue)
                {
                    return accounts;
                }

                if (position.GetHideAccounts())
                {
                    // The value is signed with mainType and the previous value with parentType; in
                    // this branch the hide flags are not applied.
                    var account = new WpBilanzAccount(position, WpBilanzAccount.GetSignedValue(value, mainType), WpBilanzAccount.GetSignedValue(previousValue, parentType));
                    accounts.Add(account);
                }
                else
                {
                    // Current assignments and previous accounts are both ordered by AccountNumber
                    // before FromDocuments pairs them.
                    var accountAssignmentsOfPosition = accountAssignments.Where(x => x.WpDocumentId == position.Id).OrderBy(x => x.AccountNumber).ToList();

                    var previousDocument = position.PreviousDocument;
                    List<Account> previousAccounts = new List<Account>();
                    if (previousDocument != null)
                    {
                        previousAccounts = accountAssignmentsBefore.Where(x => x.WpDocumentId == previousDocument.Id).OrderBy(x => x.AccountNumber).Select(x => x.Account).ToList();
                    }

                    accounts.AddRange(WpBilanzAccount.FromDocuments(accountAssignmentsOfPosition, previousAccounts, mainType, parentType));

                    int accountCounter = 1;
                    // The loop runs over the local list, which hides the accounts field of the
                    // same name; hidden sides are zeroed per row rather than dropping the row.
                    foreach (var account in accounts)
                    {
                        if (hideValue)
                            account.Value = 0;
                        if (hidePreviousValue)
                            account.PreviousValue = 0;

                        // The row number is built from the position's PositionNumber and a counter
                        // starting at 1, so rows keep their assignment order after the final sort
                        // in GetAccounts. Any ReferenceNumber gets the same number.
                        account.VirtualChildNumber = position.PositionNumber + accountCounter;
                        if (account.ReferenceNumber != null)
                            account.ReferenceNumber.VirtualChildNumber = position.PositionNumber + accountCounter;
                        accountCounter += 1;
                    }
                }
            }

            return accounts;
        }

        /// <summary>
        /// Assets and Liabilities documents are hung under the AnlageVermoegen and UmlaufVermoegen
        /// positions instead of a real parent; for any other type the parent is looked up by id,
        /// and null comes back when there is none.
        /// </summary>
        public WpDocument GetParentOrVirtual(WpDocument _position)
        {
            if (_position == null) return null;

            if (_position.GetWpDocumentType() == WpDocumentType.Assets)
                return Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.AnlageVermoegen);
            if (_position.GetWpDocumentType() == WpDocumentType.Liabilities)
                return Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.UmlaufVermoegen);

            if (_position.GetParentId() == null) return null;

            return Documents.FirstOrDefault(x => x.Id == _position.GetParentId());
        }
        /// <summary>
        /// Set by Load to the current year's CalculatedValue of type Difference, or null when no
        /// such row exists.
        /// </summary>
        public CalculatedValue differenceActive;

        public void Load(WpSoftDatabase db, bool withDefaultDocument, bool withAccounts)
        {
            // Every query below reads the Jahresabschluss from WpSingleton, so the tree always
            // reflects the one selected there.
            var jahresabschluss = WpSingleton.Instance.CurrentJahresabschluss;

            this.Load(db, jahresabschluss.Id, null, withDefaultDocument, true);

            // AllDocuments is taken before filtering, so it still contains the excluded and
            // differently mapped documents.
            AllDocuments = LoadedDocuments.ToList();
            Documents = Documents.Where(x => x.GuidMapping == mappingOption && !documenstAllowedBelowUebernahmebilanzGuids.Contains(x.WpDefaultDocumentId.GetValueOrDefault())).ToList();

            var rootDocument = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV);
            if (mappingOption == WpCalculationListGuidMapping.GuidMappingHash)
            {
                newDocumentsFAV = LoadedDocuments.GetNewDocuments().Where(x => x.GetParentId() == rootDocument.Id).ToList();
                deletionDocumentsFAV = LoadedDocuments.GetDeletedDocuments().Where(x => x.GetParentId() == rootDocument.Id).ToList();
            }

            accountsCounter = jahresabschluss.Accounts.Count;

            if (jahresabschluss.PreviousJahresabschlussId == null)
            {
                PreviousDocuments = new List<WpDocument>();
            }
            else
            {
                // LoadWith reads each previous document's WpDefaultDocument in the same query.
                PreviousDocuments = db.ActiveWpDocuments.LoadWith(e => e.WpDefaultDocument).Where(x => x.JahresabschlussId == jahresabschluss.PreviousJahresabschlussId).ToList();
            }

            differenceActive = db.CalculatedValues.FirstOrDefault(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && x.ValueType == (int) CalculatedValueType.Difference);

            accounts = null;
            accountAssignments = null;
            accountsBefore = null;
            accountAssignmentsBefore = null;
            if (withAccounts)
            {
                accounts = db.Accounts.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();

                // The subquery limits assignments to accounts of the current Jahresabschluss, and
                // LoadWith fills each assignment's Account, which constructAccountItems reads for
                // the previous year.
                accountAssignments = db.AccountAssignments.LoadWith(e => e.Account)
                    .Where(x => db.Accounts.Where(a => a.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).Select(a => a.Id).Contains(x.AccountId))
                    .ToList();

                var previousJahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId;
                if (previousJahresabschlussId == null)
                {
                    accountsBefore = new List<Account>();
                    accountAssignmentsBefore = new List<AccountToWpDocumentAssignment>();
                }
                else
                {
                    accountsBefore = db.Accounts.Where(x => x.JahresabschlussId == previousJahresabschlussId).ToList();

                    accountAssignmentsBefore = db.AccountAssignments.LoadWith(e => e.Account)
                        .Where(x => db.Accounts.Where(a => a.JahresabschlussId == previousJahresabschlussId).Select(a => a.Id).Contains(x.AccountId))
                        .ToList();
                }
            }

            DocToAccountsExceptions = new Dictionary<Guid, List<WpBilanzAccount>>();
        }
        /// <summary>
        /// Root elements pass through AddItems before the base class builds the tree items.
        /// </summary>
        public override void PopulateTree(WpDocumentsTreeBase.ConstructTreeItemHandler constructTreeItem, IEnumerable<WpDocument> roots)
        {
            roots = AddItems(null, roots);

            base.PopulateTree(constructTreeItem, roots);
        }

        /// <summary>
        /// Delegates to the overload with true, the same flag used for sum positions in
        /// GetAccounts.
        /// </summary>
        public override IEnumerable<WpDocument> GetChildren(WpDocument parent)
        {
            return GetChildren(parent, true);
        }

        /// <summary>
        /// The shown caller passes parentNode null, so the GuidMappingHash additions apply to the
        /// root level. The result is a deferred query, evaluated when the base class enumerates it.
        /// </summary>
        private IEnumerable<WpDocument> AddItems(WpDocument parentNode, IEnumerable<WpDocument> elements)
        {
            if (parentNode == null && mappingOption == WpCalculationListGuidMapping.GuidMappingHash)
            {
                var startupCostDocument = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.IngangsetzungsAufwand);
                if (startupCostDocument != null)
                {
                    // IngangsetzungsAufwand is appended only when it has visible children.
                    if (HasVisibleChildren(startupCostDocument, GetChildren(startupCostDocument).ToList()))
                    {
                        var children = new List<WpDocument>(elements);
                        children.Add(startupCostDocument);
                        elements = children;
                    }
                }
            }

            if (newDocumentsFAV != null)
            {
                // Root elements that are new documents are taken out and replaced by the
                // AnlageVermoegen position; Union adds it only once even if it is already present.
                if (elements.Intersect(newDocumentsFAV).Any())
                {
                    elements = elements.Except(newDocumentsFAV);
                    var newBilanzAufstZeile = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.AnlageVermoegen);
                    if (newBilanzAufstZeile != null)
                    {
                        var documents = elements;
                        var documentsTemp = new List<WpDocument>();
                        documentsTemp.Add(newBilanzAufstZeile);
                        elements = documents.Union(documentsTemp);
                    }
                }
            }

            if (deletionDocumentsFAV != null)
            {
                // Deleted documents are handled the same way, but replaced by the UmlaufVermoegen
                // position.
                if (elements.Intersect(deletionDocumentsFAV).Any())
                {
                    elements = elements.Except(deletionDocumentsFAV);
                    var newBilanzAufstZeile = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.UmlaufVermoegen);
                    if (newBilanzAufstZeile != null)
                    {
                        var documents = elements;
                        var documentsTemp = new List<WpDocument>();
                        documentsTemp.Add(newBilanzAufstZeile);
                        elements = documents.Union(documentsTemp);
                    }
                }
            }

            if (parentNode == null && mappingOption == WpCalculationListGuidMapping.GuidMappingHash)
            {
                var newBilanzAufstZeile = Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.SonderpostenRuecklageanteil);
                if (newBilanzAufstZeile != null)
                {
                    if (HasVisibleChildren(newBilanzAufstZeile, GetChildren(newBilanzAufstZeile).ToList()))
                    {
                        var documents = new List<WpDocument>(elements);
                        documents.Add(newBilanzAufstZeile);
                        // The sort by Code only settles ties, because OrderBy is stable and the
                        // final sort below reorders everything.
                        elements = documents.OrderBy(x => x.Code).ToList();
                    }
                }
            }

            // Sorting by the value from Code first, then by PositionNumber.
            elements = elements.OrderBy(x => getSortNumber(x)).ThenBy(x => x.PositionNumber);
            return elements;
        }

        /// <summary>
        /// Turns the last dot-separated part of Code into a number; a null or empty Code, or a
        /// trailing dot as in "A.", gives 0.
        /// </summary>
        private static int getSortNumber(WpDocument document)
        {
            int sortNumber = 0;
            if (!string.IsNullOrEmpty(document.Code))
            {
                string[] parts = document.Code.Split(new[] { '.' });
                if (parts.Length > 0)
                {
                    string lastPart = parts[parts.Length - 1];
                    if (!string.IsNullOrEmpty(lastPart))
                    {
                        if (parts.Length == 1)
                        {
                            // A failed TryParse sets sortNumber to 0, so the letter fold starts
                            // from zero.
                            if (!int.TryParse(lastPart, out sortNumber))
                            {
                                // Reads a single-part letter code in base 26 with A as 1: "B"
                                // gives 2 and "AB" gives 1*26+2 = 28. Lowercase letters land
                                // higher, since 'a' gives 33.
                                sortNumber = lastPart.Aggregate(sortNumber, (number, c) => number * 26 + c - 'A' + 1);
                            }
                        }
                        else if (!int.TryParse(lastPart, out sortNumber))
                        {
                            // A non-numeric last part of a multi-part code, such as "II" in
                            // "A.II", is read as a Roman numeral.
                            sortNumber = lastPart.RomanToInt();
                        }
                    }
                }
            }

            return sortNumber;
        }
    }
}
