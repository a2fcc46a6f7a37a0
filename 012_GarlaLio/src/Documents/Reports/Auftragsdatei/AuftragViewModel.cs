/*
 * Collects one engagement's data for a report row. Name, address and legal form come from the
 * Mandant, and the id and closing date come from the Jahresabschluss. The responsible auditor,
 * first-audit flag, risk flag, fee and planned hours are passed in. Optional inputs that are null
 * or cannot be parsed leave their property at its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Reports.Auftragsdatei;

internal class AuftragViewModel : ViewModelBase
{
    private readonly Mandant _mandant;
    private readonly Jahresabschluss _jahresabschluss;

    private AuftragViewModel()
    {
    }

    public AuftragViewModel([NotNull] Mandant mandant,
        [NotNull] Jahresabschluss jahresabschluss, PruefungsTeamMitglied pruefungsTeamMitglied, bool isErstpruefung,
        WpDocumentValue risikoMandant, WpDocumentValue honorar, List<TimeManagementItem> timeManagementItems)
    {
        _mandant = mandant;
        _jahresabschluss = jahresabschluss;
        // A missing or blank name leaves VerantwortlicherWp null.
        if (pruefungsTeamMitglied is not null && !string.IsNullOrWhiteSpace(pruefungsTeamMitglied.NachnameVorname))
        {
            VerantwortlicherWp = pruefungsTeamMitglied.NachnameVorname;
        }

        IsErstpruefung = isErstpruefung;
        // Only "true" or "false", in any letter case, will parse; any other text keeps
        // IsRisikoMandant false.
        if (risikoMandant is not null && bool.TryParse(risikoMandant.ControlValue, out var isRisikoMandant))
        {
            IsRisikoMandant = isRisikoMandant;
        }

        // Parsed with the current culture; a failed parse leaves the fee null rather than zero.
        if (honorar is not null && decimal.TryParse(honorar.ControlValue, out var honorarValue))
        {
            PruefungsHonorar = honorarValue;
        }

        if (timeManagementItems is not null)
        {
            // An empty list sums to 0; estimates of 2.5 and 4 hours give 6.5.
            PrueferStunden = timeManagementItems.Sum(ti => ti.EstimatedHours);
        }
    }

    public Guid Id => _jahresabschluss.Id;
    public string Name => _mandant.MandantName;
    public string Anschrift => _mandant.Strasse;
    public string Ort => _mandant.Ort;
    public string Rechtsform => _mandant.GetRechtsformAsString();
    public DateTime? Stichtag => _jahresabschluss.Stichtag;
    public string VerantwortlicherWp { get; private set; }
    public bool IsErstpruefung { get; private set; }
    public bool IsRisikoMandant { get; set; }
    public decimal? PruefungsHonorar { get; private set; }
    public double PrueferStunden { get; private set; }
    public bool IsKonzernAp => _mandant.IsKonzern;
}
