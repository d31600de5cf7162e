/*
 * Event identifier for opening a channel, with a single member.
 */
namespace Events
{
	public enum OpenChannelEvent
	{
		OpenChannel
	}
}
