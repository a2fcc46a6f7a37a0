using log4net;
using Microsoft.Win32;
using MinoTia;
using MinoTia.Moveable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarlaLio.Accounting.Documents;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Xml;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Musterbericht.Language;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using static GarlaLio.Accounting.Reports.Musterbericht.MusterberichtConstants;

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilBasicPage
    {
        /// <summary>
        /// Die Variablen, die ausgetauscht werden sollen
        /// </summary>
        public static readonly Dictionary<string, string> variablesToInsert = new Dictionary<string, string>()
        {
            {WpFussnotesHelpers.WpAVGVariableName, GarlaLio.Interface.CommonResources.AVGGewinnOderVerlust},
            {WpFussnotesHelpers.WpOpinionHeadlineName, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.Headline_Bestätigungsvermerk_Text},
            {WpFussnotesHelpers.WpOpinionTestatText, GarlaLio.Interface.CommonResources.TestierungsText},
            {WpFussnotesHelpers.WpOpinionTestatTextPub, GarlaLio.Interface.CommonResources.TestierungsText_pub},
            {WpFussnotesHelpers.WpOpinionAnlage, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.BestätigungsvermerkAnlagen},
            {WpFussnotesHelpers.WpErlaeuterungDatum, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtDatum},
            {WpFussnotesHelpers.WpErlaeuterungFirmenName, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtFirmenName},
            {WpFussnotesHelpers.WpErlaeuterungJahr, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtJahr},
            {WpFussnotesHelpers.WpErlaeuterungKundenNr, GarlaLio.Interface.Musterbericht.Language.MusterberichtStringResources.ErlaeuterungsberichtKundenNr}
        };

        /// <summary>
        /// Titel aus einem TextBlock laden falls angegegeben.
        /// </summary>
        public string GetReportDocumentTitle()
        {
            // The title is read once and cached. A blank TextBlock leaves the field empty, so
            // later calls look it up again.
            if (string.IsNullOrWhiteSpace(this._sReportTitle))
            {
                TextBlock title = UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(tb => string.Equals(tb.Name, MVVM.WpViz.PropValue.ErlBasicPageName));
                if (title != null)
                {
                    if (!string.IsNullOrWhiteSpace(title.Text))
                    {
                        _sReportTitle = title.Text;
                    }
                }
            }
            return _sReportTitle;
        }

        private int GetIndexOfDose(WpDocument wpDocument)
        {
            int i = Mapping.CURRENT_MUSTERBERICHT.BlattMapping.NEW_ERLAEUTERUNGSTEIL;
            if ((wpDocument.LongName ?? "").StartsWith(DocumentNames.Muster10Name))
            {
                // The document's position in its array is used, plus one. A name that is not found
                // gives FindIndex -1, so the result is 0.
                i = 1 + System.Array.FindIndex(sheet2ArbeitsverträgeArray, name => string.Equals(name, wpDocument.LongName, StringComparison.OrdinalIgnoreCase));
            }
            else if ((wpDocument.LongName ?? "").StartsWith(DocumentNames.Muster10aName))
            {
                // The name is compared without the Muster prefix. A LongName shorter than
                // MusterNamePrefixLength makes Substring throw.
                i = 1 + System.Array.FindIndex(sheet2ArbeitsverträgeEpArray, name => string.Equals(name, wpDocument.LongName.Substring(MusterberichtConstants.MusterNamePrefixLength), StringComparison.OrdinalIgnoreCase));
            }
            else if ((wpDocument.LongName ?? "").StartsWith(DocumentNames.Muster10bName))
            {
                i = 1 + System.Array.FindIndex(sheet2ArbeitsverträgeGruppenArray, name => string.Equals(wpDocument.LongName, name));
            }
            else
            {
                i = wpDocument.Index;
            }
            return i;        
        }

        /// <summary>
        /// Fügt die benutzerdefinierten Textzeilen eines Dokuments ein.
        /// </summary>
        private void InitializeCurrentUserdefinedGroupBoxes(WpDocument wpDocument, int index)
        {
            var groupRows = new List<SynMoveableGroupBox>(MaxUserdefinedRowsPerRegion);
            userdefinedTextRows.Add(groupRows);

            // Rows are numbered from 1 to MaxUserdefinedRowsPerRegion, and that number is part of
            // the group name, the tag and the database key, so changing the range changes which
            // stored rows are found again.
            for (int row = 1; row <= MaxUserdefinedRowsPerRegion; row++)
            {
                string groupTextName = string.Format(MusterberichtConstants.UserdefinedGroupNameFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTextName, row);
                CreateNewEditable2ColumnTableContainer(MusterberichtConstants.UserdefinedTextName, wpDocument, row);

                // The box is looked up by name among the children of the current parent.
                // CreateEditableTableContainer renames the box it builds, so a row is added to
                // groupRows only when that generated name matches UserdefinedGroupNameFormat. Rows
                // that don't match are simply not tracked.
                var boxes = ParentElement.Children.OfType<SynMoveableGroupBox>().Where(box => string.Equals(box.Name, groupTextName, StringComparison.OrdinalIgnoreCase));
                if (boxes.Any())
                {
                    SynMoveableGroupBox boxG = boxes.First();
                    boxG.Tag = string.Format(MusterberichtConstants.UserdefinedGroupTagFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTextName, wpDocument.WpDefaultDocumentId, row);

                    foreach (var rb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(boxG).ToList())
                    {
                        // The handler is attached before the default radio is checked, so checking
                        // it already runs the visibility logic for this group.
                        rb.ValueChanged += HandleVisibilityOfUserdefinedRows;
                        if (string.Equals(rb.Name, MusterberichtConstants.DefaultRadioName, StringComparison.OrdinalIgnoreCase))
                        {
                            rb.IsChecked = true;
                        }
                    }
                    groupRows.Add(boxes.First());
                }
            }
        }

        /// <summary>
        /// Toggle visibility of the user defined rows of the group the check box belongs to.
        /// </summary>
        /// <param name="sender">
        /// The check box to event came from.
        /// </param>
        /// <param name="e">Arguments.</param>
        private void HandleVisibilityOfUserdefinedRows(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var cb = sender as SynRadioCheckBox;
            if (cb == null)
            {
                return;
            }

            var group = UIHelper.TryFindParent<SynMoveableGroupBox>(cb);

            if (group == null)
            {
                return;
            }

            SyncHandleVisibilityOfUserdefinedRows(group, false);
        }

        /// <summary>
        /// Fügt die benutzerdefinierten Tabellenzeilen eines Dokuments ein.
        /// </summary>
        private void InitializeCurrentUserdefinedGroupBoxesNewEditableTableContainer(WpDocument docB, int index)
        {
            var groupRows = new List<SynMoveableGroupBox>(MaxUserdefinedRowsPerRegion);
            userdefinedTableRows.Add(groupRows);

            for (int row = 1; row <= MaxUserdefinedRowsPerRegion; row++)
            {
                string moduleName = WpSingleton.Instance.GetCurrentModulesIndexName;
                List<string> columnHeaders = new List<string>();
                columnHeaders.Add(MusterberichtConstants.Separator);
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn1Prefix, moduleName));
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn2Prefix, moduleName));
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn3Prefix, moduleName));
                columnHeaders.Add(string.Concat(MusterberichtConstants.UserdefinedColumn4Prefix, moduleName));

                Editable5ColumnsSimpleTable table = new Editable5ColumnsSimpleTable(columnHeaders, MusterberichtConstants.UserdefinedTableTitle);
                // One row of four empty cells is added before loading, which gives the table its
                // shape even when no stored data exists for the key.
                table.AddRows(new string[] { "", "", "", "" });
                // The key is built from the table prefix, the name and the row number, so every
                // user-defined table row of a page type has its own persisted record.
                table.LoadFromDatabase(_db, CreateNewUniqueKey(row, MusterberichtConstants.UserdefinedTableName), docB);
                StaticTableFrHelpers(table, MusterberichtConstants.UserdefinedTableTemplate, MusterberichtConstants.UserdefinedTableName, docB, row, null);

                string groupName = string.Format(MusterberichtConstants.UserdefinedGroupNameFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTableName, row);
                var boxes = ParentElement.Children.OfType<SynMoveableGroupBox>().Where(box => string.Equals(box.Name, groupName, StringComparison.OrdinalIgnoreCase));
                if (boxes.Any())
                {
                    SynMoveableGroupBox boxA = boxes.First();
                    boxA.Tag = string.Format(MusterberichtConstants.UserdefinedGroupTagFormat, MusterberichtConstants.UserdefinedPrefix, MusterberichtConstants.UserdefinedTableName, docB.WpDefaultDocumentId, row);

                    foreach (var rb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(boxA).ToList())
                    {
                        rb.ValueChanged += HandleVisibilityOfUserdefinedRows;
                        if (string.Equals(rb.Name, MusterberichtConstants.DefaultRadioName, StringComparison.OrdinalIgnoreCase))
                        {
                            rb.IsChecked = true;
                        }
                    }

                    List<TextBox> textBoxes = UIHelper.FindLogicalChildren<TextBox>(boxA).ToList();
                    if (textBoxes.Any())
                    {
                        // The first TextBox carries the description tag with the row number, so
                        // for example row 2 gets the description prefix followed by "2".
                        textBoxes[0].Tag = string.Concat(MusterberichtConstants.UserdefinedDescriptionPrefix, row.ToString());
                    }
                    groupRows.Add(boxes.First());
                }
            }
        }

        /// <summary>
        /// Initialization of a user defined row: names, identification, event handlers and text template.
        /// </summary>
        /// <param name="groupBox">The group box to initialize.</param>
        /// <param name="templateName">The name of the text template.</param>
        /// <param name="document">The document the row belongs to.</param>
        /// <param name="index">The row index.</param>
        private void CreateEditableTableContainer(SynMoveableGroupBox groupBox, string templateName, WpDocument document, int index)
        {
            var radioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox).ToList();
            var border = UIHelper.FindLogicalChildren<Border>(groupBox).FirstOrDefault();

            TextBox description = UIHelper.FindLogicalChildren<TextBox>(groupBox).FirstOrDefault();
            string moveableGroupBox = string.Concat(MusterberichtConstants.GroupBoxNamePrefix, templateName, MusterberichtStringResources.ViewbleGroupBox, index.ToString());
            string moveableGroupBoxOuter = string.Concat(MusterberichtConstants.RichTextBoxNamePrefix, templateName, MusterberichtStringResources.ViewbleGroupBox, index.ToString());
            groupBox.Name = moveableGroupBox;
            groupBox.Tag = moveableGroupBox;

            List<string> definitions = new List<string>();
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSzfZeit);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSzfZeitAl35);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSzfZeitEpAl35);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArMasrenten);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArSachzBewehAbhlg);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArWpKonst);
            definitions.Add(WpFussnotesHelpers.WpSheet2ArGruppenArbeitsverträgeGruppen);
            definitions.Add(WpFussnotesHelpers.WpSksVotum);
            definitions.Add(WpFussnotesHelpers.WpLiquiditätsInsolvDrohen);
            definitions.Add(WpFussnotesHelpers.WpLiquiditätsInsolvTatsächlich);
            definitions.Add(WpFussnotesHelpers.WpAVGGewinnOderVerlust);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussLagebericht);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussLageberichtindexv);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussVollstDarstellung);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussOfflegungsweise);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussOffensichtlichkeitsPruefung);
            definitions.Add(WpFussnotesHelpers.WpJahresabschlussEigenInteresse);
            definitions.Add(WpFussnotesHelpers.WpNummerierungDfsbg);
            // Only the listed variable templates get a document-specific Uid, made by appending
            // the document Id. All other boxes have their Uid cleared, so they cannot collide or
            // be tracked by a stale Uid.
            if (definitions.Contains(templateName, StringComparer.OrdinalIgnoreCase))
            {
                groupBox.Uid = string.Concat(groupBox.Uid, MusterberichtStringResources.ViewbleGroupBox, document.Id.ToString());
            }
            else
            {
                groupBox.Uid = null;
            }
            groupBox.AddIdentification(document.Id);

            // Fake documents get no tag on the border or the rich text box, so those elements are
            // not linked to the name of the movable group box.
            if (!GarlaLio.Accounting.Reports.Excel.Helpers.DocToTemplate.FakeDocumentList.Contains(document.Id))
            {
                border.Tag = moveableGroupBox;
            }
            else
            {
                border.Tag = null;
            }
            border.AddIdentification(document.Id);

            foreach (SynRadioCheckBox rb in radioCheckBoxes)
            {
                rb.ValueChanged += CheckBox_ValueChanged;
                // Using the box name as GroupName makes the radios in one box exclusive to each
                // other while staying independent of the radios in other boxes.
                rb.GroupName = moveableGroupBox;
                rb.AddIdentification(document.Id);
            }

            SynRichTextBoxResetable margin = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(groupBox).FirstOrDefault();
            if (margin != null)
            {
                FussnotesHelpers.SetDocumentValues(margin, variablesToInsert);
                margin.AskSelf = GetReplaceVariableFunction;
                // The template match is ordinal and case-sensitive, unlike the case-insensitive
                // check of definitions above.
                TextTemplate tt = userdefined_Texts.FirstOrDefault(d => string.Equals(d.Name, templateName));
                if (tt != null && tt.Description != null)
                {
                    var description1 = tt.Description;
                    margin.SetDocument(description1);
                    if (!GarlaLio.Accounting.Reports.Excel.Helpers.DocToTemplate.FakeDocumentList.Contains(document.Id))
                    {
                        margin.Tag = moveableGroupBoxOuter;
                    }
                    else
                    {
                        margin.Tag = null;
                    }
                    margin.AddIdentification(document.Id);
                }
                else
                {
                    Logger.Error(String.Format(@""".............{0}.xml NOT FOUND", templateName));
                }
            }

            if (description != null)
            {
                description.AddIdentification(document.Id);
                // The description TextBox is used only for editing and is kept out of printed
                // output.
                FussnotesHelpers.SetPrintType(description, PrintType.NotPrinted);
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var rb = sender as SynRadioCheckBox;
            if (rb != null)
            {
                Guid? id = rb.GetAnItentificationOrDefault();

                // The group box is matched by both name and identification, because the same
                // generated name repeats for every document on the page.
                var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(box => { return string.Equals(box.Name, rb.GroupName) && box.GetAnItentificationOrDefault() == id; });
                HandleVisibilityOfUserdefinedRows(groupBox);
            }
        }

        /// <summary>
        /// Erzeugt den eindeutigen Schlüssel einer Tabelle.
        /// </summary>
        /// <param name="index">Zeilenindex.</param>
        /// <param name="name">Name der Tabelle.</param>
        /// <returns>Der Schlüssel.</returns>
        private string CreateNewUniqueKey(int index, string name)
        {
            string[] sa = {_excelTablePrefix,
            MusterberichtStringResources.ViewbleGroupBox,
            name, MusterberichtStringResources.ViewbleGroupBox, 
            index.ToString()};

            return string.Join(string.Empty, sa);
        }
        public string GetAlternative(string alt1, string alt2)
        {
            string sr = null;
            var filteredResult = _bilanzDocumentsTree.Documents.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.GewinnVerlustvortrag);
            if (filteredResult != null)
            {
                string val = _bilanzDocumentsTree.GetDocumentValue(filteredResult);
                if (!string.IsNullOrWhiteSpace(val))
                {
                    sr = alt1;
                    // The comparison result is checked against a resource value, not a literal. If
                    // the document holds no value, or no GewinnVerlustvortrag document exists,
                    // both alternatives are returned joined by the separator.
                    if (String.Compare(val, alt2, StringComparison.InvariantCultureIgnoreCase) >= MusterberichtStringResources.Index)
                    {
                        sr = alt2;
                    }
                }
            }
            if (sr == null)
            {
                sr = string.Concat(alt1, MusterberichtConstants.AlternativeSeparator, alt2, MusterberichtConstants.AlternativeSuffix);
            }
            return sr;
        }

        public string GetGewinnvortragOrVerlustvortrag()
        {
            return GetAlternative(MusterberichtStringResources.Gewinnvortrag, MusterberichtStringResources.Verlustvortrag);
        }

        public string GetJahresueberschussOrJahresfehlbetragPassiv()
        {
            return GetAlternative("Jahresueberschuss", "Jahresfehlbetrag");
        }

        /// <summary>
        /// Ersetzt die Variablen eines Textbausteins.
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="variable"></param>
        /// <returns></returns>
        public string GetReplaceVariableFunction(RichTextBox rtb, string variable)
        {
            // The variable is wrapped in its delimiters, so the replacements below only act on the
            // wrapped token.
            string d = String.Concat(GarlaLio.Interface.CommonResources.WpSoftSquiggelKlammerZu, variable, WpFussnotesHelpers.WpConcatKlammer);

            d = WpFussnotesHelpers.ReplaceErlaeuterungDatum(d, WpSingleton.Instance.CurrentJahresabschluss);

            d = d.Replace(GarlaLio.Interface.CommonResources.Jahreery, _currentDate.ToString(ExcelConstants.DateFormat));
            d = d.Replace(GarlaLio.Interface.CommonResources.Dry, WpSingleton.Instance.CurrentMandant.Ort);
            d = d.Replace(GarlaLio.Interface.CommonResources.Kmae, WpSingleton.Instance.CurrentMandant.MandantenNr);
            d = d.Replace(WpFussnotesHelpers.WpErlaeuterungJahrPattern, WpFussnotesHelpers.GetGeschaeftsjahrText(_currentDate, WpSingleton.Instance.CurrentJahresabschluss.Beginn));
            // Escaped variable markers are restored after all other replacements, so they are
            // never taken for a real variable.
            d = d.Replace(MusterberichtConstants.VariableEscapePattern, MusterberichtConstants.VariableEscapeReplacement);

            d = WpHelpers.HashSquiggelEtc(d);
            return d;
        }

        /// <summary>
        /// Erzeugt eine zweispaltige Tabelle und fügt sie der Seite hinzu.
        /// </summary>
        /// <param name="name">Fussnotenname</param>
        /// <param name="document">Das zugehörige Dokument.</param>
        /// <param name="index">Zeilenindex.</param>
        /// <param name="addDate">Fügt das Datum in die Fusszeile ein.</param>
        /// <param name="header">Überschrift der Gruppe.</param>
        /// <param name="rowTitles">Die Zeilentitel.</param>
        /// <returns>Die erzeugte Tabelle.</returns>
        private Editable2ColumnsTable CreateNewEditable2ColumnTable(string name, WpDocument document, int index, bool addDate, string header, IEnumerable<string> rowTitles)
        {
            Editable2ColumnsTable r = new Editable2ColumnsTable();
            r.HeaderRows.Add(BaseEditableRow.Create(RowType.Title, "", WpSingleton.Instance.GetCurrentModulesIndexName, "", "", ""));

            if (addDate)
            {
                r.FooterRows[Mapping.CURRENT_MUSTERBERICHT.FooterMapping.UserdefinedRowsTable2Columns.RowIndexDate].Text = string.Concat(MusterberichtConstants.FooterDatePrefix, _currentDate.ToString(ExcelConstants.DateFormat));
            }

            r.AddRows(rowTitles);
            r.LoadFromDatabase(_db, CreateNewUniqueKey(index, name), document);
            StaticTableFrHelpers(r, MusterberichtConstants.Editable2ColumnsTableTemplate, name, document, index, header);
            return r;
        }

        private void StaticTableFrHelpers(BaseExcelTable r, string templateName, string name, WpDocument document, int index)
        {
            StaticTableFrHelpers(r, templateName, name, document, index, null);
        }
        private void StaticTableFrHelpers(BaseExcelTable r, string templateName, string name, WpDocument document, int index, string header)
        {
            // The table is registered before its box is built, so SavePage, IsPageDirty and the
            // highlighting in InitPage all include it.
            userSelectedTables.Add(r);
            SynMoveableGroupBox boxOne = this.CreateTemplate<SynMoveableGroupBox>(templateName, r);
            if (header != null)
            {
                boxOne.SetGroupBoxHeader(MusterberichtStringResources.IntegratedDoc, header);
            }
            CreateEditableTableContainer(boxOne, name, document, index);
            ParentElement.Children.Add(boxOne);
        }

        private void CreateNewEditable2ColumnTableContainer(string name, WpDocument document, int index)
        {
            SynMoveableGroupBox boxOne = this.CreateTemplate<SynMoveableGroupBox>(MusterberichtStringResources.Editable_2_Columns_template);
            CreateEditableTableContainer(boxOne, name, document, index);
            ParentElement.Children.Add(boxOne);
        }

        public bool HasMoveableRegions => this._isMoveableRegionValue;
    }
}
