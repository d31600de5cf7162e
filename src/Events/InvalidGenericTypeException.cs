/*
 * Message-only exception whose type marks invalid generic type arguments.
 */
using System;

namespace Events
{
	public class InvalidGenericTypeException : Exception
	{
		public InvalidGenericTypeException( string msg ) : base( msg ) { }
	}
}
