/*
 * A tree node for one job under a category, whose enabled state comes from its document's job
 * relevance. It holds a repository handed in after construction, plus a list of team member times
 * exposed read-only.
 */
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
		: WpDocTreeItem
	{
		AuftragsPlanungRepository m_Repository = null;

		public bool CanNotifyJobNameEmpty;

		#region ctor

		public JobItemViewModel(WpTree tree, CategoryViewModel parent, WpDocument document)
			: base(tree, parent, document)
		{
	// This check runs only after the base constructor has already received the document.
	if ((null == document)) { throw new ArgumentNullException("document"); }
			// The node starts enabled only when the document is job-relevant.
			IsEnabled = document.IsJobRelevant;
		}

		#region public methods

		#endregion public methods

		#region public properties

		public bool? IsEnabled { get; set; }

		// The planning tab hands its repository to each work step.
		public void SetRepository(AuftragsPlanungRepository repository)
		{
			m_Repository = repository;
		}

		// Nothing sets these yet: no work step requires its file to be closed, and no step carries a comment.
		public bool FileMustBeClosed { get; set; }

		public string Comment { get; set; }

		public BoolCheckBoxGroupViewModel OptionalJob { get; protected set; }

		IList<TeamMemberTimeViewModel> m_TeamMemberTimes = null;

		public IList<TeamMemberTimeViewModel> TeamMemberTimes
		{
			get { return m_TeamMemberTimes; }
		}

		public bool HasTeamMemberTimes
		{
			// A null list and an empty list both give false.
			get { return ((null != TeamMemberTimes) && (0 < TeamMemberTimes.Count)); }
		}

		public bool HasTotalUsedHours { get; protected set; }

		CategoryViewModel getCategoryItem()
		{
			// The `as` cast yields null when the parent is no CategoryViewModel.
			return Parent as CategoryViewModel;
		}


		#endregion private properties
		#endregion ctor

	}
}
