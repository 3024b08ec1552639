using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using Vallara.SQLBase.Data;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Structures;

namespace Vallara.SQLBase.Data.MessageLayer
{
    /// <summary>
    /// Converter for .NET Data provider. This class contains 
    /// code to convert strings to date, time, timestamp etc.
    /// </summary>
    internal class DataConverter
    {
        /// <summary>
        /// Class to develop character encodings for the .net driver
        /// </summary>
        /// <remarks>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.text.encoding
        /// </remarks>
        public static class Encoding
        {
            /// <summary>
            /// Each encoding is built on first use and then cached; two threads can both build one,
            /// and the last to finish is the one kept.
            /// </summary>
            static System.Text.Encoding _default;
            static System.Text.Encoding _ascii;
            static System.Text.Encoding _utf8;
            static System.Text.Encoding _unicode;

            /// <summary>
            /// The .NET runtimes default encoding. (Obtained from the native locale information)
            /// </summary>
            public static System.Text.Encoding Default
            {
                get
                {
                    if (_default == null)
                    {
                        _default = CreateDefaultEncoding();
                    }
                    return _default;
                }
            }

            /// <summary>
            /// 7-bit ASCII encoding
            /// </summary>
            public static System.Text.Encoding ASCII
            {
                get
                {
                    if (_ascii == null)
                    {
                        _ascii = GetEncoding(System.Text.Encoding.ASCII.CodePage);
                    }
                    return _ascii;
                }
            }

            /// <summary>
            /// UTF-8 Encoding
            /// </summary>
            public static System.Text.Encoding UTF8
            {
                get
                {
                    // Calling UTF8.GetString on a byte array of 7 elements or fewer will return a string w/o the leading zero-width no-break space (ZWNBSP) 0xFFFE character. 
                    // !! see https://en.wikipedia.org/wiki/Specials_(Unicode_block) !!
                    // - thus the !!include_bom_byte!! being set to true.
                    if (_utf8 == null)
                    {
                        // The first argument asks for a byte order mark from GetPreamble and the
                        // second makes invalid bytes throw rather than be replaced.
                        _utf8 = new UTF8Encoding(true, true);
                    }
                    return _utf8;
                }
            }

            /// <summary>
            /// Unicode word encoding (16-bit, Little Endian order)
            /// </summary>
            public static System.Text.Encoding Unicode
            {
                get
                {
                    if (_unicode == null)
                    {
                        // Little-endian, no byte order mark, and invalid code units throw instead
                        // of being replaced.
                        _unicode = new UnicodeEncoding(false, false, true);
                    }
                    return _unicode;
                }
            }

            /// <summary>
            /// Picks the text encoding from the process's native locale, falling back to ISO-8859-1
            /// when the locale is missing or its code page cannot be loaded.
            /// </summary>
            static System.Text.Encoding CreateDefaultEncoding()
            {
                System.Text.Encoding encoder = null;
                //ISO-8859-1 is the default encoding for most linux installs
                //windows-1252 is the default for SQLBase running on most windows installs
                // C# always lists .NET support for windows-1252 as the default to use.
                string defaultcharset = "ISO-8859-1";

                // Helper function to map the message code to the corresponding encoding
                // References:
                // https://msdn.microsoft.com/en-us/library/dd317756.aspx
                // https://msdn.microsoft.com/en-us/library/dd319093.aspx
                System.Text.Encoding loadEncoder(object codepage)
                {
                    System.Text.Encoding returnEncoder = null;
                    try
                    {
                        try
                        {
                            //SQLBase's native encodings are taken from: https://msdn.microsoft.com/en-us/library/dd317756.aspx
                            //C# and Java support these encoding names: https://msdn.microsoft.com/en-us/library/dd319093.aspx
                            //To load a char encoding, you must know the IANA name or code page number, for example 'iso-8859-1', 'ASCII', 'gb2312', 'unicode', 'windows-1252', '850'
                            //https://docs.oracle.com/javase/8/docs/technotes/guides/intl/encoding.doc.html
                            //https://www.ibm.com/support/knowledgecenter/en/ssw_ibm_i_72/rzalv/rzalvsb.htm
                            if (codepage is int i)
                            {
                                returnEncoder = Encoding.GetEncoding(i);
                            }
                            else if (codepage is string s)
                            {
                                returnEncoder = Encoding.GetEncoding(s);
                            }
                        }
                        catch (Exception ex) when (ex is System.NotSupportedException || ex is System.ArgumentException)
                        {
                            // If the first lookup fails, the code page provider is registered and
                            // the lookup is tried once more.
                            bool encodingsAdded = false;
                            try
                            {
                                // Loaded by reflection, so the driver still runs when the code
                                // page assembly is absent and falls back to the built-in
                                // encodings.
                                Assembly codepageAssembly = Assembly.Load("System.Text.Encoding.CodePages, PublicKeyToken=b03f5f7f11d50a3a");
                                if(codepageAssembly != null)
                                {
                                    Type oCodePagesEncodingProvider = codepageAssembly.GetType("System.Text.CodePagesEncodingProvider");
                                    if(oCodePagesEncodingProvider != null)
                                    {
                                        System.Text.EncodingProvider provider = oCodePagesEncodingProvider.GetProperty("Instance")?.GetValue(null) as System.Text.EncodingProvider;
                                        if(provider != null)
                                        {
                                            System.Text.Encoding.RegisterProvider(provider);
                                            encodingsAdded = true;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if(!encodingsAdded)
                                {
                                    Log.Warning(Log.Facility.DRIVER, "Could not load additional codepages. For more than ISO-8859-1 and Unicode, add a reference to System.Text.Encoding.CodePages.");
                                }
                            }
                            //Try now
                            if (codepage is int i)
                            {
                                returnEncoder = Encoding.GetEncoding(i);
                            }
                            else if (codepage is string s)
                            {
                                returnEncoder = Encoding.GetEncoding(s);
                            }
                        }
                    }
                    catch
                    {
                        returnEncoder = Encoding.GetEncoding(defaultcharset);
                        Log.Warning(Log.Facility.DRIVER, $"Could not load codepage '{codepage}', using default of '{defaultcharset}'");
                    }
                    return returnEncoder;
                }

                PlatformID pId = Environment.OSVersion.Platform;
                switch (pId)
                {
                    case PlatformID.Win32NT:
                        int currentCodePage = NativeMethods.GetACP(); //-- for reference we could alternatively: CultureInfo.CurrentCulture.TextInfo.ANSICodePage
                        // 65001 is the UTF-8 code page, which is served directly without going
                        // through loadEncoder.
                        if (currentCodePage == 65001)
                        {
                            //UTF-8 (The locale is a special wrapper that indicates that its codepage is UTF-8. On windows this only affects console programs)
                            encoder = System.Text.Encoding.UTF8;
                        }
                        else
                        {
                            encoder = loadEncoder(currentCodePage);
                        }
                        break;
                    case PlatformID.Unix:
                    case PlatformID.MacOSX:
                        //https://linux.die.net/man/3/setlocale
                        //https://msdn.microsoft.com/en-us/library/dd317756.aspx
                        //https://www.gnu.org/software/libc/manual/html_node/Decimal-Point.html#Decimal-Point
                        //AIX Specific: https://www.ibm.com/support/knowledgecenter/en/ssw_ibm_i_72/rzalv/rzalvsb.htm
                        string currentLocale = Marshal.PtrToStringAnsi(NativeMethods.setlocale(NativeMethods.LocaleCategory.CType, null));
                        string systemLocale = currentLocale;
                        // "C" and "POSIX" mean the program never called setlocale. Passing an
                        // empty string reads the locale from the environment, and the old value is
                        // then restored so the process locale is left as it was.
                        if (currentLocale == "C" || currentLocale == "POSIX")
                        {
                            Log.Verbose(Log.Facility.DRIVER, "Progam's LC_CTYPE set to '" + currentLocale + "', loading environment value.");
                            systemLocale = Marshal.PtrToStringAnsi(NativeMethods.setlocale(NativeMethods.LocaleCategory.CType, string.Empty));
                            NativeMethods.setlocale(NativeMethods.LocaleCategory.CType, currentLocale);
                        }
                        if (string.IsNullOrEmpty(systemLocale))
                        {
                            systemLocale = "en_US." + defaultcharset; //see https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes
                            Log.Warning(Log.Facility.DRIVER, "LC_CTYPE not set, defaulting to '" + systemLocale + "'");
                        }
                        Log.Verbose(Log.Facility.DRIVER, "Progam's LC_CTYPE set to '" + systemLocale + "'");

                        string[] localeArr = systemLocale?.Split('.');
                        string localeLanguage = localeArr?.Length > 0 ? localeArr[0] : systemLocale;
                        // For a locale with no dot, the element taken is the language part, and
                        // the check below turns it into the default charset. For example
                        // "en_US.UTF-8" gives "UTF-8", while "en_US" gives "ISO-8859-1".
                        string localeCharset = localeArr[localeArr.Length > 1 ? 1 : 0]; //By default use the language portion, unless the charset is also included in the locale
                        if (localeCharset == localeLanguage)
                            localeCharset = defaultcharset;
                        localeCharset = localeCharset.ToLowerInvariant();
                        // Adds the hyphens that encoding lookup needs; for example "iso8859_1"
                        // becomes "iso-8859-1". This assumes at least seven characters, such as
                        // "iso8859".
                        if (localeCharset.StartsWith("iso") && localeCharset.Length > 3 && localeCharset[3] != '-') //Different posix systems use the port 'ISO8859_1' (AIX?), or 'iso8859-1' (Linux)
                        {
                            localeCharset = localeCharset.Substring(0, 3) + "-" + localeCharset.Substring(3, 4) + "-" + localeCharset.Substring(7);
                        }
                        if (string.Compare(localeCharset, "utf-8") == 0 || string.Compare(localeCharset, "utf8", true) == 0)
                        {
                            //UTF-8 (The locale is a special wrapper that indicates that its codepage is UTF-8. On windows this only affects console programs)
                            encoder = System.Text.Encoding.UTF8;
                        }
                        else
                        {
                            encoder = loadEncoder(localeCharset);
                        }
                        break;
                    default:
                        encoder = loadEncoder(defaultcharset);
                        break;
                }
                // The warning is logged only here; UTF-8 is still returned.
                if (encoder is UTF8Encoding utf8unknown)
                {
                    Log.Warning(Log.Facility.DRIVER, "Default codepage is UTF-8, this may cause conversion errors.");
                }
                else
                {
                    Log.Info(Log.Facility.DRIVER, "Default codepage is '" + (encoder.WebName ?? encoder.EncodingName) + "'.");
                }
                return encoder;
            }

            /// <summary>
            /// Get an encoding based on its native-code id
            /// </summary>
            /// <param name="codepage"></param>
            /// <returns></returns>
            public static System.Text.Encoding GetEncoding(int codepage)
            {
                // The exception fallbacks make unmappable characters throw instead of being
                // silently replaced.
                return System.Text.Encoding.GetEncoding(codepage, new System.Text.EncoderExceptionFallback(), new System.Text.DecoderExceptionFallback());
            }

            /// <summary>
            /// Get an encoding based on its name
            /// </summary>
            /// <param name="name"></param>
            /// <returns></returns>
            public static System.Text.Encoding GetEncoding(string name)
            {
                return System.Text.Encoding.GetEncoding(name, new System.Text.EncoderExceptionFallback(), new System.Text.DecoderExceptionFallback());
            }
        }

        /// <summary>
        /// method to convert the data sent back from the server 
        /// into a string.
        /// </summary>
        /// <param name="fldLen">the length of the field.</param>
        /// <param name="dty">the type of the field.</param>
        /// <param name="fldBuf">the buffer containing the data.</param>
        /// <returns>The field data as a string</returns>
        public string getString(int fldLen, SQLBaseDbType dty, byte[] fldBuf)
        {
            StringBuilder s = new StringBuilder();


            s.Length = 0;
            switch (dty)
            {
                case SQLBaseDbType.Character:
                case SQLBaseDbType.LongVarchar:
                    //--- in case any extra chars are present that are non valid UTF8 characters we need to handle this
                    //--- apparently using the methodology below causes same usage of memory (or less) than using: valueAsBytes.ToCharArray()
                    try
                    {
                        MemoryStream buffer = new MemoryStream(SupportClass.ToByteArray(fldBuf));

                        Int32 nextbyte;
                        StreamReader stream = null;
                        //--- Open a reader on the buffer.
                        stream = new StreamReader(buffer, Encoding.Default);
                        int i = 0;

                        //--- Read at most fldLen characters, stopping at the end of the stream.
                        while (i < fldLen)
                        {
                            if ((nextbyte = stream.Read()) == -1)
                                break;

                            s.Append((char)nextbyte); 
                            i++;
                        }
                        stream = null;
                    }
                    catch (IOException e)
                    {
                        throw new SQLBaseException(e.Message);
                    }
                    break;

                case SQLBaseDbType.Numeric:
                case SQLBaseDbType.Boolean:
                    return convertNumberToString(fldBuf);
                case SQLBaseDbType.Date:
                    // Dates arrive as a day count from 1899-12-30; for example 1 gives 1899-12-31.
                    DateTime andox = convertToDate(convertNumberToString(fldBuf));
                    return andox.ToString();
                case SQLBaseDbType.DateTime:
                    DateTime d = convertToTimestamp(convertNumberToString(fldBuf));
                    s.Length = 0;
                    return d.ToString();
                case SQLBaseDbType.Time:
                    TimeSpan t = convertToTimeSpan(convertNumberToString(fldBuf));
                    s.Length = 0;
                    return t.ToString();

                case SQLBaseDbType.NationalCharacter:
                case SQLBaseDbType.LongNationalCharacter:
                    try
                    {
                        s = new StringBuilder(Encoding.Unicode.GetString(fldBuf));
                    }
                    catch (Exception e)
                    {
                        throw new SQLBaseException(e.Message);
                    }
                    break;
                case SQLBaseDbType.LongBinary:
                    throw new NotSupportedException("DataConverter Long Data type to string");
                case SQLBaseDbType.Binary:
                    {
                        try
                        {
                            MemoryStream buffer = new MemoryStream(SupportClass.ToByteArray(fldBuf));
                            Int32 nextbyte;
                            StreamReader stream = null;
                            //--- Open a reader on the buffer.
                            stream = new StreamReader(buffer, Encoding.Default);
                            int i = 0;

                            //--- Read at most fldLen characters, stopping at the end of the stream.
                            while (i < fldLen)
                            {
                                if ((nextbyte = stream.Read()) == -1)
                                    break;

                                s.Append((char)nextbyte);
                                i++;
                            }
                            stream = null;
                        }
                        catch (System.Exception e)
                        {
                            throw new SQLBaseException(e.Message);
                        }
                    }
                    break;
                default:
                    throw new SQLBaseException("unknown data type! [" + dty + "]");
            }

            return ConvertStringEOL(s.ToString(), false);
        }

        /// <summary>
        /// Parses a date string.
        /// </summary>
        /// <param name="sDate">The date as a string</param>
        /// <returns>The parsed date, or DateTime.MinValue for an empty string</returns>
        public virtual DateTime getDate(string sDate)
        {
            DateTime retDate;
            try
            {
                // A null or empty string gives DateTime.MinValue instead of an error.
                if (sDate == null || string.CompareOrdinal(sDate, "") == 0)
                {
                    retDate = DateTime.MinValue;
                }
                else if (DateTime.TryParse(sDate, out retDate))
                {
                }
                else
                {
                    try
                    {
                        retDate = new DateTime(DateTime.Parse(sDate).Ticks);
                    }
                    catch (ArgumentException e)
                    {
                        throw new SQLBaseException("Invalid date format \"" + sDate + "\".");
                    }

                }

            }
            catch (SQLBaseException e)
            {
                throw new SQLBaseException("getDate(): " + (e.Message));
            }
            return retDate;
        }  // getDate

        /// <summary>
        /// Parses a time string.
        /// </summary>
        /// <param name="sTime">The time as a string</param>
        /// <returns>The parsed time, or DateTime.MinValue for an empty string</returns>
        public virtual DateTime getTime(string sTime)
        {
            DateTime retTime;
            try
            {
                if (sTime == null || string.CompareOrdinal(sTime, "") == 0)
                {
                    retTime = DateTime.MinValue;
                }
                else if (DateTime.TryParse(sTime, out retTime))
                {
                }
                else
                {
                    try
                    {
                        // The parsed ticks are multiplied by 10000 and offset by
                        // 621355968000000000, which is the tick count of 1970-01-01.
                        retTime = new DateTime((DateTime.Parse(sTime).Ticks * 10000) + 621355968000000000);
                    }
                    catch (ArgumentException e)
                    {
                        throw new SQLBaseException("Invalid time format \"" + sTime + "\".");
                    }

                }

            }
            catch (SQLBaseException e)
            {
                throw new SQLBaseException("getTime(): " + (e.Message));
            }
            return retTime;
        }  // getTime

        /// <summary>
        /// Parses a timestamp string.
        /// </summary>
        /// <param name="sTimestamp">The timestamp as a string</param>
        /// <returns>The parsed timestamp, or DateTime.MinValue for an empty string</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Vallara.SQLBase.Data.SQLBaseException.#ctor(System.String,System.String,System.Int32)")]
        public virtual DateTime getTimestamp(string sTimestamp)
        {
            try
            {
                if (sTimestamp == null || string.CompareOrdinal(sTimestamp, "") == 0)
                {
                    return DateTime.MinValue;
                }
                else
                    return DateTime.Parse(sTimestamp);
            }
            catch (SQLBaseException e)
            {
                throw new SQLBaseException("getTimestamp(): " + (e.Message));
            }
        }

        /// <summary>
        /// Returns the data converted to DateTime length of the converted value will be fldLength
        /// length will be the maximum length of the field.
        /// </summary>
        /// <param name="sDateAsString">data to convert</param>
        /// <returns>The converted data</returns>
        private DateTime convertToDate(string sDateAsString)
        {
            DateTime d = new DateTime(1899, 12, 30);
            if (string.IsNullOrEmpty(sDateAsString))
            {
                return d;
            }
            else
            {
                // The string is parsed with the current culture; an empty or null string returns
                // the 1899-12-30 base date.
                long date = long.Parse(sDateAsString);
                d = d.AddDays(date);
                return d;
            }
        }

        /// <summary>
        /// Returns the data converted to DateTime length of the converted value will be fldLength
        /// length will be the maximum length of the field.
        /// </summary>
        /// <param name="sDecimalDate">data to convert</param>
        /// <returns>The converted data</returns>
        private TimeSpan convertToTimeSpan(string sDecimalDate)
        {
            DateTime d = convertToTime(sDecimalDate);
            return d.TimeOfDay;
        }

        /// <summary>
        /// Returns the data converted to DateTime length of the converted value will be fldLength
        /// length will be the maximum length of the field.
        /// </summary>
        /// <param name="sDecimalDate">data to convert</param>
        /// <returns>The converted data</returns>
        private DateTime convertToTime(string sDecimalDate)
        {
            string sCurrentCulturesDecimalSeparater = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (!sDecimalDate.Contains(sCurrentCulturesDecimalSeparater))
            {
                sDecimalDate = sCurrentCulturesDecimalSeparater + sDecimalDate;
            }
            double tempVal = double.Parse(sDecimalDate);
            // 86400000000 is the number of microseconds in a day; multiplying by 10 below turns
            // microseconds into 100-nanosecond ticks.
            double accuVal = tempVal * 86400000000;
            try
            {

                DateTime d = new DateTime(Convert.ToInt64(accuVal) * 10);
                return d;
            }
            catch (ArgumentOutOfRangeException)
            {
                throw;
            }

        }

        /// <summary>
        /// Normalizes time values by converting a millisecond
        /// value of 999 to Zero seconds and one minute, etc.
        /// </summary>
        /// <param name="hours">Hours</param>
        /// <param name="minutes">Minutes</param>
        /// <param name="seconds">Seconds</param>
        /// <param name="millis">Milliseconds</param>
        private void RoundTimeValues(ref long hours, ref long minutes, ref long seconds, ref long millis)
        {
            // Only a millisecond value of exactly 999 is rounded up, and the carry can ripple from
            // seconds up to hours; 23:59:59.999 becomes 00:00:00.000.
            if (millis != 999)
                return;

            millis = 0;
            seconds = seconds + 1;

            if (seconds != 60)
                return;

            seconds = 0;
            minutes = minutes + 1;

            if (minutes != 60)
                return;

            minutes = 0;
            hours = hours + 1;

            if (hours != 24)
                return;

            hours = 0;
        }

        /// <summary>
        /// It takes the data and converts it to datetime. Length is fldLength.
        /// </summary>
        /// <param name="s">The data to be converted</param>
        /// <returns>converted data</returns>
        private DateTime convertToTimestamp(string s)
        {
            // The text before the separator is the day count from 1899-12-30, and the text after
            // it is a fraction of a day. For negative day counts the time is subtracted.
            DateTime d = new DateTime(1899, 12, 30);
            string[] split = s.Split(new string[] { System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator }, StringSplitOptions.None);
            if (string.IsNullOrEmpty(split[0]))
            {
                return d;
            }
            else
            {
                long date = long.Parse(split[0]);
                d = d.AddDays(date);
                if (split.Length == 2)
                {
                    // convert time to ticks.
                    long time = convertToTime(split[1]).Ticks;
                    if (date < 0)
                        time = time * -1;
                    d = d.AddTicks(time);
                }
                return d;

            }
        }

        /// <summary>
        /// Method to convert binary data to string.
        /// </summary>
        /// <param name="fbuf">The binary number buffer</param> 
        /// <returns>the String representation of the binary data buffer</returns>
        private string convertNumberToString(byte[] fbuf)
        {
            // An empty buffer gives null; more than 12 bytes is rejected.
            if (fbuf.Length == 0)
                return null;

            if (fbuf.Length > 12)
            {
                throw new SQLBaseException("cnts(): invalid buffer size");
            }

            bool currentVal = false;
            // check if the data is negative or positive
            if ((fbuf[0] & 0x80) == 0x80)
            {
                currentVal = true;
            }

            StringBuilder sb = null;
            if (currentVal)
                sb = processPositiveNumber(fbuf);
            else
                sb = processNegativeNumber(fbuf);

            // now we have the string before the decimal, 
            // check if we have a leading zero.
            if (!currentVal)
            {
                // A negative value that starts at the separator gets a leading zero before the
                // minus sign is added, so ".5" becomes "-0.5".
                if (sb[0] == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0])
                    sb.Insert(0, '0');
                sb.Insert(0, '-');
            }

            return sb.ToString();
        }  // convertNumberToString

        /// <summary>
        /// For positive numbers
        /// </summary>
        /// <param name="fbuf">The binary number buffer</param> 
        /// <returns>The digits of the number with the decimal separator</returns>
        private StringBuilder processPositiveNumber(byte[] fbuf)
        {
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            string decimalSymbol = (string)System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // The low 7 bits hold a base-100 exponent biased by 64. Each following byte carries
            // two decimal digits, so the separator goes after exp*2 digits. For example 0xC1 with
            // the byte 12 gives exp 1, digits "12" and the value "12".
            sbyte exp = (sbyte)(fbuf[0] & (0x7f));
            exp -= 64;

            int i;
            for (i = 1; i < fbuf.Length; i++)
            {
                // Any byte of 100 or more is written as "00".
                if (fbuf[i] / 10 >= 10)
                {
                    sb.Append("00");
                }
                else
                {
                    sb.Append((char)(48 + fbuf[i] / 10));
                    sb.Append((char)(48 + fbuf[i] % 10));
                }
            }

            // A zero mantissa is written as "0" so that the exponent is ignored.
            if (double.Parse(sb.ToString()) == 0)
            {
                sb.Length = 0;
                sb.Insert(0, '0');
            }
            else if ((int)exp * 2 >= 0)
            {
                int endPos = (int)exp * 2;
                for (i = sb.Length; i < endPos; i++)
                    sb.Append("0");
                sb.Insert((int)exp * 2, decimalSymbol);
            }
            else
            {
                for (i = 0; i < (int)exp * -2; i++)
                    sb.Insert(0, '0');
                sb.Insert(0, decimalSymbol[0]);
            }

            sb = trimZeros(sb);
            return sb;
        }  // processPositiveNumber

        /// <summary>
        /// Removes trailing zeros after the decimal separator and leading zeros.
        /// </summary>
        /// <param name="nm">The number to trim</param>
        /// <returns>The trimmed number</returns>
        private StringBuilder trimZeros(StringBuilder nm)
        {
            // The separator's first character stands for the whole separator in the checks below,
            // and its last character is used when trimming backward.
            string decimalSymbol = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

            if (nm[0] == decimalSymbol[0])
                nm.Insert(0, '0');

            int foundPos = nm.ToString().IndexOf(decimalSymbol, StringComparison.Ordinal);
            int trimCount = 0; //--- Count the number of positions trimed.
            int currentPos = 0;

            //--- Trailing zeros only when the point exists.
            if (foundPos != -1)
            {
                currentPos = nm.Length - 1;
                // Trailing zeros are counted from the end. When the separator is reached, its
                // characters are counted as well, so "12.00" becomes "12".
                for (; currentPos > 0; currentPos--)
                {
                    if (nm[currentPos] == '0')
                    {
                        trimCount++;
                    }
                    else
                    {
                        if (nm[currentPos] == decimalSymbol[decimalSymbol.Length - 1])
                        {
                            foreach (var symbol in decimalSymbol)
                            {
                                trimCount++;
                                currentPos--;
                            }
                        }
                        break;
                    }
                };

                nm.Remove(currentPos + 1, trimCount);
            }

            // now check for leading 0
            currentPos = 0;
            trimCount = 0;

            currentPos = 0;
            // Leading zeros are removed but at least one digit is kept before the separator
            // position; for example "007" becomes "7".
            while (currentPos < (foundPos != -1 ? foundPos - 1 : (nm.Length - 1)))
            {
                if (nm[currentPos] != '0')
                {
                    break;
                }
                trimCount++;
                currentPos++;
            };

            nm.Remove(0, trimCount);
            return nm;
        }  // trimZeros

        /// <summary>
        /// For negative numbers
        /// </summary>
        /// <param name="fldBuf">The binary number buffer</param>
        /// <returns>The digits of the number with the decimal separator</returns>
        private StringBuilder processNegativeNumber(byte[] fldBuf)
        {
            StringBuilder sb = new StringBuilder();

            sb.Length = 0;
            // Negative numbers are stored complemented. Inverting the first byte and clearing its
            // high bit recovers the biased exponent, and each digit byte d stands for 100-d.
            sbyte absfldexp = (sbyte)~fldBuf[0];
            absfldexp ^= unchecked((sbyte)0x80); // turn off high bit
            absfldexp -= (sbyte)0x40; // decrement exponent

            int i;
            for (i = 1; i < fldBuf.Length; i++)
            {
                byte modifiedDigit = (byte)fldBuf[i];
                // The byte 101 ends the mantissa of a negative number.
                if (modifiedDigit == 101)
                {
                    break;
                }
                int p = 100 - modifiedDigit;

                sb.Append((char)(48 + (p) / 10));
                sb.Append((char)(48 + (p) % 10));
            }

            if ((int)absfldexp * 2 >= 0)
            {
                int endPos = (int)absfldexp * 2;
                for (i = sb.Length; i < endPos; i++)
                    sb.Append("0");
                sb.Insert((int)absfldexp * 2, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            }
            else
            {
                for (i = 0; i < (int)absfldexp * -2; i++)
                    sb.Insert(0, '0');
                sb.Insert(0, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            }

            sb = trimZeros(sb);

            return sb;
        }  // processNegativeNumber

        /// <summary>
        /// Check that the EOL is consistent for the client and server
        /// </summary>
        /// <param name="stringToCheck">The string to convert</param>
        /// <param name="toServer">True when the string goes to the server</param>
        /// <returns>The string with converted line endings</returns>
        private string ConvertStringEOL(string stringToCheck, bool toServer = true)
        {
            // Going to the server, platform newlines become "\n". Coming back, a bare "\n" is
            // widened only when the string contains no platform newline at all, so mixed text is
            // left alone.
            if (toServer && stringToCheck.LastIndexOf(Environment.NewLine) != -1)
            {
                return stringToCheck.Replace(Environment.NewLine, "\n");
            }

            if (!toServer && stringToCheck.LastIndexOf('\n') != -1 && stringToCheck.LastIndexOf(Environment.NewLine) == -1)
            {
                return stringToCheck.Replace("\n", Environment.NewLine);
            }

            return stringToCheck;

        }  // ConvertStringEOL

        public DataConverter()
        { }

        /// <summary>
        /// Gets .NET type from raw byte array
        /// </summary>
        /// <param name="databaseDataType ">Type of the database data.</param>
        /// <param name="valueAsBytes">The raw value</param>
        /// <param name="floatformat ">Float format option</param>
        /// <param name="longformat ">Specifies .NET data type to be used for reading long character column </param>
        /// <returns>The converted value</returns>
        internal object GetObjectForBytes(SQLBaseType databaseDataType, byte[] valueAsBytes, FloatOption floatformat, LongVarcharOption longformat)
        {
            object val;

            // A null or empty raw value means SQL NULL.
            if (valueAsBytes == null || valueAsBytes.Length == 0)
            {
                return DBNull.Value;
            }

            switch (databaseDataType)
            {
                case SQLBaseType.Integer:
                    {
                        int valueAsInt = (int)new Number(valueAsBytes);
                     
                        return valueAsInt;
                    }

                case SQLBaseType.Smallint:
                    {
                        int valueAsInt = (int)new Number(valueAsBytes);
                        // A value outside the Int16 range is logged and returned as an int, so
                        // callers can receive either type.
                        if (valueAsInt > Int16.MaxValue || valueAsInt < Int16.MinValue)
                        {
                            Log.Warning(Log.Facility.DRIVER, string.Format("Data type overflow. Type = {0}, Value = {1}", databaseDataType, valueAsInt));
                            return valueAsInt;  //Return int instead of Int16
                        }
                        return (Int16)valueAsInt;
                    }

                case SQLBaseType.Float:
                case SQLBaseType.Decimal:
                case SQLBaseType.Money:
                case SQLBaseType.Double:
                    {
                        string stringValue = convertNumberToString(valueAsBytes);

                        // Decimal values, and any type with the Default option, try decimal first;
                        // if that fails they fall back to double.
                        if (floatformat == FloatOption.Default || databaseDataType == SQLBaseType.Decimal)
                        {
                            if (decimal.TryParse(stringValue, out var resultDecimal))
                            {
                                return resultDecimal;
                            }
                        }

                        if (floatformat == FloatOption.Float && databaseDataType == SQLBaseType.Float && float.TryParse(stringValue, out var resultFloat))
                        {
                            return resultFloat;
                        }

                        return double.Parse(stringValue);
                    }

                case SQLBaseType.Date:
                    {
                        Number databaseNumberValue = new Number(valueAsBytes);
                        // The time part is dropped, so the value is a whole date.
                        DateTime dateValue = databaseNumberValue.ToDateTime(null).Date;
                        return dateValue;
                    }

                case SQLBaseType.Time:
                    {
                        Number databaseNumberValue = new Number(valueAsBytes);
                        // Only the time of day is kept, on day zero (0001-01-01).
                        DateTime timeValue = new DateTime(databaseNumberValue.ToDateTime(null).TimeOfDay.Ticks);
                        return timeValue;
                    }

                case SQLBaseType.Timestamp:
                    {
                        Number databaseNumberValue = new Number(valueAsBytes);
                        DateTime datetimeValue = databaseNumberValue.ToDateTime(null);
                        return datetimeValue;
                    }

                case SQLBaseType.Char:
                case SQLBaseType.Varchar:
                case SQLBaseType.Boolean:
                case SQLBaseType.Charmore254:
                case SQLBaseType.Varcharmore254:
                    {
                        string stringValue = Encoding.Default.GetString(valueAsBytes);
                        return ConvertStringEOL(stringValue, false);
                    }
                case SQLBaseType.NChar:
                case SQLBaseType.NVarchar:
                case SQLBaseType.LongNVarchar:
                    {
                        string stringValue = Encoding.Unicode.GetString(valueAsBytes);
                        return ConvertStringEOL(stringValue, false);
                    }

                case SQLBaseType.LongVarchar:
                    //---- Find type if undefined, then do switch on defined type
                    if (longformat == LongVarcharOption.Default)
                    {
                        //Deal with various .net representations of this type.
                        Type dt = SQLBaseResultSet._getCLRType(null, databaseDataType, 0);
                        if (dt == typeof(Byte[]))
                        {
                            longformat = LongVarcharOption.Bytes;
                        }
                        else if (dt == typeof(char[]))
                        {
                            longformat = LongVarcharOption.Chars;
                        }
                        else if (dt == typeof(string))
                        {
                            longformat = LongVarcharOption.String;
                        }
                    }
                    switch (longformat)
                    {
                        case LongVarcharOption.Bytes:
                            return valueAsBytes;
                        case LongVarcharOption.Chars:
                            return Encoding.Default.GetString(valueAsBytes).ToCharArray();
                        case LongVarcharOption.String:
                            {
                                string stringValue = Encoding.Default.GetString(valueAsBytes);
                                stringValue = ConvertStringEOL(stringValue, false);
                                return stringValue;
                            }
                        default:
                            throw new InvalidOperationException("longformat is not defined");
                    }

                //---- Graphic/Vargraphic/Longvargraphic are not being sent from engine
                case SQLBaseType.Graphic:
                case SQLBaseType.Vargraphic:
                case SQLBaseType.Longvargraphic:
                case SQLBaseType.Binary:
                case SQLBaseType.Varbinary:
                case SQLBaseType.LongVarbinary:
                    {
                        return valueAsBytes;
                    }
                default:
                    throw new NotSupportedException("Unknown data type in DatabaseConverter::GetObjectForBytes");
            }
        }  // GetObjectForBytes
    }  // DataConverter
}  // MessageLayer
