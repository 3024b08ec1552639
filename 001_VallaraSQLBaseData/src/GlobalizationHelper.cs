/*
 * Tests two strings for equality under the current culture, ignoring case, character width and
 * kana type, and returns true when they match.
 */
namespace Vallara.SQLBase.Data
{
	internal class GlobalizationHelper
	{
		private GlobalizationHelper()
		{
		}

		public static bool CultureAwareCompare(string strA, string strB)
		{
			if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare(strA, strB, System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreWidth | System.Globalization.CompareOptions.IgnoreKanaType) != 0)
				return false;
			else
				return true;
		}
	}
}
