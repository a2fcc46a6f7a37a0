/*
 * Keeps the order of items in several ItemsControls in step with MoveableItemInfo rows stored per
 * document and context. Each control is matched by its index to the data source at the same index
 * in the list passed in, and that index also keys the Positions and hover-snapshot state. Load
 * reads the rows once and then reorders every data source. Save writes each item's current index
 * as a position in steps of 1000, so Load must run before Save to fill MoveableItemInfos. The move
 * and mouse commands find the enclosing ItemsControl of the element they get, swap neighbours in
 * its data source, and set the hover and can-move flags on the items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LinqToDB;
using MinoTia.Moveable;
using GarlaLio.Commands;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    public partial class ItemsControlMoveableItemInfoService<T> where T : IMoveableItem
    {
        readonly WpBasicPage currentPage;
        private DelegateCommand<FrameworkElement> moveDownCommand;
        private DelegateCommand<FrameworkElement> moveUpCommand;
        private DelegateCommand<FrameworkElement> mouseEnterCommand;
        private DelegateCommand<FrameworkElement> mouseLeaveCommand;
        private EventHandler<EventArgs> moveableItemInfoChanged;
        /// <summary>
        /// Parallel to controls: the source at index i backs the control at index i. An entry may
        /// be null, and Move and Load then skip that control.
        /// </summary>
        private readonly List<ObservableCollection<T>> dataSources;
        private readonly List<ItemsControl> controls = new List<ItemsControl>();

        /// <summary>
        /// Snapshot of each control's items, keyed by control index. It is taken on the first hover
        /// and dropped after a move, so the next hover sees the new first and last items.
        /// </summary>
        private readonly Dictionary<int, List<IMoveableItem>> _itemsControlLastKnowItems =
            new Dictionary<int, List<IMoveableItem>>();

        public ItemsControlMoveableItemInfoService(WpBasicPage page, IEnumerable<ItemsControl> controls,
            List<ObservableCollection<T>> dataSources)
        {
            currentPage = page;
            this.controls.AddRange(controls);
            this.dataSources = dataSources;
            // One slot per control. A slot stays null until Load or Save fills it for that
            // control.
            Positions = new Dictionary<string, int>[this.controls.Count()];
        }


        private Dictionary<string, int>[] Positions { get; set; }
        private List<MoveableItemInfo> MoveableItemInfos { get; set; }
        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public ICommand MoveUpCommand => moveUpCommand ?? (moveUpCommand = new DelegateCommand<FrameworkElement>(OnMoveUp));
        public ICommand MoveDownCommand => moveDownCommand ?? (moveDownCommand = new DelegateCommand<FrameworkElement>(OnMoveDown));
        public ICommand MouseEnterCommand => mouseEnterCommand ?? (mouseEnterCommand = new DelegateCommand<FrameworkElement>(OnMouseEnter));

        public ICommand MouseLeaveCommand => mouseLeaveCommand ?? (mouseLeaveCommand =
            new DelegateCommand<FrameworkElement>(OnMouseLeave));

        /// <summary>
        /// Swaps the item with its neighbour by taking the neighbour out and inserting it at the
        /// item's old index. The index is read from element.Items but dataSource is changed, so
        /// both must list the same items in the same order.
        /// </summary>
        private void Move(FrameworkElement sender,
            ItemsControl element, Direction direction)
        {
            var item = sender.DataContext as IMoveableItem;
            if (item == null)
                return;
            int itemsControl = controls.IndexOf(element);
            if (itemsControl < 0)
                return;
            var dataSource = dataSources[itemsControl];
            if (dataSource == null)
                return;
            int fromIndex = element.Items.IndexOf(item);
            // The first item can't go up and the last can't go down; both cases return without any
            // change.
            if ((direction == Direction.Up && fromIndex <= 0) ||
                (direction == Direction.Down && fromIndex >= element.Items.Count - 1))
                return;
            var toIndex = direction == Direction.Up ? fromIndex - 1 : fromIndex + 1;
            // For [A, B, C] with B moving up, fromIndex is 1 and toIndex is 0. Removing A gives
            // [B, C] and inserting it at 1 gives [B, A, C], so dataSource[toIndex] is B, the moved
            // item.
            var items = dataSource[toIndex];
            dataSource.RemoveAt(toIndex);
            dataSource.Insert(fromIndex, items);
            var newitem = dataSource[toIndex];
            // The moved item stays under the pointer, so it keeps its hover flag.
            newitem.IsMouseOver = true;
            // Dropping the snapshot makes the next hover rebuild it from the new order.
            _itemsControlLastKnowItems[itemsControl].Clear();
            _itemsControlLastKnowItems.Remove(itemsControl);
            OnMoveableItemInfoChanged();
            element.Items.Refresh();
        }

        public void Save()
        {
            // One connection serves every control, and the controls are saved in list order.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                controls.ForEach(control => Save(control, db));
                db.Close();
            }
        }

        /// <summary>
        /// Gives each item a position of 1000 times its one-based index and writes it back. Rows
        /// already in MoveableItemInfos are updated and the rest are inserted.
        /// </summary>
        public void Save(ItemsControl control, WpSoftDatabase db)
        {
            int cId = controls.IndexOf(control);
            if (cId < 0)
                return;
            ItemCollection children = control.Items;
            if (children == null)
                return;
            Positions[cId] = new Dictionary<string, int>();
            var dict = Positions[cId];
            var n = 0;
            foreach (var child in children)
            {
                // n grows before the add, so the first item gets 1000 and the third gets 3000. n
                // also grows for non-moveable and duplicate entries, and a duplicate key keeps its
                // first position.
                n += 1000;
                var item = child as IMoveableItem;
                if (item != null)
                    if (!dict.ContainsKey(item.Key))
                        dict.Add(item.Key, n);
            }

            foreach (var pair in dict)
            {
                var pair2 = pair;
                var existing = MoveableItemInfos.FirstOrDefault(info =>
                    info.ItemId == pair2.Key);
                if (existing != null)
                {
                    existing.Position = pair.Value;
                    db.Update(existing);
                }
                else
                {
                    var newmii = new MoveableItemInfo
                    {
                        WpDocumentId = currentPage.WpDocument.Id,
                        ContextId = currentPage.ContextId,
                        ItemId = pair.Key,
                        Position = pair.Value
                    };
                    // Adding the new row to the cached list lets a later Save update it instead of
                    // inserting it again.
                    MoveableItemInfos.Add(newmii);
                    var lastid = db.Insert(newmii);
                }
            }
        }

        public void Load()
        {
            var documentid = currentPage.WpDocument.Id;
            var contextid = currentPage.ContextId;
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Caches every row for this document and context; both Save and Load(control) read
                // this list.
                MoveableItemInfos = db.MoveableItemInfos.Where(info =>
                    info.WpDocumentId == documentid && info.ContextId == contextid).ToList();
                controls.ForEach(control => Load(control));
            }
        }

        /// <summary>
        /// Reorders the control's data source to match the stored positions and ignores rows whose
        /// item is not in the source. When two rows share an item id, the first one wins.
        /// </summary>
        public void Load(ItemsControl control)
        {
            int cId = controls.IndexOf(control);
            if (cId < 0)
                return;
            var dataSource = dataSources[cId];
            if (dataSource == null)
                return;
            Positions[cId] = new Dictionary<string, int>();
            var uniqueIds = dataSource.Select(entry => entry.Key).ToList();
            foreach (var item in MoveableItemInfos) // Get the dictionary loaded here
            {
                if (!uniqueIds.Contains(item.ItemId)) continue;
                if (!Positions[cId].ContainsKey(item.ItemId))
                    Positions[cId].Add(item.ItemId, item.Position);
            }

            var xx = Positions[cId].OrderBy(position => position.Value);
            using (var ienumerator = xx.GetEnumerator())
                while (ienumerator.MoveNext())
                {
                    var p = ienumerator.Current;
                    // k is the index of the first entry with this key, found by counting the
                    // entries before it. For a source [A, B, C] with stored C 1000, A 2000 and B
                    // 3000, C has k 2 and target 0, giving [C, A, B]. A then has k 1 and target 1,
                    // and B has k 2 and target 2, so neither moves.
                    var k = dataSource.TakeWhile(entry => entry.Key != p.Key).Count();
                    // A stored position n * 1000 stands for index n - 1 (Save counts in steps of 1000).
                    if (cId < dataSource.Count && k != p.Value / 1000 - 1)
                    {
                        var item = dataSource[k];
                        dataSource.RemoveAt(k);
                        dataSource.Insert(p.Value / 1000 - 1, item);
                    }
                }
        }

        /// <summary>
        /// Sets CanMoveUp and CanMoveDown by checking whether the hovered item's key matches the
        /// first or last item of the control's snapshot.
        /// </summary>
        private void HandleMouseEnter(FrameworkElement sender, ItemsControl element)
        {
            var item = sender.DataContext as IMoveableItem;
            if (item == null)
                return;
            int itemsControl = controls.IndexOf(element);
            if (itemsControl < 0)
                return;
            if (IsPlaceholder(item))
                return;
            // The snapshot is taken only when none exists for this control, so items added later
            // are not seen until a move drops it.
            if (!_itemsControlLastKnowItems.ContainsKey(itemsControl))
            {
                _itemsControlLastKnowItems.Add(itemsControl,
                    element.Items.OfType<IMoveableItem>().ToList());
            }

            var items = _itemsControlLastKnowItems[itemsControl];
            var fitem = items.FirstOrDefault();
            if (fitem != null)
            {
                item.CanMoveUp = fitem.Key != item.Key;
            }

            var litem = items.LastOrDefault();
            if (litem != null)
            {
                item.CanMoveDown = litem.Key != item.Key;
            }

            // The hover flag is set only after Clear has run on every snapshot item, including the
            // hovered one.
            items.ForEach(entry => entry.Clear());
            item.IsMouseOver = true;
        }

        private void OnMouseLeave(FrameworkElement sender)
        {
            var item = sender.DataContext as IMoveableItem;
            if (item == null)
                return;
            item.IsMouseOver = false;
        }

        /// <summary>
        /// add keeps a handler only while none is attached, so there is at most one subscriber and
        /// later adds are ignored. remove detaches a handler only when one is given and one is
        /// attached.
        /// </summary>
        public event EventHandler<EventArgs> MoveableItemInfoChanged
        {
            add
            {
                if (moveableItemInfoChanged == null)
                    moveableItemInfoChanged += value;
            }
            remove
            {
                if (value != null && moveableItemInfoChanged != null)
                    moveableItemInfoChanged -= value;
            }
        }

        private void OnMoveableItemInfoChanged()
        {
            // Raised after each completed move, before the control refreshes.
            moveableItemInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnMoveUp(FrameworkElement element)
        {
            // TryFindParent supplies the enclosing ItemsControl, and Move returns when it is not
            // one of the registered controls.
            Move(element, MinoTia.UIHelper.TryFindParent<ItemsControl>(element),
                Direction.Up);
        }

        private void OnMoveDown(FrameworkElement element)
        {
            Move(element, MinoTia.UIHelper.TryFindParent<ItemsControl>(element),
                Direction.Down);
        }

        private void OnMouseEnter(FrameworkElement element)
        {
            HandleMouseEnter(element,
                MinoTia.UIHelper.TryFindParent<ItemsControl>(element));
        }

        // IMoveableItem holds no placeholder flag and no moveable item in this build is a
        // placeholder, so the flag keeps its default.
        private static bool IsPlaceholder(IMoveableItem item)
        {
            return false;
        }

        // The page turns drag and drop on after wiring the move event; no code here defines a drag
        // and drop rule for the lists (moves go through MoveUpCommand/MoveDownCommand), so this
        // does nothing.
        public void EnableDragDrop()
        {
        }
    }
}
