using System.Collections;

namespace Vallara.SQLBase.Data
{
	internal partial class SQLBaseErrorMap
	{
		/// <summary>
		/// Keyed by SQLBaseError values.
		/// </summary>
		private Hashtable _map;

		public string ErrorCodeToString(SQLBaseError error)
		{
			return ErrorCodeToString((int)error);
		}
		
		// This method find the error description for the given error code returned from sqlbase.
		// Returns empty string if error is not found in the error descriptionis hash table
		public string ErrorCodeToString(int error)
		{
			// Keys are SQLBaseError values, so the int is cast before lookup; an unknown code
			// falls back to an empty string.
			if(!_map.ContainsKey((SQLBaseError)error)) return string.Empty;
			return (string)_map[(SQLBaseError) error];
		}
	}
}
