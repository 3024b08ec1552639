using System;
using System.Collections.Generic;
using Vallara.SQLBase.Data.Interfaces;
using Vallara.SQLBase.Data.MessageLayer;
using Vallara.SQLBase.Data.Enums;

namespace Vallara.SQLBase.Data.Structures {
	/// <summary>Structure to hold all of the configuration information for the database</summary>
	public struct ConfigurationInformation : IServerInformation {
		private cfgdefx cfgdefx;
		private cfgdefxi cfgdefxi;
		private Dictionary<SQLBaseCommandType, UInt32> commandTypeCounters;

		/// <summary>Creates new configuration information</summary>
		/// <param name="cfgdefx">The cfgdef data block to get the information from</param>
		/// <param name="cfgdefxi">The cfgdefi data block to get the information from</param>
		internal ConfigurationInformation(cfgdefx cfgdefx, cfgdefxi cfgdefxi) {
			this.cfgdefx = cfgdefx;
			this.cfgdefxi = cfgdefxi;
			this.commandTypeCounters = new Dictionary<SQLBaseCommandType, UInt32>();
			// Each text field is a zero-terminated byte buffer. IndexOf returns -1 when no zero
			// byte is present, and GetString then throws on that negative count.
			Int32 index = Array.IndexOf(this.cfgdefx.cfgsvn, (Byte)0);
			ServerName = DataConverter.Encoding.Default.GetString(this.cfgdefx.cfgsvn, 0, index);
			if(cfgdefxi != null) {
				index = Array.IndexOf(this.cfgdefxi.cfgsbt, (Byte)0);
				// DateTime.ParseExact throws on text not in the YYMMDDHHMISS format, which makes the whole constructor
				// fail; no fallback exists here.
				ServerStartTime = DateTime.ParseExact(DataConverter.Encoding.Default.GetString(this.cfgdefxi.cfgsbt, 0, index), "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
				index = Array.IndexOf(this.cfgdefxi.cfgpfs, (Byte)0);
				PlatformVersion = DataConverter.Encoding.Default.GetString(this.cfgdefxi.cfgpfs, 0, index);
				index = Array.IndexOf(this.cfgdefxi.cfgver, (Byte)0);
				ServerVersion = DataConverter.Encoding.Default.GetString(this.cfgdefxi.cfgver, 0, index);
				// Counter slot i maps to command type i+1, so slot 0 is command type 1.
				for(int i=0;i<cfgdefxi.cfgcmt.Length;i++) {
					this.commandTypeCounters[(SQLBaseCommandType)(i+1)] = cfgdefxi.cfgcmt[i];
				}
			} else {
				// Without the extended block, the text fields are left empty and the counter
				// dictionary stays empty.
				this.ServerStartTime = default(DateTime);
				this.PlatformVersion = String.Empty;
				this.ServerVersion = String.Empty;
			}
		}
		
		#region Properties
		/// <summary>Determines if this structure has extended information</summary>
		public Boolean HasExtended { get { return cfgdefxi != null; } }

		/// <summary>Size of first workspace allocation in bytes</summary>
		public UInt32 WorkspaceAllocationSize { get { return cfgdefx.cfgwsa; } }
		/// <summary>Maximum total workspace that can be allocated</summary>
		public UInt32 WorkspaceLimit { get { return cfgdefx.cfgwsl; } }
		/// <summary>Amount of memory (in bytes) that is available for locks</summary>
		public UInt32 LockLimit { get { return cfgdefx.cfgnlk; } }
		/// <summary>Number of data base pages that can be kept in memory at one time</summary>
		public UInt32 CachePages { get { return cfgdefx.cfgnpg; } }
		/// <summary>Maximum number of user (SQL) connections (= licensed connections)</summary>
		public UInt32 Connections { get { return cfgdefx.cfgcnc; } }
		/// <summary>The name of the server</summary>
		public String ServerName { get; private set; }
		
		/// <summary>The command type counters</summary>
		public IReadOnlyDictionary<SQLBaseCommandType, UInt32> CommandTypeCounters { get { return commandTypeCounters; } }
		
		/// <summary>The total number of connects since restart</summary>
		public UInt32 Connects { get { return HasExtended ? cfgdefxi.cfgcon : 0; } }
		/// <summary>The total number of disconnects since restart</summary>
		public UInt32 Disconnects { get { return HasExtended ? cfgdefxi.cfgdis : 0; } }
		/// <summary>The total number of transactions (commited and aborted)</summary>
		public UInt32 Transactions { get { return HasExtended ? cfgdefxi.cfgtps : 0; } }
		/// <summary>The current number of exclusive locks (all item types)</summary>
		public UInt32 ExclusiveLocks { get { return HasExtended ? cfgdefxi.cfgelp : 0; } }
		/// <summary>The current number of share locks (all item types)</summary>
		public UInt32 ShareLocks { get { return HasExtended ? cfgdefxi.cfgslp : 0; } }
		/// <summary>The current number of update locks (all item types)</summary>
		public UInt32 UpdateLocks { get { return HasExtended ? cfgdefxi.cfgulp : 0; } }
		/// <summary>The total number of dead locks seen since restart</summary>
		public UInt32 Deadlocks { get { return HasExtended ? cfgdefxi.cfgdlk : 0; } }
		/// <summary>The total number of hashed joins that the optimizer has chosen since restart</summary>
		public UInt32 HashedJoins { get { return HasExtended ? cfgdefxi.cfghjn : 0; } }
		/// <summary>Total number of sorts performed since restart</summary>
		public UInt32 Sorts { get { return HasExtended ? cfgdefxi.cfgsrt : 0; } }
		
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the prepare phase for all statement types from all cursors since restart.</summary>
		public TimeSpan CumulativePrepareTime { get { return TimeSpan.FromMilliseconds((UInt32)(HasExtended ? cfgdefxi.cfgctp : 0) * 10); } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the execute phase for all statement types from all cursors since restart.</summary>
		public TimeSpan CumulativeExecuteTime { get { return TimeSpan.FromMilliseconds((UInt32)(HasExtended ? cfgdefxi.cfgcte : 0) * 10); } }
		/// <summary>Indicates the cumulative time in hundredths of a second spent in the fetch phase for all statement types from all cursors since restart.</summary>
		public TimeSpan CumulativeFetchTime { get { return TimeSpan.FromMilliseconds((UInt32)(HasExtended ? cfgdefxi.cfgctf : 0) * 10); } }
		/// <summary>The Server Start Time - the time in YYMMDDHHMISS format that the server started</summary>
		public DateTime ServerStartTime { get; private set; }
		/// <summary>The Platform Version</summary>
		public String PlatformVersion { get; private set; }
		/// <summary>The Server Version</summary>
		public String ServerVersion { get; private set; }
		
		/// <summary>Indicates whether the database is on-line by the user connected on this cursor. 1-on-line, o-off-line</summary>
		public Boolean Online { get { return HasExtended && cfgdefxi.cfgonl != 0; } }
		/// <summary>The current database pagesize in bytes</summary>
		public UInt32 PageSize { get { return HasExtended ? cfgdefxi.cfgszp : 0; } }
		#endregion Properties
	}
}
