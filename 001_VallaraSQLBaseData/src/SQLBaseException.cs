using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Resources;
using System.Runtime.Serialization;
using System.Data.Common;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// The exception that is thrown when a SQLBase driver provider error occurs.  
    /// </summary>
    /// <remarks>
    /// SQLBaseException is a subclass of <see cref="DbException" /> class. Please see 
    /// <see cref="Exception" /> help topic for information about exception handling in the .NET platform.
    /// <para />
    /// The SQLBaseException class provides error information in the event of errors that either system or 
    /// provider produced. The property <see cref="SQLBaseException.ErrorCode" /> obtains the exception error 
    /// code. In addition, the property <see cref="SQLBaseException.ErrorMessage" />
    /// returns a string containing the type name followed by the error message. The property <see cref="Exception.Message" />
    /// returns the error message.
    /// <para />
    /// An instance of SQLBaseException is usually created by throwing a new SQLBaseException and specifying 
    /// the error code and the optional contextual parameters necessary to build a message from the error code;
    /// this is what the provider does when detecting driver errors.
    /// </remarks>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SQLBaseException : DbException
    {
        #region Static

        static List<string> _clientPath = new List<string>();
        static List<string> _customErrorText = new List<string>();

        #endregion


        #region Members

        int m_errcode;
        string m_errmsg = string.Empty;

        #endregion


        #region Static methods
        /// <summary>
        /// Returns the string message represented by the specified error code, and
        /// updates the string with the specified tokens supplied in the 'tokens' parameter.
        /// The method searches the error.sql file for a matching message, falling back to the internal
        /// copy.
        /// </summary>
        /// <param name="errorCode">The SQLBase error code you want the string for.</param>
        /// <param name="tokens">The tokens to replace within the error string.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ErrorCodeToStringMessage(SQLBaseError errorCode, List<string> tokens = null)
        {
            return ErrorCodeToStringMessage((int)errorCode, tokens);
        }

        /// <summary>
        /// Splits the message into 3 components; the 1st being the message, the 2nd being the 
        /// reason, and the 3rd being the remedy.
        /// </summary>
        /// <param name="message">the message to process</param>
        /// <returns>a string[3] with the 3 items</returns>
        private static string[] SplitMessage(string message)
        {
            string[] sections = new string[3];
            string[] lines;
            bool setReason = false;
            bool setRemedy = false;
            int idx = 0;


            // Every line before a "Reason:" line goes to section 0. From that line on, lines go to
            // section 1 until a "Remedy:" line; after that, every remaining line goes to section
            // 2. A second "Reason:" after the remedy does not switch back, because setRemedy is
            // never cleared.
            lines = message.Split('\n');
            foreach (string str in lines)
            {
                if (str.TrimStart().StartsWith("Reason:", StringComparison.CurrentCultureIgnoreCase))
                {
                    setReason = true;
                }
                if (str.TrimStart().StartsWith("Remedy:", StringComparison.CurrentCultureIgnoreCase))
                {
                    setReason = false;
                    setRemedy = true;
                }
                if (setReason)
                {
                    idx = 1;
                }
                if (setRemedy)
                {
                    idx = 2;
                }
                sections[idx] += str.Trim() + Environment.NewLine;
            }
            for (var i = 0; i < sections.Length; i++)
            {
                // A section that received no lines is still null here and becomes an empty string,
                // so callers never see null.
                sections[i] = sections[i]?.Trim() ?? string.Empty;
            }
            return (sections);
        }
        /// <summary>
        /// Returns the string message represented by the specified error code, and
        /// updates the string with the specified tokens supplied in the 'tokens' parameter.
        /// The method searches the error.sql file for a matching message, falling back to the internal
        /// copy.
        /// </summary>
        /// <param name="errorCode">The SQLBase error code you want the string for.</param>
        /// <param name="tokens">The token list to use for replacements in the message. 
        /// The default is an empty list.</param>
        /// <returns>a string containing the error message</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ErrorCodeToStringMessage(int errorCode, List<string> tokens = null)
        {
            // This message is returned when no text exists in error.sql or in the resources, for
            // example "Unknown error, error code 99999".
            string defaultError = $"Unknown error, error code {errorCode}";
            List<string> errorSqlText = GetExternalErrorSqlText();
            string value = ReadErrorCodeFromExternalString(errorCode, errorSqlText);

            if (string.IsNullOrEmpty(value))
            {
                SQLBaseErrorMap errorCodeLookupTable = new SQLBaseErrorMap();
                var resourceName = errorCodeLookupTable.ErrorCodeToString(errorCode);
                if (string.IsNullOrEmpty(resourceName))
                {
                    return defaultError;
                }

                // The resources are a fallback used only when error.sql gives nothing for this
                // code. The map translates the numeric code into a resource key.
                ResourceManager rm = new ResourceManager("Vallara.SQLBase.Data.Properties.SQLBaseErrors",
                                                            Assembly.GetExecutingAssembly());
                value = rm.GetString(resourceName);
            }

            // GetString returns null when the key has no entry, so this also covers a code that is
            // mapped but has no resource.
            if (value == null)
            {
                return defaultError;
            }

            if (tokens != null && tokens.Count > 0)
            {
                // If any index arithmetic throws, value still holds the untouched resource text,
                // so the caller gets the message with its placeholders rather than an exception.
                try
                {
                    int count = 0;
                    int startPos = -1;
                    int stopPos = -1;
                    StringBuilder buffer = new StringBuilder(value.Length + 30);

                    // Placeholders are written as <name> and are filled strictly left to right
                    // from the tokens list; the names inside the brackets are never matched
                    // against anything. Text before the first '<' is copied unchanged.
                    startPos = value.IndexOf('<');
                    if (startPos >= 0)
                    {
                        stopPos = value.IndexOf('>', startPos);
                        buffer.Append(value, 0, startPos);
                    }
                    else
                    {
                        buffer.Append(value);
                    }

                    // The loop runs only while both a '<' and a following '>' are found. A '<'
                    // with no closing '>' stops the loop.
                    while (startPos >= 0 && stopPos >= 0)
                    {
                        if (count < tokens.Count)
                        {
                            buffer.Append(tokens[count++]);
                        }
                        else
                        {
                            buffer.Append(value, stopPos + 1, value.Length - stopPos - 1);
                            break;
                        }
                        startPos = value.IndexOf('<', stopPos);
                        if (startPos < 0)
                        {
                            buffer.Append(value, stopPos + 1, value.Length - stopPos - 1);
                        }
                        else
                        {
                            buffer.Append(value, stopPos + 1, startPos - stopPos - 1);
                            stopPos = value.IndexOf('>', startPos);
                        }
                    }

                    value = buffer.ToString();
                }
                catch
                {
                    // keep the message without token replacements
                }

                return value;
            }
            else
            {
                return value;
            }
        }
        #endregion
        #region Static internal methods
        /// <summary>
        /// Adds paths from which to read the error.sql file. Path must map directly to the 
        /// file's location, NOT to another directory containing more paths.
        /// </summary>
        /// <param name="path">The physical location to find error.sql.</param>
        internal static void AddClientSearchDirectory(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // Directories are kept in the order they are added, and the first one whose
                // error.sql exists when loading wins. A directory is accepted only if error.sql
                // exists at the time it is added.
                if (!_clientPath.Contains(path))
                {
                    if (File.Exists(Path.Combine(path, "error.sql")))
                    {
                        _clientPath.Add(path);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the specified error from an external resource file.
        /// </summary>
        /// <param name="errorCode">The error code you want to read.</param>
        /// <param name="errorsql">The list of strings originating from a resource file</param>
        /// <returns>the text of the error, or a blank if not found</returns>
        internal static string ReadErrorCodeFromExternalString(int errorCode, List<string> errorsql)
        {
            const int errSize = 5;
            int read = 0;
            StringBuilder buffer = new StringBuilder();
            bool found = false;

            if (errorsql != null)
            {
                foreach (string line in errorsql)
                {
                    // Lines of five characters or fewer are skipped entirely: they neither start a
                    // section nor become part of one.
                    if (line.Length > errSize)
                    {
                        // A header is recognised by its first and fifth characters being digits,
                        // and then its first five characters are parsed. For example, "10001 -
                        // OESMP..." parses to 10001. The section runs until the next header, which
                        // ends the scan.
                        if (LineStartsSection(line, errSize))
                        {
                            if (found)
                            {
                                break;
                            }
                            else
                            {
                                // A header whose first five characters do not parse, or that names
                                // another code, leaves found false, so its following lines are not
                                // collected.
                                if (int.TryParse(line.Substring(0, errSize), out read) && read == errorCode)
                                {
                                    found = true;
                                }
                            }
                        }
                        if (found)
                        {
                            if (line.Length > 0)
                            {
                                buffer.Append(line.Trim() + Environment.NewLine);
                            }
                            else
                            {
                                buffer.Append(" ");
                            }
                        }
                    }
                }
            }
            return (buffer.ToString());
        }
        #endregion
        #region Private methods
        Log.Facility GetFacilitiesForSource()
        {
            Log.Facility lFacility = Log.Facility.DRIVER;
            // With no source object, the facility is always DRIVER, even for SSL error codes.
            if (SourceObject == null)
            {
                return lFacility;
            }

            // && binds tighter than ||, so this reads as: a TCPMessageSender with code 0, or
            // either SSL error code whatever the source. The SSL check comes before the type
            // checks, so those codes are logged as SSL even from a connection.
            if (SourceObject is TCPMessageSender &&  ErrorCode == 0 ||
                SQLBaseErrorCode == SQLBaseError.GCIESSL || SQLBaseErrorCode == SQLBaseError.SRVESSL)
            {
                return Log.Facility.SSL;
            }
            else if (SourceObject is SQLBaseConnection || 
                SourceObject is Connector)
            {
                lFacility |= Log.Facility.CONNECTION;
            }
            else if (SourceObject is WindowsAuthenticator)
            {
                return Log.Facility.AUTHENTICATION;
            }
            else if (SourceObject is MessageSender)
            {
                return Log.Facility.CONNECTION;
            }
            return lFacility;
        }
        /// <summary>
        /// Checks whether a line of an error.sql file starts a new error section, i.e. whether it
        /// begins with a numeric error code such as:
        /// 10001
        /// (P) 10001 - OESMPELLIPSIS - Ellipsis following a required marker.
        /// (P) Indicates that /ELLIPSIS or /E was passed on a parameter that was not a required parameter.
        /// </summary>
        /// <param name="line">The line to parse through.</param>
        /// <param name="errSize">How big we expect errors to be with our system.</param>
        /// <returns></returns>
        static bool LineStartsSection(string line, int errSize)
        {
            return (char.IsDigit(line[0]) && char.IsDigit(line[errSize - 1]));
        }
        void SplitMessage(int errorCode, List<string> tokens = null)
        {
            m_errmsg = ErrorCodeToStringMessage(errorCode, tokens);
            try
            {
                // This relies on m_errmsg having just been set to the full text: Message returns
                // m_errmsg when it is non-empty, so the split sees the whole message including the
                // Reason and Remedy lines.
                var sections = SplitMessage(Message);

                if (sections.Length > 0)
                {
                    // After this, m_errmsg and Message hold only the first section. Reason and
                    // Remedy are also copied into Data so they travel with the exception's data
                    // dictionary.
                    m_errmsg = m_errmsg = sections[0];
                }
                if (sections.Length > 1)
                {
                    Reason = sections[1];
                    this.Data[nameof(Reason)] = Reason;
                }
                if (sections.Length > 2)
                {
                    Remedy = sections[2];
                    this.Data[nameof(Remedy)] = Remedy;
                }
            }
            catch
            {
                // ignore, as what we've got will already be acceptable
            }
        }
        static List<string> GetExternalErrorSqlText()
        {
            try
            {
                // The text is loaded once and cached for the process. It is read only from the
                // first registered directory that still holds error.sql. If that file is empty,
                // the cache stays empty and loading is retried on every call.
                if (_customErrorText.Count == 0)
                {
                    foreach (var path in _clientPath)
                    {
                        if (!string.IsNullOrEmpty(path))
                        {
                            var fname = Path.Combine(path, "error.sql");
                            if (File.Exists(fname))
                            {
                                using (var sr = new System.IO.StreamReader(fname))
                                {
                                    while (!sr.EndOfStream)
                                    {
                                        _customErrorText.Add(sr.ReadLine());
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                return (_customErrorText);
            }
            catch (Exception e)
            {
                // Lines read before a failure stay in the cache and are returned, so a partly read
                // file is used as is from then on.
                Log.Warning(Log.Facility.DRIVER, "GetExternalErrorSqlText(): " + e.Message);
                return (_customErrorText);
            }
        }
        #endregion
        #region Properties
        internal object SourceObject { get; private set; }

        /// <summary>
        /// Gets the error identification corresponding to this condition.
        /// </summary>
        /// <value>
        /// The error identification of this condition.
        /// </value>
        public override int ErrorCode
        {
            get { return m_errcode; }
        }

        /// <summary>
        /// Gets message for this exception condition.
        /// </summary>
        /// <value>
        /// A string containing text describing this condition.
        /// </value>
        public string ErrorMessage
        {
            // This gives the full type name, a newline, and then the message. After a split, the
            // message is only the first section.
            get { return GetType().FullName + ":" + Environment.NewLine + m_errmsg;}
        }

        /// <summary>
        /// Returns the error code that was returned for the exception.
        /// </summary>
        public SQLBaseError SQLBaseErrorCode
        {
            get
            {
                // A code with no matching SQLBaseError member still casts, giving an unnamed
                // numeric enum value.
                return ((SQLBaseError)m_errcode);
            }
        }

        /// <summary>
        /// Returns the error code text for the reported exception
        /// </summary>
        public override string Message
        {
            get
            {
                if (!string.IsNullOrEmpty(m_errmsg))
                {
                    return (m_errmsg);
                }
                return (base.Message);
            }
        }

        /// <summary>
        /// Returns the position where the error occurred on the current statement.  
        /// When no position has been detected, the value will be -1.
        /// </summary>
        public int ErrorPosition { get; private set; } = -1;

        /// <summary>
        /// Gets the action to take in order to resolve the exception.
        /// </summary>
        public string Remedy { get; private set; } = string.Empty;

        /// <summary>
        /// Gets the underlying reason, if available, for this exception.
        /// </summary>
        public string Reason { get; private set;} = string.Empty;
        #endregion
        #region Public methods
        /// <summary>
        /// Sets the <see cref="System.Runtime.Serialization.SerializationInfo" /> with information 
        /// about the exception.
        /// </summary>
        /// <param name="info">
        /// The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the 
        /// serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains 
        /// contextual information about the source or destination.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates a new instance of <see cref="SQLBaseException" /> class with a specified error 
        /// message and caller information.
        /// </summary>
        /// <param name="text">The error message.</param>
        /// <param name="filename">The name of the file where this exception was originated.</param>
        /// <param name="lineNumber">The line number where the exception was originated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SQLBaseException(string text, [CallerFilePath] string filename = "", [CallerLineNumber] int lineNumber = 0)
            : base(text)
        {
            // Message falls back to base.Message while m_errmsg is empty, so this copies the
            // supplied text.
            m_errmsg = Message;
            Log.Error(GetFacilitiesForSource(), $"SQLBaseException, error:  {m_errmsg}", filename, lineNumber);
            LogStackTrace();
        }
        /// <summary>
        /// Creates a new instance of <see cref="SQLBaseException" /> class with a specified error 
        /// message and the underlying exception, if any, that caused this exception to be thrown.
        /// </summary>
        /// <param name="errorCode">The SQLBase error code to translate and use.</param>
        /// <param name="errorPosition">
        /// The position where the error occurred.
        /// If the error is from another source, this position will be -1.
        /// </param>
        /// <param name="inner">The inner exception reference; if null, no inner exception is linked.</param>
        /// <param name="tokens">A list of strings containing replaceable tokens within a message.</param>
        /// <param name="source">The source object that caused the error. If not supplied, the <see cref="Exception.Source"/> may not be set correctly.</param>
        /// <param name="filename">The name of the file where this exception was originated.</param>
        /// <param name="lineNumber">The line number where the exception was originated.</param>
        internal SQLBaseException(SQLBaseError errorCode, int errorPosition = -1, Exception inner = null, List<string> tokens = null, object source = null, 
                                  [CallerFilePath] string filename = "", [CallerLineNumber] int lineNumber = 0)
            : this((int)errorCode, errorPosition, inner, tokens, source, filename, lineNumber)
        { }
        /// <summary>
        /// Creates a new instance of <see cref="SQLBaseException" /> class with a specified error 
        /// message and the underlying exception, if any, that caused this exception to be thrown.
        /// </summary>
        /// <param name="errorCode">The SQLBase error code to translate and use.</param>
        /// <param name="errorPosition">
        /// The position where the error occurred.
        /// If the error is from another source, this position will be -1.
        /// </param>
        /// <param name="inner">The inner exception reference; if null, no inner exception is linked.</param>
        /// <param name="tokens">A list of strings containing replaceable tokens within a message.</param>
        /// <param name="source">The source object that caused the error. If not supplied, the <see cref="Exception.Source"/> may not be set correctly.</param>
        /// <param name="filename">The name of the file where this exception was originated.</param>
        /// <param name="lineNumber">The line number where the exception was originated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SQLBaseException(int errorCode, int errorPosition = -1, Exception inner = null, List<string> tokens = null, object source = null,
                                  [CallerFilePath] string filename = "", [CallerLineNumber] int lineNumber = 0) :
            base(ErrorCodeToStringMessage(errorCode, tokens), inner)
        {
            // ErrorCodeToStringMessage runs a second time here; the base constructor's copy only
            // supplies base.Message.
            SplitMessage(errorCode, tokens);
            // This must be assigned before logging, because GetFacilitiesForSource reads ErrorCode
            // and SQLBaseErrorCode.
            m_errcode = errorCode;


            // A negative position is treated as "not known": the property keeps -1 and nothing is
            // added to Data.
            if (errorPosition >= 0)
            {
                Data[nameof(ErrorPosition)] = ErrorPosition = errorPosition;
            }
        
            if (source != null)
            {
                Source = source.GetType().FullName;
                SourceObject = source;
                // The statement text is recorded only when the source is a SQLBaseCommand with
                // non-empty CommandText.
                if (!string.IsNullOrEmpty((source as SQLBaseCommand)?.CommandText))
                {
                    Data["ErrorStatement"] = (source as SQLBaseCommand).CommandText;
                }
            }
            // Logging comes last so that SourceObject is already set when the facility is chosen.
            Log.Error(GetFacilitiesForSource(), $"SQLBaseException, error:  {m_errmsg}", filename, lineNumber);
            LogStackTrace();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void LogStackTrace()
        {
            // The trace is built only when stack tracing is on and the level is verbose or higher,
            // so normal throws avoid the cost.
            if (Log.Instance.StackTrace && Log.Instance.Level >= Log.Severity.VERBOSE)
            {
                // Skipping two frames leaves out this method and the constructor that called it.
                // NoInlining on both keeps that frame count right.
                var trace = new StackTrace(2);
                trace.GetFrames();

                var buffer = new StringBuilder();
                buffer.AppendLine($"SQLBaseException thrown with message = {Message}");
                if (InnerException != null && !string.IsNullOrEmpty(InnerException.Message))
                {
                    buffer.AppendLine($"Inner exception details:  {InnerException.Message}");
                }
                buffer.Append(trace.ToString());
                Log.Verbose(GetFacilitiesForSource(), buffer.ToString());
            }
        }
        #endregion
    }
}
