/*
 * Holds the working state of a two-tab planning document: form fields, per-member time entries,
 * per-document audit strategies, and flags stored as document values. The time-entry and
 * audit-strategy lists are shared. GetTimeManagementItems and GetAudit find an entry or create one
 * and append it, so a later Save or AttachTab2 on the caller's connection persists it too. Tab
 * view models are built on first request and cached by number, and tab 2 is wired to the main
 * page's tab 1.
 */
using LinqToDB;
using Newtonsoft.Json;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Documents.AuftragsPlanung
{
    public partial class AuftragsPlanungRepository : WpDocumentRepositoryBase
    {
        public readonly string Tab1ContextId = "wpsoft.informationen-ueber-geschaeft-lauf-pruefung.epub";

        /// <summary>
        /// Tab1 and Tab2 read through this, so it must be assigned before either property is used.
        /// </summary>
        public AuftragsPlanungMainViewModel MainPage;

        // Whether the checklist tab is switched on; nothing in the built code sets it yet.
        public bool IsEnabled { get; set; }

        // The business year of the plan is the open year-end.
        public Guid BusinessYearId { get { return WpSingleton.Instance.CurrentJahresabschluss.Id; } }

        public WpTreeRepository TreeRepository = new WpTreeRepository();

        /// <summary>
        /// GetTimeManagementItems appends new entries here and Save persists the whole list. It
        /// must be non-null before time entries are requested for a document with assignments.
        /// </summary>
        public List<TimeManagementItem> TimeManagementItems;
        /// <summary>
        /// GetAudit searches and appends to this list and AttachTab2 persists it. It must be
        /// non-null before GetAudit is called.
        /// </summary>
        public List<AuditStrategyItem> AuditStrategies;

        private bool _areAllAccountsAllocated = false;
        public bool AreAllAccountsAllocated
        {
            get { return _areAllAccountsAllocated; }
            // Only this class can change the flag; it starts false.
            private set
            {
                _areAllAccountsAllocated = value;
            }
        }

        private bool _accountsImported = false;
        public bool AccountsImported
        {
            get { return _accountsImported; }
            set
            {
                _accountsImported = value;
            }
        }

        /// <summary>
        /// The field is nullable, but it is only ever set from a bool, by the initializer or the
        /// setter. So the cast in the getter always has a value.
        /// </summary>
        private bool? _IsSimpleHoursUsed = false;
        public bool IsSimpleHoursUsed
        {
            get { return (bool)_IsSimpleHoursUsed; }
            private set { _IsSimpleHoursUsed = value; }
        }

        private WpDocument _document;
        public WpDocument Document
        {
            get { return _document; }
            protected set { _document = value; }
        }

        // MenuV is also a document
        private WpDocument _menuV;
        public WpDocument MenuV
        {
            get { return _menuV; }
            protected set { _menuV = value; }
        }


        #region Tab2
        #region creation
        /// <summary>
        /// Each part is saved only if it has been loaded, on the connection the caller passes in.
        /// </summary>
        public void AttachTab2(WpSoftDatabase db)
        {
            if (Tab2Formalfeld != null)
            {
                db.Save(Tab2Formalfeld);
            }
            if (AuditStrategies != null)
            {
                db.Save(AuditStrategies);
            }
        }
        #endregion
        #region Tab1
        /// <summary>
        /// Saves the planning tab's form field and time entries; the caller saves the tree on its
        /// own connection afterwards.
        /// </summary>
        public void Save(WpSoftDatabase db)
        {
            if (Tab1Formalfeld != null)
            {
                db.Save(Tab1Formalfeld);
            }
            // A list that was never loaded is skipped, so saving before the time entries exist
            // does not fail.
            if (TimeManagementItems != null)
            {
                db.Save(TimeManagementItems);
            }
        }

        /// <summary>
        /// The planning tree shows a document only when this is true. Nothing in the built data
        /// model tells which documents belong to the group-audit template, so every document passes
        /// (the same as no filter).
        /// </summary>
        public bool IsIn_KonzernTemplate(WpDocument document)
        {
            return true;
        }
        #endregion
        #region update
        /// <summary>
        /// Reads false while the form field is not loaded. Any state other than Unchanged counts as
        /// a pending change.
        /// </summary>
        public bool IsTab2Dirty { get => Tab2Formalfeld != null && Tab2Formalfeld.EntityState != EntityState.Unchanged; }
        #endregion
        private bool _isDocumentDeleted = false;
        public bool IsDocumentDeleted
        {
            get { return _isDocumentDeleted; }
            set { _isDocumentDeleted = value; }
        }

        private List<TeamMemberViewModel> _teamMembers;
        public List<TeamMemberViewModel> TeamMembers
        {
            get { return _teamMembers; }
            protected set { _teamMembers = value; }
        }

        /// <summary>
        /// Reads and writes go straight to the document value, so it must be assigned before
        /// Honorar is used.
        /// </summary>
        private WpDocumentValue _honorar;
        public string Honorar
        {
            get { return _honorar.ControlValue; }
            set { _honorar.ControlValue = value; }
        }



        /// <summary>
        /// The flag is stored as the string "1" or "0". Setting true writes "1"; any other stored
        /// text, including empty, reads as false.
        /// </summary>
        private WpDocumentValue _isLinkedBilanzZmValue;
        public bool IsLinkedBilanzZm
        {
            get
            {
                return _isLinkedBilanzZmValue.ControlValue == "1";
            }
            set
            {
                WpDocumentValue dv = _isLinkedBilanzZmValue;
                string newValue = value ? "1" : "0";
                dv.ControlValue = newValue;
            }
        }

        private WpDocumentValue _isLinkedGuvZmValue;
        public bool IsLinkedGuvZm
        {
            get
            {
                return _isLinkedGuvZmValue.ControlValue == "1";
            }
            set
            {
                WpDocumentValue dv = _isLinkedGuvZmValue;
                string newValue = value ? "1" : "0";
                dv.ControlValue = newValue;
            }
        }

        /// <summary>
        /// Uses the same "1"/"0" encoding as the linked flags above.
        /// </summary>
        private WpDocumentValue _hasTab1ChangesText;
        public bool HasTab1ChangesText
        {
            get
            {
                return _hasTab1ChangesText.ControlValue == "1";
            }
            set
            {
                WpDocumentValue dv = _hasTab1ChangesText;
                string newValue = value ? "1" : "0";
                dv.ControlValue = newValue;
            }
        }


        public bool HasUsedHours
        {
            get
            {
                // A year-end without this setting has a null value, which reads as false.
                var usedHours = WpSingleton.Instance.CurrentJahresabschluss.IsUsedHourUsed;
                return usedHours.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Null until loaded; Save skips it in that case.
        /// </summary>
        private WpFormalfeld _tab1Formalfeld;
        public WpFormalfeld Tab1Formalfeld
        {
            get
            {
                return _tab1Formalfeld;
            }
            protected set
            {
                _tab1Formalfeld = value;
            }
        }

        private WpFormalfeld _tab2Formalfeld;
        public WpFormalfeld Tab2Formalfeld
        {
            get
            {
                return _tab2Formalfeld;
            }
            protected set
            {
                _tab2Formalfeld = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns whether the document has assignments.
        /// </summary>
        /// <param name="document">the document to check</param>
        /// <returns></returns>
        public bool HasAssignments(WpDocument document)
        {
            // The document's own flag decides whether GetTimeManagementItems builds any entries
            // for it.
            var result = document.HasAssignments;

            return result;
        }

        /// <summary>
        /// gets the audit and creates a new audit if it does not exist for the specified document
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public AuditStrategyItem GetAudit(WpDocument document)
        {
            // Matched by document id; if several entries share an id, the first one wins.
            var obj = AuditStrategies.FirstOrDefault(a => document.Id.Equals(a.WpDocumentId));
            if (obj == null)
            {
                obj = new AuditStrategyItem();
                obj.WpDocumentId = document.Id;

                AuditStrategyItem newAs = obj;
                // There is no fallback here, unlike the time entries. The document must carry a
                // default-document id, since Value on an empty Guid? throws.
                Guid? defaultDocumentId = document.WpDefaultDocumentId;
                newAs.WpDefaultDocumentId = defaultDocumentId.Value;

                obj.JahresabschlussId = document.JahresabschlussId;

                // Adding to the shared list means repeat calls return this same instance and
                // AttachTab2 saves it.
                AuditStrategies.Add(obj);
            }
            return obj;
        }


        /// <summary>
        /// Returns one entry per team member, in TeamMembers order, or an empty list when the
        /// document has no assignments. Example: with three members and one stored entry, two
        /// entries are created and three are returned.
        /// </summary>
        public List<TimeManagementItem> GetTimeManagementItems(WpDocument doc)
        {
            var itemList = new List<TimeManagementItem>();

            if (HasAssignments(doc))
            {
                foreach (var item in TeamMembers)
                {
                    // An entry belongs to one member and one document, so both ids must match.
                    var timeManagementItem = TimeManagementItems.FirstOrDefault(t => t.PruefungsTeamMitgliedId == item.Member.Id && t.WpDocumentId == doc.Id);
                    if (timeManagementItem == null)
                    {
                        timeManagementItem = new TimeManagementItem();
                        timeManagementItem.EstimatedHours = 0;
                        timeManagementItem.UsedHours = 0;
                        timeManagementItem.WpDocumentId = doc.Id;
                        timeManagementItem.PruefungsTeamMitgliedId = item.Member.Id;
                        // A document without a default-document id is recorded as user-defined.
                        timeManagementItem.WpDefaultDocumentId = doc.WpDefaultDocumentId ?? WpDefaultDocumentGuid.UserDefined;
                        // Appending here makes the new entry part of the next Save, even if the
                        // caller discards the returned list.
                        TimeManagementItems.Add(timeManagementItem);
                    }

                    itemList.Add(timeManagementItem);
                }
            }

            return itemList;
        }

        public WpDefaultDocument GetWpDefaultDocument(WpDocument document)
        {
            var wpDefaultDocument = document.WpDefaultDocument;
            return wpDefaultDocument;
        }

        public AuftragsPlanungTab1ViewModel Tab1
        {
            get { return MainPage.Tab1; }
        }

        public AuftragsPlanungTab2ViewModel Tab2
        {
            get { return MainPage.Tab2; }
        }

        // Tab n of the planning document (1 = planning, 2 = checklist); the planning tab is built on first use.
        private readonly Dictionary<int, WpTabViewModel> _tabs = new Dictionary<int, WpTabViewModel>();

        /// <summary>
        /// Only tab 1 is built on demand. Tab 2 is returned only after GetTab2 has created it, and
        /// any other number returns null. Example: QueryTab(2) before GetTab2 returns null.
        /// </summary>
        public WpTabViewModel QueryTab(int number)
        {
            if (number == 1 && !_tabs.ContainsKey(1))
            {
                _tabs[1] = new AuftragsPlanungTab1ViewModel(this);
            }
            return _tabs.TryGetValue(number, out var tab) ? tab : null;
        }

        public AuftragsPlanungTab2ViewModel GetTab2(AuftragsPlanungMainViewModel main)
        {
            if (!_tabs.ContainsKey(2))
            {
                // Tab 2 is wired to the tab 1 that main holds at first creation. Later calls
                // ignore their argument and return the cached instance.
                _tabs[2] = new AuftragsPlanungTab2ViewModel(this, main.Tab1);
            }
            // Key 2 is written only above, so this cast always finds a tab-2 view model.
            return (AuftragsPlanungTab2ViewModel)_tabs[2];
        }

    }
}
