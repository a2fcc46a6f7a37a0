/*
 * Like PruefungAnhangFreifelder, a FreifelderBasic control that offsets the first Format argument
 * by Level minus BaseLevel and exposes the StartIndex variable.
 */
using PropertyChanged;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaction logic for PruefungLageberichtFreifelder.xaml 
	/// </summary>
	[AddINotifyPropertyChangedInterface]
	public partial class PruefungLageberichtFreifelder : FreifelderBasic
	{
		public PruefungLageberichtFreifelder()
		{
			InitializeComponent();
		}

        protected override string Format(string variableName, string format, params object[] values)
        {
            var steps = (int)values[0];
            steps += Level - BaseLevel;
            // The shifted number is written back into the same array, so a caller that reuses that
            // array afterwards sees the shifted value.
            values[0] = steps;
            return base.Format(variableName, format, values);
        }

        public int StartIndex
		{
			get { return GetVariable<int>(nameof(StartIndex)); }
		}
	}
}
