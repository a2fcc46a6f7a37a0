/*
 * Shows or hides up and down arrows on a group box according to whether it can move within its
 * layout. On mouse enter, a header row of a region checks where that region sits among its
 * parent's children. Any other row checks where it sits among the visible rows of its
 * MoveableRegion. Mouse leave collapses both arrows, and Refresh recomputes them by replaying the
 * mouse-enter logic. Positions are judged purely by visual child order and matched by RegionName
 * or RowId, so those must be set on every child that gets compared.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace MinoTia.Moveable
{
    public class SynMoveableGroupBox : SynGroupBox
    {
        #region Dependency Properties

        /// <summary>
        /// Holding each group box position in that region.
        /// </summary>
        public static readonly DependencyProperty RowPositionProperty =
            DependencyProperty.Register("RowPosition", typeof(int), typeof(SynMoveableGroupBox),
                                        new PropertyMetadata(0));

        /// <summary>
        /// Holding unique id for group box.
        /// </summary>
        public static readonly DependencyProperty RowIdProperty =
            DependencyProperty.Register("RowId", typeof(string), typeof(SynMoveableGroupBox),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Make moveable or not. Defautl true.
        /// </summary>
        public static readonly DependencyProperty IsMoveableProperty =
            DependencyProperty.Register("IsMoveable", typeof(bool), typeof(SynMoveableGroupBox),
                                        new PropertyMetadata(true));

        /// <summary>
        /// Specify which region this row compatible.
        /// So RowHeader is not a regular SynMoveableGroupBox but it serves as header of SynMoveableRegion.
        /// If as a user defined row in that region is not compatible with RowHeader.
        /// </summary>
        public static readonly DependencyProperty IsRegionHeaderOfProperty =
            DependencyProperty.Register("IsRegionHeaderOf", typeof(string), typeof(SynMoveableGroupBox),
                                        new PropertyMetadata(null));

        /// <summary>
        /// If not specifried there will be no positions.
        /// Each page wants to save own's position.
        ///     --> "HomePage" or "ProductionPage"
        /// </summary>
        public static readonly DependencyProperty PageUniqueIdProperty =
            DependencyProperty.Register("PageUniqueId", typeof(string), typeof(SynMoveableGroupBox),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Both arrow properties default to Collapsed, so arrows stay hidden until the pointer
        /// enters a moveable box.
        /// </summary>
        public static readonly DependencyProperty ArrowUpVisibilityProperty =
            DependencyProperty.Register("ArrowUpVisibility", typeof(Visibility), typeof(SynMoveableGroupBox),
                                        new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ArrowDownVisibilityProperty =
           DependencyProperty.Register("ArrowDownVisibility", typeof(Visibility), typeof(SynMoveableGroupBox),
                                       new PropertyMetadata(Visibility.Collapsed));

        #endregion

        #region Properties

        public int RowPosition
        {
            get { return (int)GetValue(RowPositionProperty); }
            set { SetValue(RowPositionProperty, value); }
        }

        public string RowId
        {
            get { return (string)GetValue(RowIdProperty); }
            set { SetValue(RowIdProperty, value); }
        }

        public bool IsMoveable
        {
            get { return (bool)GetValue(IsMoveableProperty); }
            set { SetValue(IsMoveableProperty, value); }
        }

        public string IsRegionHeaderOf
        {
            get { return (string)GetValue(IsRegionHeaderOfProperty); }
            set { SetValue(IsRegionHeaderOfProperty, value); }
        }

        public string PageUniqueId
        {
            get { return (string)GetValue(PageUniqueIdProperty); }
            set { SetValue(PageUniqueIdProperty, value); }
        }

        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it cannot be bound or
        /// styled.
        /// </summary>
        public SolidColorBrush OriginalBrush { get; set; }

        public Visibility ArrowUpVisibility
        {
            get { return (Visibility)GetValue(ArrowUpVisibilityProperty); }
            set { SetValue(ArrowUpVisibilityProperty, value); }
        }

        public Visibility ArrowDownVisibility
        {
            get { return (Visibility)GetValue(ArrowDownVisibilityProperty); }
            set { SetValue(ArrowDownVisibilityProperty, value); }
        }

        #endregion

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // If the attached property is set to not moveable don't do anything.
            if (!IsMoveable)
                return;

            // If this is Region header.(ex: "Mill1RowHeader")
            if (!string.IsNullOrEmpty(IsRegionHeaderOf))
            {
                MoveableRegion region = this.Parent as MoveableRegion;
                // Header arrows also need the header to be a direct child of a MoveableRegion that
                // is itself moveable. Otherwise the method returns early and the arrows keep
                // whatever values they last had.
                if (region == null || !region.IsMoveable)
                    return;
                ArrowUpVisibility = CanMoveRegion(Direction.Up, region);
                ArrowDownVisibility = CanMoveRegion(Direction.Down, region);
            }
            else
            {
                // A non-header row's arrows depend only on its own position inside its parent
                // region.
                ArrowUpVisibility = CanMoveGroupBox(Direction.Up, this);
                ArrowDownVisibility = CanMoveGroupBox(Direction.Down, this);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            ArrowDownVisibility = Visibility.Collapsed;
            ArrowUpVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Fewer than two children in the parent means there is nothing to swap with. For up,
        /// leading group boxes that head the parent region are skipped, and the first region found
        /// decides. For down, only the last child decides. Example: the parent holds [header of
        /// Outer, A, B]. A gets no up arrow and a down arrow; B gets an up arrow and no down arrow.
        /// </summary>
        private Visibility CanMoveRegion(Direction direction, MoveableRegion region)
        {
            if (region == null)
                return Visibility.Collapsed;

            DependencyObject parent = region.Parent;
            int parentChildCount = VisualTreeHelper.GetChildrenCount(parent);
            if (parentChildCount < 2)
                return Visibility.Collapsed;

            if (direction == Direction.Up)
            {
                // Examines every child in order; the first region met decides.
                for (int index = 0; index < parentChildCount; index++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, index);
                    if (child == null)
                        return Visibility.Collapsed;

                    if (child is SynMoveableGroupBox)
                    {
                        SynMoveableGroupBox moveableGroupBox = (SynMoveableGroupBox)child;

                        // If this is not a groupbox.
                        if (string.IsNullOrEmpty(moveableGroupBox.IsRegionHeaderOf))
                            return Visibility.Collapsed;

                        // If this groupbox is not the header of the parent region.
                        if (!moveableGroupBox.IsRegionHeaderOf.Equals(((MoveableRegion)parent).RegionName))
                            return Visibility.Collapsed;
                    }
                    else
                    { // This is a region.
                        // The first region met is this one (nothing above) or another region above
                        // it; any other non-group-box child hides the arrow.
                        if (child is MoveableRegion)
                        {
                            // If the first region met is this region, nothing is above it. Any
                            // other region means this one can move up.
                            if (((MoveableRegion)child).RegionName.Equals(region.RegionName))
                                return Visibility.Collapsed;
                            return Visibility.Visible;
                        }
                        // A child that is neither a group box nor a region ends the scan with the
                        // arrow hidden.
                        return Visibility.Collapsed;
                    }
                }
            }
            else
            {
                // Only the very last child is examined. If it is not a region, the down arrow is
                // hidden for every region in this parent.
                MoveableRegion lastRegion = VisualTreeHelper.GetChild(parent, parentChildCount - 1) as MoveableRegion;
                if (lastRegion == null)
                    return Visibility.Collapsed;
                if (lastRegion.RegionName.Equals(region.RegionName))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            // Reached when the up loop finds only matching header rows.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// For up, rows are scanned from the top, skipping this region's own header and any row
        /// that is not Visible. The first visible row decides: Collapsed if it is this row, Visible
        /// otherwise. For down, rows are scanned from the bottom. Example: the children are
        /// [header, R1 visible, R2 collapsed, R3 visible]. R1 gets no up arrow and a down arrow; R3
        /// gets an up arrow and no down arrow.
        /// </summary>
        private Visibility CanMoveGroupBox(Direction direction, SynMoveableGroupBox element)
        {
            // If Element is not moveable element.
            MoveableRegion region = element.Parent as MoveableRegion;
            if (region == null)
                return Visibility.Collapsed;

            int regionChildCount = VisualTreeHelper.GetChildrenCount(region);
            if (regionChildCount < 2)
                return Visibility.Collapsed;

            if (direction == Direction.Up)
            {
                for (int index = 0; index < regionChildCount; index++)
                {
                    SynMoveableGroupBox moveableGroupBox =
                        VisualTreeHelper.GetChild(region, index) as SynMoveableGroupBox;

                    // Any child that is not a SynMoveableGroupBox stops the scan and hides the
                    // arrow.
                    if (moveableGroupBox == null)
                        return Visibility.Collapsed;

                    // this is the region header
                    if (!string.IsNullOrEmpty(moveableGroupBox.IsRegionHeaderOf))
                    {
                        // Only a header of this very region is skipped. A header naming another
                        // region falls through to the visibility and RowId checks like an ordinary
                        // row.
                        if (moveableGroupBox.IsRegionHeaderOf.Equals(region.RegionName))
                        {
                            continue;
                        }
                    }

                    // if visibility is visible means this groupbox id added.
                    if (moveableGroupBox.Visibility != Visibility.Visible)
                        continue;

                    // RowId is called on the scanned row, so each visible row before this one
                    // needs a non-null RowId.
                    if (moveableGroupBox.RowId.Equals(element.RowId))
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                }
            }
            else
            {
                // The loop stops above index 0, so the top child never decides the down arrow. A
                // scan that reaches index 1 with no decision ends Collapsed.
                for (int index = regionChildCount - 1; index > 0; index--)
                {
                    SynMoveableGroupBox moveableGroupBox =
                        VisualTreeHelper.GetChild(region, index) as SynMoveableGroupBox;
                    if (moveableGroupBox == null)
                        return Visibility.Collapsed;

                    // Reaching this row before any visible row below it means it is the lowest
                    // visible row. Hidden rows below it are passed over because the RowId test
                    // comes first.
                    if (moveableGroupBox.RowId.Equals(element.RowId))
                        return Visibility.Collapsed;

                    if (moveableGroupBox.Visibility == Visibility.Visible)
                        return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Passes null as the event args, which OnMouseEnter never reads. Arrows are recomputed
        /// even when the pointer is not over the box, so calling this after a reorder updates them
        /// to match the new child order.
        /// </summary>
        public void Refresh()
        {
            OnMouseEnter(null);
        }
    }
}
