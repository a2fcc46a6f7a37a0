/*
 * Shows either a details group or a placeholder depending on IsAutoErgebnisSelected, and decides
 * whether the page can be finished by collecting open tasks on the signature control. InitPage
 * hooks every SynRadioCheckBox found among the logical children, so each change reruns Refresh.
 * Refresh, which RefreshResult also calls, sets the visibility and then shows the signature
 * control according to the finish check. CheckCanBeFinished rebuilds the open-task list on each
 * call.
 */
using log4net;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Holders;
using MinoTia;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents
{
	/// <summary>
	/// Interaktionslogik für SegmentberichtErstattungPage.xaml
	/// </summary>
	public partial class SegmentberichtErstattungPage : WpBasicPage
	{
		#region Variables
		#endregion Variables

		#region Constructor
		public SegmentberichtErstattungPage()
		{
			InitializeComponent();
		}
		#endregion Constructor

		/// <summary>Flags of the page nothing sets, so they keep their defaults.</summary>
		public bool IsAutoErgebnisSelected { get; set; }
		public bool IsCompletedCentrally { get; set; }

		#region Overrides

		public override void InitPage()
		{
			base.InitPage();

			// ToList is needed because ForEach is a List method.
			UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c =>
			{
				c.ValueChanged += CheckBox_ValueChanged;
			});

			ResultChangedRaiser.RaiseResultChangedEvent(this);
		}

		public override void RefreshResult()
		{
			Refresh();
			base.RefreshResult();
		}
		#endregion Overrides

		#region Methods
		private void SetDummyVisibility()
		{
			ResultPlaceholder.Visibility = Visibility.Collapsed;
			DetailsGroupBox.Visibility = Visibility.Visible;
		}

		private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
		{
			SetDummyVisibility();
			Refresh();
		}

		private void Refresh()
		{
			if (IsAutoErgebnisSelected)
			{
				DetailsGroupBox.Visibility = Visibility.Visible;
				ResultPlaceholder.Visibility = Visibility.Collapsed;
			}
			else
			{
				DetailsGroupBox.Visibility = Visibility.Collapsed;
				ResultPlaceholder.Visibility = Visibility.Visible;
			}

			// The signature control's visibility follows the boolean result of the finish check
			// for this page.
			SignatureControl.SetVisibility(PageFinishCheck.CheckCanBeFinished(this).ToVisibility());
		}
		#endregion Methods

		#region Overrides

		public override bool CheckCanBeFinished()
		{
			// Clearing first keeps tasks from earlier checks from piling up.
			SignatureControl.ClearOpenTasks();

			if (!IsAutoErgebnisSelected)
			{
				SignatureControl.AddOpenTask(Res.ErrorNotSelected);
			}

			if (DetailsGroupBox.Visibility == Visibility.Visible)
			{
				// IsChecked is a nullable bool, so a null state is not treated as unchecked. The
				// task is added only when both boxes are explicitly false.
				if (FirstOptionCheckBox.IsChecked == false)
				{
					if (SecondOptionCheckBox.IsChecked == false)
					{
						SignatureControl.AddOpenTask(Res.SelectExactlyOneElement);
					}
				}
			}

			if (DetailsGroupBox.Visibility == Visibility.Visible)
			{
				// A reason is required only when the second option is checked.
				if (SecondOptionCheckBox.IsChecked == true)
				{
					if (RichTextEmptyCheck.IsEmpty(ResultReasonBox))
					{
						SignatureControl.AddOpenTask(Res.MissingReasonOfNegativeEvaluation);
					}
				}
			}

			// Central completion allows finishing even while open tasks remain listed.
			return IsCompletedCentrally || !SignatureControl.HasOpenTasks;
		}
		#endregion Overrides

		#region Events
		private void ResultReason_KeyUp(object sender, KeyEventArgs e)
		{
			// Reruns the check on each key release so the missing-reason task tracks the typed
			// text. The result itself is ignored.
			PageFinishCheck.CheckCanBeFinished(this);
		}
		#endregion Events
	}
}
