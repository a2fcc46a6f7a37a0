/*
 * A FreifelderBasic control that shifts the first formatting argument by Level minus BaseLevel
 * before base formatting, and reads StartIndex from its variables.
 */
using PropertyChanged;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Interaction logic for PruefungAnhangFreifelder.xaml 
	/// </summary>
	[AddINotifyPropertyChangedInterface]
	public partial class PruefungAnhangFreifelder : FreifelderBasic
	{
		public PruefungAnhangFreifelder()
		{
			InitializeComponent();
		}

        protected override string Format(string variableName, string format, params object[] values)
		{
			var steps = (int) values[0];
			// The first value must be a boxed int or the cast throws; for example, 2 with Level 3
			// and BaseLevel 1 becomes 4.
			steps += Level - BaseLevel;
			values[0] = steps;
            return base.Format(variableName, format, values);
		}

		public int StartIndex
		{
			get { return GetVariable<int>(nameof(StartIndex)); }
        }
	}
}
