using System;

namespace Vallara.SQLBase.Data
{
    /// <summary>
    /// A simple wrapper class to implies support and ease of use to the functionality provided
    /// by the <see cref="LogSwitches"/>, <see cref="LogMap"/> and <see cref="Log"/> classes.
    /// </summary>
    internal class LogSettings
    {
        private const string   SQLBASE_TRACE = "SQLBASE_TRACE";

        private string _traceValue;

        /// <summary>
        /// Initialize the instance of the LogSettings class.
        /// </summary>
        public LogSettings()
        {
            // Read once per instance; a change to SQLBASE_TRACE takes effect only when Log is
            // reset.
            _traceValue = Environment.GetEnvironmentVariable(SQLBASE_TRACE);
        }

        /// <summary>
        /// Create and initialize a new <see cref="LogMap"/> with the current LogSettings.
        /// </summary>
        /// <returns>A new <see cref="LogMap"/>.</returns>
        public LogMap GetLogMap()
        {
            return new LogMap(_traceValue);
        }
    }
}
