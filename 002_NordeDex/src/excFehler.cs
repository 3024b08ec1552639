/*
 * Exception that keeps its message in a public field and also passes message and inner exception
 * to the base class.
 */
using System;

namespace NordeDex
{
	public class excFehler : Exception
	{
		public string sMessage;

		public excFehler(string sMessage, Exception embedException) : base(sMessage, embedException)
		{
			this.sMessage = sMessage;
		}
	}
}
