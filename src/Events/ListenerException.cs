/*
 * Message-only exception whose type marks listener errors apart from others.
 */
using System;

namespace Events
{
	public class ListenerException : Exception
	{
		public ListenerException( string msg ) : base( msg ) { }
	}
}
