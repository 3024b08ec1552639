using System;
using System.Globalization;
using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.MessageLayer;

namespace Vallara.SQLBase.Data.Structures {
	/// <summary>Structure to hold all of the cursor information for the database</summary>
	public struct CursorInformation : IServerInformation {
		private curdefx curdefx;
		private curdefxi curdefxi;
		private VersionHelper version;

		/// <summary>Creates new cursor information</summary>
		/// <param name="curdefx">The curdef data block to get the information from</param>
		/// <param name="curdefxi">The curdefi data block to get the information from</param>
		/// <param name="version">The version helper to perform server version checks</param>
		internal CursorInformation(curdefx curdefx, curdefxi curdefxi, VersionHelper version) {
			this.curdefx = curdefx;
			this.curdefxi = curdefxi;
			this.version = version;
			// The isolation level is always the first two bytes, with no search for a terminator.
			this.IsolationLevel = DataConverter.Encoding.Default.GetString(this.curdefx.curiso, 0, 2);
			Int32 index = Array.IndexOf(this.curdefx.curunb, (Byte)0);
			UserName = DataConverter.Encoding.Default.GetString(this.curdefx.curunb, 0, index);
			index = Array.IndexOf(this.curdefx.curdbn, (Byte)0);
			Database  = DataConverter.Encoding.Default.GetString(this.curdefx.curdbn, 0, index);
			if(curdefxi != null) {
				index = Array.IndexOf(this.curdefxi.curcln, (Byte)0);
				ClientName = DataConverter.Encoding.Default.GetString(this.curdefxi.curcln, 0, index);
				index = Array.IndexOf(this.curdefxi.curcts, (Byte)0);
				LastActiveString = DataConverter.Encoding.Default.GetString(this.curdefxi.curcts, 0, index);
				DateTime dtResult;
				// A 12-hour clock with AM/PM and no year is expected, so the parsed date takes the
				// current year. A failed parse leaves LastActive null while LastActiveString keeps
				// the raw text.
				if(DateTime.TryParseExact(LastActiveString, @"MM-dd hh:mm:ss tt", null, DateTimeStyles.None, out dtResult)) {
					LastActive = dtResult;
				} else {
					LastActive = null;
				}
			} else {
				// Without the extended block, the strings are empty rather than null, and
				// LastActive is null.
				ClientName = String.Empty;
				LastActiveString = String.Empty;
				LastActive = null;
			}
		}

		#region Properties
		/// <summary>Determines if this structure has extended information</summary>
		public Boolean HasExtended { get { return curdefxi != null; } }

		/// <summary>Number of rows affected (inserted, updated, or deleted) by the last SQL statement</summary>
		public UInt32 RowCount { get { return curdefx.currow; } }
		/// <summary>Minimum size the cursor's input message block will allocate</summary>
		public UInt16 InputMessageSize { get { return curdefx.curibl; } }
		/// <summary>Minimum size the cursor's output message block will allocate</summary>
		public UInt16 OutputMessageSize { get { return curdefx.curobl; } }
		/// <summary>Physical number of reads performed on the clients behalf, i.e. pages actually read from disk (logical reads can be found in the Database record management)</summary>
		public UInt16 PhysicalReads { get { return curdefx.curspr; } }
		/// <summary>Physical number of writes performed on the clients behalf, i.e. pages actually written to disk (logical writes can be found in the Database record management)</summary>
		public UInt16 PhysicalWrites { get { return curdefx.curspw; } }
		/// <summary>Virtual (logical) number of record reads performed on the client's behalf</summary>
		public UInt16 VirtualReads { get { return curdefx.cursvr; } }
		/// <summary>Virtual (logical) number of record writes performed on the client's behalf</summary>
		public UInt16 VirtualWrites { get { return curdefx.cursvw; } }
		/// <summary>Command type of last SQL statement executed</summary>
		public SQLBaseCommandType CommandType { get { return (SQLBaseCommandType)curdefx.curtyp; } }
		/// <summary>Server Process Number for this cursor's attached process</summary>
		public UInt16 ProcessNumber { get { return (UInt16)((version.HasTwoByteProcessforGSI ? curdefx.curpnh << 8 : 0) + curdefx.curpnm); } }
		/// <summary>Isolation Level used by this cursor</summary>
		public String IsolationLevel { get; private set; }
		/// <summary>The name of the user that this cursor is using</summary>
		public String UserName { get; private set; }
		/// <summary>Database name that this cursor is using</summary>
		public String Database { get; private set; }
		
		/// <summary>Indicates the optimizer's execution plans estimated cost for the last Execute statement</summary>
		public UInt32 ExecutionPlanCost { get { return HasExtended ? curdefxi.curcst : 0; } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the prepare phase for the current cursor since restart.</summary>
		public TimeSpan CumulativePrepareTime { get { return TimeSpan.FromMilliseconds((UInt32)(HasExtended ? curdefxi.curctp : 0) * 10); } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the execute phase for the current cursor since restart.</summary>
		public TimeSpan CumulativeExecuteTime { get { return TimeSpan.FromMilliseconds((UInt32)(HasExtended ? curdefxi.curcte : 0) * 10); } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the fetch phase for the current cursor since restart.</summary>
		public TimeSpan CumulativeFetchTime { get { return TimeSpan.FromMilliseconds((UInt32)(HasExtended ? curdefxi.curctf : 0) * 10); } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the prepare phase for the current cursor since restart.</summary>
		public UInt32 CumulativePrepareTimeHundredths { get { return HasExtended ? curdefxi.curctp : 0; } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the execute phase for the current cursor since restart.</summary>
		public UInt32 CumulativeExecuteTimeHundredths { get { return HasExtended ? curdefxi.curcte : 0; } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the fetch phase for the current cursor since restart.</summary>
		public UInt32 CumulativeFetchTimeHundredths { get { return HasExtended ? curdefxi.curctf : 0; } }
		/// <summary>Contains one bit set in bit position to indicate reason cursor is still attached and how shared with other cursors</summary>
		public UInt16 Cursor { get { return HasExtended ? curdefxi.curcur : (UInt16)0; } }
		/// <summary>Contains the name of the client or application that created this connection</summary>
		public String ClientName { get; internal set; }
		/// <summary>The state the connection exists in</summary>
		public CursorState State { get { return HasExtended ? (CursorState)curdefxi.cursta : CursorState.Idle; } }
		/// <summary>The raw string of the last time that the cursor was active (starting or finishing a message from the client)</summary>
		public String LastActiveString { get; private set; }
		/// <summary>The parsed time that the cursor was active - null if unparsable</summary>
		public DateTime? LastActive { get; private set; }
		/// <summary>Flags indicating what operations are currently supported by this cursor</summary>
		public CursorFlags Flags { get { return (CursorFlags)(HasExtended ? curdefxi.curflg : (UInt16)0); } }
		#endregion Properties
	}
}
