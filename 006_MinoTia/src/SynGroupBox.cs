/*
 * A WPF user control that tracks whether its content has been answered and collapses itself
 * outside a date window. HasValue is recomputed at construction and on every mouse down: logical
 * children are scanned for visible checked SynRadioCheckBox items, an optional second named group
 * is enforced, and a caller-supplied check is combined last. On Loaded, ValidFrom, ValidTo and
 * ReferenceDate decide whether the control is hidden. CheckHasTextBoxValue is a separate path that
 * sets HasValue from visible rich text boxes instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MinoTia
{
    public partial class SynGroupBox : UserControl
    {
        public static readonly DependencyProperty HasValueProperty = DependencyProperty.Register("HasValue",
            typeof(bool), typeof(SynGroupBox), new PropertyMetadata(false, HasValueChanged));

        public static readonly DependencyProperty CheckHasValueSecondGroupProperty = DependencyProperty.Register(
            "CheckHasValueSecondGroup",
            typeof(string),
            typeof(SynGroupBox));

        /// <summary>
        /// Plain delegate field, not a dependency property; it can only narrow HasValue, since its
        /// result is AND-ed in last.
        /// </summary>
        public Func<bool> CustomCheckHasValue;

        public static readonly DependencyProperty ValidFromProperty = DependencyProperty.Register(
            "ValidFrom",
            typeof(DateTime),
            typeof(SynGroupBox),
            new FrameworkPropertyMetadata
            {
                DefaultValue = DateTime.MinValue,
            });

        public static readonly DependencyProperty ValidToProperty = DependencyProperty.Register(
            "ValidTo",
            typeof(DateTime),
            typeof(SynGroupBox),
            new FrameworkPropertyMetadata
            {
                DefaultValue = DateTime.MaxValue,
            });

        /// <summary>
        /// The default is evaluated once, when the metadata object is created with the type, so
        /// every instance without an explicit value shares that same moment rather than the time it
        /// was built.
        /// </summary>
        public static readonly DependencyProperty ReferenceDateProperty = DependencyProperty.Register(
            "ReferenceDate",
            typeof(DateTime),
            typeof(SynGroupBox),
            new FrameworkPropertyMetadata
            {
                DefaultValue = DateTime.Now,
            });

        public SynGroupBox()
        {
            // CustomCheckHasValue cannot have been assigned yet, so this first pass uses only the
            // child scan.
            CheckHasValue();
            MouseDown += (sender, args) => { CheckHasValue(); };
            Loaded += SynGroupBox_Loaded;
        }

        /// <summary>
        /// Filled from XAML through the converter; IsDependent reports false for both null and an
        /// empty list.
        /// </summary>
        [TypeConverter(typeof(Xaml2ListConverter))]
        public List<string> DependsOn { get; set; }

        public bool IsDependent
        {
            get
            {
                if (DependsOn != null)
                {
                    return DependsOn.Count > 0;
                }
                return false;
            }
        }

        public bool IsPreset { get; set; }

        static void HasValueChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
        }

        public bool HasValue
        {
            get { return (bool) GetValue(HasValueProperty); }
            set { SetValue(HasValueProperty, value); }
        }

        public string CheckHasValueSecondGroup
        {
            get { return (string) GetValue(CheckHasValueSecondGroupProperty); }
            set { SetValue(CheckHasValueSecondGroupProperty, value); }
        }

        void SynGroupBox_Loaded(object sender, RoutedEventArgs e)
        {
            CollapseIfNotWithinAValidDateRange();
        }

        public void CollapseIfNotWithinAValidDateRange()
        {
            var referenceDate = ReferenceDate;
            // ValidFrom is inclusive from midnight, but ValidTo is truncated to midnight and
            // compared strictly, so any reference time on the ValidTo day itself collapses the
            // control. The MinValue and MaxValue defaults keep it visible.
            if ((ValidFrom.Date <= referenceDate) && (ValidTo.Date > referenceDate))
            {
            }
            else
            {
                Visibility = Visibility.Collapsed;
            }
        }

        public void CheckHasValue() 
        { 
            // True when at least one visible child box is checked; with no such children the
            // result is false.
            HasValue = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).
               Where(rb => rb.Visibility == Visibility.Visible).FirstOrDefault(rb => rb.IsChecked) != null;   
 
         if (!string.IsNullOrEmpty(CheckHasValueSecondGroup)) 
         { 
             var secondGroupName = CheckHasValueSecondGroup; 
             // The second group is only enforced once a visible checked yes option exists.
             if (UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Any(rb => rb.Visibility == Visibility.Visible && rb.IsChecked && rb.IsYesOption)) 
             {
                 var secondGroupRadioButtons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).
                     Where(rb => rb.Visibility == Visibility.Visible && secondGroupName.Equals(rb.GroupName)).ToList(); 
 
                 // If no visible box carries that group name, HasValue is left unchanged rather
                 // than cleared.
                 if (secondGroupRadioButtons.Any()) 
                 {
                     HasValue &= secondGroupRadioButtons.Any(rb => rb.IsChecked); 
                 }
             }
         } 

            if (CustomCheckHasValue != null)
            {
                HasValue &= CustomCheckHasValue();
            }
        }


        public void CheckHasTextBoxValue()
        {
            // Overwrites whatever CheckHasValue last set and ignores CustomCheckHasValue.
            HasValue = UIHelper.FindLogicalChildren<SynRichTextBox>(this).
               FirstOrDefault(x => x.Visibility == Visibility.Visible && !x.HasNoText) != null;
        }


        public DateTime ValidTo
        {
            get { return (DateTime) GetValue(ValidToProperty); }
            set { SetValue(ValidToProperty, value); }
        }

        public DateTime ValidFrom
        {
            get { return (DateTime) GetValue(ValidFromProperty); }
            set { SetValue(ValidFromProperty, value); }
        }

        public DateTime ReferenceDate
        {
            get { return (DateTime) GetValue(ReferenceDateProperty); }
            set { SetValue(ReferenceDateProperty, value); }
        }

    }
}
