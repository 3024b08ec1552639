/*
 * Parses a trace option string into per-facility log targets and writes formatted log lines to
 * them. LogMap splits the string with NameValuePairMap, keeps the switches that apply to every
 * target in one GlobalLogSettings, and creates one LogMapEntry per facility named in a two-part
 * key such as drivers.level. Write hands a message to the entries in the order their facilities
 * were first configured. Each entry filters by its level, opens its file or debug writer on
 * demand, and formats the line under its own lock. CloseFiles flushes and releases open files, and
 * later writes reopen them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data
{
	internal class LogMap
	{
		// Mapping layer for the connection string logging options.
		// used like: drivers.file="fileuri" drivers.level="level"
		// levels = all, info, verbose, warning, error
		// DRIVER, COMMAND, CONNECTION, DATAREADER, DATATYPE, DATAADAPTER, AUTHENTICATION, PROTOCOL

		private string _traceValue;
		/// <summary>
		/// Facilities in the order they were first configured; Write walks this list rather than
		/// the dictionary so that matching follows configuration order.
		/// </summary>
		private List<Log.Facility> _facilities;
		private Dictionary<Log.Facility, LogMapEntry> _theMap = new Dictionary<Log.Facility, LogMapEntry>();
		/// <summary>
		/// Shared by every entry of this map and filled once from the options whose keys have no
		/// dot.
		/// </summary>
		private GlobalLogSettings _settings = new GlobalLogSettings(); 

		/// <summary>
		/// A null or empty trace value leaves the map with no entries, so Write does nothing and
		/// Level reports Error.
		/// </summary>
		public LogMap(string traceValue)
		{
			Trace.WriteLineIf(!String.IsNullOrEmpty(traceValue), "Parsing trace configuration: " + traceValue);

			_traceValue = traceValue;
			_facilities = new List<Log.Facility>();
			parseValueToMap();
		}

		public void CloseFiles()
		{
			foreach (var logmap in _theMap)
				logmap.Value.CloseFile();
		}

		public void Write(Log.Facility facility, string msg, TraceLevel level, [System.Runtime.CompilerServices.CallerFilePathAttribute] string filename = "",
[System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
		{
			// A message reaches at most one entry. The first configured facility whose bits
			// overlap the requested facility and whose entry actually writes ends the loop. An
			// entry that filters out the level or has no writer returns false, so the next
			// matching facility gets a chance.
			for (int i = 0; i < _facilities.Count; i++)
			{
				if ((_facilities[i] & facility) != 0)
				{
					if (_theMap[_facilities[i]].Write(msg, level, _settings, filename, lineNumber))
					{
						break;
					}
				}
			}
		}

		#region Configuration Setup

		private void parseValueToMap()
		{
			if (String.IsNullOrEmpty(_traceValue))
				return;

			NameValuePairMap optionMap = new NameValuePairMap(_traceValue);
			_settings.LazyWrite = optionMap.GetBooleanValue("lazywrite");
			_settings.TimeStamp = optionMap.GetBooleanValue("timestamp");
			// Unlike the other switches, processId and stacktrace stay on unless they are set.
			_settings.ProcessId = optionMap.GetBooleanWithDefault("processId", true);
			_settings.ThreadId = optionMap.GetBooleanValue("threadId");
			_settings.StackTrace = optionMap.GetBooleanWithDefault("stacktrace", true);

			Dictionary<string, string> map = optionMap.StringMap;
			// Keys without a dot are the global switches read above; only dotted keys configure a
			// facility.
			foreach (var key in map.Keys)
			{
				if (key.Contains("."))
					parseFacilityOption(key, map[key]);
			}
		}

		private void parseFacilityOption(string key, string value)
		{
			char[] delimiter = new char[]{'.'};
			string[] optionSplit = key.Split(delimiter);
			// Exactly one dot is accepted: drivers.file splits into two parts, while a.b.c gives
			// three and is rejected.
			if (optionSplit.Length != 2)
			{
				Trace.WriteLine("Facility key '" + key + "' is invalid.");
				return;
			}
			string facilityName = optionSplit[0];
			string facilityOption = optionSplit[1];

			Log.Facility facility = facilityToEnum(facilityName);

			AddFacilityOptionToMap(facility, facilityOption, value);
		}

		private void AddFacilityOptionToMap(Log.Facility facility, string option, string value)
		{
			// A facility with a negative numeric value is skipped without creating an entry.
			if (((int)facility) < 0)
				return;

			bool isFilename = (String.Compare(option, "file", true) == 0);
			bool isLevel = (String.Compare(option, "level", true) == 0);
			bool isLogType = (String.Compare(option, "type", true) == 0);
			Log.Type output = Log.Type.File;

			// handle type on its own because only debug is supported, and if it's wrong, 
			// don't add it to the config
			if (isLogType && !Enum.TryParse<Log.Type>(value, true, out output))
			{
				// invalid log type, don't change anything
				Trace.WriteLine(String.Format("Facility '{0}' option '{1}' has invalid value: '{2}'", facility, option, value));
				return;
			}

			// Only file, level and a type of Debug get past this check. For example, type=File
			// parses above but is rejected here, and any other option name is rejected too.
			if (!(isFilename || isLevel || (isLogType && (output == Log.Type.Debug))))
			{
				Trace.WriteLine(String.Format("Facility '{0}' option '{1}' has unsupported value: '{2}'", facility, option, value));
				return;
			}

			// The entry is created on the first accepted option, so a facility given only rejected
			// options never appears in the map.
			if (!_theMap.ContainsKey(facility))
			{
				_facilities.Add(facility);
				_theMap.Add(facility, new LogMapEntry(facility));
			}

			LogMapEntry entry = _theMap[facility];
			if (isFilename)
				entry.FileName = value;
			else if (isLogType)
				entry.Type = output;
			else if (isLevel)
				entry.LogLevel = LevelFromString(value);

			Trace.WriteLine(String.Format("AddFacilityOptionToMap: Added facility {0}, option = {1}, value = {2}", Enum.GetName(typeof(Log.Facility), facility).ToString(), option, value));
		}

		private TraceLevel LevelFromString(string sLevel)
		{
			int nLevel = 0;
			// A numeric value goes through the threshold mapping; anything else is matched by
			// name.
			if (Int32.TryParse(sLevel, out nLevel))
				return LevelFromNumber(nLevel);

			return LevelFromStringIdentifier(sLevel);
		}

		/// <summary>
		/// Numbers are bucketed by thresholds: 45 gives Verbose, 35 Info, 25 Warning, and anything
		/// below 20, including negatives, gives Error.
		/// </summary>
		private TraceLevel LevelFromNumber(int nLevel)
		{
			TraceLevel level = TraceLevel.Error;
			if (nLevel >= 40)
				level = TraceLevel.Verbose;
			else if (nLevel >= 30)
				level = TraceLevel.Info;
			else if (nLevel >= 20)
				level = TraceLevel.Warning;

			return level;
		}

		private TraceLevel LevelFromStringIdentifier(string sLevel)
		{
			// Unrecognised names, including error and off, fall back to Error rather than
			// disabling the entry.
			TraceLevel level = TraceLevel.Error;

			if (String.Compare("WARNING", sLevel, true) == 0)
				level = TraceLevel.Warning;
			else if (String.Compare("INFO", sLevel, true) == 0)
				level = TraceLevel.Info;
			else if ((String.Compare("VERBOSE", sLevel, true) == 0)
				|| (String.Compare("ALL", sLevel, true) == 0))
				level = TraceLevel.Verbose;

			return level;
		}


		private int facilityToInteger(string sFacility)
		{
			return (int)facilityToEnum(sFacility);
		}

		private Log.Facility facilityToEnum(string sFacility)
		{
			Log.Facility facility = Log.Facility.NONE;

			try
			{
				// Enum.Parse matches member names case-insensitively. If it throws, the short
				// aliases below are tried, and a name that matches none of them stays NONE.
				facility = (Log.Facility)Enum.Parse(typeof(Log.Facility), sFacility, true);
			}
			catch (ArgumentException)
			{
				// no exact match, do literals..
				if (String.Compare(sFacility, "drivers", true) == 0)
					facility = Log.Facility.DRIVER;
				else if (String.Compare(sFacility, "auth", true) == 0)
					facility = Log.Facility.AUTHENTICATION;
				else if (String.Compare(sFacility, "encryption", true) == 0)
					facility = Log.Facility.SSL;
				else if (String.Compare(sFacility, "conn", true) == 0)
					facility = Log.Facility.CONNECTION;
			}
			return facility;
		}
		#endregion

		#region Properties

		public bool StackTrace
		{
			get
			{
				return _settings.StackTrace;
			}
		}

		public TraceLevel Level
		{
			get
			{
				// TraceLevel orders Off < Error < Warning < Info < Verbose, so Max picks the most
				// verbose level any entry accepts. With no entries, the placeholder entry's
				// default of Error is used.
				var lmLevel = _theMap?.Values?.Cast<LogMapEntry>()?.DefaultIfEmpty(new LogMapEntry(Log.Facility.NONE))?.Max(e => e.LogLevel);
				if (lmLevel == null)
					return TraceLevel.Off;
				return lmLevel.GetValueOrDefault();
			}
		}
		#endregion
	}

	/// <summary>
	/// One output target for a single facility; it holds its file stream and writer until
	/// CloseFile, Dispose or a flushing write releases them.
	/// </summary>
	internal class LogMapEntry : IDisposable
	{
		private string _filename;
		private FileStream _fileStream;
		private TextWriter _streamWriter;
		private Log.Facility _facility;
		private Log.Type _type;
		private TraceLevel _logLevel = TraceLevel.Error; // default level to only display errors, no point in warnings...
		/// <summary>
		/// Captured once in the constructor and repeated in every line when the processId switch is
		/// on.
		/// </summary>
		private int _idProcess = -1;
		private object _lock = new object();
		/// <summary>
		/// Reused for each line, and cleared and filled only while _lock is held so concurrent
		/// writers do not interleave.
		/// </summary>
		private StringBuilder _lineBuffer = new StringBuilder(1000);

		// find the length of the longest facility string
		static long _facilityLength = Enum.GetValues(typeof(Log.Facility))
			.Cast<Log.Facility>()
			.Select(f => f.ToString().Length)
			.Max();

		#region Constructors

		public LogMapEntry(Log.Facility facility)
		{
			_facility = facility;
			_idProcess = System.Diagnostics.Process.GetCurrentProcess().Id;
		}

		#endregion

		#region Properties

		public string FileName
		{
			get { return _filename; }
			set
			{
				_filename = value;
			}
		}

		public Log.Type Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public TraceLevel LogLevel
		{
			get { return _logLevel; }
			set { _logLevel = value; }
		}

		#endregion

		#region Methods

		private TextWriter GetWriter()
		{
			// A File entry with no file name yields no writer, which makes Write return false.
			if (Type == Log.Type.File)
			{
				if (_filename == null)
					return null;

				// The stream is opened once and kept between writes until its fields are cleared.
				// Append mode adds to an existing file, and ReadWrite sharing lets other handles
				// keep the same file open. Any open failure is swallowed and reported as no
				// writer.
				if ((_fileStream == null) || (_streamWriter == null))
				{
					// http://msdn.microsoft.com/en-us/library/system.io.textwriter%28v=vs.110%29.aspx
					try
					{
						_fileStream = new FileStream(_filename,
							FileMode.Append, FileAccess.Write, FileShare.ReadWrite, 512);
						_streamWriter = new StreamWriter(_fileStream);
						_streamWriter.NewLine = Environment.NewLine;
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
			else if (Type == Log.Type.Debug)
			{
				// For a Debug entry, _streamWriter is not set by this method, so each call wraps
				// the trace listener in a new object.
				if (_streamWriter == null)
					return new DefaultTraceListenerStreamWrapper();
			}
			else
				return null;

			return _streamWriter;
		}

		/// <summary>
		/// Calling this again, or before any write, only clears the fields; the next Write reopens
		/// the file.
		/// </summary>
		public void CloseFile()
		{
			if (_streamWriter != null)
			{
				_streamWriter.Flush();
				_streamWriter.Close();
			}
			_streamWriter = null;
			_fileStream = null;
		}

		internal bool Write(string msg, TraceLevel level, GlobalLogSettings settings, string filename = "", 
			int lineno = 0)
		{
			lock (_lock)
			{
				TextWriter writer = null;

				if (ShouldWrite(level))
				{
					if ((writer = GetWriter()) != null)
					{
						// [year]-[month]-[day] [hours]:[minutes]:[seconds]: [  pid]: [lvl] PROVIDER (file) Data
						int sizeOfLvlString = 22;
						int sizeOfPidString = 4;
						// The facility column width is the longest facility name plus fixed room
						// for the level and process fields and a delimiter. With a longest name of
						// 14 characters it is 14 + 1 + 22 + 4 + 2 = 43.
						long sizeRemainingVariable = _facilityLength + 1 +  // len of longest facility name
							sizeOfLvlString + sizeOfPidString +  // [  pid]: [lvl]
							2; // room for other delimiter ': '

						// time: 21 chars max
						var timestampString = TimeStampString(settings);

						// PID: 4 chars max
						var processIdString = ProcessIdString(settings);

						// TID: 3 chars max
						var threadIdString = ThreadIdString(settings);

						// log level (1 character)
						var levelString = Enum.GetName(typeof(TraceLevel), level).Substring(0, 1);

						// Setting Length to zero empties the shared buffer and keeps its capacity.
						_lineBuffer.Length = 0;
						// The prefix is the timestamp, process id and thread id, each empty when
						// its switch is off, then the first letter of the level name, such as E
						// for Error or V for Verbose.
						_lineBuffer.AppendFormat("{0}{1}{2}{3}: ", timestampString, processIdString, threadIdString, levelString);

						var fileString = string.Empty;
						if (!string.IsNullOrEmpty(filename))
							fileString += string.Format("({0}/{1})", Path.GetFileName(filename), lineno);

						// The doubled braces are escapes, so a width of 43 builds the format {0,
						// -43}: which left-aligns the lower-case facility name and any (file/line)
						// suffix in that column; longer text is not cut.
						_lineBuffer.AppendFormat(string.Format("{{0, -{0}}}: ", sizeRemainingVariable),
							Enum.GetName(typeof(Log.Facility), _facility).ToLower() + fileString);
						_lineBuffer.Append(msg);
						
						string logString = _lineBuffer.ToString();
						try
						{
							writer.WriteLine(logString);
							// When LazyWrite is off, the line is flushed and the writer closed
							// after every write, so the next call opens the file again.
							if (settings.ShouldFlush)
							{
								FlushAll();
								// In LazyWrite Mode one must close and reopen the stream or underlying filestream
								// even with Flushing for changes to be reflected for "shared write" on the file.
								writer.Close();
								_streamWriter = null;
								_fileStream = null;
							}

						}
						catch (Exception ex)
						{
							System.Diagnostics.Trace.WriteLine("Error writing to log facility: " + ex.Message);
							// don't throw an exception, after all we are trying to write to the log here.
						}

						// True is returned once a writer was obtained, even if the write itself
						// failed, so LogMap.Write stops at this entry.
						return true;
					}
				}
				return false;
			}
		}

		private void FlushAll()
		{
			try
			{
				if (_streamWriter != null)
					_streamWriter.Flush();

				if (_fileStream != null)
					_fileStream.Flush();

			}
			catch (Exception)
			{
			}
		}

		# region Format Strings

		internal string TimeStampString(GlobalLogSettings settings)
		{
			if (!settings.TimeStamp)
				return String.Empty;

			// Local time to the second, followed by a colon and a space.
			var timeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			return string.Format("{0}: ", timeStamp);
		}

		internal string ProcessIdString(GlobalLogSettings settings)
		{
			if (!settings.ProcessId)
				return String.Empty;

			// Right-aligned in five characters, so process 42 becomes three spaces and 42,
			// followed by a colon and a space.
			return string.Format("{0, 5}: ", _idProcess);
		}

		internal string ThreadIdString(GlobalLogSettings settings)
		{
			if (!settings.ThreadId)
				return String.Empty;

			return string.Format("{0, 3}: ", System.Threading.Thread.CurrentThread.ManagedThreadId);
		}
		#endregion

		private bool ShouldWrite(TraceLevel level)
		{
			// Off is never written. Otherwise a message passes when it is no more verbose than the
			// entry's level: a Warning entry accepts Error and Warning but drops Info.
			if (level == TraceLevel.Off)
				return false;

			if (level > _logLevel)
				return false;

			return true;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Releases the writer before the stream and clears both fields, so a later Write reopens
		/// them.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (_streamWriter != null)
			{
				_streamWriter.Dispose();
				_streamWriter = null;
			}
			if (_fileStream != null)
			{
				_fileStream.Dispose();
				_fileStream = null;
			}
		}
		#endregion
	}

	// need a place to store global settings
	internal class GlobalLogSettings
	{
		public bool TimeStamp { get; set; }
		public bool LazyWrite { get; set; }
		public bool ProcessId { get; set; } = true;
		public bool ThreadId { get; set; } = false;
		public bool StackTrace { get; set; } = true;


		/// <summary>
		/// Flushing, with the close and reopen of the file that follows it, happens on every write
		/// unless LazyWrite is set.
		/// </summary>
		public bool ShouldFlush
		{
			get { return !LazyWrite; }
		}
	}

	// workaround for trace listener only accepting TextWriters.
	internal class DefaultTraceListenerStreamWrapper : TextWriter
	{
		TraceListener _listener;
		public DefaultTraceListenerStreamWrapper()
		{
			// Reuses the first registered listener when it is a DefaultTraceListener; otherwise a
			// separate DefaultTraceListener is created.
			if (Trace.Listeners.Count > 0 && Trace.Listeners[0] is DefaultTraceListener)
				_listener = Trace.Listeners[0];
			else
				_listener = new DefaultTraceListener();

		}

		public override Encoding Encoding
		{
			get
			{
				return System.Text.Encoding.UTF8;
			}
		}

		public override void Write(char[] buffer)
		{
			Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Each character chunk is forwarded to the listener as a string.
		/// </summary>
		public override void Write(char[] buffer, int index, int count)
		{
			_listener.Write(new string(buffer, index, count));
		}
	}
}
