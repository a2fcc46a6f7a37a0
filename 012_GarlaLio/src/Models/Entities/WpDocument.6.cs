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
			return GetAccounts(UserHelper.CurrentUser.QrAccountrecords);
		}

		public static List<Account> MergeAccounts(
			List<Account> currentAccounts,
			List<Account> previousAccounts,
			bool withAccountingRecords,
			bool filterUserdefined)
		{
			var result = new List<Account>();

			// A null current list yields an empty list, and previousAccounts is ignored.
			if (currentAccounts != null)
			{
				// Without the filter, result is the caller's own list, so the amount changes and
				// added accounts below also change currentAccounts. With it, only the list is new;
				// the Account objects are shared.
				result = filterUserdefined
					? currentAccounts.Where(o => !o.AcManual).ToList()
					: currentAccounts;

				if (previousAccounts != null)
				{
					foreach (var account in result)
					{
						var tmp = account;
						var previousAccount = previousAccounts.FirstOrDefault(
							o => o.Accountnr == tmp.Accountnr);
						if (previousAccount != null)
						{
							// Every current account also present in the previous list starts from
							// zero. The loop below then refills the amount only if a matching
							// previous account survives its filter.
							account.Amount = 0;
						}
					}

					foreach (var prevAccount in filterUserdefined
						? previousAccounts.Where(o => o.AcManual).ToList()
						: previousAccounts)
					{
						var tmpPrev = prevAccount;
						var actAccount = result.FirstOrDefault(o => o.Accountnr == tmpPrev.Accountnr);
						if (actAccount != null)
						{
							actAccount.Amount = withAccountingRecords ?
								prevAccount.Accountsum :
								prevAccount.Amount;
						}
						else
						{
							// A previous account with no current match is added as a copy, so the
							// previous list's objects are not changed.
							actAccount = prevAccount.Copy();

							actAccount.Zb2Betrag = prevAccount.Zb2Betrag;

							actAccount.Amount = withAccountingRecords ?
								prevAccount.Accountsum :
								prevAccount.Amount;

							// A copied account carries no actual value into the merged list.
							actAccount.Istwert = 0;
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
				if (UserHelper.IsIndividualQualification)
				{
					// For individual qualification, only 255 counts as available within 255–257.
					if (ActionType >= 255
						&& ActionType <= 257)
					{
						return ActionType == 255;
					}
				}

				return UserHelper.CurrentUser.QrAppendblank;
			}
		}

		public bool IsBlockDocument
		{
			get
			{
				return (VorgangART == BlockDocumentType || IsBlockCert);
			}
		}

		public int MappingOrDefault
		{
			get
			{
				if (ActionType == (int)VirtualMappingType.None
					&& VorgangTyp != null)
				{
					return UserHelper.GetActionType(VorgangTyp);
				}
				else
				{
					return ActionType;
				}
			}
		}

		public VirtualMappingType VirtualMappingType
		{
			get
			{
				return (VirtualMappingType)ActionType;
			}
			set
			{
				ActionType = (int)value;
			}
		}

		public bool IsDocumentJobOptional
		{
			get
			{
				bool? isOptional = DocumentType;
				// A null DocumentType falls back to the rule for VorgangTyp.
				if (isOptional.HasValue)
				{
					isOptional = DocumentType;
					return isOptional.Value;
				}
				else
				{
					return UserHelper.IsDocumentJobOptional(VorgangTyp);
				}
			}
		}

		public string SumUsedHoursAsString
		{
			get
			{
				var tmp = Math.Abs(SumWDG - 0.0);
				// Values with magnitude below double.Epsilon print as zero. "N1" rounds to one
				// decimal with group separators, e.g. 1234.56 gives "1,234.6" in en-US.
				if (tmp < double.Epsilon)
				{
					var tmpInt = 0;
					return tmpInt.ToString("N1");
				}
				else
				{
					double tmp1 = SumWDG;
					return tmp1.ToString("N1");
				}
			}
			set
			{
				if (value == string.Empty)
				{
					SumWDG = 0;
				}
				else
				{
					SumWDG = value.ToDouble();
				}
			}
		}

		public string SumEstimatedHoursAsString
		{
			get
			{
				var sumWDG = Math.Abs(SumWDGSoll - 0.0);
				if (sumWDG < double.Epsilon)
				{
					var tmpInt = 0;
					return tmpInt.ToString("N1");
				}
				else
				{
					double tmp1 = SumWDGSoll;
					return tmp1.ToString("N1");
				}
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					SumWDGSoll = 0;
				}
				else
				{
					SumWDGSoll = value.ToDouble();
				}
			}
		}
	}
}
