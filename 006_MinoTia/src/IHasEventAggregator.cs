using Microsoft.Practices.Prism.Events;


namespace MinoTia
{
	/// <summary>
	/// Marks a class that contains an event aggregator, for sending and receiving events.
	/// </summary>
	public interface IHasEventAggregator
	{
		/// <summary>
		/// Gets or sets the event aggregator.
		/// </summary>
		IEventAggregator EventAggregator { get; set; }
	}
}
