using System;
using System.Windows;
using System.Windows.Documents;

namespace MinoTia
{
    public class SynCollapsibleSection : Section
    {
        public SynCollapsibleSection() { }

        /// <summary>
        ///     The event to raise when this section's visibility changes.
        /// </summary>
        public static readonly RoutedEvent VisibilityChangedEvent =
            EventManager.RegisterRoutedEvent("VisibilityChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(SynCollapsibleSection));

        /// <summary>
        /// Handlers are stored in the element's routed handler table rather than a delegate field,
        /// so they are found by RaiseEvent using VisibilityChangedEvent.
        /// </summary>
        public event RoutedEventHandler VisibilityChanged
        {
            add { this.AddHandler(VisibilityChangedEvent, value); }
            remove { this.RemoveHandler(VisibilityChangedEvent, value); }
        }

        /// <summary>
        ///     The dependency property registration for this section's visibility
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(SynCollapsibleSection), new PropertyMetadata(OnVisibilityChanged));

        /// <summary>
        ///     The dependency property registration for this section's CollapsibleSource
        /// </summary>
        public static readonly DependencyProperty CollapseSourceProperty =
            DependencyProperty.Register("CollapseSource", typeof(object), typeof(SynCollapsibleSection));

        /// <summary>
        ///     The property handler registration for this section's SectionName
        /// </summary>
        public static readonly DependencyProperty SectionNameProperty = DependencyProperty.Register(
            "SectionName",
            typeof(string),
            typeof(SynCollapsibleSection),
            new PropertyMetadata(string.Empty));

        /// <summary>
        ///     The callback for change in the visibility of this section.
        /// </summary>
        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by the registration, so the instance is recovered
            // from the sender; a non-section sender raises nothing.
            SynCollapsibleSection section = d as SynCollapsibleSection;
            if (section != null)
            {
                // Raised on every value change of VisibilityProperty, whether set through the
                // property, a binding or a style, since this callback is the only place the event
                // is fired.
                section.RaiseEvent(new RoutedEventArgs(SynCollapsibleSection.VisibilityChangedEvent));
            }
        }

        /// <summary>
        ///     Gets or sets this section's visibility.
        /// </summary>
        public Visibility Visibility
        {
            // Visibility has no default in its metadata, so an unset value reads as the enum's
            // first member, Visible.
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        /// <summary>
        ///     Gets or sets this section's CollapseSource.
        /// </summary>
        public Object CollapseSource
        {
            get { return GetValue(CollapseSourceProperty); }
            set { SetValue(CollapseSourceProperty, value); }
        }

        /// <summary>
        ///     Gets or sets this section's SectionName.
        /// </summary>
        /// <returns>
        ///     The SectionName.
        /// </returns>
        public string SectionName
        {
            // Unset names read as an empty string rather than null, from the property's default
            // metadata.
            get { return (string)GetValue(SectionNameProperty); }
            set { SetValue(SectionNameProperty, value); }
        }
    }
}
