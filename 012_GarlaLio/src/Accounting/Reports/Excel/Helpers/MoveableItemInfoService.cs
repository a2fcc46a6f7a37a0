using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia.Moveable;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Keeps the order of the moveable boxes of a page's regions: Add puts a region's boxes in the
    /// stored order, SaveMoveablePositions stores it. Positions are kept per page document and
    /// context in MoveableItemInfos, counted in steps of 1000 as ItemsControlMoveableItemInfoService
    /// stores them; a box is known by its RowId, else its Name.
    /// </summary>
    public class MoveableItemInfoService
    {
        private readonly WpBasicPage page;
        private readonly List<MoveableRegion> regions = new List<MoveableRegion>();
        /// <summary>
        /// Loaded on first use and never reloaded. SaveMoveablePositions appends the records it
        /// inserts, so later lookups find them.
        /// </summary>
        private List<MoveableItemInfo> moveableItemInfos;

        public MoveableItemInfoService(WpBasicPage page)
        {
            this.page = page;
        }

        /// <summary>Maps a box's key and position to the position it takes (the page's overriding map).</summary>
        public Func<string, int, int> OverrideIndex { get; set; }

        public event EventHandler MoveableItemInfoChanged;

        public void Add(MoveableRegion region)
        {
            regions.Add(region);
            var infos = LoadMoveableItemInfos();
            var boxes = region.Children.OfType<SynMoveableGroupBox>().ToList();
            // A box takes its stored position, else (index + 1) * 1000, so the third box without a
            // record gets 3000. OrderBy is stable, so equal positions keep their child order.
            var ordered = boxes.Select((box, index) => new { box, position = GetPosition(box, index, infos) })
                .OrderBy(entry => entry.position).Select(entry => entry.box).ToList();
            // Removing and re-adding each box moves it to the end, which leaves the boxes in
            // sorted order after any other children.
            foreach (var box in ordered)
            {
                region.Children.Remove(box);
                region.Children.Add(box);
            }
        }

        public void SaveMoveablePositions()
        {
            var infos = LoadMoveableItemInfos();
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                foreach (var region in regions)
                {
                    // Restarts for each region, so the first box of every region is stored as
                    // 1000.
                    var position = 0;
                    foreach (var box in region.Children.OfType<SynMoveableGroupBox>())
                    {
                        // Counted before the key check, so a box without a key still takes its
                        // slot and later boxes keep their numbers.
                        position += 1000;
                        var key = GetKey(box);
                        if (key == null)
                            continue;
                        // Records match by key alone, so boxes with the same key in different
                        // regions share one record.
                        var existing = infos.FirstOrDefault(info => info.ItemId == key);
                        if (existing != null)
                        {
                            existing.Position = position;
                            db.Update(existing);
                        }
                        else
                        {
                            var info = new MoveableItemInfo
                            {
                                Id = Guid.NewGuid(),
                                WpDocumentId = page.WpDocument.Id,
                                ContextId = page.ContextId,
                                ItemId = key,
                                Position = position
                            };
                            infos.Add(info);
                            db.Insert(info);
                        }
                    }
                }
            }
        }

        private static string GetKey(SynMoveableGroupBox box)
        {
            // RowId wins over Name, and an empty value counts as missing. A box with neither is
            // never stored or overridden.
            return string.IsNullOrEmpty(box.RowId) ? (string.IsNullOrEmpty(box.Name) ? null : box.Name) : box.RowId;
        }

        private int GetPosition(SynMoveableGroupBox box, int index, List<MoveableItemInfo> infos)
        {
            var key = GetKey(box);
            var stored = key == null ? null : infos.FirstOrDefault(info => info.ItemId == key);
            var position = stored != null ? stored.Position : (index + 1) * 1000;
            return key != null && OverrideIndex != null ? OverrideIndex(key, position) : position;
        }

        private List<MoveableItemInfo> LoadMoveableItemInfos()
        {
            if (moveableItemInfos == null)
            {
                var documentId = page.WpDocument.Id;
                var contextId = page.ContextId;
                using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    moveableItemInfos = db.MoveableItemInfos.Where(info => info.WpDocumentId == documentId && info.ContextId == contextId).ToList();
                }
            }
            return moveableItemInfos;
        }
    }
}
