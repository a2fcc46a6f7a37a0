using System;
using System.Collections.Generic;

namespace MinoTia
{
    /// <summary>
    /// One button of a SynMessageBox: its caption, the result it closes the box with, and whether
    /// it is the default (true), the cancel (false) or a plain (null) button.
    /// </summary>
    public class SynMessageBoxButton
    {
        public SynMessageBoxButton(SynMessageBoxResult result, string caption)
        {
            Result = result;
            Caption = caption;
            Visible = true;
        }

        public SynMessageBoxButton(SynMessageBoxResult result, string caption, bool? isDefault)
            : this(result, caption)
        {
            Default = isDefault;
        }

        public string Caption { get; set; }

        public bool Strong { get; set; }

        public bool? Default { get; set; }

        public bool Visible { get; set; }

        public SynMessageBoxResult Result { get; set; }

        public Action Callback { get; set; }

        public static IEnumerable<SynMessageBoxButton> OK { get { return SynMessageBoxButtons.OK; } }

        public static IEnumerable<SynMessageBoxButton> Ok { get { return SynMessageBoxButtons.OK; } }

        public static IEnumerable<SynMessageBoxButton> OKCancel { get { return SynMessageBoxButtons.OKCancel; } }

        public static IEnumerable<SynMessageBoxButton> YesNoCancel { get { return SynMessageBoxButtons.YesNoCancel; } }

        public static IEnumerable<SynMessageBoxButton> JaNein { get { return SynMessageBoxButtons.JaNein; } }
    }
}
