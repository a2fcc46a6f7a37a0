/*
 * A WPF user control that lets the user pick one of four document types through a group of boxes,
 * alongside an add button and an open button. The host attaches mouse handlers through write-only
 * properties and sets GroupName, which is copied to every box and to both button Tags. Type and
 * IsChecked read the box states, and HasPdfFile considers the read-only file only once IsExtern is
 * set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MinoTia;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaktionslogik für TypeSelector.xaml
    /// </summary>
    public partial class TypeSelector : UserControl
    {
        #region fields
        string _groupName;
        string _readOnlyFile;

        /// <summary>
        /// Set once the user presses one of the boxes; only then an external PDF file counts.
        /// </summary>
        public bool IsExtern { get; set; }

        #endregion

        public TypeSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each assignment adds the handler instead of replacing it, so assigning twice makes it
        /// fire twice, and nothing here removes it.
        /// </summary>
        public MouseButtonEventHandler AddButtonPreviewMouseDown
        {
            set { AddButton.PreviewMouseDown += value; }
        }

        public MouseButtonEventHandler OpenButtonPreviewMouseDown
        {
            set { OpenButton.PreviewMouseDown += value; }
        }

        /// <summary>
        /// One handler is attached to all four boxes at once.
        /// </summary>
        public MouseButtonEventHandler CheckBoxPreviewMouseDown
        {
            set
            {
                WpDocumentCheckBox.PreviewMouseDown += value;
                SecondCheckBox.PreviewMouseDown += value;
                ThirdCheckBox.PreviewMouseDown += value;
                PdfCheckBox.PreviewMouseDown += value;
            }
        }

        public string GroupName
        {
            get
            {
                return _groupName;
            }

            set
            {
                _groupName = value;
                WpDocumentCheckBox.GroupName = value;
                SecondCheckBox.GroupName = value;
                ThirdCheckBox.GroupName = value;
                PdfCheckBox.GroupName = value;
                // The group name is also stored in both buttons' Tag, so a handler that receives a
                // button as sender can read the group name from it.
                AddButton.Tag = value;
                OpenButton.Tag = value;
            }
        }

        public bool HideWpDocumentCheckBox
        {
            set
            {
                // Hidden, not Collapsed, keeps the box's layout space.
                WpDocumentCheckBox.Visibility = (value) ? Visibility.Hidden : Visibility.Visible;
            }
        }

        public bool IsChecked
        {
            get
            {
                // True only when the first box alone is checked, and its visibility is not tested,
                // unlike in Type.
                if (WpDocumentCheckBox.IsChecked &&
                    SecondCheckBox.IsChecked == false &&
                    ThirdCheckBox.IsChecked == false &&
                    PdfCheckBox.IsChecked == false)
                    return true;

                return false;
            }
        }

        public string ReadOnlyFileName
        {
            get
            {
                return _readOnlyFile;
            }

            set
            {
                _readOnlyFile = value;
            }
        }

        public bool IsPdfSelected
        {
            get
            {
                return PdfCheckBox.IsChecked;
            }
        }

        public bool HasPdfFile
        {
            get
            {
                // File.Exists returns false for a null or missing path, so an unset
                // ReadOnlyFileName yields false.
                return (IsExtern == true) ? File.Exists(_readOnlyFile) : false;
            }
        }

        public int Type
        {
            get
            {
                // A hidden first box is skipped even if it is checked. The other boxes are tested
                // in order and the first checked one wins: with the second and PDF boxes both
                // checked the result is 1, and with none checked it is -1.
                if (WpDocumentCheckBox.Visibility == Visibility.Visible)
                {
                    if (WpDocumentCheckBox.IsChecked)
                        return 0;
                }

                if (SecondCheckBox.IsChecked)
                    return 1;
                if (ThirdCheckBox.IsChecked)
                    return 2;
                if (PdfCheckBox.IsChecked)
                    return 3;
                return -1;
            }
        }

        #region events
        private void checkBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // IsExtern only ever moves from false to true, and nothing in this control sets it
            // back.
            if (IsExtern == false)
            {
                IsExtern = true;
            }
        }
        #endregion
    }
}
