using System;
using System.Collections.Generic;
using System.Windows;

namespace MinoTia
{
    /// <summary>
    /// What SynMessageBox.ShowEx hands to the box it creates.
    /// </summary>
    internal class SynMessageBoxInfo
    {
        public Window Owner;
        public string Title;
        public string Text;
        public Action<SynMessageBox> TextSetter;
        public SynMessageBoxIcons Icon;
        public IEnumerable<SynMessageBoxButton> Buttons;
        public SynMessageBoxResult? DefaultResult;
        /// <summary>
        /// Nullable as well; null means no interval was given.
        /// </summary>
        public int? AutoCloseAfterInterval;
        public bool WaitForWindowClose;
        public bool UseOptionCheck;
        public bool? OptionCheckValue;
        public string OptionCheckText;
    }
}
