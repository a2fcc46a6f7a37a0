using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using GarlaLio.Commands;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Helpers.ViewModel;
using GarlaLio.MVVM.Trees;

using MinoTia;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
	public partial class JobItemViewModel
	{
		public void Init(AuftragsPlanungRepository repository)
		{
	// Null is rejected here, so the later null check on repository always passes.
	if ((null == repository)) { throw new ArgumentNullException("repository"); }

			if (null != repository)
			{
				if (DocumentType.JOB != Document.DocumentType)
				{
		// Non-job documents get an empty list, so the totals and loops never meet a null list.
		m_TeamMemberTimes = new List<TeamMemberTimeViewModel>();
				}
				else
				{
					List<TimeManagementItem> timeItems = repository.GetTimeItems(Document);
					m_TeamMemberTimes = new List<TeamMemberTimeViewModel>(timeItems.Count);
					for (int nItemNo = 0; nItemNo < timeItems.Count; ++nItemNo)
					{
						TimeManagementItem timeItem = timeItems[nItemNo];
						var teamMemberTime = new TeamMemberTimeViewModel(timeItem, Document);
						teamMemberTime.OnHoursChanged += TeamMemberTime_OnHoursChanged;
						m_TeamMemberTimes.Add(teamMemberTime);
						// Each time item is registered with its view model so the entity
						// repository can map entity to view model.
						repository.GetEntityRepository().AddTimeManagementItem(timeItem, teamMemberTime);
					}
				}
			}
			// m_Repository must be set before HasAssignments runs, because that property reads
			// time items through it.
			m_Repository = repository;

			// OptionalJob is created only when the document has time items, so it may stay null
			// and every use checks for that. Its second argument is false as soon as team member
			// times were loaded.
			if (HasAssignments)
			{
				OptionalJob = new BoolCheckBoxGroupViewModel(IsRelevant, (!HasTeamMemberTimes));
				OptionalJob.SelectionChanged += OptionalJob_SelectionChanged;
				OptionalJob.Disabling += OptionalJob_Disabling;
			}

			Init(repository.GetEntityRepository());

			// Members with a zero hour goal count toward the calculation by default.
			foreach (TeamMemberTimeViewModel item in TeamMemberTimes)
				if (null !=	item && item.SumHoursGoal == 0)
				{
					item.UseForCalculation = true;
				}
		}

		void TeamMemberTime_OnHoursChanged(object sender, double oldHours, double newHours)
		{
			RegisterChanged("Von ..");
			RegisterChanged("Nach..");
		}

		protected void notifyTimeViewChanged()
		{
			foreach (TeamMemberTimeViewModel timeItem in TeamMemberTimes)
			{
				timeItem.NotifyHoursChanged();
			}
		}

		protected void OptionalJob_SelectionChanged(bool? newValue)
		{
			bool isRelevant = (true == newValue);
			if (Document.Relevant != isRelevant)
			{
				Document.Relevant = isRelevant;
				IsEnabled = isRelevant;
				RegisterChanged();
				RegisterChanged("Ausgewählt");
				OnIsRelevantChanged(EventArgs.Empty);
			}

			if (isRelevant)
			{
				// A replacement job that has just become relevant asks whether the optional
				// selection should be removed.
				if (AuftragsPlanungRepository.IsReplacement(JobName))
				{
					removeOptionalJobSelection();
				}
			}
		}

		public void SynchronizeParent(bool relevant)
		{
			CategoryViewModel category = getCategoryItem();

			if (null != category)
			{
				if (DocumentType.CATEGORY == category.Document.DocumentType)
				{
					if (category.Document.Relevant != relevant)
					{
						// A category is switched on by any relevant job, but only switched off
						// once every tree child is irrelevant, so one job dropping out never
						// clears a category that another job still needs.
						if (relevant || category.Children.OfType<WpDocTreeItem>().All(item => false == item.Document.Relevant))
						{
				category.Document.Relevant = relevant;
						}
					}
				}
			}
		}
		DelegateCommand m_DeleteCommand = null;
		public DelegateCommand Delete
		{
			get
			{
				if (null == m_DeleteCommand)
				{
					m_DeleteCommand = new DelegateCommand(deleteCommandAction);
				}

				return m_DeleteCommand;
			}
		}

		public bool IsDocumentUsedInBilanz
		{
			get
			{
				return ((Document.IsDocumentUsedInBilanz == DocumentUsedInBilanz.CALC) ||
						(Document.IsDocumentUsedInBilanz == DocumentUsedInBilanz.MATERIAL) ||
						(Document.IsDocumentUsedInBilanz == DocumentUsedInBilanz.PREPAYMENT));
			}
		}

		public bool IsAccountingReportEnabled
		{
			get
			{
				return m_Repository.AccountingLoaded;
			}
		}

		bool? m_HasAssignments = null;

		public bool HasAssignments
		{
			get
			{
				// Assignments are read from the repository once and cached; later changes to the
				// time items do not update this value.
				if (false == m_HasAssignments.HasValue)
				{
		m_HasAssignments = m_Repository.GetTimeItems(Document).Any();
				}

				return m_HasAssignments.Value;
			}
		}

		public bool CanResetName => Document.CanReset;
		public void NotifyJobChanged()
		{
			RegisterChanged();
			RegisterChanged("Ausgewählt");
		}

		public string JobName
		{
			get { return Document.Name; }

			set
			{
				var oldName = Document.Name;
				Document.Name = value;

				bool oldNameIsReplacement = AuftragsPlanungRepository.IsReplacement(oldName);
				bool newNameIsReplacement = AuftragsPlanungRepository.IsReplacement(value);

				var title = getCategoryItem()?.Document.Name;

				if (!((string.IsNullOrWhiteSpace(title)) || (string.IsNullOrWhiteSpace(value))))
				{
					// Giving the job its category's name is refused only when the category cannot
					// reset its name. The new name has already been written to Document.Name, so
					// the message handler must put the old name back through Document.OldName.
					if (string.Equals(title.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase) && (false == getCategoryItem().CanResetName))
					{
						notifyReplacementJobName(oldName);
						return;
					}
				}
				RegisterChanged("Bezeichnung");

				if (getCategoryItem().CanResetName)
				{
					getCategoryItem().RegisterChanged("");
				}
				// The optional-job prompt and the relevance refresh run only when the name crosses
				// between a replacement and a normal name. Renames that stay on one side only
				// refresh "Bezeichnung".
				if (oldNameIsReplacement != newNameIsReplacement)
				{
					if (newNameIsReplacement)
					{
						removeOptionalJobSelection();
					}
					RegisterChanged();

					if (IsRelevant)
					{
						SetRelevantRecursive();
						var category = getCategoryItem();
						category?.SelectionHasChanged();
					}
				}
			}
		}

		void removeOptionalJobSelection()
		{
			if (OptionalJob != null)
			{
				bool? newValue = OptionalJob.IsSelected;
				var result = SynMessageBox.Show("Optionale Jobs sind noch nicht angeboten, der Auftrag ist neu und noch nicht gespeichert.\nMöchten Sie jetzt die Auswahl entfernen ?", "Hinweis:", MessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
				// The selection is kept only when the state reads false and the user answers Yes.
				// Any other combination clears it.
				if (!(OptionalJobsEx.GetOptionalJobState(newValue) == false && result == SynMessageBoxResult.YES))
				{
					OptionalJob.IsSelected = false;
				}
			}
		}

		void notifyReplacementJobName(string jobName)
		{
			SynMessageBoxResult result = SynMessageBox.Show($"Die Bezeichnung {jobName} zu entfernen ist noch nicht möglich, weil eine Zuordnung im Arbeitsbericht besteht, \nbzw. nach dem Arbeitsbericht 'ZEITEN' geschrieben wird.",
					"Hinweis:", MessageBoxButtons.OK, SynMessageBoxIcons.Information);
			Document.OldName = jobName;
			if (OptionalJob != null)
			{
				bool? newValue = OptionalJob.IsSelected;
				bool hasValue = false;
				// The selection is set to true when the current state reads false, so a blocked
				// rename leaves the optional job selected.
				if (OptionalJobsEx.GetOptionalJobState(newValue) == hasValue)
				{
					OptionalJob.IsSelected = !hasValue;
				}
			}
		}

		public bool IsDocumentJobOptional => AuftragsPlanungRepository.IsOptionalJob(Document);

		public bool IsWritable => ((false == Document.AccountingLoaded) || Document.AccountingChange);

		public double TotalUsedHours
		{
			get
			{
				return Document.UsedHours;
			}
		}

		public double TotalEstimatedHours
		{
			get
			{
				// The total is the sum of SumHours over all members and is 0 when the list is
				// empty. TotalDifference is used minus this total, so a negative result means
				// estimated hours exceed used hours.
				double SumEstimatedHours = 0;

				foreach (TeamMemberTimeViewModel timeItem in TeamMemberTimes)
				{
					SumEstimatedHours += timeItem.SumHours;
				}
				return SumEstimatedHours;
			}
		}

		public double TotalDifference
		{
			get
			{
				return (TotalUsedHours - TotalEstimatedHours);
			}
		}

		public bool? IsAvailable
		{
			get
			{
		// IsAvailable is null when the job is not activated, and AvailableText then shows "".
		if (Document.IsJobActivated)
		{
			return IsJobUsingAvailableStock;
		}
		else
		{
			bool? result = null;

			return result;
		}
			}
		}

		public bool UseAvailable
		{
			get
			{
		// HasFlag also matches combined values that include MATERIAL.
		if (Document.IsDocumentUsedInBilanz.HasFlag(DocumentUsedInBilanz.MATERIAL))
		{
			return Document.IsJobActivated;
		}
		else
		{
			return false;
		}
			}
		}

		public Thickness BorderThickness
		{
			get
			{
		if (Document.DocumentType == DocumentType.CATEGORY)
		{
			return new Thickness(1.0);
		}
		else
		{
			return new Thickness(12.0, 1.0, 1.0, 1.0);
		}
			}
		}

		public string AvailableText
		{
			get
			{
		bool? hasValue = IsAvailable;
		if (hasValue.HasValue)
		{
			if (!AuftragsPlanungRepository.IsReplacement(JobName))
			{
				double? usedUnits = Document.UsedUnits;
				if (usedUnits.HasValue)
				{
					// UnitType.METRE is scaled by 1000 and CENTIMETRE by 10, so every other unit
					// is taken as already in the base unit; the value is then divided by 1000 for
					// display. Example: 2.5 metres gives 2500, shown as "2.50"; 40 centimetres
					// gives 400, shown as "0.40".
					double result = (double)Document.UsedUnits;
					if (Document.UnitType == UnitType.METRE)
					{
						result *= 1000.0;
					}
					else if (Document.UnitType == UnitType.CENTIMETRE)
					{
						result *= 10.0;
					}

					// Only the first argument after the format string is used by {0:0.00}; the
					// trailing 0 and MidpointRounding are ignored by string.Format.
					return string.Format("Nicht in ProSAP, Admin vorhanden: {0:0.00}", (result / 1000), 0, MidpointRounding.AwayFromZero);
				}

				// The first IsAvailable check already returned "" when there was no value, so from
				// here only the true or false result decides between the texts.
				hasValue = IsAvailable;
				if (hasValue.HasValue && hasValue.Value)
				{
		return "Nicht in ProSAP";
				}
				else if (IsJobUsingAvailableStock)
				{
		return "Aus Admin bezogen";
				}

				return "In ProSAP";
			}
		}

		return "";
			}
		}

		private void deleteCommandAction()
		{
			TemplateTreeViewModel.DeleteJob(Parent, this);
		}
	}
}
