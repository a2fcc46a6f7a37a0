/*
 * Builds the XML for one tree-shaped table during export and returns a single root element wrapped
 * in a list. OnMvvmTable chooses the content by currentSection: customer-list tree items
 * (categories and visible job items), grouping menu categories and items, or impact items gathered
 * from the current page's two impact collections. Elements left in exportedElements by a previous
 * run are moved under the new root first, and that field is cleared. Impact data is written at
 * most once, guarded by impactFound, and currentIndex advances on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using System.Xml;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.View;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        #region Methoden


        protected List<XmlElement> OnMvvmTable(TreeView tree, IEnumerable itemsCollection)
        {
            // The loops below only need plain objects, so the collection is viewed as a sequence
            // of object and enumerated lazily when each loop runs.
            itemsCollection = ((IEnumerable)itemsCollection).Cast<object>();

            //Erstelle ROOT ELEMENT
            XmlElement rootElement = this.CreateElement(PrintType.XML);

            //Übernehme Elemente aus einem vorherigen Durchlauf
            if (exportedElements != null)
            {
                exportedElements.ForEach((x) => rootElement.AppendChild(x));
                // Clearing the field ensures carried-over elements are appended only once.
                exportedElements = null;
            }

            //Normale Methode
            if (currentSection == WpSoftLanguage.DokumentationsKonzern.Documents.Kundenliste.TreeView)
            {
                // In this section viewModel has to be an AuftragsPlanungTab1ViewModel, because vm
                // is read below without a null check.
                var vm = viewModel as AuftragsPlanungTab1ViewModel;

                // Example: 5 columns with configuration management enabled gives 5 + 12 + 30 = 47,
                // and 54 once the creditor right adds 7.
                int indent = vm.Columns.Count + 12 +
                             (vm.EnableKundenlisteKonfigurationManggment ? 30 : 27);

                if (UserRights.HasUserSpecificDB002_CreditorkontenzuordnungBerechtigung())
                    indent += 7;

                foreach (var treeViewItem in itemsCollection)
                {
                    // The type number is the root's current child count, so carried-over elements
                    // count too. Example: two carried elements plus a category that produced three
                    // gives 5 for the next item.
                    int typeInt = rootElement.ChildNodes.Count;
                    if (treeViewItem is CategoryViewModel)
                    {
                        // A category can yield several elements, and all of them are appended in
                        // order.
                        List<XmlElement> categoryListXml = this.CreateCategoryListXml(
                            (CategoryViewModel) treeViewItem, typeInt,
                            indent, vm.EnableKundenlisteKonfigurationManggment);

                        categoryListXml.ForEach(xmlElement => rootElement.AppendChild(xmlElement));
                    }
                    else if (treeViewItem is JobItemViewModel)
                    {
                        // Hidden job items add no element, so the next item receives the same type
                        // number.
                        if (!((JobItemViewModel) treeViewItem).IsHidden)
                        {
                            rootElement.AppendChild(this.CreateJobItemXml(
                                (JobItemViewModel) treeViewItem, typeInt,
                                indent, vm.EnableKundenlisteKonfigurationManggment));
                        }
                    }
                }
            }
            else if (currentSection == WpSoftLanguage.DokumentationsKonzern.Documents.Kundenliste.KundenlisteGruppierung)
            {
                foreach (var treeViewItem in itemsCollection)
                {
                    int typeInt = rootElement.ChildNodes.Count;
                    if (treeViewItem is MenuVCategoryViewModel menuCategory)
                    {
                        var xml = this.CreateMenuCategoryListXml(menuCategory, typeInt);

                        xml.ForEach(xmlElement => rootElement.AppendChild(xmlElement));
                    }
                    else if (treeViewItem is MenuVItemViewModel menuItem)
                    {
                        rootElement.AppendChild(this.CreateMenuItemXml(menuItem, typeInt));
                    }
                }
            }
            else if (!impactFound)
            {
                // The section must start with the page prefix and end with the impact suffix, both
                // compared ordinally.
                if (currentSection.StartsWith(WpSoftLanguage.DokumentationsKonzern.Documents.Pruefungsdauerplan.WpBasicPage, StringComparison.Ordinal))
                {
                    if (currentSection.EndsWith(WpSoftLanguage.DokumentationsKonzern.Documents.Pruefungsdauerplan.Auswirkungen, StringComparison.Ordinal))
                    {
                        List<AuswirkungenItemViewModel> auswirkungenItemList = new List<AuswirkungenItemViewModel>();

                        if (this.wpBasicPage is AuswirkungenIPage)
                        {
                            var vm = viewModel as AuswirkungenViewModel<AuswirkungenIItemViewModel>;

                            // Only the first entry of each collection is taken as a root, and its
                            // descendants are gathered by CollectImpactItems. A null collection
                            // yields null, which is ignored.
                            this.CollectImpactItems(vm.Auswirkungen1?.FirstOrDefault(), auswirkungenItemList);
                            this.CollectImpactItems(vm.Auswirkungen2?.FirstOrDefault(), auswirkungenItemList);
                        }
                        else if (this.wpBasicPage is AuswirkungenIIPage)
                        {
                            var vm = viewModel as AuswirkungenViewModel<AuswirkungenIIItemViewModel>;

                            this.CollectImpactItems(vm.Auswirkungen1?.FirstOrDefault(), auswirkungenItemList);
                            this.CollectImpactItems(vm.Auswirkungen2?.FirstOrDefault(), auswirkungenItemList);
                        }
                        else if (this.wpBasicPage is AuswirkungenIIIPage)
                        {
                            var vm = viewModel as AuswirkungenViewModel<AuswirkungenIIIItemViewModel>;

                            this.CollectImpactItems(vm.Auswirkungen1?.FirstOrDefault(), auswirkungenItemList);
                            this.CollectImpactItems(vm.Auswirkungen2?.FirstOrDefault(), auswirkungenItemList);
                        }
                        else if (this.wpBasicPage is AuswirkungenVIPage)
                        {
                            var vm = viewModel as AuswirkungenViewModel<AuswirkungenVIItemViewModel>;

                            this.CollectImpactItems(vm.Auswirkungen1?.FirstOrDefault(), auswirkungenItemList);
                            this.CollectImpactItems(vm.Auswirkungen2?.FirstOrDefault(), auswirkungenItemList);
                        }

                        if (auswirkungenItemList.Any())
                        {
                            // The id of the first collected item is passed to every element built
                            // below.
                            int auswirkungenId = auswirkungenItemList.First().AuswirkungenId;

                            foreach (AuswirkungenItemViewModel auswirkungenItem in auswirkungenItemList)
                            {
                                int typeInt = rootElement.ChildNodes.Count;

                                XmlElement xmlElement = this.CreateAuswirkungenXml(auswirkungenItem, typeInt, auswirkungenId);

                                // CreateAuswirkungenXml can return null, and such items are left
                                // out.
                                if (xmlElement != null)
                                {
                                    rootElement.AppendChild(xmlElement);
                                }
                            }

                            // The flag is set only when items were found, so a later call with an
                            // empty result tries again.
                            impactFound = true;
                        }
                    }
                }
            }

            // This counter advances whichever branch ran, including when nothing was added.
            currentIndex += 1;

            List<XmlElement> returnList = new List<XmlElement>();
            returnList.Add(rootElement);
            return returnList;
        }

        /// <summary>
        /// Walks the tree depth-first and adds each parent before its children, ignoring null.
        /// Example: A with children B (which has child C) and D yields A, B, C, D.
        /// </summary>
        private void CollectImpactItems(AuswirkungenItemViewModel item, List<AuswirkungenItemViewModel> itemsList)
        {
            if (item != null)
            {
                itemsList.Add(item);

                if (item.Childs?.Any() == true)
                {
                    foreach (var child in item.Childs)
                    {
                        this.CollectImpactItems(child, itemsList);
                    }
                }
            }
        }

        #endregion Methoden
    }
}
