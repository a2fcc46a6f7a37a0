/*
 * View model for a window that lists every Mandant as a checkable row and deletes the checked
 * ones. The constructor resolves the deletion service and fills CheckableEntities from the
 * database. CheckedCommand copies a Mandant row's check state onto the Jahresabschluss rows that
 * follow it. DeleteCommand gathers the checked rows and asks for confirmation, and can show a
 * progress helper. It then deletes each Mandant through the service, stops after the first failure
 * and reloads the list. CheckableEntities and the WpSingleton selection are the state these steps
 * share.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Services.Mandants.Deleting;

namespace GarlaLio.Windows.DeleteMandantJap.ViewModel
{
    public class DeleteMandantViewModel : ViewModelBase
    {
        #region Initialization of Fields

        /// <summary>
        /// Resolved from the data-access Unity container in the parameterless constructor, which the
        /// bool constructor runs too.
        /// </summary>
        private readonly IMandantDeletionService _mandantDeletionService;
        /// <summary>
        /// Both commands are created on first read of DeleteCommand or CheckedCommand and then
        /// reused.
        /// </summary>
        DelegateCommand _deleteCommand;
        RelayCommand<CheckableEntity> _checkedCommand;
        /// <summary>
        /// Set only by the bool constructor, so it is false after the parameterless one; when false
        /// no progress helper exists and Jahresabschluss deletion receives null for it.
        /// </summary>
        protected bool ShowProgress;
        private readonly ObservableCollection<CheckableEntity> _checkableEntities;
        #endregion

        #region Constructors

        /// <summary>
        /// The collection must exist before LoadEntities runs, because LoadEntities clears and
        /// fills it.
        /// </summary>
        public DeleteMandantViewModel()
        {
            _mandantDeletionService = ServiceLocator.Current.GetInstance<IMandantDeletionService>();
            _checkableEntities = new ObservableCollection<CheckableEntity>();
            LoadEntities();
        }

        /// <summary>
        /// Like the parameterless constructor (service, list and LoadEntities), plus ShowProgress.
        /// </summary>
        public DeleteMandantViewModel(bool showProgress) : this()
        {
            ShowProgress = showProgress;
        }

        #endregion

        #region Properties

        public ObservableCollection<CheckableEntity> CheckableEntities => _checkableEntities;

        /// <summary>
        /// Also used as the caption of the confirmation and empty-selection dialogs in
        /// SafetyQuestion.
        /// </summary>
        public string ReportTitle => "Mandanten löschen";

        public string Description => "Die Liste enthält alle vorhandenen Mandanten.\r\n" +
                                    "Mandanten" +
                                    " ausgewählt werden, um sie zu löschen.\r\n";

        /// <summary>
        /// Built on every read, so the text always carries the CurrentModeLabel in effect at that
        /// moment.
        /// </summary>
        public string DescriptionExt => string.Join("", new[]
        {
            "Es können ",
            "Mandanten",
            " zum löschen markiert werden.\r\n" +
            "Mit dem Löschen eines Mandanten werden auch alle vorhandenen Jahresabschlüsse dieses Mandanten gelöscht!\r\n" +
            "Mit dem Löschen eines ",
            WpSingleton.Instance.CurrentModeLabel,
            " werden auch alle selektierten Beteiligten gelöscht!\r\n"
        });

        public bool ShowJahresabschluesse => false;

        public ICommand CheckedCommand => _checkedCommand ?? (_checkedCommand =
            new RelayCommand<CheckableEntity>(AddRemoveSubItems));

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the list from the database ordered by MandantNo; each Mandant becomes one
        /// entry with an empty sub-text. Runs at construction and again after every Delete, so rows
        /// removed during deletion are restored from what the database still holds.
        /// </summary>
        protected virtual void LoadEntities()
        {
            using (var garlaLioDb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var garlaLioDbMandanten = garlaLioDb.Mandants.OrderBy(m => m.MandantNo);
                if (garlaLioDbMandanten == null) return;
                // The ordered query only runs during the foreach, inside the using, so the
                // database is still open when rows are read.
                CheckableEntities.Clear();
                foreach (var mandant in garlaLioDbMandanten)
                {
                    CheckableEntities.Add(mandant.ToCheckableEntity(string.Empty));
                }
            }
        }

        /// <summary>
        /// Only Mandant rows trigger anything. The rows after it, up to the first row that is not a
        /// Jahresabschluss, take the Mandant's check state. Example: rows M1, J1, J2, M2; checking
        /// M1 checks J1 and J2, and the walk stops at M2.
        /// </summary>
        private void AddRemoveSubItems(CheckableEntity listItem)
        {
            if (listItem?.ToMandant(false) == null) return;

            var mandantIndex = CheckableEntities.IndexOf(listItem);
            // A row that is no longer in the list gives -1, so nothing is changed.
            if (mandantIndex < 0) return;

            for (var i = mandantIndex + 1; i < CheckableEntities.Count; i++)
            {
                //  Abbruchbedingung
                var subItem = CheckableEntities[i].ToJahresabschluss(false);
                if (subItem == null) break;

                //  wenn man einen Mandanten selektiert, alle Jahresabschlüsse an, oder ausschalten
                CheckableEntities[i].IsChecked = (listItem.IsChecked) ? true : false;
            }
        }

        /// <summary>
        /// Checked rows are processed in list order. The first failed deletion makes the remaining
        /// rows be skipped. The current selection is cleared only when nothing failed, and the list
        /// is always reloaded from the database at the end.
        /// </summary>
        private void Delete()
        {
            var items = GetCheckedItems();
            //  Sicherheisnachfrage
            if (!SafetyQuestion(items)) return;

            // Once false, every later row is skipped and the global selection is kept.
            var delFlag = true;
            // Ids of Mandants already deleted in this run; their Jahresabschluss rows further down
            // are then treated as deleted without a separate call.
            var mandantIds = new List<Guid>();
            #region Liste am Anfgang füllen um Spinner zu starten

            ShowProgressHelper progressHelper = null;
            if (ShowProgress)
            {
                progressHelper = new ShowProgressHelper();

                // Each checked row reserves the deletion's step count, and each checked
                // Jahresabschluss with a MandantId reserves it again. Example: 3 rows, one of them
                // a Jahresabschluss, 5 steps give 3*5 + 5 = 20.
                int localProgressWidth = items.Count() * _mandantDeletionService.StepsToDeleteCount;

                foreach (var item in from item in items
                    let parent = item.ToJahresabschluss(false)
                    where parent != null
                    select item)
                {
                    var mandantId = item.ToJahresabschluss(false)?.MandantId;
                    if (mandantId != null) localProgressWidth += _mandantDeletionService.StepsToDeleteCount;
                }
                progressHelper.Steps = localProgressWidth;
                progressHelper.StartProgress();
            }

            #endregion

            foreach (var item in items)
            {
                // Continues instead of breaking, but with the same effect: no further row is
                // deleted after a failure.
                if (!delFlag) continue;

                //  nur löschen, wenn es sich um einen Mandanten handelt
                var mandant = item.ToMandant(false);
                if (mandant != null)
                {
                    // Mandant löschen
                    delFlag = _mandantDeletionService.DeleteMandant(mandant, false);
                    if (delFlag)
                    {
                        mandantIds.Add(mandant.Id);
                        // Removing the row right away keeps the UI in step before the final
                        // reload.
                        var ok = CheckableEntities.Remove(item);
                    }
                    else
                    {
                        // delFlag is now false, so this is the last row attempted.
                        MessageBox.Show($"Mandant\r\n{item}\r\nkonnte nicht gelöscht werden.", "Löschen Mandant",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    var jahresabschluss = item.ToJahresabschluss(false);
                    if (jahresabschluss != null)
                    {
                        // Relies on the Mandant row coming before its Jahresabschluss rows, which
                        // holds because GetCheckedItems keeps the list order.
                        if (mandantIds.Contains(jahresabschluss.MandantId))
                            delFlag = true;
                        else
                        {
                            // progressHelper is null here when ShowProgress is false.
                            delFlag = JahresabschlussHelper.Delete(WpSingleton.Instance.BuildCurrentConnectionString(),
                                jahresabschluss, false, progressHelper);
                            if (!delFlag)
                            {
                                MessageBox.Show(
                                    $"Jahresabschluss\r\n{jahresabschluss}\r\nkonnte nicht gelöscht werden.\r\nBeginne ich mit dem Löschen der Beteiligten?",
                                    "Löschen Mandant", MessageBoxButton.OK,
                                    MessageBoxImage.Question);
                            }
                        }

                        if (delFlag)
                        {
                            var ok = CheckableEntities.Remove(item);
                        }
                    }
                }
            }

            // Reaching here with true means no deletion failed. SafetyQuestion refuses an empty
            // selection, so at least one row was processed.
            if (delFlag)
            {
                // Clears the application-wide selection, since it may point to a record that was
                // just deleted.
                WpSingleton.Instance.CurrentMandant = null;
                WpSingleton.Instance.CurrentJahresabschluss = null;
            }

            // Closes the progress display before the reload.
            if (ShowProgress && progressHelper != null) progressHelper.Finished();
            // Rebuilds the list from the database, so rows that could not be deleted come back.
            LoadEntities();
        }

        /// <summary>
        /// Keeps list order and skips null rows; a null IsChecked counts as not checked.
        /// </summary>
        private List<CheckableEntity> GetCheckedItems()
        {
            var returnItems = CheckableEntities
                .Where(item => item != null && item.IsChecked == true)
                .ToList();
            return returnItems;
        }

        /// <summary>
        /// Returns true only when at least one row is checked, the user answers Yes, and no checked
        /// row is a Jahresabschluss or a TAC. The Yes/No question comes first, so a confirmed
        /// selection can still be refused afterwards.
        /// </summary>
        private bool SafetyQuestion(List<CheckableEntity> checkedItems)
        {
            if (checkedItems.Any())
            {
                if (MessageBox.Show(
                        $"Alle selektierten Einträge" +
                        $"{Environment.NewLine}werden unwideruflich aus der Datenbank gelöscht!" +
                        $"{Environment.NewLine}{Environment.NewLine}" +
                        $"Wollen Sie wirklich löschen?",
                        ReportTitle,
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) !=
                    MessageBoxResult.Yes) return false;
                //  auch die Jahresabschlüsse sollen gelöscht werden
                var jahresabschlussItems =
                    checkedItems
                        .Where(m => m != null)
                        .Select(m => m.ToJahresabschluss(false))
                        .ToList();
                // One Jahresabschluss row is enough to refuse the whole selection; those must be
                // deleted through their own list.
                if (jahresabschlussItems.Any(m => m != null))
                {
                    MessageBox.Show(
                        $"Sie haben Jahresabschlüsse mit Mandanten markiert." +
                        $"{Environment.NewLine}Bitte löschen Sie diese Jahresabschlüsse {Environment.NewLine}einzeln über die Jahresabschlussliste!",
                        "Löschliste", MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }

                // No null check is needed on m, because GetCheckedItems already filtered out null
                // rows.
                if (checkedItems.Any(m => m.ToTAC(false) != null))
                {
                    MessageBox.Show(
                        $"{Environment.NewLine}{Environment.NewLine}Sie haben eine Tätigkeitsarte zum Löschen markiert." +
                        $"{Environment.NewLine}Bitte nutzen Sie die Löschliste für Tätigkeitsarten" +
                        $"{Environment.NewLine}{Environment.NewLine}" +
                        $"Mandantenverwaltung auswählen?",
                        "Löschliste", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    return false;
                }

                return true;
            }

            // Empty selection: the user is told to pick a row and Delete stops before any progress
            // or deletion.
            MessageBox.Show("Bitte wählen Sie einen Eintrag zum löschen aus!", ReportTitle, MessageBoxButton.OK, MessageBoxImage.Information);
            return false;
        }

        #endregion
    }
}
