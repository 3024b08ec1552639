/*
 * Decides whether an SQLBaseType counts as numeric. Boolean and the date/time types are included.
 */
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.Extensions {
	internal static class EnumExtensions {
		public static bool IsNumeric(this SQLBaseType type) {
			switch(type) {
				case SQLBaseType.Integer:
				case SQLBaseType.Smallint:
				case SQLBaseType.Float:
				case SQLBaseType.Decimal:
				case SQLBaseType.Money:
				case SQLBaseType.Double:
				case SQLBaseType.Boolean:
					return true;
				#region Date/Time
				// Date, time and timestamp types also count as numeric here.
				case SQLBaseType.Date:
				case SQLBaseType.Time:
				case SQLBaseType.Timestamp:
					return true;
				#endregion Date/Time
				// Any type not listed above, including unlisted values, is not numeric.
				default:
					return false;
			}
		}
	}
}
