/*
 * Holds one bound input value for a SQLBase command and turns it into the bytes sent to the
 * server. Setting Value or DbType, through a constructor or a property, runs SetValueDataType and
 * setTypeSize. Together they infer a DbType from the CLR value when none was given and fill a
 * default Size. CurrentObjectToByteArray then converts the value according to DbType, mostly into
 * text formatted with a fixed en-US culture, using encoders from the VersionHelper of the owning
 * command's connection. That means conversion needs m_cmd and its Connection to be set. IsLong
 * uses the same length logic to decide whether a value must be sent as long data.
 */
using System;
using System.Globalization;
using System.Data;
using System.Data.Common;
using System.Text;
using Vallara.SQLBase.Data.MessageLayer;
using System.Runtime.InteropServices;
using System.IO;

namespace Vallara.SQLBase.Data
{
    [ComVisible(false)]
    public class SQLBaseParameter : DbParameter, ICloneable
    {
        /// <summary>
        /// Object acts as "no type chosen yet": SetValueDataType infers a type from the value only
        /// while this is still Object, so a DbType given before the value takes precedence.
        /// </summary>
        private DbType m_dbType = DbType.Object;
        private bool m_fNullable;
        private byte m_precision;
        private byte m_scale;
        /// <summary>
        /// Zero means no size yet; setTypeSize fills a default only while this is zero, and
        /// assigning a DBNull value resets it to zero.
        /// </summary>
        private int m_size;
        private string m_sParamName;
        /// <summary>
        /// Name as written in the query text; cleared whenever ParameterName changes, after which
        /// ParameterNameInQuery falls back to the trimmed name.
        /// </summary>
        private string m_sParamNameQuery;
        private string m_sSourceColumn;
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;
        private object m_value;

        /// <summary>
        /// Within this class only the SQLBaseParameter(SQLBaseCommand) constructor assigns this;
        /// Version, and so every byte conversion, throws unless it and its Connection are set.
        /// </summary>
        internal SQLBaseCommand m_cmd;
        // This is the collection to which we belong (if any)
        private SQLBaseParameterCollection parent;

        private bool sourceColumnNullMapping;

        /// <summary>
        /// Set through SetIsLong; when true, IsLong reports true whatever the value is.
        /// </summary>
        private bool m_isLong;


        public SQLBaseParameter()
        {
        }

        public SQLBaseParameter(SQLBaseCommand cmd)
        {
            m_cmd = cmd;
        }

        // This constructor is used by commands to send raw parameters to the server.
        public SQLBaseParameter(int value)
        {
            // some special known parameter
            m_sParamName = "?";
            m_value = value;
            SetValueDataType(value);
        }

        /// <summary>
        /// setTypeSize runs before any value exists, so String and AnsiString parameters created
        /// here keep Size 0.
        /// </summary>
        public SQLBaseParameter(string parameterName, DbType dbType)
        {
            m_sParamName = parameterName;
            m_dbType = dbType;
            setTypeSize(m_dbType);
        }

        public SQLBaseParameter(string parameterName, object value)
        {
            m_sParamName = parameterName;
            m_value = value;
            SetValueDataType(value);
        }

        /// <summary>
        /// Order matters: setTypeSize runs while m_value is still null, and SetValueDataType then
        /// skips inference because DbType is no longer Object. For example, ("p", DbType.String,
        /// "abc") ends with Size 0, not 3.
        /// </summary>
        public SQLBaseParameter(string parameterName, DbType dbType, object value)
        {
            m_sParamName = parameterName;
            m_dbType = dbType;
            setTypeSize(m_dbType);
            m_value = value;
            SetValueDataType(value);
        }

        /// <summary>
        /// The size is assigned after setTypeSize, so it replaces the type default; for example,
        /// Int32 with size 10 ends with Size 10, not 4.
        /// </summary>
        public SQLBaseParameter(string parameterName, DbType dbType, int size)
        {
            m_sParamName = parameterName;
            m_dbType = dbType;
            setTypeSize(m_dbType);
            m_size = size;
        }

        public SQLBaseParameter(string parameterName, DbType dbType, string sourceColumn)
        {
            m_sParamName = parameterName;
            m_dbType = dbType;
            setTypeSize(m_dbType);
            m_sSourceColumn = sourceColumn;
        }

        public SQLBaseParameter(string parameterName, DbType dbType, string sourceColumn, object value)
        {
            m_sParamName = parameterName;
            m_dbType = dbType;
            setTypeSize(m_dbType);
            m_sSourceColumn = sourceColumn;
            m_value = value;
            SetValueDataType(value);
        }

        public SQLBaseParameter(string parameterName, DbType dbType, int size, string sourceColumn)
        {
            m_sParamName = parameterName;
            m_dbType = dbType;
            setTypeSize(m_dbType);
            m_size = size;
            m_sSourceColumn = sourceColumn;
        }

        // Base property overrides

        public override DbType DbType
        {
            get { return m_dbType; }
            // setTypeSize acts only while Size is zero, so changing an Int32 parameter (Size 4) to
            // Int64 keeps Size 4.
            set
            {
                m_dbType = value;
                setTypeSize(m_dbType);
            }
        }

        public override ParameterDirection Direction
        {
            // Only input parameters exist: the getter always reports Input, and the setter throws
            // NotSupportedException for Output, InputOutput or ReturnValue.
            get
            {
                // Assume that all parameters are input parameters.
                return ParameterDirection.Input;
            }
            set
            {
                if (value != ParameterDirection.Input)
                {
                    throw new NotSupportedException("Unsupported parameter direction: " + value + ".");
                }
            }
        }

        public override bool IsNullable
        {
            get { return m_fNullable; }
            set { m_fNullable = value; }
        }

        public bool IsUnicode
        {
            // True for DbType.String, and for DbType.Binary when the value is a string; every
            // other type reports false.
            get
            {
                if (m_dbType == DbType.String)
                {
                    return true;
                }

                if (m_dbType == DbType.Binary && Type.GetTypeCode(m_value.GetType()) == TypeCode.String)
                {
                    return true;
                }


                return false;
            }
        }

        public override string ParameterName
        {
            get { return m_sParamName; }
            // Clearing the query name makes ParameterNameInQuery derive it again from the new
            // name.
            set
            {
                m_sParamName = value;
                m_sParamNameQuery = string.Empty;
            }
        }

        public override byte Precision
        {
            get { return m_precision; }
            set { m_precision = value; }
        }

        public override byte Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        public override int Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public override string SourceColumn
        {
            get { return m_sSourceColumn; }
            set { m_sSourceColumn = value; }
        }


        public override bool SourceColumnNullMapping
        {
            get { return sourceColumnNullMapping; }
            set { sourceColumnNullMapping = value; }
        }

        public override DataRowVersion SourceVersion
        {
            get { return m_sourceVersion; }
            set { m_sourceVersion = value; }
        }

        public override object Value
        {
            get { return m_value; }
            // A null value is stored as DBNull.Value and Size drops to 0; a non-null value changes
            // DbType only if it is still Object.
            set
            {
                m_value = value;
                SetValueDataType(value);
            }
        }

        //
        // Accessor properties used internally
        //
        internal byte[] ParameterNameByteArray
        {
            // Reads m_sParamNameQuery directly rather than ParameterNameInQuery, so it reflects
            // only a query name that was explicitly assigned, without the trimmed-name fallback.
            get { return util.toByteArray(m_sParamNameQuery); }
        }

        internal string ParameterNameInQuery
        {
            get
            {
                if (!string.IsNullOrEmpty(m_sParamNameQuery))
                {
                    return m_sParamNameQuery;
                }

                return ParameterNameTrimmed;
            }
            set { m_sParamNameQuery = value.Trim(); }
        }

        internal string ParameterNameTrimmed
        {
            // TrimStart removes every leading ':' and '@' character in any mix; for example, "@:x"
            // becomes "x".
            get { return m_sParamName.TrimStart(':', '@'); }
        }

        internal SQLBaseParameterCollection Parent
        {
            get { return parent; }
            set { parent = value; }
        }


        /// <summary>
        /// Supplies the encoders used by CurrentObjectToByteArray and DateTimeToByteArray, and
        /// throws InvalidOperationException when there is no command or the command has no
        /// connection.
        /// </summary>
        internal VersionHelper Version
        {
            get
            {
                if (m_cmd == null || m_cmd.Connection == null)
                {
                    throw new InvalidOperationException(
                        "Cannot get VersionHelper for SQLbaseParameter object if no command or associated connection object information exists");
                }

                return m_cmd.Connection.Version;
            }
        }

        // Based object overrides

        public SQLBaseParameter Clone()
        {
            // Copies name, type, value, source column and source version only. Because the value
            // passes through this constructor while Size is still zero, the clone gets the type
            // default: an Int32 original with Size 10 clones with Size 4.
            var clone = new SQLBaseParameter(ParameterName, DbType, Value)
            {
                Direction = Direction,
                SourceColumn = SourceColumn,
                SourceVersion = SourceVersion
            };

            return clone;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public override void ResetDbType()
        {
            // The type cannot be reset to inference; to change it, assign DbType explicitly.
            throw new NotSupportedException("ResetDbType is not supported.");
        }

        internal void AfterExecuteUnpackBound()
        {
        }

        /// <summary>
        /// A DBNull value is reported through isNull, with the zero-filled buffer produced by
        /// BindNullParameter.
        /// </summary>
        internal void BeforeExecutePackForBind(out byte[] valueAsBytes, out int length, out bool isNull)
        {
            isNull = false;

            if (BindNullParameter(out valueAsBytes, out length))
            {
                isNull = true;
                return;
            }

            valueAsBytes = null;
            length = 0;
        }

        internal bool BindAnsiString(out byte[] valueAsBytes, out int length)
        {
            valueAsBytes = null;
            length = 0;
            return false;
        }

        internal bool BindBinary(out byte[] valueAsBytes, out int length)
        {
            valueAsBytes = null;
            length = 0;
            return false;
        }

        /// <summary>
        /// For a DBNull value this yields Size zero bytes. Since assigning DBNull through Value
        /// resets Size to 0, the buffer is empty unless Size is set afterwards; for example, Value
        /// = DBNull and then Size = 8 gives 8 zero bytes.
        /// </summary>
        internal bool BindNullParameter(out byte[] valueAsBytes, out int length)
        {
            if (m_value == DBNull.Value)
            {
                valueAsBytes = new byte[Size];
                length = Size;
                return true;
            }
            else
            {
                valueAsBytes = null;
                length = 0;
                return false;
            }
        }


        /// <summary>
        /// String types are measured in characters times a per-character width (2 for String and
        /// StringFixedLength, 1 for the Ansi types), not in encoded bytes; for example, "héllo" as
        /// String counts as 10. Other types use the length of their converted bytes, which needs
        /// Version.
        /// </summary>
        private long GetColumnDataLengthAsBytes()
        {
            if (Value == null || Value == DBNull.Value)
                return 0;

            var nCharSize = 1;

            long lngTextLen = 0;
            switch (DbType)
            {
                case DbType.AnsiString:
                case DbType.String:
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength:
                    //do the double byte string Unicode State variable check here
                    if (DbType == DbType.String || DbType == DbType.StringFixedLength)
                        nCharSize = 2;

                    // Have to handle strings separately here since string.Length for Japanese will be number of actual characters in the source not number of bytes
                    if (Value is string)
                        lngTextLen = (Value as string).Length;
                    else if (Value is char[])
                        lngTextLen = (Value as char[]).Length;
                    else
                    {
                        // Values of a string type that are neither string nor char[] fall back to
                        // their converted byte length, which the return below still multiplies by
                        // the character width.
                        lngTextLen = (CurrentObjectToByteArray()?.Length) ?? 0;
                    }

                    return lngTextLen * nCharSize;
            }

            return (CurrentObjectToByteArray()?.Length) ?? 0;
        }

        internal byte[] CurrentObjectToByteArray()
        {
            if (Value == null || Value == DBNull.Value)
                return null;

            byte[] valueAsBytes = null;
            BinaryWriter writer = null; 
            // The encoder is fetched before the switch, so every non-null value needs a command
            // with a connection, even Guid or Binary values that never use it.
            var encoder = Version.GetEncoderForType(DbType);
            switch (DbType)
            {
                case DbType.Date:
                case DbType.DateTime:
                case DbType.Time:
                case DbType.DateTime2:
                    return DateTimeToByteArray();
                case DbType.Double:
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                case DbType.Single:
                case DbType.UInt16:
                case DbType.UInt32:
                case DbType.UInt64:
                case DbType.VarNumeric:
                    // Numbers are sent as text rather than binary; for example, Int32 1234 becomes
                    // "1234", while Single and Double use round-trip "R" formatting so they parse
                    // back to the same value.
                    return util.toByteArray(getStringOfValue(m_value, m_dbType));
                case DbType.Boolean:
                    // Booleans are sent as the text of a short: true becomes "1" and false becomes
                    // "0".
                    short i = (short)((bool)Value ? 1 : 0);
                    return util.toByteArray(getStringOfValue(i, m_dbType));
                case DbType.String:
                case DbType.StringFixedLength:
                    if (Value is char[])
                        return encoder.GetBytes((char[])Value);
                    if (Value is char)
                        return encoder.GetBytes(new[] {(char)Value});
                    // Environment.NewLine is replaced with "\n" before encoding, so on Windows
                    // "a\r\nb" is sent as "a\nb". char and char[] values are encoded without this
                    // replacement.
                    return encoder.GetBytes(((string)Value).Replace(Environment.NewLine, "\n"));
                case DbType.Guid:
                    // Guids are sent as the 16 bytes returned by Guid.ToByteArray, with no text
                    // conversion.
                    return ((Guid)Value).ToByteArray();
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                    if (Value is char[])
                        return encoder.GetBytes((char[])Value);
                    if (Value is char)
                        return encoder.GetBytes(new[] {(char)Value});
                    return encoder.GetBytes(((string)Value).Replace(Environment.NewLine, "\n"));
                case DbType.Binary:
                    // char[] and string under Binary go through util.toByteArray instead of an
                    // encoder. Any other value is cast to byte[].
                    if (m_value.GetType() == typeof(char[]))
                        valueAsBytes = util.toByteArray((char[])m_value);
                    else if (m_value is string)
                        valueAsBytes = util.toByteArray((string)m_value);
                    else
                        valueAsBytes = (byte[])m_value;
                    return valueAsBytes;
                case DbType.Byte:
                    // The BinaryWriter writes into a MemoryStream that wraps this one-byte array,
                    // so valueAsBytes holds the written byte.
                    GetWriter(1, out writer, out valueAsBytes);
                    writer.Write((byte)Value);
                    return valueAsBytes;
                case DbType.Currency:
                case DbType.Decimal:
                    return util.toByteArray(getStringOfValue(m_value, m_dbType));
                default:
                    // Object, which getTypeOfValue infers for unrecognised values, and every
                    // DbType not listed above end here.
                    throw new SQLBaseException("Value is of invalid data type.");
            }
        }

        /// <summary>
        /// Produces a four-digit year, month and day joined by dashes, then a 24-hour hour, minute,
        /// second and six fractional digits joined by dots. The DateTime encoder is used for Date,
        /// Time and DateTime2 as well, and Value must be a DateTime.
        /// </summary>
        internal byte[] DateTimeToByteArray()
        {
            var dtval = (DateTime)Value;
            var st = dtval.ToString("yyyy-MM-dd HH.mm.ss.ffffff");
            return Version.GetEncoderForType(DbType.DateTime).GetBytes(st);
        }

        internal void SetIsLong(bool isLong)
        {
            m_isLong = isLong;
        }

        internal bool IsLong(VersionHelper versionHelper)
        {
            var columnLength = GetColumnDataLengthAsBytes();

            // Only String and AnsiString are compared with the limit; the length comes from the
            // command's own Version conversions, not from the versionHelper argument.
            return m_isLong || m_dbType == DbType.Binary || Value != null && Value != DBNull.Value &&
                   (m_dbType == DbType.String || m_dbType == DbType.AnsiString) &&
                   columnLength > versionHelper.MaxNonLongStringLength;
        }

        /// <summary>
        /// Reads the text form that DateTimeToByteArray writes: a space separates a dash-separated
        /// date from a dot-separated time. A single part counts as a date if it contains a dash and
        /// as a time otherwise. Parts that are absent keep DateTime.MinValue's date and zero time,
        /// and null or empty text gives DateTime.MinValue.
        /// </summary>
        internal DateTime StringToDateTime(string asString)
        {
            if (string.IsNullOrEmpty(asString))
                return DateTime.MinValue;

            var dateTimeParts = asString.Split(' ');
            string[] leftHalf = null;
            string[] rightHalf = null;


            var year = DateTime.MinValue.Year;
            var month = DateTime.MinValue.Month;
            var day = DateTime.MinValue.Day;

            var hour = 0;
            var minute = 0;

            var second = 0;
            var millisecond = 0;
            
            if (dateTimeParts.Length < 0)
                throw new SQLBaseException("Internal error:  Invalid format for DateTime buffer.");

            // We expect to have both date and time
            if (dateTimeParts.Length == 2)
            {
                leftHalf = dateTimeParts[0].Split('-');
                rightHalf = dateTimeParts[1].Split('.');
            }
            else if (dateTimeParts.Length == 1)
            {
                // Time or date only
                if (asString.Contains("-"))
                    leftHalf = asString.Split('-');
                else
                    rightHalf = asString.Split('.');
            }

            if (leftHalf != null)
            {
                if (leftHalf.Length > 0)
                    year = int.Parse(leftHalf[0]);
                if (leftHalf.Length >= 1)
                    month = int.Parse(leftHalf[1]);
                if (leftHalf.Length >= 2)
                    day = int.Parse(leftHalf[2]);
            }

            if (rightHalf != null)
            {
                if (rightHalf.Length > 0)
                    hour = int.Parse(rightHalf[0]);
                if (rightHalf.Length >= 1)
                    minute = int.Parse(rightHalf[1]);

                if (rightHalf.Length >= 2)
                    second = int.Parse(rightHalf[2]);
                if (rightHalf.Length >= 4)
                    millisecond = int.Parse(rightHalf[3].Substring(0, 3));
            }

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        /// <summary>
        /// Normalises null to DBNull, stored back into m_value. DBNull clears Size and keeps the
        /// current DbType. Any other value sets DbType and a default Size only while DbType is
        /// still Object; for example, new SQLBaseParameter("p", 5L) becomes Int64 with Size 8.
        /// </summary>
        private void SetValueDataType(object value)
        {
            if (value == null)
            {
                m_value = DBNull.Value;
                value = DBNull.Value;
            }

            if (value == DBNull.Value)
            {
                m_size = 0;
                return;
            }

            // Do we set the DbType
            if (m_dbType == DbType.Object)
            {
                m_dbType = getTypeOfValue(value);
                setTypeSize(m_dbType);
            }
        }

        /// <summary>
        /// Formatting uses the en-US culture, so the decimal separator is "." whatever the thread
        /// culture; for example, 1.5m becomes "1.5". Types not listed fall back to plain ToString.
        /// </summary>
        private string getStringOfValue(object val, DbType dbtype)
        {
            switch (dbtype)
            {
                case DbType.Int16:
                    return Convert.ToInt16(val).ToString(USCultureInfo);
                case DbType.Int32:
                    return Convert.ToInt32(val).ToString(USCultureInfo);
                case DbType.Int64:
                    return Convert.ToInt64(val).ToString(USCultureInfo);
                case DbType.Single:
                    return Convert.ToSingle(val).ToString("R", USCultureInfo); // Roundtrip formatting
                case DbType.Double:
                    return Convert.ToDouble(val).ToString("R", USCultureInfo); // Roundtrip formatting
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric:
                    return Convert.ToDecimal(val).ToString(USCultureInfo);
                case DbType.Date:
                case DbType.DateTime:
                case DbType.Time:
                    return Convert.ToDateTime(val).ToString(USCultureInfo);
                default:
                    return val.ToString();
            }
        }

        /// <summary>
        /// byte[] and char[] map to Binary, and other objects to Object, which conversion later
        /// rejects. Byte and the unsigned integer types throw here, so they can be used only by
        /// setting DbType before the value.
        /// </summary>
        private DbType getTypeOfValue(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Empty:
                    throw new SQLBaseException("Value is of invalid data type.");
                case TypeCode.Object:
                    return value is byte[] || value is char[] ? DbType.Binary : DbType.Object;
                case TypeCode.DBNull:
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    throw new SQLBaseException("Value is of invalid data type.");
                case TypeCode.Boolean:
                    return DbType.Boolean;
                case TypeCode.Char:
                    // Char infers String, which converts a single char. SByte infers Int16.
                    return DbType.String;
                case TypeCode.SByte:
                    return DbType.Int16;
                case TypeCode.Int16:
                    return DbType.Int16;
                case TypeCode.Int32:
                    return DbType.Int32;
                case TypeCode.Int64:
                    return DbType.Int64;
                case TypeCode.Single:
                    return DbType.Single;
                case TypeCode.Double:
                    return DbType.Double;
                case TypeCode.Decimal:
                    return DbType.Decimal;
                case TypeCode.DateTime:
                    return DbType.DateTime;
                case TypeCode.String:
                    return DbType.String;
                default:
                    throw new SQLBaseException("Value is of unknown data type.");
            }
        }

        private void GetWriter(int length, out BinaryWriter bw, out byte[] array)
        {
            // The MemoryStream wraps this fixed-length array, so bytes written through bw land
            // directly in array.
            array = new byte[length];
            var mstr = new MemoryStream(array);

            bw = new BinaryWriter(mstr);
        }

        private void setTypeSize(DbType dbtype)
        {
            // Defaults apply only while Size is zero. Byte and Boolean get 1, Int16 2, Int32 and
            // Single 4, Decimal, Double and Int64 8, and DateTime 10. String and AnsiString take
            // the current string's character count or byte array length, and stay 0 when there is
            // no value yet.
            if (m_size == 0)
            {
                switch (dbtype)
                {
                    case DbType.Byte:
                    case DbType.Boolean:
                        m_size = 1;
                        break;
                    case DbType.Int16:
                        m_size = 2;
                        break;
                    case DbType.Int32:
                    case DbType.Single:
                        m_size = 4;
                        break;
                    case DbType.Decimal:
                    case DbType.Double:
                    case DbType.Int64:
                        m_size = 8;
                        break;
                    case DbType.DateTime:
                        m_size = 10;
                        break;
                    case DbType.AnsiString:
                    case DbType.String:
                        if (m_value is string)
                            m_size = ((string)m_value).Length;
                        else if (m_value is byte[])
                            m_size = ((byte[])m_value).Length;
                        break;
                }
            }
        }

        /// <summary>
        /// useUserOverride is false, so formats for numbers and dates ignore the machine's
        /// customised regional settings.
        /// </summary>
        private static readonly CultureInfo USCultureInfo = new CultureInfo("en-US", false);
    }
}
