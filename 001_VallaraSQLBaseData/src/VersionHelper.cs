using System.Data;
using System.Text;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// What the server's version (connect reply cdmbev, packed as major * 1000 + minor * 100 +
    /// build * 10, so 12.1.0 is 12100) allows, and how values are sent to it.
    /// </summary>
    internal class VersionHelper
    {
        public VersionHelper(int versionNumber)
        {
            VersionNumber = versionNumber;
        }

        public int VersionNumber { get; }

        /// <summary>Name-value commands (CMD=...) are taken from 11.7 on.</summary>
        public bool AcceptsNVC => VersionNumber >= 11700;

        /// <summary>Process numbers in server information are two bytes from 11.0 on.</summary>
        public bool HasTwoByteProcessforGSI => VersionNumber >= 11000;

        /// <summary>Text longer than this many bytes is bound as a long value.</summary>
        public int MaxNonLongStringLength => 254;

        /// <summary>Unicode (NCHAR, NVARCHAR, LONG NVARCHAR) columns exist from 11.0 on.</summary>
        public bool HasLongNVarchar()
        {
            return VersionNumber >= 11000;
        }

        /// <summary>The command text as the compile message carries it.</summary>
        public byte[] ConvertSqlText(string sql)
        {
            return DataConverter.Encoding.Default.GetBytes(sql.Replace(System.Environment.NewLine, "\n"));
        }

        /// <summary>
        /// The program data type of a bind value, matching the bytes that
        /// SQLBaseParameter.CurrentObjectToByteArray makes of it.
        /// </summary>
        public byte DbTypeToProgramType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.String:
                case DbType.StringFixedLength:
                    return (byte)(HasLongNVarchar() ? SQLBasePDType.SQLPSTRW : SQLBasePDType.SQLPSTR);
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                    return (byte)SQLBasePDType.SQLPSTR;
                case DbType.Date:
                    return (byte)SQLBasePDType.SQLPDTE;
                case DbType.Time:
                    return (byte)SQLBasePDType.SQLPTIM;
                case DbType.DateTime:
                case DbType.DateTime2:
                    return (byte)SQLBasePDType.SQLPDTM;
                case DbType.Binary:
                case DbType.Guid:
                    return (byte)SQLBasePDType.SQLPBIN;
                case DbType.Byte:
                    return (byte)SQLBasePDType.SQLPUCH;
                default:
                    // Numbers, booleans, currency and decimals go as their text.
                    return (byte)SQLBasePDType.SQLPNUM;
            }
        }

        /// <summary>Unicode text is UTF-16LE where the server has unicode columns; all else the default encoding.</summary>
        public Encoding GetEncoderForType(DbType dbType)
        {
            bool unicode = dbType == DbType.String || dbType == DbType.StringFixedLength;
            return unicode && HasLongNVarchar() ? DataConverter.Encoding.Unicode : DataConverter.Encoding.Default;
        }
    }
}
