/*
 * Message-only exception whose type marks broadcast errors apart from others.
 */
using System;

namespace Events
{
	public class BroadcastException : Exception
	{
		public BroadcastException( string msg ) : base( msg ) { }
	}
}
