/*
 * Builds a column of question group boxes when the control initializes, then shows only the
 * answered ones plus one empty slot for the next question. OnInitialized creates TotalQuestions
 * instances of QuestionTemplateType, names them and gives their parts persistence ids, hooks the
 * check-box borders and the question text field, and adds each box to the first StackPanel. Key-up
 * in a text field and mouse-up on a check-box border call CheckQuestionVisibility, which
 * recomputes the shown and collapsed groups and raises QuestionVisibilityChanged. Pressing a check
 * box is refused while its group's text is empty. Values from markup and resources are cached on
 * first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MinoTia;


namespace GarlaLio.Documents.Helpers.Freifragen
{
    public class FreifelderBasic : UserControl
    {
        /// <summary>
        /// Holds the group boxes in creation order; CheckQuestionVisibility relies on this order to
        /// choose which unanswered group stays open as the next slot.
        /// </summary>
        private List<SynGroupBox> groupBoxes = new List<SynGroupBox>();
        /// <summary>
        /// Holds the text box seen by the last key-up and whether it was empty then, so visibility
        /// is recomputed only when either of these changes.
        /// </summary>
        private KeyValuePair<SynRichTextBox, bool> lastRTBVisible = new KeyValuePair<SynRichTextBox, bool>(null, false);

        public FreifelderBasic()
        {
            Loaded += FreifelderBasic_Loaded;
        }

        protected void FreifelderBasic_Loaded(object sender, RoutedEventArgs e)
        {
            // Notifications are off here, so the first layout at load raises no
            // QuestionVisibilityChanged.
            CheckQuestionVisibility(false);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            int index = 0;

            // When TotalQuestions is 0 or not set, no group boxes are created.
            while (index < TotalQuestions)
            {
                var groupBox = CreateField();

                if (GroupNameFormat != null)
                {
                    // Names are 1-based: with a format such as "Frage{0}", index 0 gives "Frage1".
                    groupBox.Name = Format(KeyGroupNameFormat, GroupNameFormat, index + 1);
                }

                // Only borders and rich text boxes get persistence ids and handlers; ToList
                // materializes the query once before the loop.
                var children = UIHelper.FindLogicalChildren<FrameworkElement>(groupBox)
                                       .Where(f => f is Border || f is SynRichTextBox);

                var borders = children.ToList();

                foreach (FrameworkElement elem in borders)
                {
                    // Passing index + 1 gives each copy of the template its own ids, taken from
                    // the same per-element format.
                    SetPersistenceId(elem, index + 1);

                    if (elem is Border)
                    {
                        var checkboxes = MinoTia.UIHelper.FindChildren<SynRadioCheckBox>(elem);

                        foreach (SynRadioCheckBox cb in checkboxes)
                        {
                            // Radio check boxes inside one border share a group named after that
                            // border.
                            SetGroupName(cb, elem as Border);
                            cb.PreviewMouseDown += cb_PreviewMouseDown;
                        }

                        // Only the border named CheckBoxGroup triggers a visibility check on
                        // mouse-up; other borders just get ids and group names.
                        if (elem.Name == KeyCheckBoxGroup)
                        {
                            elem.MouseLeftButtonUp += elem_MouseLeftButtonUp;
                        }
                    }
                    else if (elem.Name == KeyQuestionTextField)
                    {
                        elem.KeyUp += elem_KeyUp;
                    }
                }

                // QuestionCreated is raised before the box is added to the panel and to
                // groupBoxes.
                OnCreateQuestion(index, groupBox);

                InsertFreeField(groupBox);
                groupBoxes.Add(groupBox);

                index += 1;
            }
        }

        /// <summary>
        /// Runs on the preview event, so setting Handled stops the press before the check box
        /// toggles; the enclosing group box and its QuestionTextField are looked up by name.
        /// </summary>
        protected virtual void cb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var cb = sender as SynRadioCheckBox;
            var group = UIHelper.TryFindParent<SynGroupBox>(cb);
            var txt = group.FindName(KeyQuestionTextField) as SynRichTextBox;

            if (txt.IsEmpty())
            {
                e.Handled = true;

                SynMessageBox.Show("Auswahl nicht möglich", "Sie können nur Auswahloptionen aus" + "\r\n" + "sichtbaren Fragebereichen wählen.", MessageBoxButton.OK, SynMessageBoxIcons.Information);
            }
        }

        protected void elem_KeyUp(object sender, KeyEventArgs e)
        {
            SynGroupBox group = null;

            var rtb = sender as SynRichTextBox;

            if (rtb != null)
            {
                var rtbIsEmpty = rtb.IsEmpty();

                // When the text has become empty, all checked boxes in that group's CheckBoxGroup
                // border are cleared, so an emptied question keeps no selection.
                if (rtbIsEmpty)
                {
                    group = UIHelper.TryFindParent<SynGroupBox>(rtb);

                    var border = group.FindName(KeyCheckBoxGroup) as Border;

                    if (border != null)
                    {
                        var checkboxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(border).Where(c => c.IsChecked).ToList();

                        foreach (SynRadioCheckBox cb in checkboxes)
                            cb.IsChecked = false;
                    }
                }

                // For example, typing a second letter into a box that was already non-empty
                // changes nothing and skips the check; moving to another text box always rechecks.
                var visibilityHasChanged = lastRTBVisible.Key != rtb || lastRTBVisible.Value != rtbIsEmpty;

                if (visibilityHasChanged)
                {
                    CheckQuestionVisibility(true);
                    // group is set only in the empty branch, so the container passed is null when
                    // the text box has text; the index passed is always 0.
                    OnQuestionTextChanged(group, rtb, 0);
                }

                lastRTBVisible = new KeyValuePair<SynRichTextBox, bool>(rtb, rtbIsEmpty);
            }
        }

        public event EventHandler<FreifelderBasic, FreifelderRTBChanged> QuestionTextChanged;

        protected void OnQuestionTextChanged(SynGroupBox container, SynRichTextBox rtb, int index)
        {
            if (QuestionTextChanged == null)
                return;

            QuestionTextChanged(this, new FreifelderRTBChanged(container, rtb, index));
        }

        protected void elem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CheckQuestionVisibility(true);
        }

        /// <summary>
        /// A question counts as answered only with non-empty text and at least one checked box;
        /// with no check boxes it is never answered.
        /// </summary>
        protected virtual bool IsQuestionVisible(SynGroupBox groupBox, SynRichTextBox rtb, List<SynRadioCheckBox> checkBoxes)
        {
            var isVisible = !rtb.IsEmpty();

            if (isVisible)
                isVisible = checkBoxes.Any(c => c.IsChecked);

            return isVisible;
        }

        public void CheckQuestionVisibility(bool notificationsEnabled = true)
        {
            var visibleGroups = new List<SynGroupBox>();
            var invisibleGroups = new List<SynGroupBox>();

            // Groups that are not visible for a reason other than being collapsed are left out of
            // both lists, so their Visibility is not touched here and they never become the empty slot.
            foreach (var elem in groupBoxes)
            {
                if (elem.IsVisible || elem.Visibility == Visibility.Collapsed)
                {
                    var checkboxes = new List<SynRadioCheckBox>();
                    // Each group box is searched by the fixed names QuestionTextField and
                    // CheckBoxGroup; a missing border leaves the check-box list empty.
                    var rtb = elem.FindName(KeyQuestionTextField) as SynRichTextBox;
                    var border = elem.FindName(KeyCheckBoxGroup) as FrameworkElement;

                    if (border != null)
                        checkboxes.AddRange(UIHelper.FindLogicalChildren<SynRadioCheckBox>(border));

                    if (IsQuestionVisible(elem, rtb, checkboxes))
                        visibleGroups.Add(elem);
                    else
                        invisibleGroups.Add(elem);
                }
            }

            SynGroupBox firstVisible = null;
            SynGroupBox lastVisible = null;

            // The first unanswered group in creation order stays open as the slot for the next
            // question. Example: with groups 1 and 2 answered, groups 1, 2 and 3 are shown and 4
            // and 5 are collapsed.
            if (invisibleGroups.Count > 0)
            {
                firstVisible = invisibleGroups[0];
                visibleGroups.Add(firstVisible);

                invisibleGroups.RemoveAt(0);

                // firstVisible is reported only when the slot was not already shown, so listeners
                // learn just what newly appeared.
                if (firstVisible.Visibility == Visibility.Visible)
                    firstVisible = null;
            }

            foreach (var visibleGroup in visibleGroups)
                visibleGroup.Visibility = Visibility.Visible;

            foreach (var invisibleGroup in invisibleGroups)
            {
                // lastVisible ends as the last group in list order that was shown before this call
                // and is collapsed now.
                if (invisibleGroup.Visibility == Visibility.Visible)
                    lastVisible = invisibleGroup;

                invisibleGroup.Visibility = Visibility.Collapsed;
            }

            if (notificationsEnabled)
            {
                var args = new FreifelderVisibilityChangedEventArgs(firstVisible, lastVisible, visibleGroups, invisibleGroups);
                OnQuestionVisibilityChanged(this, args);
            }
        }

        public event Action<FreifelderBasic, FreifelderVisibilityChangedEventArgs> QuestionVisibilityChanged;

        protected virtual void OnQuestionVisibilityChanged(FreifelderBasic sender, FreifelderVisibilityChangedEventArgs args)
        {
            if (QuestionVisibilityChanged is null)
                return;

            QuestionVisibilityChanged(sender, args);
        }

        /// <summary>
        /// variableName is not used here; overrides can use it to pick a format per variable.
        /// </summary>
        protected virtual string Format(string variableName, string format, params object[] values)
        {
            return string.Format(format, values);
        }

        /// <summary>
        /// Example: a persistence id "Text{0}" with index 2 becomes "Text2". When neither the
        /// resource nor the getter yields a format, the element is left unchanged; the element is
        /// returned either way.
        /// </summary>
        protected T SetGenericEx<T>(Func<T, string> getter, Action<T, string> setter, T elem, string format, params object[] indexes) where T : FrameworkElement
        {
            if (elem is object)
            {
                // format is the element's name, looked up with TryFindResource; without a string resource there, the getter's value becomes the format.
                string defaultFormat = TryFindResource(format) as string;

                if (string.IsNullOrEmpty(defaultFormat))
                    defaultFormat = getter(elem);

                if (!string.IsNullOrEmpty(defaultFormat))
                    setter(elem, Format(format, defaultFormat, indexes));
            }

            return elem;
        }

        protected void SetGroupName(SynRadioCheckBox elem, Border parent)
        {
            if (elem == null)
                return;

            if (parent == null)
                return;

            elem.GroupName = parent.Name;
        }

        protected FrameworkElement SetPersistenceId(FrameworkElement elem, params object[] indexes)
        {
            // The element's Name is the resource key checked for an id format before the element's
            // current persistence id is used.
            return SetGenericEx<FrameworkElement>(DocumentPersistenceManager.GetPersistenceId, DocumentPersistenceManager.SetPersistenceId, elem, Convert.ToString(elem.Name), indexes);
        }

        protected SynGroupBox GetGroupBox(int index)
        {
            // Calls string.Format directly rather than the virtual Format; the index must be
            // 1-based to match the names set in OnInitialized.
            return FindName(string.Format(GroupNameFormat, index)) as SynGroupBox;
        }

        protected virtual void OnCreateQuestion(int index, SynGroupBox groupBox)
        {
            if (QuestionCreated != null)
                QuestionCreated.Invoke(this, new FreifelderCreatedEventArgs(groupBox, index));
        }

        public event EventHandler<FreifelderBasic, FreifelderCreatedEventArgs> QuestionCreated;

        protected virtual void InsertFreeField(SynGroupBox sgb)
        {
            // The box is added to the first StackPanel found in this control's logical tree.
            var sp1 = UIHelper.FindLogicalChildren<StackPanel>(this).FirstOrDefault();
            sp1.Children.Add(sgb);
        }

        protected SynGroupBox CreateField()
        {
            var type = QuestionTemplateType;
            // A type that is not a SynGroupBox gives null here.
            var groupBox = Activator.CreateInstance(type) as SynGroupBox;

            return groupBox;
        }

        private System.Type _questionTemplateType;

        public System.Type QuestionTemplateType
        {
            get
            {
                // A null result is not cached, so the dependency property is read again on every
                // get until a type is found or set.
                if (ReferenceEquals(null, _questionTemplateType))
                {
                    var value = GetValue(FreifelderBasic.QuestionTemplateProperty);
                    _questionTemplateType = value as Type;
                }

                return _questionTemplateType;
            }

            set
            {
                _questionTemplateType = value;
            }
        }

        /// <summary>
        /// -1 marks "not yet read"; once read, later changes to the dependency property are not
        /// seen, and a non-int value counts as 0.
        /// </summary>
        private int _totalQuestions = -1;

        public int TotalQuestions
        {
            get
            {
                if (_totalQuestions == -1)
                {
                    var value = GetValue(FreifelderBasic.TotalQuestionsProperty);
                    _totalQuestions = value is int ? (int)value : 0;
                }

                return _totalQuestions;
            }
        }

        /// <summary>
        /// Settings a free-field control is given in markup: the group box type of one question,
        /// how many questions it holds and the name format of their group boxes.
        /// </summary>
        public static readonly DependencyProperty QuestionTemplateProperty =
            DependencyProperty.Register("QuestionTemplate", typeof(Type), typeof(FreifelderBasic));

        public static readonly DependencyProperty TotalQuestionsProperty =
            DependencyProperty.Register("TotalQuestions", typeof(int), typeof(FreifelderBasic));

        public static readonly DependencyProperty GroupNameFormatProperty =
            DependencyProperty.Register("GroupNameFormat", typeof(string), typeof(FreifelderBasic));

        /// <summary>
        /// Passed to Format as the variable name when group boxes are named.
        /// </summary>
        public const string KeyGroupNameFormat = "GroupNameFormat";

        private string _groupNameFormat;

        public string GroupNameFormat
        {
            get
            {
                // Like the template type, the format is read from the dependency property only
                // while the cache is null.
                if (_groupNameFormat == null)
                {
                    _groupNameFormat = GetValue(FreifelderBasic.GroupNameFormatProperty) as string;
                }

                return _groupNameFormat;
            }

            set
            {
                _groupNameFormat = value;
            }
        }

        public const string KeyCheckBoxGroupFormat = "CheckBoxGroupFormat";
        /// <summary>
        /// These names are both looked up with FindName and compared with element names during
        /// wiring.
        /// </summary>
        public const string KeyQuestionTextField = "QuestionTextField";
        public const string KeyCheckBoxGroup = "CheckBoxGroup";

        /// <summary>
        /// Nesting depth of the panel and the depth its numbering starts at; read-only, from the
        /// stored variables named "Level" and "BaseLevel" (0 when none is stored).
        /// </summary>
        public int Level => GetVariable<int>(nameof(Level));

        public int BaseLevel => GetVariable<int>(nameof(BaseLevel));

        #region Variable Dictionary

        /// <summary>
        /// Caches variables by key; resource hits are stored on first lookup, misses are not, so a
        /// later lookup tries the resource again.
        /// </summary>
        private Dictionary<string, object> _variables = new Dictionary<string, object>();

        /// <summary>
        /// The dictionary is checked first, then TryFindResource; with neither, the default of T is
        /// returned. The cast must match the stored type, e.g. a resource holding a boxed int read
        /// as int.
        /// </summary>
        public T GetVariable<T>(string key)
        {
            object value = null;

            if (_variables.ContainsKey(key))
            {
                value = _variables[key];
            }
            else
            {
                value = TryFindResource(key);

                if (value != null)
                    _variables.Add(key, value);
            }

            if (value is null)
                return default(T);

            return (T)value;
        }

        /// <summary>
        /// Overwrites any earlier value for the key, and because GetVariable reads the dictionary
        /// first, a set value takes precedence over a resource.
        /// </summary>
        public void SetVariable<T>(string key, T value)
        {
            _variables[key] = value;
        }

        #endregion Variable Dictionary
    }
}
