// Kept out of the build (*.Uncalled.cs): nothing calls these members (the constructor never generates the report); they need ErlaeuterungsteilBasicPage and the AccountSummary/AccountCurrentAndLastYear(Sum/Text) rows (Accounting/Reports/Excel, kept out) and ReportItem.Value/FontSize/Amount1/Amount2/CreateExcelReport and DEFAULT_FONT_SIZE(_BOLD), which exist nowhere.
using ReportGenerator.ReportModels;
using MinoTia;
using MinoTia.Moveable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public partial class ErlaeuterungsteilViewModel
    {
        protected sealed override void GenerateReport()
        {
            WpDocument erlaeuterungsteilAktiva = null;
            WpDocument erlaeuterungsteilPassiva = null;
            WpDocument erlaeuterungsteilGuV = null;

            // The documents are fetched and the connection closed before the parallel work starts;
            // only the loaded entities are passed on.
            using ( var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString) )
            {
                // FirstOrDefault yields null when the current statement has no such document;
                // HandleDocument then returns an empty list for it.
                erlaeuterungsteilAktiva = db.WpDocuments.FirstOrDefault( elem => elem.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva && elem.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id );
                erlaeuterungsteilPassiva = db.WpDocuments.FirstOrDefault( elem => elem.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva && elem.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id );
                erlaeuterungsteilGuV = db.WpDocuments.FirstOrDefault( elem => elem.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV && elem.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id );
            }

            // Each document gets its own page instance, so the three parallel tasks share no page
            // state.
            var aktiva = HandleDocumentAsync( new ErlaeuterungsteilBasicPage(), erlaeuterungsteilAktiva );
            var passiva = HandleDocumentAsync( new ErlaeuterungsteilBasicPage(), erlaeuterungsteilPassiva );
            var guv = HandleDocumentAsync( new ErlaeuterungsteilBasicPage(), erlaeuterungsteilGuV );

            // Blocks until all three documents are read; the results are then appended in fixed
            // order aktiva, passiva, GuV, independent of which task finishes first.
            Task.WaitAll( aktiva, passiva, guv );

            Report.ReportItems.AddRange( aktiva.Result );
            Report.ReportItems.AddRange( passiva.Result );
            Report.ReportItems.AddRange( guv.Result );
        }

        private Task<List<ReportItem>> HandleDocumentAsync( ErlaeuterungsteilBasicPage erlaeuterungsteil, WpDocument doc )
        {
            // Runs on the default thread pool scheduler rather than the caller's, and passing None
            // makes the task not cancellable.
            return Task.Factory.StartNew( () => HandleDocument( erlaeuterungsteil, doc ), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default );
        }

        private List<ReportItem> HandleDocument( ErlaeuterungsteilBasicPage erlaeuterungsteil, WpDocument doc )
        {
            var result = new List<ReportItem>();

            if ( erlaeuterungsteil != null )
            {
                if ( doc != null )
                {
                    erlaeuterungsteil.LoadDocument( doc );
                    // Set after loading so the page content is only read while building the report
                    // lines.
                    erlaeuterungsteil.IsReadOnly = true;

                    // The page title always opens the section of a loaded document, even when no
                    // group adds further lines.
                    result.Add( new ReportItem
                    {
                        Value = erlaeuterungsteil.PageTitle,
                        FontSize = DEFAULT_FONT_SIZE_BOLD,
                    } );

                    var groups = UIHelper.FindLogicalChildren<SynMoveableGroupBox>( erlaeuterungsteil.MainTable );

                    foreach ( var group in groups )
                    {
                        var groupTextBlocks = group.FindLogicalChildren<TextBlock>().ToList();
                        // A group with a "HeaderText" block is treated as a heading only, so any
                        // grids or descriptions in that group are not reported.
                        var asBold = groupTextBlocks.FirstOrDefault( tb => tb.Name == "HeaderText" );

                        // if it's a single TextBlock just a simple item is added
                        if ( asBold != null )
                        {
                            // An empty heading adds nothing, but the group is still skipped.
                            if ( asBold.Text != string.Empty )
                            {
                                result.Add( new ReportItem
                                {
                                    Value = asBold.Text,
                                    FontSize = DEFAULT_FONT_SIZE_BOLD,
                                } );
                            }
                            continue;
                        }

                        var grids = group.FindLogicalChildren<BrimeZoGrid>().ToList();
                        // The description is used both as the text of the grid summary item and,
                        // for groups without grids, as a plain line of its own.
                        var normalFontWeightText = groupTextBlocks.FirstOrDefault( tb => tb.Name == "DescriptionText" );

                        var gridDescription = string.Empty;
                        if ( normalFontWeightText != null )
                        {
                            gridDescription = normalFontWeightText.Text;
                        }

                        // when it has an excel grid, the fancy stuff is performed
                        if ( grids.Any() )
                        {
                            foreach ( var grid in grids )
                            {
                                // Grids whose view model is not a BrimeZoGridViewModel are
                                // skipped.
                                var gridViewModel = grid.GridViewModel as BrimeZoGridViewModel;
                                if ( gridViewModel != null )
                                {
                                    ReportItem lastItem = null;
                                    foreach ( BrimeZoRowViewModel row in gridViewModel.Rows )
                                    {
                                        var asAccountSummary = row as AccountSummary;
                                        if ( asAccountSummary != null )
                                        {
                                            // The summary item is created lazily, so a grid
                                            // without any AccountSummary rows adds no heading line
                                            // at all.
                                            if ( lastItem == null )
                                            {
                                                lastItem = new ReportItem
                                                {
                                                    Value = gridDescription,
                                                    FontSize = DEFAULT_FONT_SIZE_BOLD,
                                                };
                                            }
                                            if ( asAccountSummary.LineType == RowType.AccountSummary )
                                            {
                                                lastItem.Amount1 = asAccountSummary.Amount;
                                            }
                                            else if ( asAccountSummary.LineType == RowType.AccountPartialSummary )
                                            {
                                                lastItem.Amount2 = asAccountSummary.Amount;
                                            }
                                        }
                                        else
                                        {
                                            var asAccountCurrentAndLastYearText = row as AccountCurrentAndLastYearText;
                                            if ( asAccountCurrentAndLastYearText != null )
                                            {
                                                // Text-only rows are skipped; no report line is made
                                                // from them.
                                                continue;
                                            }

                                            var asAccountCurrentAndLastYear = row as AccountCurrentAndLastYear;
                                            if ( asAccountCurrentAndLastYear != null )
                                            {
                                                // A row is dropped only when description and both
                                                // amounts are all empty; a row with only a
                                                // description or only one amount is still reported.
                                                if ( string.IsNullOrEmpty( asAccountCurrentAndLastYear.Description ) )
                                                {
                                                    if ( asAccountCurrentAndLastYear.AmountLastYear == null )
                                                    {
                                                        if ( asAccountCurrentAndLastYear.AmountCurrentYear == null )
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                }

                                                var fontSize = DEFAULT_FONT_SIZE;
                                                if ( asAccountCurrentAndLastYear.LineType == RowType.AccountCurrentAndLastYear )
                                                {
                                                    fontSize = DEFAULT_FONT_SIZE_BOLD;
                                                }

                                                result.Add( new ReportItem
                                                {
                                                    Value = asAccountCurrentAndLastYear.Description,
                                                    FontSize = fontSize,
                                                    Amount2 = asAccountCurrentAndLastYear.AmountLastYear,
                                                    Amount1 = asAccountCurrentAndLastYear.AmountCurrentYear,
                                                    CreateExcelReport = ( asAccountCurrentAndLastYear.LineType == RowType.AccountCurrentAndLastYear ),
                                                } );

                                                continue;
                                            }

                                            var asAccountCurrentAndLastYearSum = row as AccountCurrentAndLastYearSum;
                                            if ( asAccountCurrentAndLastYearSum != null )
                                            {
                                                result.Add( new ReportItem
                                                {
                                                    Value = asAccountCurrentAndLastYearSum.Description,
                                                    FontSize = DEFAULT_FONT_SIZE,
                                                    Amount2 = asAccountCurrentAndLastYearSum.AmountLastYear,
                                                    Amount1 = asAccountCurrentAndLastYearSum.AmountCurrentYear,
                                                    CreateExcelReport = true,
                                                } );

                                                continue;
                                            }
                                        }
                                    }
                                    // One summary item per grid: it takes the grid description as
                                    // its text, the last AccountSummary amount as current year and
                                    // the last AccountPartialSummary amount as prior year, and it
                                    // is added after all detail rows of that grid, so the total
                                    // follows its lines.
                                    if ( lastItem != null )
                                    {
                                        result.Add( lastItem );
                                        lastItem = null;
                                    }
                                }
                            }
                        }
                        else if ( !string.IsNullOrEmpty( gridDescription ) )
                        {
                            result.Add( new ReportItem
                            {
                                Value = gridDescription,
                                FontSize = DEFAULT_FONT_SIZE,
                            } );
                        }
                    }
                }
            }

            return result;
        }

    }
}
