/*
 * Holds one row of the database content report, either a client header flagged by IsClientEntry or
 * a closing entry whose date text ends in " (ZM)" when IsZmJap is set.
 */
using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Reports.AufstellungDatenbankInhalt
{
    class DatenbankInhaltViewModel : GarlaLio.MVVM.ViewModel.ViewModelBase
    {
        // Mandant assembly
        public bool IsClientEntry { get; set; }
        public string ClientName { get; set; }

        // JAP assembly
        public Guid ClientId { get; set; }
        public DateTime JapDueDate { get; set; }
        public string JapDueDateString { get => JapDueDate.ToString("dd.MM.yyyy") + (IsZmJap ? " (ZM)" : string.Empty); }
        public bool IsZmJap { get; set; }
    }
}
