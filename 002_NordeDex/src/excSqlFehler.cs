/*
 * An exception carrying an SQL error message and the exception that caused it.
 */
namespace NordeDex
{
	using System;

	public class excSqlFehler : System.Exception
	{
		public string sMessage;

		public excSqlFehler(string sMessage, Exception embedException) 
			: base(sMessage, embedException)
		{
			this.sMessage=sMessage;
		}
	}
}
