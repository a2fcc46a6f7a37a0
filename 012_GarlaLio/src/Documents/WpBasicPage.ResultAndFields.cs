using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// The page values: the controls of a page that carry a DocumentPersistenceManager.PersistenceId
    /// show and edit the WpDocumentValues of the page's document stored under that id and the
    /// page's ValueContextId. A rich text box keeps its text in ControlValueBlob, a text box its text
    /// in ControlValue, an option box "True"/"False" in ControlValue, and any other element with
    /// an id (a border or group around option boxes) the persistence value of the chosen box.
    /// </summary>
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        MainResult mainResult;
        UsedHoursValues usedHoursResult;
        bool isLoadingFields;
        Task lastSave = Task.FromResult(true);
        bool isFormalfeldEdited;

        #region Result

        /// <summary>
        /// The stored values of this page: those of its document under its ValueContextId, and the
        /// state the user means to give the page.
        /// </summary>
        public class MainResult
        {
            public enum ResultState
            {
                Undefined
            }

            readonly WpBasicPage page;
            ResultState intendedState;

            public MainResult(WpBasicPage page)
            {
                this.page = page;
            }

            public void SetIntendedState(ResultState state)
            {
                intendedState = state;
            }

            /// <summary>The value stored under the persistence id for this page's context, or null.</summary>
            public WpDocumentValue Find(string persistenceId)
            {
                return page.WpDocument.WpDocumentValues.FirstOrDefault(v => v.PersistenceId == persistenceId && IsSameContext(v.ContextId, page.ValueContextId));
            }

            /// <summary>The value under the persistence id; a new one is added to the document's values when none exists.</summary>
            public WpDocumentValue GetOrCreate(string persistenceId)
            {
                var value = Find(persistenceId);
                if (value == null)
                {
                    value = new WpDocumentValue(page.WpDocument, persistenceId, page.ValueContextId)
                    {
                        Id = Guid.NewGuid(),
                        WpDocumentId = page.WpDocument.Id,
                        EntityState = EntityState.New
                    };
                    page.WpDocument.WpDocumentValues.Add(value);
                }
                return value;
            }

            /// <summary>
            /// The subsidiaries stored under <paramref name="group"/> (the persistence id a subsidiary
            /// selector saves its choice under) on the page named <paramref name="pageName"/>: that
            /// page's document of the same annual report, or the given page's own document when no
            /// name is given.
            /// </summary>
            public IEnumerable<Subsidiary> GetAvailableSubsidiariesOnWpBasicPage(string pageName, WpBasicPage wpBasicPage, string group)
            {
                if (string.IsNullOrEmpty(group) || wpBasicPage.WpDocument == null)
                    return new List<Subsidiary>();

                List<WpDocumentValue> values;
                if (string.IsNullOrEmpty(pageName))
                {
                    values = wpBasicPage.WpDocument.WpDocumentValues;
                }
                else
                {
                    using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                    var jahresabschlussId = wpBasicPage.WpDocument.JahresabschlussId;
                    var persistenceId = group;
                    values = (from v in db.WpDocumentValues
                              join d in db.WpDocuments on v.WpDocumentId equals d.Id
                              join dd in db.WpDefaultDocuments on d.WpDefaultDocumentId equals dd.Id
                              where d.JahresabschlussId == jahresabschlussId && dd.ClassName == pageName && v.PersistenceId == persistenceId
                              select v).ToList();
                }

                return values.Where(v => v.PersistenceId == group)
                             .SelectMany(v => GetSubsidiaries(v.ControlValueBlob))
                             .ToList();
            }
        }

        static bool IsSameContext(string a, string b)
        {
            return string.IsNullOrEmpty(a) ? string.IsNullOrEmpty(b) : GarlaLio.Helpers.Reflection.ActivatorHelper.ToCodeName(a) == GarlaLio.Helpers.Reflection.ActivatorHelper.ToCodeName(b);
        }

        /// <summary>
        /// The context a page's values are stored under: the page's class name in its stored
        /// WpSoft.* form, as the legacy import writes it and the letters and the position search read it.
        /// </summary>
        public string ValueContextId => "WpSoft." + GetType().FullName.Substring("GarlaLio.".Length);

        protected MainResult Result => GetResult();

        /// <summary>
        /// The page's result; the first call loads it and shows it in the page's fields.
        /// </summary>
        public MainResult GetResult()
        {
            if (mainResult == null && WpDocument != null)
            {
                LoadResult();
                ApplyResult();
            }
            return mainResult;
        }

        /// <summary>
        /// Reads the document's values from the database again.
        /// </summary>
        protected virtual void LoadResult()
        {
            if (WpDocument == null)
                return;
            WpDocument.WpDocumentValues = null;
            mainResult = new MainResult(this);
            ChangedWpBasicPage.Register(this);
        }

        /// <summary>
        /// Shows the result in the fields and tells the listeners of ResultChanged.
        /// </summary>
        protected virtual void ApplyResult()
        {
            LoadFieldsFromResult();
            RaiseResultChangedEvent();
        }

        #endregion

        #region Fields

        static string PersistenceIdOf(DependencyObject element)
        {
            return DocumentPersistenceManager.GetPersistenceId(element);
        }

        /// <summary>
        /// The elements of this page that carry a persistence id.
        /// </summary>
        List<FrameworkElement> GetPersistedElements()
        {
            return UIHelper.FindLogicalChildren<FrameworkElement>(this).Where(e => !string.IsNullOrEmpty(PersistenceIdOf(e))).ToList();
        }

        /// <summary>
        /// The option boxes an element with a persistence id chooses between: those inside it
        /// without an id of their own.
        /// </summary>
        static List<SynRadioCheckBox> GetGroupOptions(FrameworkElement group)
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(group).Where(c => string.IsNullOrEmpty(PersistenceIdOf(c))).ToList();
        }

        /// <summary>
        /// Puts the values of the current result into the page's fields; fields without a stored
        /// value keep what they show. Loading is no edit: the page's changed flag stays as it was.
        /// </summary>
        protected virtual void LoadFieldsFromResult()
        {
            var result = mainResult;
            if (result == null)
            {
                // The first GetResult loads the result and shows it.
                GetResult();
                return;
            }

            var wasDirty = isPageDirty;
            isLoadingFields = true;
            try
            {
                foreach (var element in GetPersistedElements())
                {
                    var value = result.Find(PersistenceIdOf(element));
                    if (value == null)
                        continue;

                    switch (element)
                    {
                        case SynRichTextBox richTextBox:
                            richTextBox.DocumentAsByte = value.ControlValueBlob;
                            break;
                        case SynRadioCheckBox checkBox:
                            checkBox.IsChecked = bool.TryParse(value.ControlValue, out var isChecked) && isChecked;
                            break;
                        case TextBox textBox:
                            textBox.Text = value.ControlValue ?? string.Empty;
                            break;
                        default:
                            foreach (var option in GetGroupOptions(element))
                            {
                                option.IsChecked = DocumentPersistenceManager.GetPersistenceValue(option) == value.ControlValue;
                            }
                            break;
                    }
                }
            }
            finally
            {
                isLoadingFields = false;
                isPageDirty = wasDirty;
            }
        }

        /// <summary>
        /// Loads the result into the page's fields.
        /// </summary>
        protected virtual void InitPageFields()
        {
            GetResult();
        }

        /// <summary>
        /// Text boxes holding a stored value mark the page as changed when edited, rich text boxes
        /// when they commit their text (on leaving them or from the editor window).
        /// </summary>
        protected virtual void InitValInputs()
        {
            foreach (var element in GetPersistedElements())
            {
                if (element is SynRichTextBox richTextBox)
                {
                    richTextBox.DocumentValueChanged -= PersistedDocumentChanged;
                    richTextBox.DocumentValueChanged += PersistedDocumentChanged;
                }
                else if (element is TextBox textBox)
                {
                    textBox.TextChanged -= PersistedInputChanged;
                    textBox.TextChanged += PersistedInputChanged;
                }
            }
        }

        /// <summary>
        /// Every change of an option box marks the page as changed.
        /// </summary>
        protected virtual void InitIntInputs()
        {
            foreach (var checkBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                checkBox.ValueChanged -= PageContentSynCheckBoxChanged;
                checkBox.ValueChanged += PageContentSynCheckBoxChanged;
            }
        }

        void PersistedInputChanged(object sender, TextChangedEventArgs e)
        {
            if (!isLoadingFields && !IsPageDirty)
                IsPageDirty = true;
        }

        void PersistedDocumentChanged(object sender, byte[] newValue)
        {
            if (!isLoadingFields && !IsPageDirty)
                IsPageDirty = true;
        }

        /// <summary>
        /// Starts following the changes of this page's fields.
        /// </summary>
        protected void GetFieldsChanges()
        {
            PageChanges.Init(this);
        }

        /// <summary>
        /// Writes the fields whose value differs from the stored one (all fields with
        /// <paramref name="saveAll"/>) to the document's values in the database, with the page's
        /// edited sign-off row (WpFormalfeld). A page that may not be saved, and a page
        /// whose fields are being loaded, writes nothing. Writes run one after the other, so edits
        /// made during a write are collected by the next one.
        /// </summary>
        protected virtual async Task InitializeAsync(bool saveAll)
        {
            await lastSave;
            var result = GetResult();
            if (!CanPageBeSaved || result == null || isLoadingFields)
                return;

            var changed = new List<WpDocumentValue>();
            foreach (var element in GetPersistedElements())
            {
                var persistenceId = PersistenceIdOf(element);
                switch (element)
                {
                    case SynRichTextBox richTextBox:
                        if (richTextBox.IsDirty)
                        {
                            SynRichTextBox.UpdateDocumentAsByte(richTextBox);
                            richTextBox.IsDirty = false;
                        }
                        var blob = richTextBox.DocumentAsByte;
                        if (blob == null)
                            break;
                        var stored = result.Find(persistenceId);
                        if (saveAll || stored?.ControlValueBlob == null || !stored.ControlValueBlob.SequenceEqual(blob))
                        {
                            var value = result.GetOrCreate(persistenceId);
                            value.ControlValueBlob = blob;
                            changed.Add(value);
                        }
                        break;
                    case SynRadioCheckBox checkBox:
                        if (!checkBox.IsChecked && result.Find(persistenceId) == null)
                            break;
                        AddIfChanged(result, persistenceId, checkBox.IsChecked.ToString(), saveAll, changed);
                        break;
                    case TextBox textBox:
                        AddIfChanged(result, persistenceId, textBox.Text, saveAll, changed);
                        break;
                    default:
                        var options = GetGroupOptions(element);
                        if (options.Count == 0)
                            break;
                        var chosen = options.FirstOrDefault(o => o.IsChecked);
                        AddIfChanged(result, persistenceId, chosen == null ? null : DocumentPersistenceManager.GetPersistenceValue(chosen), saveAll, changed);
                        break;
                }
            }

            var documentChanged = WpDocument.EntityState == EntityState.Modified;
            // The sign-off row once edited: a new one is inserted, a stored one updated (also when
            // the edit came while the last write ran, which leaves the row Unchanged).
            var formalfeld = WpFormalfeld;
            var formalfeldChanged = formalfeld != null && isFormalfeldEdited;
            isFormalfeldEdited = false;
            isPageDirty = false;
            if (changed.Count > 0 || documentChanged || formalfeldChanged)
            {
                var now = DateTime.Now;
                foreach (var value in changed)
                {
                    value.UpdatedOn = now;
                    if (value.EntityState != EntityState.New)
                        value.EntityState = EntityState.Modified;
                }
                if (formalfeldChanged && formalfeld.EntityState != EntityState.New)
                    formalfeld.EntityState = EntityState.Modified;
                var document = WpDocument;
                var connectionString = WpSingleton.Instance.BuildCurrentConnectionString();
                lastSave = Task.Run(() =>
                {
                    using var db = new WpSoftDatabase(connectionString);
                    db.Save(changed);
                    if (documentChanged)
                        db.Save(document);
                    if (formalfeldChanged)
                        db.Save(formalfeld);
                });
                await lastSave;
                RaiseResultChangedEvent();
            }
        }

        static void AddIfChanged(MainResult result, string persistenceId, string text, bool saveAll, List<WpDocumentValue> changed)
        {
            var stored = result.Find(persistenceId);
            if (saveAll || (stored?.ControlValue ?? string.Empty) != (text ?? string.Empty))
            {
                var value = result.GetOrCreate(persistenceId);
                value.ControlValue = text;
                changed.Add(value);
            }
        }

        #endregion

        #region Page state

        public bool IsMainPage => ParentPage == null;

        /// <summary>
        /// Whether the page lets the user go on to the next one; pages with required input
        /// override it.
        /// </summary>
        public virtual bool IsValid => true;

        /// <summary>
        /// A page that can still be edited: it may be saved and is not finished.
        /// </summary>
        protected static bool IsAvailableForUpdate(WpBasicPage page)
        {
            return page.CanPageBeSaved && !page.IsPageFinished;
        }

        /// <summary>
        /// Called whenever the set of sub-pages changes; the main page's finished and approved
        /// state depend on its sub-pages.
        /// </summary>
        protected virtual void OnConfiguredAllPages()
        {
            DelayedNotifyPropertyChanged(() => IsMainPageFinished);
            DelayedNotifyPropertyChanged(() => IsMainPageApproved);
        }

        /// <summary>
        /// Whether this page belongs to the given group of pages.
        /// </summary>
        public bool IsPageInList(IEnumerable<WpBasicPage> pages)
        {
            return pages.Contains(this);
        }

        #endregion

        #region Used hours

        /// <summary>
        /// The hours of the page's document as the used-hours input shows them: estimated hours,
        /// used hours and the remark on them.
        /// </summary>
        public class UsedHoursValues
        {
            public string Hours { get; set; }
            public string UsedHours { get; set; }
            public string Remark { get; set; }
        }

        protected UsedHoursValues UsedHoursResult
        {
            get
            {
                if (usedHoursResult == null && WpDocument != null)
                {
                    usedHoursResult = new UsedHoursValues
                    {
                        Hours = WpDocument.SumEstimatedHoursAsString,
                        UsedHours = WpDocument.SumUsedHoursAsString,
                        Remark = WpDocument.CommentForUsedHours
                    };
                }
                return usedHoursResult;
            }
        }

        void OnUsedHoursChanged(UsedHoursInput usedHours)
        {
            UsedHoursResult.UsedHours = usedHours.usedHoursTextBox.Text;
            WpDocument.SumUsedHoursAsString = usedHours.usedHoursTextBox.Text;
            WpDocument.EntityState = EntityState.Modified;
            IsPageDirty = true;
        }

        void OnUsedHoursTextChanged(UsedHoursInput usedHours)
        {
            UsedHoursResult.Remark = usedHours.remarkTextBox.Text;
            WpDocument.CommentForUsedHours = usedHours.remarkTextBox.Text;
            WpDocument.EntityState = EntityState.Modified;
            IsPageDirty = true;
        }

        #endregion

        #region Profile

        /// <summary>
        /// The settings of the open annual report: its Key tells whether used hours are recorded.
        /// </summary>
        static class ApplicationHelper
        {
            public static Profile GetCurrentProfile()
            {
                return new Profile(WpSingleton.Instance.CurrentJahresabschluss);
            }
        }

        sealed class Profile
        {
            public Profile(Jahresabschluss jahresabschluss)
            {
                Key = jahresabschluss == null ? null : new ProfileKey(jahresabschluss.IsUsedHourUsed);
            }

            public ProfileKey Key { get; }
        }

        sealed class ProfileKey
        {
            readonly bool? value;

            public ProfileKey(bool? value)
            {
                this.value = value;
            }

            public bool? AsBool() => value;
        }

        #endregion
    }

    /// <summary>
    /// The pages whose changes are followed, grouped as a main page with its sub-pages.
    /// </summary>
    public static class ChangedWpBasicPage
    {
        static readonly List<WeakReference> pages = new List<WeakReference>();

        public static void Register(WpBasicPage page)
        {
            lock (pages)
            {
                pages.RemoveAll(p => !p.IsAlive);
                if (!pages.Any(p => p.Target == page))
                    pages.Add(new WeakReference(page));
            }
        }

        /// <summary>
        /// The groups (a main page and its sub-pages) in which no page holds unsaved changes.
        /// </summary>
        public static IEnumerable<List<WpBasicPage>> GetUnchangedPageGroups()
        {
            List<WpBasicPage> alive;
            lock (pages)
            {
                alive = pages.Select(p => p.Target).OfType<WpBasicPage>().ToList();
            }
            return alive.Select(p => p.ParentPage ?? p).Distinct()
                        .Select(main => new List<WpBasicPage> { main }.Concat(main.Pages ?? Enumerable.Empty<WpBasicPage>()).ToList())
                        .Where(group => group.All(p => !p.IsPageDirty))
                        .ToList();
        }
    }

    /// <summary>
    /// A tab content with several search fields; PrepareSearch empties them before the page is
    /// shown.
    /// </summary>
    public class UcMultiSearch : UserControl
    {
        public void PrepareSearch()
        {
            foreach (var textBox in UIHelper.FindLogicalChildren<TextBox>(this))
            {
                textBox.Clear();
            }
        }
    }
}
