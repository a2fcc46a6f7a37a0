using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using GarlaLio.WpSettings;


using Holders;

namespace GarlaLio
{
	internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		private void EditAccountingDataCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{


			Jahresabschluss jahresabschluss;
			// Only this exact parameter string selects the previous year; a null or any other
			// parameter opens the current business year.
			if (e.Parameter != null && e.Parameter.ToString() == "MenuItemEditBuchungsdatenVorjahr")
			{
				using (WpSoftDatabase wpSoftDB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
				{
					// The current business year is attached to a fresh context before its
					// previous-year navigation property is read; the context is disposed right
					// after, so only that one reference is kept.
					wpSoftDB.Attach(GlobalFilterData.CurrentGeschaeftsjahr);
					jahresabschluss = GlobalFilterData.CurrentGeschaeftsjahr.PreviousJahresabschluss;
				}
			}
			else
			{
				jahresabschluss = GlobalFilterData.CurrentGeschaeftsjahr;
			}

			// The edit view model reads the year from this global, so it must be set before the
			// view model is created.
			GlobalFilterData.CurrentJahresabschluss = jahresabschluss;

			var viewModel = new GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel.BuchungsdatenBearbeitenViewModel();
			var window = new GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.View.BuchungsdatenBearbeiten
			{
				DataContext = viewModel, Owner = this
			};
			viewModel.View = window;
			var ret = window.ShowDialog();
			viewModel.View = null;
			window = null;

			// Cleared after the modal dialog closes so later screens do not keep working on the
			// edited year.
			GlobalFilterData.CurrentJahresabschluss = null;

			// Rebuilds the window so changes made in the dialog show up.
			InitializeWindow();
		}
		/// <summary>
		/// Does nothing until IsClicked is set, which the expert command does, or when no valid
		/// license is present. Items with a matching "Tool." setting are enabled and shown; the
		/// rest are disabled when they are leaf items that are neither checked nor enabled-exempt,
		/// and hidden when their name has the tool prefix.
		/// </summary>
		public void RefreshMenuVisibility()
		{
			bool? showMe;
			int buchungsjahr;

			if (IsClicked == false)
			{
				return;
			}

			UpdatePageNumberItemState();
			var menuItems = UIHelper.FindLogicalChildren<SynMenuItemNumbered>(RootMenuItem).ToList();

			var wpSettingsManager = WpSettingsManager.Manager;
			// Ordered by name; only the first setting with an exactly equal name is used for each
			// item.
			var wpSettings = wpSettingsManager.Settings.Where(x => x.Name.StartsWith("Tool.")).OrderBy(x => x.Name).ToList();

			if (PingController.HasValidLicense() == false)
			{
				return;
			}

			showMe = null;

			if (wpSettingsManager.GetBoolSettingValue("ToolsShowHilfsmittelMenu",
				    CurrentUser.IsAdministrator) == true)
			{
				showMe = wpSettingsManager.GetBoolSettingValue("ToolsShowHilfsmittelMenu",
					CurrentUser.IsAdministrator);
			}

			foreach (var menuItem in menuItems)
			{
				WpSetting wpSetting = wpSettings.FirstOrDefault(x => x.Name == menuItem.Name);
				// A checked item without a "Tool." setting is disabled here but may still get its
				// setting by direct lookup, and it is enabled again below if that lookup succeeds.
				if (wpSetting == null)
				{
					if (menuItem.IsChecked == true)
					{
						menuItem.IsEnabled = false;

						wpSetting = wpSettingsManager.GetWpSetting(menuItem.Name);
					}
				}

				if (wpSetting != null)
				{
					WpDocument wpDoc = wpSettingsManager.GetIndividualMenuWpDocument(wpSetting);
					if (wpDoc != null)
					{
						if (string.IsNullOrEmpty(wpDoc.Name) == false)
						{
							try
							{
								// A failing header assignment is swallowed so one item cannot stop
								// the whole refresh.
								menuItem.Header = wpDoc.Name;
							}
							catch
							{
							}
						}
					}

					menuItem.IsEnabled = true;

					SynMenuItemNumbered parent =
						UIHelper.TryFindParent<SynMenuItemNumbered>(menuItem);
					// An enabled child re-enables its direct parent so it can be reached.
					if (parent != null && parent.IsEnabled == false)
					{
						parent.IsEnabled = true;
					}

					if (Equals(menuItem.Name, AccountingMenuItem.Name))
					{
						if (menuItem.IsEnabled == false)
						{
							UpdateRecentItemState();
						}
						else if (wpSettingsManager.GetBoolSettingValue("ToolsShowRoot", CurrentUser.IsAdministrator) == true)
						{
							bool? am = wpSettingsManager.GetBoolSettingValue("ToolsShowRoot", CurrentUser.IsAdministrator);
							if (am.HasValue == true)
							{
								if (am.Value == false)
								{
									UpdateRecentItemState();
								}
							}
						}
						else
						{
							UpdatePageNumberItemState();
						}
					}

					if (menuItem.IsVisible == true && (menuItem.IsEnabled == true || menuItem.IsChecked == true))
					{
						// A numeric setting value becomes the item id, for example "2023" gives
						// 2023; a non-numeric value leaves the id as it was.
						if (int.TryParse(wpSetting.ValueString, out buchungsjahr))
						{
							menuItem.MenuItemId = buchungsjahr;
						}

						// When the helper menu setting is true, these three tool items always end
						// up with a null id, overriding the parsed number.
						if (showMe.HasValue == true && showMe.Value == true)
						{
							if (wpSetting.Name == WpSettingsManager.ToolsMenuItemCreateMissingBankCharges ||
							    wpSetting.Name == WpSettingsManager.ToolsMenuItemFillAccountingActivities ||
							    wpSetting.Name == WpSettingsManager.ToolsMenuItemFillHistoricalDataAccounts)
							{
								menuItem.MenuItemId = null;
							}
						}

						if (menuItem.Visibility == Visibility.Collapsed)
						{
							menuItem.Visibility = Visibility.Visible;
						}
					}
				}
				else
				{
					if (menuItem.HasItems == false && menuItem.IsChecked == false && menuItem.IsEnabled == true)
					{
						menuItem.IsEnabled = false;
					}

					if (string.IsNullOrEmpty(menuItem.Name) == false &&
					    menuItem.Name.StartsWith(WpSettingsManager.ToolsMenuItemIdNamePrefix))
					{
						menuItem.Visibility = Visibility.Collapsed;
					}
				}
			}


			UpdateMenuStates();

			// The logo only shows for a non-full version and only when ShowLogo is set.
			logoImage.Visibility = PingController.IsFullVersion() == false && GlobalFilterData.ShowLogo
				? Visibility.Visible
				: Visibility.Collapsed;
		}
		public static Attachment FindAttachment(string importFileName)
		{
			return FindAttachment(importFileName, false);
		}
		private static bool OpenAttachment(bool saveAttachment, string importFileName)
		{
			var retValue = false;

			// Non-administrators always get false and nothing is looked up.
			if (DatabaseHelper.IsWpSoftUserAdministrator(Thread.CurrentPrincipal as CustomIdentityAndRolePrincipal) == true)
			{
				Attachment attachment = FindAttachment(importFileName);
				retValue = attachment != null;

				if (retValue == true && saveAttachment == true)
				{
					GenericAttachmentManager gam1 = GenericAttachmentManager.Manager;
					var r = gam1.DetachAttachment(attachment, true);
				}
			}

			return retValue;
		}
		private void OpenAccountingReportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (DatabaseHelper.IsWpSoftUserAdministrator(Thread.CurrentPrincipal as CustomIdentityAndRolePrincipal) == true)
			{
				if (e != null)
				{
					string script = e.Parameter as string;
					// A script name ending with the setup-script extension, compared ignoring
					// case, runs the setup import instead of opening an attachment.
					if (script.IsNotEmpty() == true)
					{
						if (script.EndsWith(WpSettingsManager.FileNameSetupScriptExtension,
							    StringComparison.OrdinalIgnoreCase) == true)
						{
							ExecuteSetupScriptImportFile(sender, e);

							return;
						}
					}

					// A null parameter is passed on as an empty file name.
					OpenAttachment(false, script ?? "");
				}
			}
			else if (Logger.IsDebugEnabled == true)
			{
				var strBld =
					new StringBuilder(
						"Executed routed event args data Source is no Minotia.SynMenuItemNumbered object: '");
				if (e != null)
				{
					if (e.Parameter != null)
					{
						strBld.Append("', Source object '").Append(e.Parameter as string);
					}
				}

				Logger.Debug(strBld.ToString());
			}
		}
		private void ExpertCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			this.IsClicked = true;

			this.ExpertMenuItem.Visibility = Visibility.Collapsed;
		}
		private void StartGCCommandCommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			SynMessageBoxResult result = SynMessageBox.ShowOkCancel(AccountingText.ForceGcText);

			// The cleanup runs whatever button is pressed in the message box.
			RunScheduledCleanup();
		}
	}
}
