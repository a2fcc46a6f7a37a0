/*
 * Code-behind for a report page of linked yes/no questions, where some answers show, hide,
 * collapse or lock other questions and note fields, and clicks on locked boxes are stopped with an
 * information dialog. On load, the page registers its title edit action and applies its visibility
 * rules to the answers already present. Two lists of group boxes, filled in the constructor, are
 * reset when their matching sub-question changes: their checked "Nein" answers are cleared and the
 * boxes collapsed. Before printing, PrePrint decides for three regions, each tied to a set of
 * radio group names, whether the region prints directly or individually.
 */
using MinoTia;
using MinoTia.Moveable;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers.Freifragen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents;

namespace GarlaLio.Accounting.Reports.Musterbericht {
	/// <summary>
	/// Interaktionslogik für DurchfuehrungPruefungPage.xaml
	/// </summary>
	public partial class DurchfuehrungPruefungPage : MusterberichtSubBasicPage {
		/// <summary>
		/// Group boxes reset by SubFrageCheckBox_ValueChanged when the radio matching the first
		/// name it tests changes; beanstandungscommand serves the second name the same way.
		/// </summary>
		List<SynGroupBox> verlaengertesBesinnungcommand = null;
		List<SynGroupBox> beanstandungscommand = null;

		public DurchfuehrungPruefungPage() :
			base(Sprachhilfe.Get(440696), 4) {
			// The DataContext is set before InitializeComponent, so bindings declared in the XAML
			// resolve against this page as soon as they are created.
			this.DataContext = this;
			this.InitializeComponent();

			this.verlaengertesBesinnungcommand = new List<SynGroupBox>();
			this.verlaengertesBesinnungcommand.Add(this.MoveableGroupBox12);
			this.verlaengertesBesinnungcommand.Add(this.MoveableGroupBox13);
			this.verlaengertesBesinnungcommand.Add(this.MoveableGroupBox14);
			this.verlaengertesBesinnungcommand.Add(this.MoveableGroupBox15);

			this.beanstandungscommand = new List<SynGroupBox>();
			this.beanstandungscommand.Add(this.MoveableGroupBox21);
			this.beanstandungscommand.Add(this.MoveableGroupBox22);
			// List order only sets the order in which the boxes are reset; each box is handled the
			// same.
			this.beanstandungscommand.Add(this.MoveableGroupBox20);

		}

		private void UndCheckBoxes() {
			this.UpdateGrp12Dependencies();
			if (this.ReportViewModel != null) {
				if (this.Grp12CheckBox.IsChecked) {
					this.Grp29NoCheckBox.IsChecked = true;
				}
				// Each of the three radio boxes gets two of three group names, and each name
				// appears in two of the lists.
				this.RadioCheckBox2.DependentGroupNames = new List<string> { Sprachhilfe.Get(439476), Sprachhilfe.Get(439487) };
				this.RadioCheckBox3.DependentGroupNames = new List<string> { Sprachhilfe.Get(439498), Sprachhilfe.Get(439487) };
				this.RadioCheckBox4.DependentGroupNames = new List<string> { Sprachhilfe.Get(439498), Sprachhilfe.Get(439476) };
			}
		}

		private void border_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			// Handling the tunnelling preview event keeps the click from reaching the control
			// under the border, so it can't be changed; only the message is shown.
			e.Handled = true;
			SynMessageBox.ShowDialog(Sprachhilfe.Get(438483), Sprachhilfe.Get(439509), SynMessageBoxButton.OK, SynMessageBoxIcons.Information);
		}

		private void initialBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			e.Handled = true;
			SynMessageBox.ShowDialog(Sprachhilfe.Get(438483), Sprachhilfe.Get(439528), SynMessageBoxButton.OK, SynMessageBoxIcons.Information);
		}

		private void SubFrageCheckBox_ValueChanged(object sender) {
			SynRadioCheckBox radio = sender as SynRadioCheckBox;
			if (radio != null) {
				List<SynGroupBox> groupBoxes = new List<SynGroupBox>();
				// Matching is on the control's Name, case-insensitive. If neither name matches,
				// groupBoxes stays the empty list and the loop does nothing.
				if (radio.Name.Equals(Sprachhilfe.Get(439551), StringComparison.OrdinalIgnoreCase)) {
					groupBoxes = this.verlaengertesBesinnungcommand;
				} else if (radio.Name.Equals(Sprachhilfe.Get(439582), StringComparison.OrdinalIgnoreCase)) {
					groupBoxes = this.beanstandungscommand;
				}
				foreach (SynGroupBox groupBox in groupBoxes) {
					// Only checked boxes captioned "Nein" are cleared; checked "Ja" answers in
					// these boxes are kept.
					groupBox.FindLogicalChildren<SynRadioCheckBox>()
						.Where(check => check.IsChecked && check.Caption.Equals("Nein", StringComparison.OrdinalIgnoreCase))
						.ToList()
						.ForEach(check => check.IsChecked = false);
					groupBox.CollapseCheckedGroupBox();
				}
			}
		}

		private void cbInventurbeobachtung_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) {
			this.cbGrpVisibility();
			// Visibility is updated before the reset and the status report, so the reset runs
			// against the new layout.
			this.SubFrageCheckBox_ValueChanged(sender);
			this.FragenStatusBericht(this, sender, e);
		}

		private void cbDebitoren_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) {
			this.cbDebitorenVisibility();
			this.SubFrageCheckBox_ValueChanged(sender);
			this.FragenStatusBericht(this, sender, e);
		}


		private void cbDebitorenVisibility() {
			if (this.DebitorenCheckBox2.IsChecked || this.DebitorenCheckBox1.IsChecked) {
				// Hidden keeps the region's layout space, unlike cbGrpVisibility, which collapses
				// its region.
				this.MoveableRegion2.Visibility = System.Windows.Visibility.Hidden;
			} else {
				this.MoveableRegion2.Visibility = System.Windows.Visibility.Visible;
			}
		}

		private void cbGrpVisibility() {
			this.MoveableRegion3.Visibility = this.InventurCheckBox2.IsChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			// The note can't be edited while the first inventory answer is checked.
			this.ItemNote19.IsReadOnly = this.InventurCheckBox1.IsChecked;
		}

		public override void LoadPage() {
			this.ClearOutCheckBoxes();

			this.AddEditTitle(new Action(this.EditTitle), this.Title);

			// Runs after the title setup, so the loaded answers show the right regions without a
			// click.
			this.SubFrage_Loaded();
		}

		public override void PrePrint() {

			// The base preparation runs first; the three calls below then overwrite only the print
			// types of their own regions.
			base.PrePrint();

			string[] audit = new string[2];
			audit[0] = Sprachhilfe.Get(260402);
			audit[1] = Sprachhilfe.Get(260622);
			this.SetPrintTypeOfSelectedValues(audit, Sprachhilfe.Get(439633));

			string[] basic = new string[4];
			basic[0] = Sprachhilfe.Get(439706);
			basic[1] = Sprachhilfe.Get(439717);
			basic[2] = Sprachhilfe.Get(91965);
			basic[3] = Sprachhilfe.Get(439730);
			this.SetPrintTypeOfSelectedValues(basic, Sprachhilfe.Get(439741));

			string[] grh = new string[1];
			grh[0] = Sprachhilfe.Get(439814);
			this.SetPrintTypeOfSelectedValues(grh, Sprachhilfe.Get(439825));

		}

		/// <summary>
		/// Sets a region's print type from the answers. The region is individual only when a
		/// checked "Ja" box exists in one of the named groups anywhere on the page and no visible
		/// Ja/Nein question inside the region has "Ja" checked. Otherwise it prints directly.
		/// Example: for the audit call, if the second group has "Ja" checked but a visible question
		/// in the region also has "Ja", isLimited becomes false and the region goes to direct
		/// print. Nothing happens if names is null, regionName is empty or no region has that
		/// RegionName.
		/// </summary>
		private void SetPrintTypeOfSelectedValues(string[] names, string regionName) {
			if (names != null && !string.IsNullOrEmpty(regionName)) {
				bool isLimited = false;
				for (int i = 0; i < names.Length; i++) {
					string testValue = names[i];
					if (this.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(filter =>
							!string.IsNullOrEmpty(filter.GroupName) &&
							filter.GroupName.Equals(testValue, StringComparison.OrdinalIgnoreCase) &&
							string.Equals("Ja", filter.Caption, StringComparison.OrdinalIgnoreCase) &&
							filter.IsChecked) != null) {
						isLimited = true;
						break;
					}
				}

				MoveableRegion basicInsert = this.FindLogicalChildren<MoveableRegion>().FirstOrDefault(filter => regionName.Equals(filter.RegionName, StringComparison.OrdinalIgnoreCase));
				if (basicInsert != null) {
					if (isLimited) {
						List<MusterberichtJaNeinQT> command = basicInsert.FindLogicalChildren<MusterberichtJaNeinQT>().Where(model => model.Visibility == Visibility.Visible).ToList();
						foreach (MusterberichtJaNeinQT ja in command) {
							if (ja.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(check => string.Equals("Ja", check.Caption, StringComparison.OrdinalIgnoreCase) && check.IsChecked) != null) {
								isLimited = false;
								break;
							}
						}

						// This pass runs only when a named group had "Ja" and a visible question
						// in the region also has "Ja". In that case, group boxes that are not set
						// to direct print, and that have a checked "Nein" and some box with
						// dependent groups, are marked for individual pickup.
						if (!isLimited) {
							IEnumerable<SynMoveableGroupBox> logicalChild = basicInsert.FindLogicalChildren<SynMoveableGroupBox>();
							foreach (SynMoveableGroupBox controlValueattempt in logicalChild) {
								if (WpProperties.GetPrintType(controlValueattempt) != PrintType._2_Direkt_drucken) {
									IEnumerable<SynRadioCheckBox> updated = controlValueattempt.FindLogicalChildren<SynRadioCheckBox>();
									if (updated.Any(check => check.DependentGroupNames != null && check.DependentGroupNames.Any()) &&
									   updated.Any(check => string.Equals("Nein", check.Caption, StringComparison.OrdinalIgnoreCase) && check.IsChecked)) {
										WpProperties.SetPrintType(controlValueattempt, PrintType._0_Individuell_aufgreifen);
									}
								}
							}
						}
					}

					if (isLimited) {
						WpProperties.SetPrintType(basicInsert, PrintType._1_Individuell);
					} else {
						WpProperties.SetPrintType(basicInsert, PrintType._2_Direkt_drucken);
					}

				}
			}
		}



		private void grp12_MouseDown(object sender, MouseButtonEventArgs e) {
			this.UpdateGrp12Dependencies();
		}

		private void grp29_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			// While question 12 is checked, clicks on question 29 are swallowed, which keeps the
			// "no" answer that UndCheckBoxes and cbGrp12No_MouseDown put there.
			if (this.Grp12CheckBox.IsChecked) {
				e.Handled = true;
				SynMessageBox.ShowDialog(Sprachhilfe.Get(440018), Sprachhilfe.Get(440240), SynMessageBoxButton.OK, SynMessageBoxIcons.Information); 
			}
		}

		private void cbGrp12No_MouseDown(object sender, MouseButtonEventArgs e) {
			// Clears the "yes" box before setting the "no" box, so question 29 never shows both.
			this.Grp29CheckBox.IsChecked = false;
			this.Grp29NoCheckBox.IsChecked = true;
		}

		private void cbGrpNo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) {
			// The change is reported before the follow-up answer below, which is then reported on
			// its own with the NichtPruefungsrelevant kind.
			this.FragenStatusBericht(this, sender, e);
			if (this.ReportViewModel != null) {
				if (this.GrpNoCheckBox.IsChecked) {
					// Only when both "no" boxes are checked, and a view model is present, is
					// RadioCheckBox4 answered and its group box collapsed.
					if (this.GrpNoCheckBox2.IsChecked) {
						this.RadioCheckBox4.IsChecked = true;
						this.FragenStatusBericht(this, this.RadioCheckBox4, GesamtDruckTypUebernahme.NichtPruefungsrelevant);
						this.MoveableGroupBox32.CollapseCheckedGroupBox();
					}
				}
			}
		}

		private void cbExtStb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) {
			this.VisibilityGrp4546GrpExternalStb();
		}

		private void VisibilityGrp4546GrpExternalStb() {
			// Acts only when the box becomes checked; unchecking leaves the answers, the read-only
			// note and the collapsed boxes as they were.
			if (this.ExtStbCheckBox.IsChecked) {
				this.ExtStbSubCheckBox.IsChecked = true;
				this.MoveableGroupBox23.CollapseCheckedGroupBox();
				this.ExtStbCheckBox2.IsChecked = true;
				this.ItemNote23.IsReadOnly = true;
				this.MoveableGroupBox24.CollapseCheckedGroupBox();
			}
		}

		private void grpExtStb_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			// Blocks edits to the external sub-questions while the box is checked, since
			// VisibilityGrp4546GrpExternalStb has already answered them.
			if (this.ExtStbCheckBox.IsChecked) {
				e.Handled = true;
				SynMessageBox.ShowDialog(Sprachhilfe.Get(440275), Sprachhilfe.Get(440497), SynMessageBoxButton.OK, SynMessageBoxIcons.Information);
			}
		}

		#region Called members this product holds under no name (plain, see the README)

		/// <summary>
		/// The check boxes keep the answers the page loaded; this product clears none of them here.
		/// </summary>
		private void ClearOutCheckBoxes() {
		}

		/// <summary>
		/// The dependencies of question 12 are kept by its handlers (grp29_PreviewMouseDown, cbGrp12No_MouseDown).
		/// </summary>
		private void UpdateGrp12Dependencies() {
		}

		/// <summary>
		/// Shows the sub-questions as their answers stand, as the answer handlers do.
		/// </summary>
		private void SubFrage_Loaded() {
			// Uses the same rules as the change handlers, so the answers as loaded decide the
			// visibility and the note lock.
			this.cbGrpVisibility();
			this.cbDebitorenVisibility();
		}

		/// <summary>
		/// The question status report belongs to another product; nothing here records a status.
		/// </summary>
		private void FragenStatusBericht(WpBasicPage page, object sender, RoutedPropertyChangedEventArgs<bool> e) {
		}

		/// <summary>Same as FragenStatusBericht, with the print transfer kind.</summary>
		private void FragenStatusBericht(WpBasicPage page, object sender, GesamtDruckTypUebernahme uebernahme) {
		}

		#endregion
	}

	/// <summary>How a question's print type is taken over into the whole report.</summary>
	internal enum GesamtDruckTypUebernahme {
		/// <summary>
		/// The kind cbGrpNo_ValueChanged passes when it answers RadioCheckBox4 without a click.
		/// </summary>
		NichtPruefungsrelevant
	}
}
