namespace GarlaLio.MVVM.ViewModel
{
	public abstract partial class WpTabViewModel
	{
		/// <summary>
		/// The tab may be approved (the finish counterpart is Signature.CanBeFinished); nothing reads it yet.
		/// </summary>
		public bool CanBeApproved { get; set; }

		/// <summary>
		/// Bound commands ask again whether they can run.
		/// </summary>
		public void UpdateCommands()
		{
			Close.RaiseCanExecuteChanged();
			Print.RaiseCanExecuteChanged();
			Save.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// The tabbed page reads this tab's finished and approved state again.
		/// </summary>
		public void UpdateStatus()
		{
			NotityIsFinishChanged();
			NotityIsApprovedChanged();
		}
	}
}
