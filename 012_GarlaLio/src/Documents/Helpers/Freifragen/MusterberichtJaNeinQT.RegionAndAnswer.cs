using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using MinoTia.Moveable;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Members of the user-defined question row that the model audit report base page
    /// (Accounting/Reports/Musterbericht/MusterberichtSubBasicPage) reads.
    /// </summary>
    public partial class MusterberichtJaNeinQT
    {
        /// <summary>
        /// The region of the row: ParentRegion when set, else the region the page added the row to.
        /// </summary>
        public MoveableRegion MoveableRegion => ParentRegion ?? Parent as MoveableRegion;

        /// <summary>The RegionName of the row's region (empty without one).</summary>
        public string regionName => MoveableRegion?.RegionName ?? string.Empty;

        /// <summary>Same as regionName.</summary>
        public string RegionName => regionName;

        /// <summary>The checked radio boxes of the row.</summary>
        public List<SynRadioCheckBox> CheckedRadios => this.FindLogicalChildren<SynRadioCheckBox>().Where(rcb => rcb.IsChecked).ToList();

        /// <summary>Whether a radio box of the row is checked.</summary>
        public bool IsAnswerSet => CheckedRadios.Any();

        /// <summary>The answer of the row: the text ("ja"/"nein") of its checked radio box.</summary>
        public JaNeinEnum Antwort
        {
            get
            {
                var text = CheckedRadios.Select(rcb => rcb.Text).FirstOrDefault();
                if (string.Equals(text, "ja", StringComparison.OrdinalIgnoreCase)) return JaNeinEnum.Ja;
                if (string.Equals(text, "nein", StringComparison.OrdinalIgnoreCase)) return JaNeinEnum.Nein;
                return JaNeinEnum.Keine;
            }
        }

        /// <summary>
        /// A radio box of the row changed its checked state. Nothing in this product raises it.
        /// </summary>
        public event EventHandler<RowRadioCheckedEventArgs> SynRichTextBox_OnSynRadioCheckBoxCheckedChanged;
    }

    /// <summary>The answer of a yes/no question row.</summary>
    public enum JaNeinEnum
    {
        Keine,
        Ja,
        Nein
    }

    /// <summary>The row (Value) and the radio box (Sender) of a checked-state change.</summary>
    public class RowRadioCheckedEventArgs : EventArgs<MusterberichtJaNeinQT>
    {
        public RowRadioCheckedEventArgs(MusterberichtJaNeinQT row, SynRadioCheckBox sender) : base(row)
        {
            Sender = sender;
        }

        public SynRadioCheckBox Sender { get; }
    }
}
