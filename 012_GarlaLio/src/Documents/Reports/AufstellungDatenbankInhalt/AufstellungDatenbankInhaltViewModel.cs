/*
 * Fills a flat list for a report of database contents. Init adds one client row per Mandant,
 * ordered by name, each followed by one row per Jahresabschluss of that Mandant, ordered by
 * Stichtag with the non-ZM row before the ZM row on equal dates.
 */
using GarlaLio.Interface;
using GarlaLio.MVVM.ViewModel;
using System;
using System.Collections.ObjectModel;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System.Linq;
using System.Windows;
using Microsoft.Practices.ObjectBuilder2;

namespace GarlaLio.Documents.Reports.AufstellungDatenbankInhalt
{
    class AufstellungDatenbankInhaltViewModel : ViewModelBase
    {
        public ObservableCollection<DatenbankInhaltViewModel> Contents { get; } = new ObservableCollection<DatenbankInhaltViewModel>();

        public AufstellungDatenbankInhaltViewModel()
        {
        }

        public void Init()
        {
            // Clearing first lets Init be called again without duplicating rows.
            Contents.Clear();
            // Uses a separate database instance on the current context's connection string,
            // disposed when the loop ends.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                foreach (Mandant client in db.AllMandants(true).OrderBy(cl => cl.MandantName))
                {
                    Contents.Add(new DatenbankInhaltViewModel
                    {
                        ClientId = client.Id,
                        ClientName = client.MandantName,
                        IsClientEntry = true
                    });

                    // ForEach here is the ObjectBuilder2 extension on IEnumerable, so rows are
                    // added in the sorted order.
                    client.Jahresabschluesse.OrderBy(jap => jap.Stichtag)
                                            .ThenBy(jap => jap.IsZmPrevious ? 1 : 0)
                                            .ForEach(jap =>
                    {
                        Contents.Add(new DatenbankInhaltViewModel
                        {
                            ClientName = client.MandantName,
                            ClientId = client.Id,
                            JapDueDate = jap.Stichtag ?? DateTime.MinValue,
                            IsZmJap = jap.IsZmPrevious
                        });
                    });
                }
            }
        }

        // Collapsable implementation
        public Visibility IsPrintButtonVisible
        {
            // The print button is collapsed while no Mandant is opened.
            get
            {
                if (!WpSingleton.Instance.IsMandantOpened)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }
    }
}
