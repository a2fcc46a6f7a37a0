/*
 * Rebuilds, on each call, a list of where one position occurs at other clients. For each other
 * client of the same kind, it takes the document of each dated Jahresabschluss. It keeps the
 * document only when its Formalfelder are finished and adds a dated row for it, marked core or
 * not. A header row comes before each client's rows. When nothing matches, a message row is added
 * instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Helpers;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Reports.Positionssuche;
using Constants = GarlaLio.Interface.Constants;

internal class PositionssucheViewModel : ViewModelBase
{
    public string FullTitle { get; private set; }
    public ObservableCollection<Position> Positions { get; } = new ObservableCollection<Position>();

    public void RefreshPositions(Guid wpDefaultDocumentId, string name)
    {
        FullTitle = $"Positionssuche bei anderen Mandaten (dort „fertig-bearbeitet“)\n„{name}“";
        RaisePropertyChanged(() => FullTitle);
        Positions.Clear();
        // For a user-defined document type the name must match as well, so a blank name skips the
        // database query altogether.
        var isUserDefined = wpDefaultDocumentId.Equals(Constants.WpDefaultDocumentGuid.UserDefined);
        if (!isUserDefined || !string.IsNullOrWhiteSpace(name))
        {
            using var context = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
            // Other clients only, compared by name ignoring case, and only those of the current
            // client's kind (single or group).
            var mandants = context.AllMandants().Where(ma =>
                    !WpSingleton.Instance.CurrentMandant.MandantName.Equals(ma.MandantName, StringComparison.CurrentCultureIgnoreCase) &&
                    WpSingleton.Instance.CurrentMandant.IsKonzern == ma.IsKonzern)
                .ToList();

            var documents = isUserDefined
                ? context.WpDocuments.Where(wdd =>
                    wdd.WpDefaultDocumentId == wpDefaultDocumentId && wdd.Name == name)
                : context.WpDocuments.Where(wdd =>
                    wdd.WpDefaultDocumentId == wpDefaultDocumentId);

            if (mandants.Any() && documents.Any())
            {
                foreach (var mandant in mandants)
                {
                    // Only entries with no backup status, a closing date set and IsZmPrevious
                    // false are searched.
                    var jahresabschlusse = context.Jahresabschlusses.Where(ja =>
                        ja.MandantId == mandant.Id && ja.BackupStatus == null &&
                        ja.Stichtag.HasValue && !ja.IsZmPrevious).ToList();
                    Position mandantHeader = null;
                    foreach (var jap in jahresabschlusse.Where(j => !j.IsZmPrevious))
                    {
                        // Only the first document found for a Jahresabschluss is checked.
                        var positionDocument = documents.FirstOrDefault(wd =>
                            wd.JahresabschlussId == jap.Id);
                        if (positionDocument != null)
                        {
                            var formalfelder = context.GetFormalfelderOfWpDocument(positionDocument)
                                .Where(wf => wf.WpDocumentId == positionDocument.Id).ToList();
                            // Finished means at least one Formalfeld exists and every
                            // non-redundant one is finished; redundant fields are ignored.
                            // Example: one redundant unfinished field plus one finished field
                            // counts as finished, but an empty list does not.
                            var formalfeldFinished = formalfelder.Any() && !formalfelder.Any(wf =>
                                !wf.IsRedundant && !wf.IsFinished);
                            if (!formalfeldFinished)
                            {
                                continue;
                            }

                            // The header is added on the first kept position, so a client with no
                            // finished position gets no header row.
                            if (mandantHeader == null)
                            {
                                mandantHeader = new Position { Name = mandant.MandantName, IsHeader = true };
                                Positions.Add(mandantHeader);
                            }

                            var isCorePosition = false;
                            // A numeric risk variant above 1 marks a core position. Without such a
                            // value the risk-level check below decides.
                            if (int.TryParse(
                                    context.WpDocumentValues.FirstOrDefault(dv =>
                                        dv.WpDocumentId == positionDocument.Id && dv.PersistenceId == "RisikoVariante" &&
                                        dv.ContextId.EndsWith("InhaerentesRisikoPage", StringComparison.CurrentCultureIgnoreCase))?.ControlValue,
                                    out var risikoVariante) && risikoVariante > 1)
                            {
                                isCorePosition = true;
                            }
                            else if (!formalfelder.Any(wf => wf.IsRedundant && wf.ContextId.EndsWith("FehlerrisikoRisikoPage", StringComparison.CurrentCultureIgnoreCase)))
                            {
                                isCorePosition = context.WpDocumentValues.Any(dv =>
                                    dv.WpDocumentId == positionDocument.Id &&
                                    dv.PersistenceId.EndsWith("_GesamtRisikoLevelString") &&
                                    dv.ContextId.EndsWith("FehlerrisikoRisikoPage", StringComparison.CurrentCultureIgnoreCase) && (dv.ControlValue.Equals("mittel", StringComparison.CurrentCultureIgnoreCase) ||
                                        dv.ControlValue.Equals("hoch", StringComparison.CurrentCultureIgnoreCase)));
                            }
                            var position = new Position
                            {
                                Name = jap.Stichtag.Value.ToString("dd.MM.yyyy"),
                                IsCorePosition = isCorePosition
                            };

                            Positions.Add(position);
                        }
                    }
                }
            }
        }

        // Also reached when the query was skipped or when no client or document matched.
        if (!Positions.Any())
        {
            Positions.Add(new Position
            {
                IsHeader = false,
                Name = "Kein Vorkommen der Position in anderen Mandaten im Status „fertig-bearbeitet“"
            });

            Positions.Add(null!);
        }

        // Raised after the rows are rebuilt, so bindings read the collection again.
        RaisePropertyChanged(() => Positions);
    }
}
