/*
 * Builds XML rows for a planning table from view models. _mvvmTab1CatRow emits a header row for a
 * category, then walks the category's children through its default collection view. It recurses
 * into subcategories and calls _mvvmTab1JobRow for each job not marked seen. Cell columns come
 * from a running passedCols counter, and rowIdx is carried forward so later rows get higher
 * indices.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Xml;

using System.Windows.Data;
using System.ComponentModel;
using System.Data.OleDb;
using GarlaLio.Reports;


namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        
        /// <summary>
        /// Builds one job row. Column numbering starts at 2, after two leading columns. Which cells
        /// appear depends on ShowQuantityId, on whether the job has team members, and on
        /// hasLastCols.
        /// </summary>
        protected XmlElement _mvvmTab1JobRow(GarlaLio.Documents.AuftragsPlanung.ViewModel.JobItemViewModel job, int rowIdx,
                                            int totalColumns, bool hasLastCols)
            {

            int passedCols = 2; //NumberCol + Typ
            XmlElement divRowXML = CreateElement(PrintType.ehtml);

            XmlElement divCell = AddCell(this, passedCols++, rowIdx, 6, 12, job.Description, TextAlignment.Left);
            divRowXML.AppendChild(divCell);

            if (PubResources.ShowQuantityId)
            {
                 divCell = AddCell(this, passedCols++, rowIdx, 1, 3, job.QuantityId, TextAlignment.Left);
                 divCell.Attributes.Append(MakeAttribute(AtributeType.nowrap, "true"));
                 divRowXML.AppendChild(divCell);
            }

            // A null Toggle renders a dash, so the toggle cell is always created and later column
            // numbers stay the same.
            if (job.Toggle.HasValue)
            {
                divCell = AddCell(this, passedCols++, rowIdx, 4, 4, job.Toggle.Value ? "✓" : "✗", TextAlignment.Center);
            }
            else
            {
                divCell = AddCell(this, passedCols++, rowIdx, 4, 4, "–", TextAlignment.Center);
            }

            // divCell still refers to the toggle cell here. Its first child is removed and the
            // note's stack panel elements are appended, so the note appears in the toggle column.
            if (job.HasInternalNote)
            {
                divCell.RemoveChild(divCell.FirstChild);
                ExportStackPanel(this, job.InternalNote.Title, job.InternalNote.Text, Orientation.Horizontal)
                    .ForEach(element => divCell.AppendChild(element));
            }

            // Bold is set on the toggle cell whether it holds the mark or the note.
            divCell.Attributes.Append(MakeAttribute(AtributeType.bold, "true"));
            divRowXML.AppendChild(divCell);

            // Adds one time cell per team member and then the work duration. Start date and
            // delivery end follow only when hasLastCols is set.
            if (job.HasTeamMembers)
            {
                foreach (GarlaLio.Documents.AuftragsPlanung.ViewModel.TeamMemberTimeViewModel member in job.TeamMembers)
                {
                    divCell = AddCell(this, passedCols++, rowIdx, 8, 12, string.Format("{0}", member.Time), TextAlignment.Center);
                    divRowXML.AppendChild(divCell);
                }

                divCell = AddCell(this, passedCols++, rowIdx, 8, 12, string.Format("{0}", job.DurationWork), TextAlignment.Center);
                divRowXML.AppendChild(divCell);

                if (hasLastCols)
                {
                    divCell = AddCell(this, passedCols++, rowIdx, 8, 12, string.Format("{0}", job.StartDate), TextAlignment.Center);
                    divRowXML.AppendChild(divCell);

                    divCell = AddCell(this, passedCols++, rowIdx, 8, 12, string.Format("{0}", job.DelivEnd), TextAlignment.Center);
                    divRowXML.AppendChild(divCell);
                }
            }
            else
            {
                // passedCols++ is evaluated before the span expression. For example, with
                // ShowQuantityId on, column 5 is passed, passedCols becomes 6, and with
                // totalColumns 10 the filler spans 10 + 1 - 6 = 5.
                divCell = AddCell(this, passedCols++, rowIdx, totalColumns + 1 - passedCols, 12);
                divRowXML.AppendChild(divCell);
            }

            divCell = AddCell(this, passedCols++, rowIdx, 0, 12);
            divRowXML.AppendChild(divCell);

            return divRowXML;
        }

        protected List<XmlElement> _mvvmTab1CatRow(GarlaLio.Documents.AuftragsPlanung.ViewModel.CategoryViewModel category, int rowIdx, int totalColumns, bool hasLastCols)
            {
            int stepCols = 0;
            int passedCols = 0;
            if (category.IsExpanded)
            {
                // An expanded category reserves one column per step plus one for delivery end.
                // With 3 steps and totalColumns 10, the name cell spans 10 - 4 = 6.
                stepCols = category.Steps.Count() + 1;
            }
            XmlElement divRowXML = CreateElement(PrintType.ehtml);

            passedCols += 2;

            XmlElement divCatName = AddCell(this, passedCols, rowIdx, totalColumns - stepCols, 4, category.Name, TextAlignment.Left);
            XmlNode head = divRowXML.AppendChild(divCatName);

            if (category.IsExpanded)
            {
                // Header Steps
                foreach (var step in category.Steps)
                {
                    passedCols += 2;
                    divCatName = AddCell(this, passedCols, rowIdx, 2, 8, string.Format("{0}", step.Time), TextAlignment.Center);
                    XmlNode div = divRowXML.AppendChild(divCatName);
                }

                passedCols += 1;
                divCatName = AddCell(this, passedCols, rowIdx, 4, 6, string.Format("{0}", category.DelivEnd), TextAlignment.Center);
                divRowXML.AppendChild(divCatName);
            }

            passedCols += 6;
            divCatName = AddCell(this, passedCols, rowIdx, 0, 4);
            divRowXML.AppendChild(divCatName);
            List<XmlElement> rootExportXml = new List<XmlElement>();
            rootExportXml.Add(divRowXML);
            // Iterating the default view instead of Children applies that view's sorting and
            // filtering.
            foreach (object extraItem in CollectionViewSource.GetDefaultView(category.Children))
            {
                switch (extraItem)
                {
                    case GarlaLio.Documents.AuftragsPlanung.ViewModel.CategoryViewModel sub:
                        List<XmlElement> innerCatRows = this._mvvmTab1CatRow(sub, rowIdx, totalColumns, hasLastCols);
                        // The recursive result holds the subcategory header and all its nested
                        // rows, so advancing rowIdx by that count stops later siblings from
                        // reusing indices.
                        rowIdx += innerCatRows.Count;
                        rootExportXml.AddRange(innerCatRows);
                        break;
                    case GarlaLio.Documents.AuftragsPlanung.ViewModel.JobItemViewModel job:
                        // Jobs with IsSeen true are left out and do not advance rowIdx.
                        if (!job.IsSeen)
                            rootExportXml.Add(_mvvmTab1JobRow(job, rowIdx++, totalColumns, hasLastCols));
                        break;
                }
            }

            return rootExportXml;
        }
    }
}
