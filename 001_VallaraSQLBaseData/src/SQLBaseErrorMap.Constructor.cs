using System;
using System.Collections;

namespace Vallara.SQLBase.Data
{
	internal partial class SQLBaseErrorMap
	{
		/// <summary>
		/// Each error's resource key in Properties.SQLBaseErrors is its name.
		/// </summary>
		public SQLBaseErrorMap()
		{
			_map = new Hashtable();
			foreach (SQLBaseError error in Enum.GetValues(typeof(SQLBaseError)))
			{
				_map[error] = error.ToString();
			}
		}
	}
}
