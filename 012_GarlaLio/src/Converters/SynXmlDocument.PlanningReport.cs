/*
 * Turns the current planning or impact view model into a tree of layout XmlElements for export,
 * choosing the layout by the currentSection string. BuildReportElements creates one NewPage
 * element, appends positioned headers and text blocks to it row by row through
 * AuftragsPlanungTabHeader, SynTextBlock and TeamMemeberTextBox, then nests that page inside a
 * NoPrint element. That wrapper is stored as the only entry of the exportedElements field,
 * replacing whatever was there, while the method itself returns a new empty list. currentSection,
 * viewModel and wpBasicPage must be set before the call, since they pick both the branch and the
 * view model type it is cast to.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Interface;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// Each branch keeps a running row counter that is post-incremented on every appended
        /// element, so rows are numbered densely in append order and a skipped optional element
        /// moves every later row up by one. Sections that match no branch, and impact sections
        /// where no item is found, leave exportedElements as it was.
        /// </summary>
        private List<XmlElement> BuildReportElements(UIElement p)
        {

            // Tab 1 is a single column at index 0, 180 wide; only the row heights differ: 40 for
            // headers and the total label, 15 for the version labels, 30 per team member.
            if (currentSection == "DocAuftragsPlanung")
            {
                var viewModel = this.viewModel as AuftragsPlanungTab1ViewModel;
                var items = viewModel.TeamMembers.Count;
                // aux is the row index. Example: IsGrobkonzept true, three team members and
                // HideHerdenZahlOverall() true give header 0, labels 1 and 2, members 3 to 5,
                // total label 6, blanks 7 and 8, closing header 9.
                var aux = 0;
                var spaltenIndex = 0;

                var xml = this.CreateElement(PrintType.NewPage);
                xml.AppendChild(
                    this.AuftragsPlanungTabHeader(
                        aux++,
                        spaltenIndex,
                        180, 40
                    )
                );

                // Grobkonzept mode takes two label rows, otherwise one, so all later rows shift by
                // one between the modes.
                if (viewModel.IsGrobkonzept)
                {
                    xml.AppendChild(
                        this.SynTextBlock(
                            aux++, spaltenIndex, 180, 15,
                            "Grobkonzeptversion:",
                            TextAlignment.Right
                        )
                    );
                    xml.AppendChild(
                        this.SynTextBlock(
                            aux++, spaltenIndex, 180, 15,
                            "Feinplanungversion:",
                            TextAlignment.Left
                        )
                    );
                }
                else
                {
                    xml.AppendChild(
                        this.SynTextBlock(
                            aux++, spaltenIndex, 180, 15,
                            "Geändert am:",
                            TextAlignment.Right
                        )
                    );
                }

                foreach (var item in viewModel.TeamMembers)
                {
                    // Each member row puts first and last name, joined by a space, on the left and
                    // an empty right-aligned text beside it, both on white.
                    var xElmTeamMember = this.TeamMemeberTextBox(
                            aux++, spaltenIndex, 180, 30,
                            string.Concat(item.Mitarbeiter.Vorname, " ", item.Mitarbeiter.Nachname),
                            TextAlignment.Left, Brushes.White,
                            "",
                            TextAlignment.Right, Brushes.White
                        );
                    xml.AppendChild(xElmTeamMember);
                }

                xml.AppendChild(
                    this.SynTextBlock(
                        aux++, spaltenIndex, 180, 40,
                        "Insgesamt Herden",
                        TextAlignment.Left
                    )
                );

                // When HideHerdenZahlOverall() returns true, two empty 30-high rows are written;
                // otherwise the closing header follows the total label directly.
                if (viewModel.HideHerdenZahlOverall())
                {
                    xml.AppendChild(
                        this.SynTextBlock(
                            aux++, spaltenIndex, 180, 30,
                            "",
                            TextAlignment.Left
                        )
                    );
                    xml.AppendChild(
                        this.SynTextBlock(
                            aux++, spaltenIndex, 180, 30,
                            "",
                            TextAlignment.Left
                        )
                    );
                }

                // The header is repeated as the last row, so it appears at both the top and the
                // bottom of the column.
                xml.AppendChild(
                    this.AuftragsPlanungTabHeader(
                        aux++,
                        spaltenIndex,
                        180, 40
                    )
                );

                // The page element is nested under a NoPrint element, and this wrapper, not the
                // page, becomes the single exported element.
                var p2 = this.CreateElement(PrintType.NoPrint);
                p2.AppendChild(xml);

                // Assigning a new list discards any elements exported by an earlier call.
                this.exportedElements = new List<XmlElement> { p2 };
            }

            else if (currentSection == "DocAuftragsPlanung2")
            {
                // Tab 2 is a fixed label column: every element passes 40 as the second argument
                // and width 180, with eight rows numbered 0 to 7 in append order; only the last
                // row is 40 high, the rest 25.
                var viewModel = this.viewModel as AuftragsPlanungTab2ViewModel;
                var row = 0;
                var width = 180;
                var insideSpace = 40;

                var xml = this.CreateElement(PrintType.NewPage);
                xml.AppendChild(
                    this.AuftragsPlanungTabHeader(
                        row++,
                        insideSpace,
                        width, 25
                    )
                );

                xml.AppendChild(
                        this.SynTextBlock(
                            row++, insideSpace, width, 25,
                            "Kalendarwoche",
                            TextAlignment.Left
                        )
                );
                // nodeSeparator is appended to three of the labels here and below; the others are
                // written as they are.
                xml.AppendChild(
                        this.SynTextBlock(
                            row++, insideSpace, width, 25,
                            "Herden Süßlupinen" + nodeSeparator,
                            TextAlignment.Left
                        )
                );
                xml.AppendChild(
                        this.SynTextBlock(
                            row++, insideSpace, width, 25,
                            "Lupinen süß Alter",
                            TextAlignment.Left
                        )
                );
                // The text box form is used with an empty left side, which puts this label
                // right-aligned in the second part of the row.
                xml.AppendChild(
                        this.TeamMemeberTextBox(
                            row++, insideSpace, width, 25,
                            "",
                            TextAlignment.Left,
                            Brushes.White,
                            "Herden Bitterlupine",
                            TextAlignment.Right,
                            Brushes.White
                        )
                );
                xml.AppendChild(
                        this.SynTextBlock(
                            row++, insideSpace, width, 25,
                            "Lupinen bitter Alter" + nodeSeparator,
                            TextAlignment.Left
                        )
                );
                xml.AppendChild(
                        this.SynTextBlock(
                            row++, insideSpace, width, 25,
                            "Überschneidung Alter" + nodeSeparator,
                            TextAlignment.Left
                        )
                );

                xml.AppendChild(
                        this.TeamMemeberTextBox(
                            row++, insideSpace, width, 40,
                            "",
                            TextAlignment.Left,
                            Brushes.White,
                            "Ursprünglicher Herdenstart",
                            TextAlignment.Right,
                            Brushes.White
                        )
                );

                var p2 = this.CreateElement(PrintType.NoPrint);
                p2.AppendChild(xml);

                this.exportedElements = new List<XmlElement> { p2 };
            }

            else if (currentSection.StartsWith("DocNichtGepruefteBereiche", StringComparison.Ordinal))
            {
                // Both tests are ordinal, so culture settings cannot change which section names
                // match; sections with the prefix that do not end in Auswirkungen leave
                // exportedElements unchanged.
                if (currentSection.EndsWith("Auswirkungen", StringComparison.Ordinal))
                {
                    // The item is chosen by the runtime type of wpBasicPage, which also decides
                    // which generic view model type viewModel is cast to.
                    AuswirkungenItemViewModel auswirkungenItem = null;
                    if (wpBasicPage is AuswirkungenIPage)
                    {
                        var tmp = this.viewModel as AuswirkungenViewModel<AuswirkungenIItemViewModel>;
                        // The first entry of Auswirkungen is preferred; List is only consulted
                        // when Auswirkungen is null or empty, and the ?. keeps a null collection
                        // from throwing.
                        auswirkungenItem = tmp.Auswirkungen?.FirstOrDefault();
                        if (auswirkungenItem == null)
                        {
                            auswirkungenItem = tmp
                                .List?.FirstOrDefault();
                        }

                        if (auswirkungenItem != null)
                        {
                            // A date is copied into the item's dictionary only when set: an empty
                            // string, or one starting with 01.01.0001, which is how the default
                            // DateTime reads in day.month.year form, is skipped and the existing
                            // entry stays. The indexer adds the key if missing or replaces its
                            // value, and the change stays on the view model's item after export.
                            if (!string.IsNullOrEmpty(tmp.AdministratorDatum)
                                && !tmp.AdministratorDatum.StartsWith("01.01.0001", StringComparison.Ordinal))
                            {
                                auswirkungenItem.AuswirkungenDic["Datum"] = tmp.AdministratorDatum;
                            }
                            // The architect and floor-plan dates are only used when their file
                            // flag is true, whatever the date string holds.
                            if (tmp.ArchitektFzApplizierteDatei)
                            {
                                if (!string.IsNullOrEmpty(tmp.ArchitektFzDatum)
                                    && !tmp.ArchitektFzDatum.StartsWith("01.01.0001", StringComparison.Ordinal))
                                {
                                    auswirkungenItem.AuswirkungenDic["ArchitektFachzweig"] = tmp.ArchitektFzDatum;
                                }
                            }
                            if (tmp.GrundrissApplizierteDatei)
                            {
                                if (!string.IsNullOrEmpty(tmp.GrundrissDatum)
                                    && !tmp.GrundrissDatum.StartsWith("01.01.0001", StringComparison.Ordinal))
                                {
                                    auswirkungenItem.AuswirkungenDic["Grundriss"] = tmp.GrundrissDatum;
                                }
                            }
                        }
                    }
                    else if (wpBasicPage is AuswirkungenIIPage)
                    {
                        // Type II pages get the same date merging as type I, against their own
                        // view model type.
                        var tmp = this.viewModel as AuswirkungenViewModel<AuswirkungenIIItemViewModel>;
                        auswirkungenItem = tmp.Auswirkungen?.FirstOrDefault();
                        if (auswirkungenItem == null)
                        {
                            auswirkungenItem = tmp
                                .List?.FirstOrDefault();
                        }

                        if (auswirkungenItem != null)
                        {
                            if (!string.IsNullOrEmpty(tmp.AdministratorDatum)
                                && !tmp.AdministratorDatum.StartsWith("01.01.0001", StringComparison.Ordinal))
                            {
                                auswirkungenItem.AuswirkungenDic["Datum"] = tmp.AdministratorDatum;
                            }
                            if (tmp.ArchitektFzApplizierteDatei)
                            {
                                if (!string.IsNullOrEmpty(tmp.ArchitektFzDatum)
                                    && !tmp.ArchitektFzDatum.StartsWith("01.01.0001", StringComparison.Ordinal))
                                {
                                    auswirkungenItem.AuswirkungenDic["ArchitektFachzweig"] = tmp.ArchitektFzDatum;
                                }
                            }
                            if (tmp.GrundrissApplizierteDatei)
                            {
                                if (!string.IsNullOrEmpty(tmp.GrundrissDatum)
                                    && !tmp.GrundrissDatum.StartsWith("01.01.0001", StringComparison.Ordinal))
                                {
                                    auswirkungenItem.AuswirkungenDic["Grundriss"] = tmp.GrundrissDatum;
                                }
                            }
                        }
                    }
                    else if (wpBasicPage is AuswirkungenIIIPage)
                    {
                        // Types III and VI only pick the item; no dates are merged into it.
                        var tmp = this.viewModel as AuswirkungenViewModel<AuswirkungenIIIItemViewModel>;
                        auswirkungenItem = tmp.Auswirkungen?.FirstOrDefault();
                        if (auswirkungenItem == null)
                        {
                            auswirkungenItem = tmp
                                .List?.FirstOrDefault();
                        }
                    }
                    else if (wpBasicPage is AuswirkungenVIPage)
                    {
                        var tmp = this.viewModel as AuswirkungenViewModel<AuswirkungenVIItemViewModel>;
                        auswirkungenItem = tmp.Auswirkungen?.FirstOrDefault();
                        if (auswirkungenItem == null)
                        {
                            auswirkungenItem = tmp
                                .List?.FirstOrDefault();
                        }
                    }

                    // Each dictionary value becomes one left-aligned text block, 180 wide and 90
                    // high, in its own row, in the order the Values collection enumerates; three
                    // values give rows 0 to 2 on one page.
                    if (auswirkungenItem != null)
                    {
                        ICollection<string> values = auswirkungenItem.AuswirkungenDic.Values;
                        var row = 0;
                        var insideSpace = 40;

                        var xmlContent = this.CreateElement(PrintType.NewPage);
                        foreach (var text in values)
                        {
                            xmlContent.AppendChild(
                                this.SynTextBlock(
                                    row++, insideSpace, 180, 90,
                                    text,
                                    TextAlignment.Left
                                )
                            );
                        }

                        // Wrapped as in the planning tabs: the NoPrint element holding the page is
                        // the only exported element.
                        var p00 = this.CreateElement(PrintType.NoPrint);
                        p00.AppendChild(xmlContent);
                        this.exportedElements = new List<XmlElement> { p00 };
                    }
                }
            }

            // The returned list is always new and empty; the built elements reach other code only
            // through exportedElements.
            return new List<XmlElement>();
        }


    }
}
