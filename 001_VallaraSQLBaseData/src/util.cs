using System;
using System.Data;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// Text helpers of the messages and commands. Request strings use the client's default
    /// encoding.
    /// </summary>
    internal static class util
    {
        public static byte[] toByteArray(string text)
        {
            return DataConverter.Encoding.Default.GetBytes(text);
        }

        public static byte[] toByteArray(char[] chars)
        {
            return DataConverter.Encoding.Default.GetBytes(chars);
        }

        public static string toString(byte[] bytes, int length)
        {
            return DataConverter.Encoding.Default.GetString(bytes, 0, length);
        }

        /// <summary>0 when the two are equal, ignoring case, width and kana type.</summary>
        public static int cultureAwareCompare(string strA, string strB)
        {
            return GlobalizationHelper.CultureAwareCompare(strA, strB) ? 0 : 1;
        }

        /// <summary>
        /// The text of the stored procedure that a command names (its first word after an
        /// EXECUTE, EXEC or RETRIEVE verb), or null when there is none of that name.
        /// </summary>
        public static string GetProcedureBody(string commandText, SQLBaseConnection connection)
        {
            string[] words = commandText.Trim().Split(new[] { ' ', '\t', '\r', '\n', '(' }, StringSplitOptions.RemoveEmptyEntries);
            int index = words.Length > 1 && Array.IndexOf(new[] { "EXECUTE", "EXEC", "RETRIEVE" }, words[0].ToUpperInvariant()) >= 0 ? 1 : 0;
            if (words.Length <= index)
                return null;

            using (var command = new SQLBaseCommand("SELECT TEXT FROM SYSSQL.SYSCOMMANDS WHERE TYPE = 'P' AND NAME = :1", connection))
            {
                command.Parameters.Add(new SQLBaseParameter("1", DbType.AnsiString, (object)words[index]));
                object body = command.ExecuteScalar();
                return body == null || body == DBNull.Value ? null : body.ToString();
            }
        }
    }
}
