using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.Extensions {
	internal static class ParameterExtensions {
		/// <summary>
		/// The thousands block of a parameter number tells its kind (see <see cref="Parameter"/>):
		/// 1000s server, 2000s database, 3000s and the client's 6000s cursor, 4000s static,
		/// 5000s router; any other number is global.
		/// </summary>
		public static ParameterType GetParameterType(this ushort parameter) {
			switch(parameter / 1000) {
				case 1: return ParameterType.Server;
				case 2: return ParameterType.Database;
				case 3:
				case 6: return ParameterType.Cursor;
				case 4: return ParameterType.Static;
				case 5: return ParameterType.Router;
				default: return ParameterType.Global;
			}
		}
	}
}
