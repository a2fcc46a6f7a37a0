/*
 * Builds question rows for each moveable region named "FrageStellerBasicSubPage" on the page,
 * making as many rows as the region's MaxUserdefinedRows. Each row is a MusterberichtJaNeinQT
 * whose name, title and child controls get persistence ids from the row index and region name. The
 * row's data context is the region, and the row is added both to the region and to
 * _userdefinedRows. The itemInfoChangeHandled flag makes the build run once, and it is set only
 * after a pass that found at least one region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.Freifragen;
using MinoTia.Moveable;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        private void LoadUserDefinedRows()
        {
            // Once a build has finished, later calls return here, so rows are not added to the
            // regions a second time.
            if (itemInfoChangeHandled)
                return;

            var frageStellerBasicSubPages = this.FindLogicalChildren<MoveableRegion>().Where(x => x.Name == "FrageStellerBasicSubPage").ToList();

            // When no region is found, this returns before the flag is set, so a later call can
            // still build the rows, and _userdefinedRows keeps its earlier value.
            if (!frageStellerBasicSubPages.Any())
                return;

            // The list is replaced on each build, not appended to.
            _userdefinedRows = new List<MusterberichtJaNeinQT>();

            foreach (var frageStellerBasicSubPage in frageStellerBasicSubPages)
            {
                // Get Frange Group
                SynGroupBox synGroupBoxFrage = frageStellerBasicSubPage.FindLogicalChildren<SynGroupBox>().FirstOrDefault(x => x.Uid == "Frage");
                string regionName = frageStellerBasicSubPage.Name;
                var lfdNr = frageStellerBasicSubPage.MaxUserdefinedRows;

                // A null count skips the region, and zero or a negative count adds no rows; a
                // count of 3 gives rows for i = 1, 2 and 3.
                if (lfdNr != null)
                {
                    for (int i = 1; i <= lfdNr; i += 1)
                    {
                        var type = PrintType.Default;

                        // Only pages that are an AbkuerzungsVerzeichnisPage get the Dual print
                        // type; all others use Default.
                        if (this is AbkuerzungsVerzeichnisPage)
                            type = PrintType.Dual;

                        MusterberichtJaNeinQT textAreaGrid = new MusterberichtJaNeinQT(type);

                        // Create row name property
                        textAreaGrid.SetValue(NameProperty, string.Format("EnterNameOrValue", i, regionName));
                        textAreaGrid.SetValue(MoveableRegion.OnDemandTitleProperty, string.Format("EnterNameOrValue", i, regionName));

                        // Add rows groups to Frage Group
                        if (synGroupBoxFrage != null)
                        {
                            // The group box is given each new row's content in turn, so after the
                            // loop it holds the content of the region's last row.
                            if (synGroupBoxFrage.Content != textAreaGrid.Content)
                                synGroupBoxFrage.Content = textAreaGrid.Content;
                        }

                        // Add Persistence Id to richtextbox
                        SynRichTextBox richTextBox = textAreaGrid.FindLogicalChildren<SynRichTextBox>().FirstOrDefault(x => x.Name == "Antwort1R");
                        if (richTextBox != null)
                        {
                            richTextBox.SetValue(DocumentPersistenceManager.PersistenceIdProperty, string.Format("EnterNameOrValue", i, regionName));
                        }

                        // Add Persistence Id to border
                        var borderAntwort1 = textAreaGrid.FindLogicalChildren<Border>().FirstOrDefault(x => x.Name == "Antwort1");
                        if (borderAntwort1 != null)
                        {
                            var idGroup = string.Format("EnterNameOrValue", i, regionName);
                            borderAntwort1.SetValue(DocumentPersistenceManager.PersistenceIdProperty, idGroup);
                            // All radio check boxes inside "Antwort1" get the same group name as
                            // the border's persistence id, which ties them together as one group
                            // per row.
                            var buttons = MinoTia.UIHelper.FindChildren<SynRadioCheckBox>(borderAntwort1);
                            foreach (var button in buttons)
                            {
                                button.GroupName = idGroup;
                            }
                        }

                        // Add Persistence Id to richTextBoxResetable
                        var richTextBoxResetable = textAreaGrid.FindLogicalChildren<SynRichTextBoxResetable>().FirstOrDefault(x => x.Name == "Uebrigebemerkungen");
                        if (richTextBoxResetable != null)
                        {
                            richTextBoxResetable.SetValue(DocumentPersistenceManager.PersistenceIdProperty, string.Format("BemerkungenTo", i, regionName));
                        }
                        // Bindings inside the row resolve against the region that owns it.
                        textAreaGrid.DataContext = frageStellerBasicSubPage;


                        // Bemerkungen entfernen, wenn ausgewählt
                        textAreaGrid.SynRichTextBox_OnSynRadioCheckBoxCheckedChanged += (s, args) =>
                        {
                            // If no radio in the group is checked any more, the sender is
                            // unchecked as well.
                            if (!args.Value.CheckedRadios.Any())
                                args.Sender.IsChecked = false;
                        };

                        frageStellerBasicSubPage.Children.Add(textAreaGrid);
                        _userdefinedRows.Add(textAreaGrid);
                    }
                }
            }

            // Set only after every region has been processed.
            itemInfoChangeHandled = true;
        }
    }
}
