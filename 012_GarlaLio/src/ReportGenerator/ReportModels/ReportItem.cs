using System;
using GarlaLio.Models.Entities;

namespace ReportGenerator.ReportModels
{
    /// <summary>
    /// One line of a statement: a position or a comment with current and prior-year values;
    /// ordering uses Level, Number and Position.
    /// </summary>
    public partial class ReportItem : IReportItem, IWpTreeItem
    {
        /// <summary>
        /// Value as given to SumValue[pv]
        /// </summary>
        public double? PreviousYearValue { get; set; }

        /// <summary>
        /// Value as given to SumValue[cv]
        /// </summary>
        public double? CurrentYearValue { get; set; }

        /// <summary>
        /// the number to order the items in a given level (Level) ascending
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// if the item is a comment (otherwise it is a Position - aka SoeInput, i.e. value from Soe or part of a numbered Sum)
        /// </summary>
        public bool IsComment { get; set; }

        /// <summary>
        /// true, if the item is a root item without any ancestors
        /// </summary>
        public bool IsRoot
        { get { return Level <= 0; } }

        /// <summary>
        /// The posten refers to a sum
        /// </summary>
        public bool IsSum { get; set; }

        /// <summary>
        /// the level: the level of the item in a given sum tree of the main sums
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// the level: the level of the item in a given sum tree of the main sums
        /// </summary>
        public int SumLevel
        {
            get
            {
                // Falls back to Level until a SumLevel is set; once set, later Level changes no
                // longer affect it, and it cannot be reset to follow Level again.
                return _sumLevel ?? Level;
            }
            set { _sumLevel = value; }
        }

        /// <summary>
        /// the position to order the items in the same level
        /// the Position is watertight and not DblBuchhalterIn.PosNr
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// the name of the item / the MainSum
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// the numbering of a numbered (main)sum
        /// </summary>
        public string Numbering { get; set; }

        /// <summary>
        /// always pass the WpDocument to easily access its properties
        /// </summary>
        public WpDocument WpDocument { get; set; }

        /// <summary>
        /// the position is not to be numbered
        /// </summary>
        public bool IsNotNumbered { get; set; }

        /// <summary>
        /// This position is not to be calculated in aggregate sums
        /// </summary>
        public bool IsSumRelevant =>
            !PositionTree.EncodePositionRaw(Position)
                .Equals(((int)NativeValue.PosTree_9001_AlteSumme).ToString(), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// if the CurrentYearValue has already been rounded, no need to round in ObjectBuilder again
        /// </summary>
        public bool CurrentAlreadyRounded { get; set; }

        /// <summary>
        /// if the PreviousYearValue has already been rounded, no need to round in ObjectBuilder again
        /// </summary>
        public bool PreviousAlreadyRounded { get; set; }

        /// <summary>
        /// the document's values are not to be rounded
        /// </summary>
        public bool IsRoundingBlocked => WpDocument.IsRoundingBlocked;

        /// <summary>
        /// Only Name and the current-year value are included; CurrentYearValue prints as empty when
        /// null.
        /// </summary>
        public override string ToString()
        {
            return string.Format(@"
            Name: {0}
            CurrentYearValue: {1}
        ", Name, CurrentYearValue);
        }

        #region Helpers
        /// <summary>
        /// Null means no explicit sum level, which is what makes SumLevel return Level.
        /// </summary>
        private int? _sumLevel;
        #endregion
    }
}
