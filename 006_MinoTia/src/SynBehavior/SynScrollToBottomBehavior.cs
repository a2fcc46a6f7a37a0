/*
 * Keeps a ScrollViewer at its bottom as its content grows by checking the extent height after each
 * layout pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace MinoTia.SynBehavior
{
    public class SynScrollToBottomBehavior : Behavior<ScrollViewer>
    {
        private double _height;
        private ScrollViewer _scrollViewer;

        protected override void OnAttached()
        {
            base.OnAttached();
            _scrollViewer = this.AssociatedObject;
            _scrollViewer.LayoutUpdated += _scrollViewer_LayoutUpdated;
        }

        void _scrollViewer_LayoutUpdated(object sender, EventArgs e)
        {
            // The 10-unit threshold plus the stored height mean it scrolls only when the content
            // has really grown or shrunk, not on every layout pass, so a user can scroll up until
            // the extent changes.
            if (Math.Abs(_scrollViewer.ExtentHeight - _height) > 10)
            {
                _scrollViewer.ScrollToVerticalOffset(_scrollViewer.ExtentHeight);
                _height = _scrollViewer.ExtentHeight;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (_scrollViewer != null)
                _scrollViewer.LayoutUpdated -= _scrollViewer_LayoutUpdated;
        }
    }
}
