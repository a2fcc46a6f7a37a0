/*
 * Adds two boolean dependency properties, IsApproved and HasNote, to a WPF menu item so styles,
 * triggers or bindings can react to them, and the CLR wrappers only forward to GetValue and
 * SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Controls
{
    public class WorkflowMenuItem : MenuItem
    {
        /// <summary>
        /// Registered with metadata defaulting to false, so an item that never sets the value reads
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsApprovedProperty =
            DependencyProperty.Register("IsApproved", typeof(bool),
                typeof(WorkflowMenuItem), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty HasNoteProperty =
            DependencyProperty.Register("HasNote", typeof(bool),
                typeof(WorkflowMenuItem), new FrameworkPropertyMetadata(false));

        public WorkflowMenuItem()
        {
        }

        public bool IsApproved
        {
            get { return (bool)GetValue(IsApprovedProperty); }
            set { SetValue(IsApprovedProperty, value); }
        }

        public bool HasNote
        {
            get { return (bool)GetValue(HasNoteProperty); }
            set { SetValue(HasNoteProperty, value); }
        }
    }
}
