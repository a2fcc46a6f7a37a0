using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Events;

namespace MinoTia
{
    /// <summary>
    /// The further names pages use for the box's state, group and caption.
    /// </summary>
    public partial class SynRadioCheckBox
    {
        /// <summary>
        /// Raised after IsChecked changed, by code or by the user.
        /// </summary>
        public static readonly RoutedEvent IsCheckedChangedEvent = EventManager.RegisterRoutedEvent(
            "IsCheckedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SynRadioCheckBox));

        public event RoutedEventHandler IsCheckedChanged
        {
            add { AddHandler(IsCheckedChangedEvent, value); }
            remove { RemoveHandler(IsCheckedChangedEvent, value); }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool Value
        {
            get { return IsChecked; }
            set { IsChecked = value; }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool ValueRadioCheckBox
        {
            get { return IsChecked; }
            set { IsChecked = value; }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool OptionValueChecked
        {
            get { return IsChecked; }
            set { IsChecked = value; }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool IsChecked_
        {
            get { return IsChecked; }
            set { IsChecked = value; }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool IsSelected
        {
            get { return IsChecked; }
            set { IsChecked = value; }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool Checked
        {
            get { return IsChecked; }
            set { IsChecked = value; }
        }

        /// <summary>Same as IsChecked.</summary>
        public bool IsOn()
        {
            return IsChecked;
        }

        /// <summary>Same as IsChecked.</summary>
        public bool IsCheckedAsBool()
        {
            return IsChecked;
        }

        /// <summary>Same as GroupName.</summary>
        public string RadioGroup
        {
            get { return GroupName; }
            set { GroupName = value; }
        }

        /// <summary>Same as Text.</summary>
        public string CheckCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Same as Text.</summary>
        public string CheckDescription
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The value the page stores for the box when it is not ticked.</summary>
        public object FalseValue { get; set; }

        /// <summary>
        /// A read-only box keeps its state: the user cannot tick or untick it.
        /// </summary>
        public bool IsReadOnly
        {
            get { return !IsHitTestVisible; }
            set { IsHitTestVisible = !value; }
        }

        /// <summary>Same as Text.</summary>
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Same as Text.</summary>
        public string Label
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The label as shown, in the language of the page.</summary>
        public string ToLanguageString()
        {
            return Text;
        }

        /// <summary>The value the page keeps for the box's group, e.g. for its messages.</summary>
        public string ValueOfGroupRadioButton { get; set; }

        /// <summary>The names of the groups whose answers depend on this box.</summary>
        public List<string> DependentGroupNames { get; set; }

        /// <summary>The state of the box, as the type the page reads it in (bool).</summary>
        public T GetResult<T>()
        {
            return (T)(object)IsChecked;
        }

        /// <summary>Ticks or unticks the box from the stored value.</summary>
        public void PupolateRadioCheckBox(bool value)
        {
            IsChecked = value;
        }

        /// <summary>
        /// Content given as text (Content="Ja") is the label: the box keeps its own parts.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            var text = newContent as string;
            if (text != null)
            {
                Content = stackPanel;
                Text = text;
            }
        }

        /// <summary>The page's subscription to the box's valued event.</summary>
        public SubscriptionToken Valued { get; set; }

        /// <summary>The page's subscription to the request for the group's boxes.</summary>
        public SubscriptionToken RequestGroupCheckBoxesEvent { get; set; }
    }
}
