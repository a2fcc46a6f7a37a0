/*
 * A Slider that hooks the track's thumb after each template application and exposes a ShowValue
 * flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyterix.Wpf.Controls.Editors
{
    public class SynSlider : Slider
    {
        private System.Windows.Controls.Primitives.Thumb _thumb;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Unhooks the previous template's thumb first, so reapplying a template does not leave
            // the old thumb wired to this handler.
            if (_thumb != null)
                _thumb.MouseEnter -= thumb_MouseEnter;
            _thumb = (GetTemplateChild("PART_Track") as System.Windows.Controls.Primitives.Track).Thumb;
            if (_thumb != null)
                _thumb.MouseEnter += thumb_MouseEnter;
        }

        /// <summary>
        /// When the pointer slides onto the thumb with the left button already held, a synthetic
        /// left-button-down is raised on the thumb, so it treats this as a fresh press and can
        /// start dragging.
        /// </summary>
        void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left) { RoutedEvent = MouseLeftButtonDownEvent };
                (sender as System.Windows.Controls.Primitives.Thumb).RaiseEvent(args);
            }
        }

        #region Dependency Properties
        public static readonly DependencyProperty ShowValueProperty =
            DependencyProperty.Register("ShowValue", typeof(bool), typeof(SynSlider));

        public bool ShowValue
        {
            get { return (bool)GetValue(ShowValueProperty); }
            set { SetValue(ShowValueProperty, value); }
        }
        #endregion
    }
}
