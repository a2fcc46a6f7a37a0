using System.Collections.Generic;

namespace MinoTia
{
    /// <summary>
    /// The usual button sets of a SynMessageBox. Each read builds new buttons, so a caller may
    /// change them without touching other boxes.
    /// </summary>
    public static class SynMessageBoxButtons
    {
        public static IEnumerable<SynMessageBoxButton> OK
        {
            // In each set the first button gets true as its third argument and the last gets
            // false. Only YesNoCancel passes null, for its middle button.
            get { return new[] { new SynMessageBoxButton(SynMessageBoxResult.OK, "_OK", true) }; }
        }

        /// <summary>
        /// Ok and OkCancel build the same fresh sets as OK and OKCancel.
        /// </summary>
        public static IEnumerable<SynMessageBoxButton> Ok { get { return OK; } }

        public static IEnumerable<SynMessageBoxButton> OKCancel
        {
            get
            {
                // The underscore marks the access key, so Alt+A chooses "_Abbrechen".
                return new[]
                {
                    new SynMessageBoxButton(SynMessageBoxResult.OK, "_OK", true),
                    new SynMessageBoxButton(SynMessageBoxResult.Cancel, "_Abbrechen", false)
                };
            }
        }

        public static IEnumerable<SynMessageBoxButton> OkCancel { get { return OKCancel; } }

        public static IEnumerable<SynMessageBoxButton> YesNo
        {
            get
            {
                return new[]
                {
                    new SynMessageBoxButton(SynMessageBoxResult.Yes, "_Yes", true),
                    new SynMessageBoxButton(SynMessageBoxResult.No, "_No", false)
                };
            }
        }

        public static IEnumerable<SynMessageBoxButton> YesNoCancel
        {
            get
            {
                return new[]
                {
                    new SynMessageBoxButton(SynMessageBoxResult.Yes, "_Yes", true),
                    new SynMessageBoxButton(SynMessageBoxResult.No, "_No", null),
                    new SynMessageBoxButton(SynMessageBoxResult.Cancel, "_Cancel", false)
                };
            }
        }

        /// <summary>
        /// German labels with the Yes and No results, so callers test the same values as with
        /// YesNo.
        /// </summary>
        public static IEnumerable<SynMessageBoxButton> JaNein
        {
            get
            {
                return new[]
                {
                    new SynMessageBoxButton(SynMessageBoxResult.Yes, "_Ja", true),
                    new SynMessageBoxButton(SynMessageBoxResult.No, "_Nein", false)
                };
            }
        }
    }
}
