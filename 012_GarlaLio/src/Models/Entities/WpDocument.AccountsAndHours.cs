/*
 * Computed members of the document: merging current and previous-period account lists,
 * availability and block checks read from the virtual mapping value, fallbacks to the default
 * document, and hour totals shown as text. MergeAccounts is static and changes the Account objects
 * it is given. The hour properties convert between the stored doubles and strings with one decimal
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
	public partial class WpDocument : Entity, IWpTreeItem
	{
		#region CalculatedProperties

		public List<Account> GetAccounts()
		{
			// Passes true to the overload, so the choice made for false is not used here.
			return GetAccounts(true);
		}

		/// <summary>
		/// Matches accounts by Number. For example, current {A:100} and previous {A:80, B:50} with
		/// withAccountingRecords false gives A with PreviousValue 80, plus a copy of B with Value 0
		/// and PreviousValue 50.
		/// </summary>
		public static List<Account> MergeAccounts(
			List<Account> currentAccounts,
			List<Account> previousAccounts,
			bool withAccountingRecords,
			bool filterUserdefined)
		{
			var result = new List<Account>();

			// A null current list returns an empty list, and the previous accounts are ignored.
			if (currentAccounts != null)
			{
				// Without filtering, result is the caller's own list, so the Add below appends to
				// it.
				result = filterUserdefined
					? currentAccounts.Where(o => !o.IsUserdefined).ToList()
					: currentAccounts;

				if (previousAccounts != null)
				{
					foreach (var account in result)
					{
						var tmp = account;
						var previousAccount = previousAccounts.FirstOrDefault(
							o => o.Number == tmp.Number);
						if (previousAccount != null)
						{
							// Accounts with a match are reset to 0 first. When filtering, a match
							// that is not user-defined keeps this 0, because the second loop skips
							// it.
							account.PreviousValue = 0;
						}
					}

					foreach (var prevAccount in filterUserdefined
						? previousAccounts.Where(o => o.IsUserdefined).ToList()
						: previousAccounts)
					{
						var tmpPrev = prevAccount;
						var actAccount = result.FirstOrDefault(o => o.Number == tmpPrev.Number);
						if (actAccount != null)
						{
							actAccount.PreviousValue = withAccountingRecords ?
								prevAccount.CurrentAccountSum :
								prevAccount.Value;
						}
						else
						{
							actAccount = new Account(prevAccount);

							actAccount.PreviousValue = withAccountingRecords ?
								prevAccount.CurrentAccountSum :
								prevAccount.Value;

							// Accounts found only in the previous period appear with no current
							// value.
							actAccount.Value = 0;
							result.Add(actAccount);
						}
					}
				}
			}

			return result;
		}

		#endregion //CalculatedProperties

		public bool HasAvailable
		{
			get
			{
				if (WpSingleton.Instance.CurrentJahresabschluss.IsIndividualAuditReport)
				{
					// For individual audit reports, values 255 to 257 override IsEnabled, and only
					// 255 counts as available.
					if (VirtualMapping >= 255
						&& VirtualMapping <= 257)
					{
						return VirtualMapping == 255;
					}
				}

				return IsEnabled;
			}
		}

		public bool IsBlockDocument
		{
			get
			{
				return (VirtualMappingType == VirtualMappingType.BeforeAnlageUmlaufVermoegenBlock || VirtualMappingType == VirtualMappingType.AfterAnlageUmlaufVermoegenBlock);
			}
		}

		public int MappingOrDefault
		{
			get
			{
				if (Mapping == (int)VirtualMappingType.None
					&& WpDefaultDocument != null)
				{
					return WpDefaultDocument.Mapping;
				}
				else
				{
					return Mapping;
				}
			}
		}

		public VirtualMappingType VirtualMappingType
		{
			get
			{
				return (VirtualMappingType)VirtualMapping;
			}
			set
			{
				VirtualMapping = (int)value;
			}
		}

		public bool IsDocumentJobOptional
		{
			get
			{
				bool? isOptional = IsJobOptional;
				// A null IsJobOptional falls back to the default document's setting.
				if (isOptional.HasValue)
				{
					isOptional = IsJobOptional;
					return isOptional.Value;
				}
				else
				{
					// With no default document, the job is treated as not optional.
					return WpDefaultDocument != null && WpDefaultDocument.IsJobOptional;
				}
			}
		}

		public string SumUsedHoursAsString
		{
			get
			{
				var tmp = Math.Abs(SumUsedHours - 0.0);
				// Magnitudes below double.Epsilon are formatted as zero.
				if (tmp < double.Epsilon)
				{
					var tmpInt = 0;
					return tmpInt.ToString("N1");
				}
				else
				{
					double tmp1 = SumUsedHours;
					return tmp1.ToString("N1");
				}
			}
			set
			{
				// Only the empty string maps to 0. Other text is parsed with the current culture.
				if (value == string.Empty)
				{
					SumUsedHours = 0;
				}
				else
				{
					SumUsedHours = Convert.ToDouble(value);
				}
			}
		}

		public string SumEstimatedHoursAsString
		{
			get
			{
				var sumWDG = Math.Abs(SumEstimatedHours - 0.0);
				if (sumWDG < double.Epsilon)
				{
					var tmpInt = 0;
					return tmpInt.ToString("N1");
				}
				else
				{
					double tmp1 = SumEstimatedHours;
					return tmp1.ToString("N1");
				}
			}
			set
			{
				// Unlike the used-hours setter, null is also treated as 0 here.
				if (string.IsNullOrEmpty(value))
				{
					SumEstimatedHours = 0;
				}
				else
				{
					SumEstimatedHours = Convert.ToDouble(value);
				}
			}
		}
	}
}
