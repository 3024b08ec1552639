using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Vallara.SQLBase.Data
{
    
    /// <summary>
    /// Handles instrumentation code such as logging, tracing, and debugging.
    /// </summary>
    internal class Log
    {
        public enum Facility
        {
            /// <summary>
            /// Values other than NONE are distinct bits, so facilities can be combined as flags.
            /// </summary>
            NONE = -1,
            DRIVER = 1,
            CONNECTION = 2,
            SSL = 4,
            AUTHENTICATION = 8,
            DDEX = 16,
        }

        public enum Type
        {
	        File = 0,
	        Debug = 1,
	        ServerLog = 2
        };

        /// <summary>
        /// The trace levels by the names the code compares with.
        /// </summary>
        public static class Severity
        {
            public const TraceLevel VERBOSE = TraceLevel.Verbose;
        }

        private LogSettings   _settings;
        private LogMap        _logMap;
        private TraceLevel    _level;

        /// <summary>
        /// Instantiates the singleton for initial use throughout the current .NET runtime process.
        /// </summary>
        static Log()
        {
            // Created in the static constructor, so trace settings are read once, on first use of
            // Log.
            Instance = new Log();
        }

        public static Log Instance { get; private set; }

        /// <summary>
        /// Close all log files, if any are open.
        /// </summary>
        public static void CloseFiles()
        {
            if (Instance != null)
                Instance._closeFiles();

            // A new instance rereads the environment variable, so trace changes take effect after
            // CloseFiles.
            ResetInstance();
        }

        /// <summary>
        /// Reset the log settings.
        /// </summary>
        /// <remarks>
        /// Do not use unless you know what you're doing as this can cause issues
        /// with the instance.
        /// </remarks>
        public static void ResetInstance()
        {
            Instance = new Log();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Log"/> class that handles instrumentation code.
        /// </summary>
        /// <remarks>
        /// Private constructor as to create new instances of this class, either
        /// call <see cref="ResetInstance"/> or access the .NET runtimes static
        /// <see cref="Instance"/> for the singleton implementation.
        /// </remarks>
        private Log()
        {
            _settings = new LogSettings();
            
            _logMap   = _settings.GetLogMap();
        }

        /// <summary>
        /// Close all log files, if any are open.
        /// </summary>
        /// <remarks>Use the static method <see cref="CloseFiles"/> for correct behavior.</remarks>
        public void _closeFiles()
        {
            if (_logMap != null)
                _logMap.CloseFiles();
        }

        /// <summary>
        /// Get the log level.
        /// </summary>
        /// <returns>The current <see cref="TraceLevel"/> to logging.</returns>
        public TraceLevel Level
        {
            get{ return _logMap.Level; }
        }

        /// <summary>
        /// Get the Include Call Stack setting.
        /// </summary>
        /// <returns>The current value of the <c>Include Call Stack</c> setting.</returns>
        public bool StackTrace
        {
            get { return _logMap.StackTrace; }
        }
        #region Logging Functions
        /// <summary>
        /// Write debug messages that will be logged at TraceLevel::Verbose.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The debug message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        [Conditional("DEBUG")]
        public static void Debug(Facility facility, string msg, [CallerFilePath]string filename = "", [CallerLineNumber]int lineNumber = 0)
        {
            Instance.Write(facility, msg, TraceLevel.Verbose, filename, lineNumber);
        }

        /// <summary>
        /// Write debug messages that will be logged at TraceLevel::Verbose.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        public static void Verbose(Facility facility, string msg, [CallerFilePath]string filename = "", [CallerLineNumber]int lineNumber = 0)
        {
            Instance.Write(facility, msg, TraceLevel.Verbose, filename, lineNumber);
        }

        /// <summary>
        /// Write informational messages that will be logged at TraceLevel::Info.
        /// </summary>
        /// <remarks>This is preferred over just calling <see cref="Verbose"/>. Use
        /// <see cref="Verbose"/> for very verbose logging.</remarks>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        public static void Info(Facility facility, string msg, [CallerFilePath]string filename = "", [CallerLineNumber]int lineNumber = 0)
        {
            Instance.Write(facility, msg, TraceLevel.Info, filename, lineNumber);
        }

        /// <summary>
        /// Write warning messages that will be logged at TraceLevel::Warning.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        public static void Warning(Facility facility, string msg, [CallerFilePath]string filename = "", [CallerLineNumber]int lineNumber = 0)
        {
            Instance.Write(facility, msg, TraceLevel.Warning, filename, lineNumber);
        }

        /// <summary>
        /// Write error messages that will be logged at TraceLevel::Error.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        public static void Error(Facility facility, string msg, [CallerFilePath]string filename = "", [CallerLineNumber]int lineNumber = 0)
        {
            Instance.Write(facility, msg, TraceLevel.Error, filename, lineNumber);
        }

        /// <summary>
        /// Use this method for calling logging methods as it simply formats the message a little before
        /// writing it to the log.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The message format string.</param>
        /// <param name="level">The trace level of the message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        /// <param name="parms">The format arguments.</param>
        public void Write(Facility facility, string msg, TraceLevel level, [CallerFilePath]string filename = "", [CallerLineNumber]int lineNumber = 0, params object[] parms)
        {
            // The msg is a format string; braces in literal text need doubling or Format throws.
            Write(facility, string.Format(msg, parms), level, filename, lineNumber);
        }

        /// <summary>
        /// Write a message to the log file for the current process.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> for which to log.</param>
        /// <param name="msg">The message.</param>
        /// <param name="level">The trace level of the message.</param>
        /// <param name="filename">The name of the current source code file.</param>
        /// <param name="lineNumber">The current line number of source code file.</param>
        private void Write(Facility facility, string msg, TraceLevel level, string filename = "", int lineNumber = 0)
        {
            _logMap.Write(facility, msg, level, filename, lineNumber);
        }

        #endregion
    }
}
