/*
 * Keeps a flow document's visible blocks in step with the collapsed or expanded state of its named
 * collapsible sections, and filters text elements by a visibility flag and a date window. A master
 * list in AllBlocks keeps every block in its original order. Two name-to-index maps built from the
 * master list and the live Blocks let ShowHideBlocks remove collapsed sections and re-insert
 * expanded ones near their original neighbours. A routed visibility-change handler registered in
 * the constructor runs that pass. HandleItems separately removes elements whose attached IsVisible
 * is false or whose reference date falls outside their ValidFrom–ValidTo range, recursing into
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MinoTia
{
    public partial class SynFlowDocument : FlowDocument
    {
        /// <summary>
        /// ShowHideBlocks does nothing unless this is true; nothing in this class sets it.
        /// </summary>
        bool _hasCollapsibleBlocks;
        /// <summary>
        /// Maps each section name in AllBlocks to its index there, counting every block, including
        /// non-sections and nulls, so indexes show the original document order.
        /// </summary>
        Dictionary<string, int> _allBlocksPosIdx;
        /// <summary>
        /// Maps each section name currently in Blocks to its index there; a name being present
        /// means the section is on screen.
        /// </summary>
        Dictionary<string, int> _blocksPosIdx;

        /// <summary>
        /// The metadata default is a single collection instance, so the constructor gives each
        /// document its own collection.
        /// </summary>
        public static readonly DependencyProperty AllBlocksProperty =
            DependencyProperty.Register("AllBlocks", typeof (SynCollapsible.BlocksCollection),
                                        typeof (Block),
                                        new FrameworkPropertyMetadata(new SynCollapsible.BlocksCollection()));


        /// <summary>
        /// Attached start of an element's validity window; the default of DateTime.MinValue puts no
        /// lower limit on it.
        /// </summary>
        public static readonly DependencyProperty ValidFromProperty =
            DependencyProperty.RegisterAttached("ValidFrom", typeof (DateTime), typeof (SynFlowDocument),
                                                new FrameworkPropertyMetadata {DefaultValue = DateTime.MinValue});

        /// <summary>
        /// Attached end of the validity window; GetValidTo widens whatever is stored to 23:59:59 of
        /// that day.
        /// </summary>
        public static readonly DependencyProperty ValidToProperty =
           DependencyProperty.RegisterAttached("ValidTo", typeof(DateTime), typeof(SynFlowDocument),
                                               new FrameworkPropertyMetadata { DefaultValue = DateTime.MaxValue });

        /// <summary>
        /// DateTime.Now in the metadata is evaluated once, when the property is registered, so an
        /// element without its own value compares against that fixed moment, not the current time.
        /// </summary>
        public static readonly DependencyProperty ReferenceDateProperty =
           DependencyProperty.RegisterAttached("ReferenceDate", typeof(DateTime), typeof(SynFlowDocument),
                                               new FrameworkPropertyMetadata { DefaultValue = DateTime.Now });

        /// <summary>
        /// Nullable so that "not set" (null) differs from an explicit false; HandleItems removes
        /// only elements marked false.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.RegisterAttached("IsVisible", typeof(bool?), typeof(SynFlowDocument),
                                                new FrameworkPropertyMetadata { DefaultValue = (bool?)null });

        /// <summary>
        /// Read-only wrapper; the collection itself is mutable and ShowHideBlocks both fills it and
        /// replaces entries in it.
        /// </summary>
        public SynCollapsible.BlocksCollection AllBlocks
        {
            get { return (SynCollapsible.BlocksCollection) GetValue(AllBlocksProperty); }
        }

        /// <summary>
        /// Returns null when the attached property was never set on the element.
        /// </summary>
        public bool? IsVisible(TextElement tel)
        {
            return (bool?) tel.GetValue(IsVisibleProperty);
        }

        public static void SetIsVisible(TextElement tel, bool? value)
        {
            tel.SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// Each document gets a fresh AllBlocks, hooks section visibility changes, and takes the
        /// FlowDocument style.
        /// </summary>
        public SynFlowDocument()
        {
            SetValue(AllBlocksProperty, new SynCollapsible.BlocksCollection());
            // Every VisibilityChangedEvent that reaches the document starts a full ShowHideBlocks
            // pass over all sections.
            AddHandler(SynCollapsibleSection.VisibilityChangedEvent, new RoutedEventHandler(VisibilityChanged));
            // A dynamic reference keyed by the base type lets an implicit FlowDocument style from
            // resources also style this subclass, and it follows later resource changes.
            SetResourceReference(StyleProperty, typeof (FlowDocument));
            Initialized += SynFlowDocument_Initialized;
        }

        void VisibilityChanged(object sender, EventArgs e)
        {
            ShowHideBlocks();
        }


        /// <summary>
        /// Works in three stages: snapshot and index, then one pass over the master list that
        /// removes collapsed sections and inserts expanded ones, then a sync of master entries with
        /// the displayed instances.
        /// </summary>
        void ShowHideBlocks()
        {
            if (_hasCollapsibleBlocks)
            {

                // The snapshot is taken only while AllBlocks is empty, so the first pass fixes the
                // master order; later passes reuse it even though Blocks has changed.
                if (AllBlocks.Count == 0)
                { // First initial store in AllBlocks
                    foreach (Block b in Blocks)
                    {
                        // Skips a block already in the list, so a block that appears twice in
                        // Blocks is stored only once.
                        if (!AllBlocks.Contains(b))
                            AllBlocks.Add(b);
                    }
                }

                // Update both dictionaries
                _allBlocksPosIdx = UpdateDictionary(AllBlocks.ToList());
                // Rebuilt on every pass because earlier passes added and removed sections. Both
                // maps are built before the loop and are not refreshed inside it.
                _blocksPosIdx = UpdateDictionary(Blocks.ToList());

                // Removal waits until after the loop, so a section that is being hidden can still
                // serve as an anchor for a section shown in the same pass.
                var sectionsToRemove = new List<SynCollapsibleSection>();

                for (int i = 0; i < AllBlocks.Count; i = i + 1)
                {
                    if (AllBlocks[i] != null)
                    {
                        var collapsibleSection = AllBlocks[i] as SynCollapsibleSection;

                        if (collapsibleSection != null)
                        {
                            // Membership in the live map, not the section's own Visibility, tells
                            // whether it is on screen right now.
                            var isSectionVisible = _blocksPosIdx.ContainsKey(collapsibleSection.SectionName);

                            // A collapsed section that is still displayed is queued for removal.
                            // The displayed instance is found by name, since it may not be the
                            // same object as the master entry.
                            if (collapsibleSection.Visibility == Visibility.Collapsed)
                            {
                                if (isSectionVisible)
                                {
                                    var cs = Blocks.OfType<SynCollapsibleSection>().FirstOrDefault(rb => rb.SectionName.Equals(collapsibleSection.SectionName));

                                    if (cs != null)
                                    {
                                        sectionsToRemove.Add(cs);
                                    }
                                }
                            }
                            else
                            {
                                // Only an expanded section that is not on screen needs inserting;
                                // one already displayed is left alone.
                                if (!isSectionVisible)
                                {
                                    int indexSection;
                                    // -1 means "no neighbour found" for both searches. The names
                                    // stay empty unless a neighbour is found.
                                    int previousIndex = -1;
                                    var previousSectionName = string.Empty;
                                    int successorIndex = -1;
                                    var successorSectionName = string.Empty;

                                    // Finds, among sections still displayed, the nearest one
                                    // before and the nearest one after this section in master
                                    // order. For example, with master {A:0, B:1, C:2, D:3} and
                                    // only A and D shown, showing C gives previous A (0) and
                                    // successor D (3).
                                    if (_allBlocksPosIdx.TryGetValue(collapsibleSection.SectionName, out indexSection))
                                    {
                                        // Because the live map is not refreshed during the loop, a
                                        // section inserted earlier in this same pass is not
                                        // counted as a neighbour here.
                                        foreach (var item in _allBlocksPosIdx)
                                        {
                                            if (_blocksPosIdx.ContainsKey(item.Key))
                                            {
                                                int currentIndex = item.Value;

                                                // Keeps the smallest index above this section; the
                                                // first candidate is taken while successorIndex is
                                                // still -1.
                                                if (currentIndex > indexSection) // Successor
                                                {
                                                    if (currentIndex < successorIndex || successorIndex < 0)
                                                    {
                                                        successorIndex = currentIndex;
                                                        successorSectionName = item.Key;
                                                    }
                                                }
                                                else if (currentIndex < indexSection && currentIndex > previousIndex)
                                                {   // Previous
                                                    previousIndex = currentIndex;
                                                    previousSectionName = item.Key;
                                                }
                                            }
                                        }
                                    }

                                    // Tracks whether any rule below has already placed the
                                    // section, so later rules can skip it or first undo the
                                    // earlier placement.
                                    var insertedSection = false;

                                    // The first master entry and the two named front sections are
                                    // placed at the top of the document.
                                    if (i == 0 || "Inhaltsverzeichnis".Equals(collapsibleSection.SectionName) ||
                                        "Pflichtenübersicht".Equals(collapsibleSection.SectionName))
                                    {
                                        var section =
                                            AllBlocks[0] as SynCollapsibleSection;
                                        if ("Inhaltsverzeichnis".Equals(collapsibleSection.SectionName) ||
                                            "Pflichtenübersicht".Equals(collapsibleSection.SectionName) ||
                                            (section != null &&
                                             section.SectionName == collapsibleSection.SectionName)
                                           )
                                        {
                                            // InsertBefore needs an existing first block, so an
                                            // empty document falls back to Add.
                                            if (Blocks.Count > 0)
                                            {
                                                Blocks.InsertBefore(Blocks.FirstBlock, collapsibleSection);
                                            }
                                            else
                                            {
                                                Blocks.Add(collapsibleSection);
                                            }
                                            insertedSection = true;
                                        }
                                         else
                                        if (AllBlocks.Count == 2 && previousIndex < 0 && successorIndex < 1)
                                        {
                                            if (Blocks.Count > indexSection)
                                            {
                                                var blockToInsert =
                                                    Blocks.ToList().ElementAt(indexSection - 1);
                                                if (blockToInsert != null)
                                                {
                                                    Blocks.InsertAfter(blockToInsert, collapsibleSection);
                                                    insertedSection = true;
                                                }
                                            }
                                        }
                                    }

                                    // Sections with these names are first appended at the end; the
                                    // next rule may move a "Zweckerklärung" section after the
                                    // table of contents.
                                    if ("Zweckerklärung".Equals(collapsibleSection.SectionName) ||
                                        "Begriffsbestimmung".Equals(collapsibleSection.SectionName) ||
                                        "Zweckerklärung".Equals(collapsibleSection.SectionName) ||
                                        "Zweckerklärung".Equals(collapsibleSection.SectionName) ||
                                        "Zweckerklärung".Equals(collapsibleSection.SectionName))
                                    {
                                        Blocks.Add(collapsibleSection);
                                        insertedSection = true;
                                    }

                                    // If an "Inhaltsverzeichnis" section is displayed, these two
                                    // sections go directly after it.
                                    if ("Risikobewertung in Bezug zum Bürokratieabbau".Equals(collapsibleSection.SectionName) ||
                                        "Zweckerklärung".Equals(collapsibleSection.SectionName))
                                    {
                                        var insertionSection = Blocks.OfType<SynCollapsibleSection>().FirstOrDefault(pre => pre.SectionName == "Inhaltsverzeichnis");
                                        if (insertionSection != null)
                                        {
                                            // Undoes any earlier insertion in this pass, at the
                                            // top or at the end, so the section is not in Blocks
                                            // twice.
                                            if (insertedSection)
                                                Blocks.Remove(collapsibleSection);
                                            insertedSection = true;
                                            Blocks.InsertAfter(insertionSection, collapsibleSection);
                                            // continue skips the remaining rules, including the
                                            // neighbour-based fallback.
                                            continue;
                                        }
                                    }

                                    if ("Stakeholder".Equals(collapsibleSection.SectionName))
                                    {
                                        // LastOrDefault picks the furthest-down displayed section
                                        // among the listed front sections, so "Stakeholder" lands
                                        // after all of them.
                                        var insertionSection = Blocks.OfType<SynCollapsibleSection>().LastOrDefault(pre => "Inhaltsverzeichnis".Equals(pre.SectionName) || "Pflichtenübersicht".Equals(pre.SectionName) || "Risikobewertung in Bezug zum Bürokratieabbau".Equals(pre.SectionName) || "Zweckerklärung".Equals(pre.SectionName));

                                        if (insertionSection != null)
                                        {
                                            insertedSection = true;
                                            Blocks.InsertAfter(insertionSection, collapsibleSection);
                                            continue;
                                        }
                                    }

                                    if ("Maßnahme".Equals(collapsibleSection.SectionName))
                                    {
                                        // Anchors on the first List block in the document,
                                        // whatever section it belongs to.
                                        var insertionSection = Blocks.OfType<List>().FirstOrDefault();

                                        if (insertionSection != null)
                                        {
                                            insertedSection = true;
                                            Blocks.InsertAfter(insertionSection, collapsibleSection);
                                            continue;
                                        }
                                    }

                                    // A "Risikobewertung…" section reaches this rule only when the
                                    // table of contents was not displayed. It goes after the last
                                    // displayed front section, else at the top, else into an empty
                                    // document, and is always marked placed.
                                    if ("Risikobewertung in Bezug zum Bürokratieabbau".Equals(collapsibleSection.SectionName) ||
                                        "Einordnung der KMU-Risikoklassen anhand von Indikatoren und deren nachweisbaren Eigenschaften".Equals(collapsibleSection.SectionName))
                                    {
                                        // Same anchor search as for "Stakeholder", with
                                        // "Stakeholder" itself added as a possible anchor.
                                        var insertionSection = Blocks.OfType<SynCollapsibleSection>().LastOrDefault(pre => "Inhaltsverzeichnis".Equals(pre.SectionName) || "Pflichtenübersicht".Equals(pre.SectionName) || "Risikobewertung in Bezug zum Bürokratieabbau".Equals(pre.SectionName) || "Zweckerklärung".Equals(pre.SectionName) || "Stakeholder".Equals(pre.SectionName));

                                        if (insertionSection != null)
                                        {
                                            Blocks.InsertAfter(insertionSection, collapsibleSection);
                                        }
                                        else if (Blocks.Count > 0)
                                        {
                                            Blocks.InsertBefore(Blocks.FirstBlock, collapsibleSection);
                                        }
                                        else
                                        {
                                            Blocks.Add(collapsibleSection);
                                        }
                                        insertedSection = true;
                                    }
                                    else
                                    {
                                        // General case for sections no name rule placed: put them
                                        // next to the nearest displayed neighbour in master order.
                                        if (!insertedSection)
                                        {
                                            SynCollapsibleSection insertionSection;

                                            // Only a successor exists, so the section goes before
                                            // it. Only a predecessor exists, so it goes after it.
                                            if (previousIndex < 0 && successorIndex >= 0)
                                            {
                                                insertionSection =
                                                    Blocks.OfType<SynCollapsibleSection>().FirstOrDefault(pre => pre.SectionName == successorSectionName);
                                                if (insertionSection != null)
                                                {
                                                    insertedSection = true;
                                                    Blocks.InsertBefore(insertionSection, collapsibleSection);
                                                    continue;
                                                }
                                            }
                                            else if (successorIndex < 0 && previousIndex >= 0)
                                            {
                                                insertionSection = Blocks.OfType<SynCollapsibleSection>()
                                                                                     .FirstOrDefault(pre => pre.SectionName == previousSectionName);

                                                if (insertionSection != null)
                                                {
                                                    insertedSection = true;
                                                    Blocks.InsertAfter(insertionSection, collapsibleSection);
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Both neighbours exist (or neither). The closer one
                                                // in master order wins and ties go to the successor.
                                                // For example, with previous 1, index 4 and
                                                // successor 6, diffLeft is 3 and diffRight is 2, so
                                                // the section goes before the successor. With
                                                // neither neighbour, diffRight is negative and the
                                                // successor branch is taken.
                                                var diffLeft = indexSection - previousIndex;
                                                var diffRight = successorIndex - indexSection;


                                                // Anchors are looked up by name among displayed
                                                // sections; if none is found, control drops through
                                                // to the append below.
                                                if (diffLeft < diffRight)
                                                {
                                                    insertionSection = Blocks.OfType<SynCollapsibleSection>().FirstOrDefault(pre => pre.SectionName == previousSectionName);

                                                    if (insertionSection != null)
                                                    {
                                                        insertedSection = true;
                                                        Blocks.InsertAfter(insertionSection, collapsibleSection);
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    insertionSection = Blocks.OfType<SynCollapsibleSection>().FirstOrDefault(pre => pre.SectionName == successorSectionName);

                                                    if (insertionSection != null)
                                                    {
                                                        insertedSection = true;
                                                        Blocks.InsertBefore(insertionSection, collapsibleSection);
                                                        continue;
                                                    }
                                                }
                                            }
                                        }

                                        // Last resort: append at the end when no rule and no
                                        // neighbour placed the section.
                                        if (!insertedSection)
                                        {
                                            Blocks.Add(collapsibleSection);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Removal happens here, after all insertions that might have used these sections
                // as anchors.
                foreach (var section in sectionsToRemove)
                {
                    Blocks.Remove(section);
                }

                // Points master entries at the displayed instance of the same name, but only when
                // that instance is already held somewhere in AllBlocks.
                if (AllBlocks.Any())
                {
                    var blocksVisible = Blocks.OfType<SynCollapsibleSection>().ToList();
                    for (int i = 0; i < AllBlocks.Count; i = i + 1)
                    {
                        if (AllBlocks[i] != null)
                        {
                            var collapsibleSection = AllBlocks[i] as SynCollapsibleSection;

                            if (collapsibleSection != null)
                            {
                                var collapsibleSectionVisible =
                                    blocksVisible.FirstOrDefault(bl => bl.SectionName == collapsibleSection.SectionName);

                                if (collapsibleSectionVisible != null)
                                {
                                    // IndexOf checks that the displayed instance belongs to the
                                    // master list before it takes slot i.
                                    if (AllBlocks.IndexOf(collapsibleSectionVisible) >= 0)
                                    {
                                        AllBlocks[i] = collapsibleSectionVisible;
                                    }
                                }
                                else
                                {
                                    AllBlocks[i] = collapsibleSection;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a name-to-index map over the given list. Indexes count every element, so for
        /// [Paragraph, A, List, B] the result is {A:1, B:3}. Dictionary.Add throws on a repeated or
        /// null section name, so section names must be unique and non-null within the list.
        /// </summary>
        Dictionary<string, int> UpdateDictionary(List<Block> sourceBlocks)
        {
            var currentSectionsPositions = new Dictionary<string, int>();

            // Null entries and non-section blocks take up an index but add no key.
            for (var i = 0; i < sourceBlocks.Count; i = i + 1)
            {
                var block = sourceBlocks[i];

                if (block != null)
                {
                    var section = block as SynCollapsibleSection;
                    if (section != null)
                        currentSectionsPositions.Add(section.SectionName, i);
                }
            }
            
            return currentSectionsPositions;
        }


        /// <summary>
        /// Filters a collection in place, removing each element that is explicitly hidden or
        /// outside its validity window, then recursing into the items of any surviving List.
        /// </summary>
        public virtual void HandleItems<T>(ICollection<T> items) where T : TextElement
        {
            // Walks from the end, so removing an item does not shift the positions of items not
            // yet visited.
            for (int i = items.Count; i > 0; i = i - 1)
            {
                T item = items.ElementAt(i - 1);
                bool? isVisible = IsVisible(item);

                // A null IsVisible does not keep or drop the item by itself; the item still goes
                // through the date check.
                if (isVisible.HasValue)
                {
                    if (!isVisible.Value)
                    {
                        items.Remove(item);
                        continue;
                    }
                }

                // The item is kept only when ValidFrom <= referenceDate <= the end of ValidTo's
                // day. With the defaults (MinValue, end of MaxValue's day) any reference date
                // passes.
                DateTime referenceDate = GetReferenceDate(item);
                if (referenceDate < GetValidFrom(item) || referenceDate > GetValidTo(item))
                {
                    items.Remove(item);
                    continue;
                }
                    // Only List items are descended into; children of other element types are not
                    // filtered here.
                    var list = item as List;
                    if (list != null)
                        HandleItems(list.ListItems);
                }
            }

        /// <summary>
        /// Returns the stored value unchanged, so the lower bound keeps its time of day.
        /// </summary>
        public DateTime GetValidFrom(TextElement tel)
        {
            return (DateTime) tel.GetValue(ValidFromProperty);
        }

        public static void SetValidFrom(TextElement tel, DateTime value)
        {
            tel.SetValue(ValidFromProperty, value);
        }

        /// <summary>
        /// The stored time of day is dropped and replaced by 23:59:59, so a ValidTo set to midnight
        /// still includes the whole of that day.
        /// </summary>
        public DateTime GetValidTo(TextElement tel)
        {
            DateTime d = (DateTime) tel.GetValue(ValidToProperty);
            return new DateTime(d.Year, d.Month, d.Day, 23, 59, 59); // End of day, inclusive!
        }

        public static void SetValidTo(TextElement tel, DateTime value)
        {
            tel.SetValue(ValidToProperty, value);
        }

        /// <summary>
        /// Each element carries its own reference date; without one, it uses the default captured
        /// when the property was registered.
        /// </summary>
        public DateTime GetReferenceDate(TextElement tel)
        {
            return (DateTime) tel.GetValue(ReferenceDateProperty);
        }

        public static void SetReferenceDate(TextElement tel, DateTime value)
        {
            tel.SetValue(ReferenceDateProperty, value);
        }
    }
}
