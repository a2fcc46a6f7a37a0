using System;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents
{
	// Nothing calls these members; they need WpSingleton.CurrentAkte (a file with a legal form
	// KapitalgesellschaftenGesellschafterFremdgeschaeftsfuehrer) and UIHelper.SetDisabled, which exist nowhere.
	public partial class KonzernrechnungslegungspflichtPage
	{
		public void InitRechtsform()
		{
			// The options follow the file's legal form: the first only when the flag is exactly
			// true, the second for null, false or a missing legal form. Both groups are then
			// disabled.
			var rechtsform = WpSingleton.Instance.CurrentAkte?.Rechtsform;
			if (rechtsform != null && rechtsform.KapitalgesellschaftenGesellschafterFremdgeschaeftsfuehrer == true)
			{
				firstOptionCheckBox.IsChecked = true;
			}
			else
			{
				secondOptionCheckBox.IsChecked = true;
			}

			UIHelper.SetDisabled(legalFormOptionsGroupBox);
			thirdOptionCheckBox.IsChecked = true;
			UIHelper.SetDisabled(secondGroupBox);
		}



	}
}
