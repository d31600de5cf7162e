/*
 * Event data pairing an event manager with a channel number, both fixed at construction and
 * read-only outside.
 */
using System;

namespace Events
{
	public class OpenChannelEventArgs : EventArgs
	{
		public OpenChannelEventArgs( EventManager channelManager, int channelID )
		{
			ChannelManager = channelManager;
			ChannelID = channelID;
		}

		public EventManager ChannelManager	{ get; private set; }
		public int ChannelID				{ get; private set; }
	}
}
