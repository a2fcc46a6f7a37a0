using System.Windows;
using System.Windows.Controls;

namespace MinoTia.Moveable
{
    /// <summary>
    /// Wraps placeholder of added controls.
    /// Wraps all controls that are added inside Moveable Window.
    /// </summary>
    public partial class MoveableRegion : StackPanel
    {
        /// <summary>
        /// Holding region name for the specific region.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.Register("RegionName", typeof(string), typeof(MoveableRegion),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Generally used with regions which are inside of another region.
        /// Specify here the name of parent region.
        ///  If you put this region in the header of parent region than you should specify "RegionHeader".
        /// </summary>
        public static readonly DependencyProperty ParentRegionNameProperty =
            DependencyProperty.Register("ParentRegionName", typeof(string), typeof(MoveableRegion),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Position of region will be recorded to json. This os how the regions will be stored.
        /// </summary>
        public static readonly DependencyProperty RegionPositionProperty =
            DependencyProperty.Register("RegionPosition", typeof(int), typeof(MoveableRegion),
                                        new PropertyMetadata(0));

        /// <summary>
        /// Make region moveable or not.
        /// </summary>
        public static readonly DependencyProperty IsMoveableProperty =
            DependencyProperty.Register("IsMoveable", typeof(bool), typeof(MoveableRegion),
                                         new PropertyMetadata(true));

        /// <summary>
        /// Specify boolean to make region can accept user-defined GroupBoxes from json.
        /// </summary>
        public static readonly DependencyProperty HasUserdefinedRowsProperty =
            DependencyProperty.Register("HasUserdefinedRows", typeof(bool), typeof(MoveableRegion),
                                        new PropertyMetadata(false));

        /// <summary>
        /// Can specify maximum number of user-defined 
        /// </summary>
        public static readonly DependencyProperty MaxUserdefinedRowsProperty =
            DependencyProperty.Register("MaxUserdefinedRows", typeof(int?), typeof(MoveableRegion),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Specify suffix of user-defined GroupBoxes.
        /// If one groupbox in json file has user defined row that it will belong to this region.
        /// </summary>
        public static readonly DependencyProperty UserdefinedRowSuffixProperty =
            DependencyProperty.Register("UserdefinedRowSuffix", typeof(string), typeof(MoveableRegion),
                                        new PropertyMetadata(null));

        #region Properties

        /// <summary>
        /// Property wrappers only forward to the dependency properties, so bindings, styles and
        /// animations set through the property system skip these setters; add no logic here.
        /// </summary>
        public string RegionName
        {
            get { return (string)GetValue(RegionNameProperty); }
            set { SetValue(RegionNameProperty, value); }
        }

        public string ParentRegionName
        {
            get { return (string)GetValue(ParentRegionNameProperty); }
            set { SetValue(ParentRegionNameProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 when unset, so several regions left unset share the same position value.
        /// </summary>
        public int RegionPosition
        {
            get { return (int)GetValue(RegionPositionProperty); }
            set { SetValue(RegionPositionProperty, value); }
        }

        /// <summary>
        /// Only read by a region header row on hover; when false, its arrows stay collapsed and the
        /// rows inside keep their own checks.
        /// </summary>
        public bool IsMoveable
        {
            get { return (bool)GetValue(IsMoveableProperty); }
            set { SetValue(IsMoveableProperty, value); }
        }

        public bool HasUserdefinedRows
        {
            get { return (bool)GetValue(HasUserdefinedRowsProperty); }
            set { SetValue(HasUserdefinedRowsProperty, value); }
        }

        /// <summary>
        /// Null means no limit is given; 0 is a real value and differs from null.
        /// </summary>
        public int? MaxUserdefinedRows
        {
            get { return (int?)GetValue(MaxUserdefinedRowsProperty); }
            set { SetValue(MaxUserdefinedRowsProperty, value); }
        }

        /// <summary>
        /// Defaults to null, so a region matches no user-defined rows until a suffix is set.
        /// </summary>
        public string UserdefinedRowSuffix
        {
            get { return (string)GetValue(UserdefinedRowSuffixProperty); }
            set { SetValue(UserdefinedRowSuffixProperty, value); }
        }

        #endregion
    }
}
