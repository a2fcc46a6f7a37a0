/*
 * Formats free-field text for form controls and hosts several WPF user controls whose constructors
 * only load their markup through InitializeComponent. When IncrementTextFieldsEachTime is on, the
 * free-field base class keeps a running column count. It appends that count as an extra argument
 * to every Format call.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Documents.Helpers
{
    #region PrueffeldKontrollrisikoFreifelder
    public class PrueffeldKontrollrisikoFreifelderBasic : FreifelderBasic
    {
        /// <summary>
        /// Only subclasses can set this, through the protected setter; while it stays false, Format
        /// passes the values through unchanged.
        /// </summary>
        private bool _incrementTextFieldsEachTime;
        /// <summary>
        /// Only incremented here, so the count keeps growing across Format calls on the same
        /// instance.
        /// </summary>
        private int _Columns = 0;
        public PrueffeldKontrollrisikoFreifelderBasic() :
            base(true)
        {
        }
        public bool IncrementTextFieldsEachTime
        {
            get { return _incrementTextFieldsEachTime; }
            protected set { _incrementTextFieldsEachTime = value; }
        }
        protected override string Format(string variableName, string format, params object[] values)
        {
            if (_incrementTextFieldsEachTime)
            {
                // Example: with the count at 0, a name containing "272" raises it to 1 and the
                // format gets its original values plus 1. A later name without either substring
                // still gets the current count appended, unchanged.
                if (variableName.Contains("272") || variableName.Contains("239"))
                {
                    _Columns += 1;
                }
                // The params array has a fixed length, so it is copied to a list to append the
                // count as the last argument.
                var valuesList = Enumerable.ToList(values);
                valuesList.Add((object)_Columns);
                values = valuesList.ToArray();
            }
            return base.Format(variableName, format, values);
        }
    }
    #endregion
    #region PrueffeldKontrollrisikoPageDescription
    public partial class PrueffeldKontrollrisikoPageDescription : UserControl
    {
        public PrueffeldKontrollrisikoPageDescription()
        {
            InitializeComponent();
        }
    }
    #endregion
    #region PrueffeldKontrollrisikoResult
    public partial class PrueffeldKontrollrisikoResult : UserControl
    {
        public PrueffeldKontrollrisikoResult()
        {
            InitializeComponent();
        }
    }
    #endregion
    #region PrueffeldKontrollrisikoVollstaendigkeitFreifelder
    public partial class PrueffeldKontrollrisikoVollstaendigkeitFreifelder : PrueffeldKontrollrisikoFreifelderBasic
    {
        public PrueffeldKontrollrisikoVollstaendigkeitFreifelder()
        {
            InitializeComponent();
        }
    }
    #endregion
    #region PrueffeldKontrollrisikoVollstaendigkeitTableHeader
    public partial class PrueffeldKontrollrisikoVollstaendigkeitTableHeader : UserControl
    {
        public PrueffeldKontrollrisikoVollstaendigkeitTableHeader()
        {
            InitializeComponent();
        }
    }
    #endregion
    #region PrueffeldMindestPruefungFreifelder
    public partial class PrueffeldMindestPruefungFreifelder : PrueffeldEinzelfallPruefungFreifelderBasic
    {
        /// <summary>
        /// Unlike the Kontrollrisiko controls, this derives from the Einzelfall free-field base,
        /// not from the counting base above.
        /// </summary>
        public PrueffeldMindestPruefungFreifelder()
        {
            InitializeComponent();
        }
    }
    #endregion
    #region PrueffeldMindestPruefungUserDefinedFreifelder
    public partial class PrueffeldMindestPruefungUserDefinedFreifelder : PrueffeldEinzelfallPruefungFreifelderBasic
    {
        public PrueffeldMindestPruefungUserDefinedFreifelder()
        {
            InitializeComponent();
        }
    }
    #endregion
}
