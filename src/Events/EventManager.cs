/*
 * Abstract base whose subclasses control event saving and remove interim events.
 */
namespace Events
{
	public abstract class EventManager
	{
		public abstract bool SaveAllEvents
		{
			get;
			set;
		}

		public abstract bool HasPersistentEvents { get; }

		public abstract void RemoveInterimEvents();
	}
}
